using UnityEngine;

//The menu's car models, in the order: Car01, Car02, Car03, FastCar, BlackSUV, RedSUV, GreenJeep, RedJeep, BlueJeep, ArmyJeep
public class CarDisplay : MonoBehaviour
{
	public static CarDisplay mscript_carShow;
	public GameObject[] mg_cars;
	int mi_carShown;

	void OnEnable(){ if(mscript_carShow == null) mscript_carShow = this; }
	void OnDisable(){ if(mscript_carShow != null) mscript_carShow = null; }

	//pick car number _car (1 is Car01); GameManager indexes its car array with the selected number
	public void CarShow(int _car)
	{
		mi_carShown = _car - 1;
		StaticVariables.sv_carSelected = mg_cars[mi_carShown].name;
		StaticVariables.sv_carSelectedNumber = _car - 1;
	}

	//only the picked model is shown
	public void ShowCars()
	{
		for(int i = 0; i < mg_cars.Length; i++)
		{
			mg_cars[i].SetActive(i == mi_carShown);
		}
	}
}
