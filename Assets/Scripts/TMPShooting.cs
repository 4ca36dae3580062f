using UnityEngine;

public class TMPShooting : MonoBehaviour {

	public GameObject ToLook;
	Quaternion RotToGo;
	Quaternion mainRot;
	float T;

	// Use this for initialization
	void Start () {
		RotToGo=Quaternion.LookRotation(ToLook.transform.position-transform.position);
		mainRot=transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
	    transform.rotation=Quaternion.Lerp(mainRot,RotToGo,T);
		T+=Time.deltaTime;
	}
}
