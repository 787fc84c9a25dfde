/*
 * Each frame, trails the target from behind at its height, easing toward its heading, and moves
 * only while sv_cameraInPosi is set.
 */
using UnityEngine;

public class InCamera : MonoBehaviour {

	public  Transform target;
	public float smooth = 3.0f;
	public float distance = 5.0f;
	/// <summary>
	/// Carries SmoothDampAngle's yaw speed between frames.
	/// </summary>
	float yVelocity = 2.0f;

	void Update ()
	{	
		float yAngle = Mathf.SmoothDampAngle (transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
		Vector3 position = target.position;
		position += Quaternion.Euler(0, yAngle, 0) * new Vector3(0, 0, -distance);		
		if(StaticVariables.sv_cameraInPosi){ transform.position = Vector3.Lerp(transform.position, position, smooth*Time.deltaTime*5);}
	}


}
