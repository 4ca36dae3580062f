/*
 * While MenuItemAmim.MainMeunuStt is 4, drifts this object along local x and adds vertical mouse
 * drags, wrapping between -0.6 and 5.1; otherwise parks it at -0.6.
 */
using UnityEngine;

public class AboutUs : MonoBehaviour {

	Vector3 ThisPos;

	float MouseLastY;

	// Use this for initialization
	void Start () {
		ThisPos=transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(MenuItemAmim.MainMeunuStt==4){
			ThisPos.x+=Time.deltaTime*0.075f;

			if(Input.GetMouseButtonDown(0)){
				MouseLastY=Input.mousePosition.y/Screen.height;
			}
			if(Input.GetMouseButton(0)){
				// A drag over the full screen height moves x by about 0.67.
				ThisPos.x+=(((Input.mousePosition.y/Screen.height)-MouseLastY)/1.5f);
				MouseLastY=Input.mousePosition.y/Screen.height;
			}	

			transform.localPosition=ThisPos;
			if(ThisPos.x>5.1f){
				ThisPos.x=-.6f;
			}
			else if(ThisPos.x<-.6f){
				ThisPos.x=5.1f;
			}
		}
		else{
			ThisPos.x=-.6f;
			transform.localPosition=ThisPos;
		}
	}

}
