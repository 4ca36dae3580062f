/*
 * Fades the UIWidget's alpha in at three units per unscaled second, or out after FadeOutThis;
 * ShowThis sets it transparent and restarts the fade-in.
 */
using UnityEngine;

public class AlphaAnimation : MonoBehaviour {

	UIWidget Widget;
	bool IsFirst;
	Color ThisColor;
	bool FadeOut;

	float DTime;
	// Use this for initialization
	void Awake () {
		Widget=GetComponent<UIWidget>();
		ThisColor=Widget.color;
	}

	void Start(){

	}

	public void ShowThis(){
		if(!Widget)
			Widget=GetComponent<UIWidget>();
		FadeOut=false;
		ThisColor=Widget.color;
		ThisColor.a=0;
		Widget.color=ThisColor;
	}
	
	public void FadeOutThis(){
		FadeOut=true;
	}

	// Update is called once per frame
	void Update () {
		// Unscaled time keeps the fade running while the game is paused, capped at 0.04 per frame.
		DTime=Mathf.Min(0.04f,Time.unscaledDeltaTime);
		if(FadeOut){
			ThisColor.a+=-DTime*3;
			Widget.color=ThisColor;
		}
		else{
			ThisColor.a=Mathf.Min(1,ThisColor.a+DTime*3);
			Widget.color=ThisColor;
		}
	}
}
