using UnityEngine;

public class RotateObj : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
   {
      // Turns 80 degrees per second about its own up axis, independent of frame rate.
      this.transform.Rotate(Vector3.up * Time.deltaTime * 80f);  //rotate level star
	}
}
