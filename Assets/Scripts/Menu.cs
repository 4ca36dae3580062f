/*
 * Drives the pause and death panel through the static MenuState: DeadShow sets 1 and shows the
 * panel after two seconds, EnableManual shows it with time stopped, and Update starts GoAway once
 * while MenuState is 0 to restore camera and time and hide it. TurnCamera saves and blanks or
 * restores the main camera's culling mask.
 */
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour {
	
	static bool camMode=true;
	// Use this for initialization
	void Start () {
	}
	public GameObject PauseBtn;
	public UILabel LoseLabel;

	public static Menu main;
	public static int MenuState;
	bool hasStartedToGo;
	public AlphaAnimation AA;
	public static int CullMask;
	void Awake (){
		main=this;
		MenuState=0;
		LoseLabel.text=string.Empty;
		main.gameObject.SetActive(false);
	}

	public IEnumerator DeadShow(string DeathReason){
		PauseBtn.SetActive(false);
		AA.ShowThis();
		LoseLabel.text=DeathReason;
		MenuState=1;
		yield return new WaitForSeconds(2);
		main.gameObject.SetActive(true);
	}

	void Update () {
		if(!hasStartedToGo&&MenuState==0){
			hasStartedToGo = true;
			StartCoroutine(GoAway());
		}
	}


	void OnEnable(){

	}
	public void EnableManual(){
		gameObject.SetActive(true);
		AA.ShowThis();
		Time.timeScale=0;
		hasStartedToGo = false;
	}

	IEnumerator GoAway(){
		TurnCamera(true);
		Time.timeScale=1;
		AA.FadeOutThis();
		yield return new WaitForSeconds(1);
		main.gameObject.SetActive(false);
	}


	public static void TurnCamera(bool On){
		if(On){
			if(camMode)return;
			Camera.main.cullingMask=CullMask;
			camMode=true;
		}
		else{
			// Blanking is skipped in state 0; the mask is saved for restoring.
			if(MenuState==0)return;
			CullMask=Camera.main.cullingMask;
			Camera.main.cullingMask=0;
			camMode=false;
		}
	}
}
