using UnityEngine;

//Sits on each wheel of the car; spins the wheel while enabled
public class Wheel : MonoBehaviour
{
	public float mf_spinSpeed = 360f;

	void Update ()
	{
		transform.Rotate(Vector3.right * mf_spinSpeed * Time.deltaTime);
	}
}
