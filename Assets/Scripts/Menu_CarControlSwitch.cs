/*
 * Saves the chosen control mode to PlayerPrefs and the static flag, then turns the car controls
 * off and on again.
 */
using UnityEngine;

public class Menu_CarControlSwitch : MonoBehaviour {


	public bool IsTouchBtn;
	// Use this for initialization
	void Start () {
		
	}

	public void OnClick(){
		if(IsTouchBtn){
			PlayerPrefs.SetInt("ControlWithTouch",1);
		}
		else{
			PlayerPrefs.SetInt("ControlWithTouch",0);
		}
		CarMobileControl.ControlWithTouch=IsTouchBtn;
		UIManager.DisableCarControls();
		UIManager.EnableCarControls();
	}
}
