using UnityEngine;

public class Menu_MainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
public void OnClick(){
		Application.LoadLevel("MainMenu");
	}
}
