using UnityEngine;

public class MSG : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void ShowMessage(string Msg){
	}
	
}
