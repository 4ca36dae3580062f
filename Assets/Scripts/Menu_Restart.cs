using UnityEngine;

public class Menu_Restart : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
public void OnClick(){
		Application.LoadLevel(Application.loadedLevel);
	}
}
