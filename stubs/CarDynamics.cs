// Stand-in for the car's physics: velo, the car's speed, is set by whoever drives the car.
using UnityEngine;

public class CarDynamics : MonoBehaviour
{
	public float velo;
}
