using UnityEngine;

public class Aim : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		CameraManager.GunAim=gameObject;
	}

}
