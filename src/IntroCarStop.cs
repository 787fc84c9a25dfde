using UnityEngine;

//This script is attached to the colllider gameObject at a towpoint in the scene
//which stops the car and triggers the play UI to show up on the user screen,
//Means user is introuduced the game and enters into the HomeScreen of the game
public class IntroCarStop : MonoBehaviour {

	//Player car game object
	GameObject mg_playerCar;
	
	//This is the script that is attached to the Wheel of the car, it makes the wheel spin, an effect.
	Wheel[] mscript_wheel;

	/// <summary>
	/// Exactly one object must carry each of the four wheel tags, or the lookups here throw.
	/// </summary>
	void Start () {
		//Find the player object again when the car enters the level
		mg_playerCar = GameObject.FindGameObjectWithTag("Player").gameObject;

		//Find the wheel scripts of the four wheels
		mscript_wheel = new Wheel[4];
		mscript_wheel[0] = GameObject.FindGameObjectWithTag ("BackLeft").gameObject.GetComponent<Wheel>();
		mscript_wheel[1] = GameObject.FindGameObjectWithTag ("BackRight").gameObject.GetComponent<Wheel>();
		mscript_wheel[2] = GameObject.FindGameObjectWithTag ("FrontLeft").gameObject.GetComponent<Wheel>();
		mscript_wheel[3] = GameObject.FindGameObjectWithTag ("FrontRight").gameObject.GetComponent<Wheel>();
	}
	
	void Update () {
		
	}
	
	//When the car hits the collider that stops it,,,,
	//stop the car
	void OnTriggerEnter (Collider _stop)
	{
		//only the player can affect it....
		if(_stop.tag == "PlayerBody")
		{
			//deactivate physics for the car
			CarDeavtivator();
		}
	}
	
	//deactivate physics for the car
	void CarDeavtivator()
	{
		//deactivate physics for the car
		mg_playerCar.rigidbody.isKinematic = true;		
		//Disable the wheel scripts
		for(int i =0; i<4; i++)
		{
			mscript_wheel[i].enabled = false;
		}

		//Show the intro UI
		MenuHandler.mscript_menu.IntroUI();	
	}
}
