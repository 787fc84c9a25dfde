using UnityEngine;

//Sits on the player car; keeps the control chosen in the settings for the car's input
public class ControlEnabled : MonoBehaviour
{
	public static ControlEnabled mstatic_controls;
	public string ms_control;

	void OnEnable(){ if(mstatic_controls == null) mstatic_controls = this; }
	void OnDisable(){ if(mstatic_controls != null) mstatic_controls = null; }

	//tilt first, then steering, then buttons, as ControlAssign sets them
	public void Controls()
	{
		if(StaticVariables.sv_tiltControl) ms_control = "Tilt";
		else if(StaticVariables.sv_steeringControl) ms_control = "Steer";
		else if(StaticVariables.sv_btnController) ms_control = "Button";
		else ms_control = "";
		print("Controls: " + ms_control);
	}
}
