using UnityEngine;

//Unlocks the achievements through the social platform
public class AchievementHandler : MonoBehaviour
{
	public static AchievementHandler mscript_achievements;
	//saved diamond score thresholds
	public float mf_noviceScore = 50000;
	public float mf_mediocreScore = 150000;

	void OnEnable(){ if(mscript_achievements == null) mscript_achievements = this; }
	void OnDisable(){ if(mscript_achievements != null) mscript_achievements = null; }

	//each diamond achievement is unlocked once, when the saved score reaches its threshold
	public void DaimondAchievements(float _totalScore)
	{
		if(!StaticVariables.sv_noviceTH && _totalScore >= mf_noviceScore)
		{
			StaticVariables.sv_noviceTH = true;
			Social.ReportProgress("achievement_novice", 100.0, (bool success) => {});
		}
		if(!StaticVariables.sv_mediocreTH && _totalScore >= mf_mediocreScore)
		{
			StaticVariables.sv_mediocreTH = true;
			Social.ReportProgress("achievement_mediocre", 100.0, (bool success) => {});
		}
	}

	public void CompletedAllLevels()
	{
		Social.ReportProgress("achievement_all_levels", 100.0, (bool success) => {});
	}
}
