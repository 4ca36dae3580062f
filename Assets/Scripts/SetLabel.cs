/*
 * Each enable sets the UILabel to Strings.GetString for WhatLabel, passing CharPerLine.
 */
using UnityEngine;

public class SetLabel : MonoBehaviour {

	public int WhatLabel;
	public int CharPerLine=100;
	// Use this for initialization
	void Start () {
		
	}
	void OnEnable(){
		GetComponent<UILabel>().text=Strings.GetString(WhatLabel,CharPerLine);
	}
}
