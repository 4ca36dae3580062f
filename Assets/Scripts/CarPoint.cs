using UnityEngine;

// A waypoint of a car's path and the speed to keep there
[System.Serializable]
public class CarPoint {
	public Transform P;
	public float Speed;
}
