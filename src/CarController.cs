using UnityEngine;

//The controller on the player car; HandBrake finds the car through it
public class CarController : MonoBehaviour
{
}
