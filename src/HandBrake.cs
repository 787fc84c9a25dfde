using UnityEngine;

public class HandBrake : MonoBehaviour {

	/// <summary>
	/// This holds the enabled instance and clears it when the component is disabled.
	/// </summary>
	public static HandBrake mstatic_stopCar;
	CarController carSpeed;

	void OnEnable(){ if(mstatic_stopCar == null) mstatic_stopCar = this; }
	void OnDisable(){ if(mstatic_stopCar != null) mstatic_stopCar = null; 	}

	public void StopCar()
	{
		//find the player car's controller and stop the car
		carSpeed = GameObject.FindGameObjectWithTag("Player").GetComponent<CarController>();
		carSpeed.rigidbody.velocity = Vector3.zero;
	}
}
