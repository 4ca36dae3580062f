/*
 * Slides a menu item between its home position and an offset position, depending on whether the
 * shared static screen index equals its ThisStt. Each frame it eases toward the target and fades
 * the material alpha by distance. The static starts at -1 so items begin out, and after one second
 * any out item sets it to screen 0.
 */
using UnityEngine;

public class MenuItemAmim : MonoBehaviour {
	public static int MainMeunuStt = -1;
	public int ThisStt = 0;
	
	public Vector3 OutDeltaPos;
	
	Vector3 InPos;
	Vector3 OutPos;
	float PosDist;

	public GameObject ItemVisualObj;

	public GameObject ItemVisualObjB;

	Color ThisColor = new Color();
	public float OutTransparency;

	float BeginT;
	void Start(){
		BeginT = Time.unscaledTime;
		InPos = transform.localPosition;
		OutPos = transform.localPosition + OutDeltaPos;
		PosDist = Vector3.Distance(InPos, OutPos);


		ThisColor = ItemVisualObj.renderer.material.color;
		if(MainMeunuStt != ThisStt){
			transform.localPosition = OutPos;
			ThisColor.a = 0;
		}else{
			transform.localPosition = InPos;
			ThisColor.a = 1;
		}
		ItemVisualObj.renderer.material.color = ThisColor;
	}

	

	float DTime;
	private bool IsAtOut = false;
	void Update () {
		// The step is capped at 0.04 s, and the factor 4 closes 4·dt of the remaining gap per
		// frame, for example 16% at the cap.
		DTime = Mathf.Min(.04f,Time.unscaledDeltaTime);

		if(MainMeunuStt != ThisStt){
			transform.localPosition += (OutPos - transform.localPosition) * DTime *4;
			ItemVisualObj.renderer.material.color = ThisColor;

			if(MainMeunuStt == -1 && BeginT +1 < Time.unscaledTime){
				MainMeunuStt = 0;
			}

			// Within 1/20 of the full travel the item counts as out, and its renderer and collider
			// are disabled so it can't be tapped. Both are re-enabled when its screen is selected
			// again.
			if(!IsAtOut && Vector3.Distance(transform.localPosition, OutPos) < PosDist/20){
				IsAtOut = true;
				
				if(gameObject.renderer != null){
					gameObject.renderer.enabled = false;
				}
				if(collider != null){
					collider.enabled = false;
				}
			}
		}else{
				if(IsAtOut){
					IsAtOut = false;

					if(gameObject.renderer != null){
						gameObject.renderer.enabled = true;
					}
					if(collider != null){
						collider.enabled = true;
					}
				}

				transform.localPosition += (InPos - transform.localPosition) * DTime *4;
		}

		// Alpha is the distance from the out position divided by the full travel, so it is 1 at
		// home and 0 when out.
		ThisColor.a = (OutPos - transform.localPosition).magnitude / PosDist;
		ItemVisualObj.renderer.material.color = ThisColor;


		if(ItemVisualObjB != null){
			ItemVisualObjB.renderer.material.color = ThisColor;
		}
	}
}
