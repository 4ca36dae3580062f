/*
 * On each enable, fills the TextMesh with Lang[2] of entry WhatLabel, run through
 * PersianFix.Persian.Fix with CharPerLine.
 */
using UnityEngine;

public class SetFarsiLabel : MonoBehaviour {

	public int WhatLabel;
	public int CharPerLine=100;
	
	// Use this for initialization
	void Start () {

	}
	void OnEnable(){
		GetComponent<TextMesh>().text=PersianFix.Persian.Fix(Strings.StringsArr[WhatLabel].Lang[2],CharPerLine);
	}
}
