/*
 * A selection marker that reads the saved control mode from PlayerPrefs on enable, snaps onto the
 * matching button, then eases toward whichever button the static flag names.
 */
using UnityEngine;

public class Menu_CarCtrlStt : MonoBehaviour {

	public GameObject Btn_Touch;
	public GameObject Btn_Phone;
	// Use this for initialization
	void Start () {
		
	}

	void OnEnable(){
		CarMobileControl.ControlWithTouch=PlayerPrefs.GetInt("ControlWithTouch",0)==1;
		if(CarMobileControl.ControlWithTouch){
			transform.localPosition=Btn_Touch.transform.localPosition;
		}
		else{
			transform.localPosition=Btn_Phone.transform.localPosition;
		}
	}

	// Update is called once per frame
	void Update () {
		if(CarMobileControl.ControlWithTouch){
			// Moves a tenth of the remaining gap per frame, so speed depends on frame rate.
			transform.localPosition+=(Btn_Touch.transform.localPosition-transform.localPosition)*0.1f;
		}
		else{
			transform.localPosition+=(Btn_Phone.transform.localPosition-transform.localPosition)*0.1f;
		}
	}
}
