/*
 * Drags this handle by the pointer's movement since OnDown, keeping it within 60 units of its
 * start position.
 */
using UnityEngine;

public class Stick : MonoBehaviour {

	Vector3 MainPos;
	Vector3 OnDownMPos;
	// Use this for initialization
	void Start () {
		MainPos=transform.position;
	}
	
public void OnClick(){
		Debug.Log("Clicked!");
	}
	public void OnDrag(){
		Debug.Log("Dragging!");
		transform.position=MainPos+(Input.mousePosition-OnDownMPos);
		// A drag of (80,60) becomes (48,36).
		if((transform.position-MainPos).magnitude>60){
			transform.position=MainPos+(transform.position-MainPos).normalized*60;
		}
	}
	public void OnDown(){
		OnDownMPos=Input.mousePosition;
	}
}
