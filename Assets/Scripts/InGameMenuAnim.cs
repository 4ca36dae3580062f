/*
 * Slides this element to its editor position and fades its UIWidget in while Menu.MenuState equals
 * ThisStt, otherwise toward that position plus Delta while fading out.
 */
using UnityEngine;

public class InGameMenuAnim : MonoBehaviour {

	public Vector3 Delta;
	Vector3 OutPos;
	Vector3 InPos;

	float DTime;
	public int ThisStt; 

	UIWidget Widget;
	Color ThisColor;

	public bool AlphaAnimate=true;
	public bool IsWidget=true;
	// Use this for initialization
	void Awake () {
		OutPos=transform.localPosition+Delta;
		InPos=transform.localPosition;
		if(IsWidget){
			Widget=GetComponent<UIWidget>();
			ThisColor=Widget.color;
		}
	}

	void Start(){

	}

	/// <summary>
	/// Each enable restarts from the offset position and, with alpha animation, fully transparent.
	/// </summary>
	void OnEnable(){
		transform.localPosition=OutPos;
		ThisColor.a=0;
		if(AlphaAnimate&&IsWidget)
			Widget.color=ThisColor;
	}

	// Update is called once per frame
	void Update () {
		DTime=Mathf.Min(0.04f,Time.unscaledDeltaTime);
		if(Menu.MenuState!=ThisStt){
			// Each frame covers a share of the remaining distance, at most 16% under the 0.04 cap,
			// so motion slows near the target.
			transform.localPosition+=(OutPos-transform.localPosition)*DTime*4;	
			if(AlphaAnimate&&IsWidget){
					ThisColor.a=Mathf.Clamp01(ThisColor.a-DTime*10);
					Widget.color=ThisColor;
			}
		}
		else{
			transform.localPosition+=(InPos-transform.localPosition)*DTime*4;
			if(AlphaAnimate&&IsWidget){
					ThisColor.a=Mathf.Clamp01(ThisColor.a+DTime*3);
					Widget.color=ThisColor;
			}		
		}
	}
}
