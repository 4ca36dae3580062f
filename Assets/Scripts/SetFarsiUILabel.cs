/*
 * Each enable sets the UILabel to Lang[2] of entry WhatLabel, fixed via PersianFix.
 */
using UnityEngine;

public class SetFarsiUILabel : MonoBehaviour {

	public int WhatLabel;
	public int CharPerLine=100;
	

	void Start () {
	}
	void OnEnable(){
		GetComponent<UILabel>().text=PersianFix.Persian.Fix(Strings.StringsArr[WhatLabel].Lang[2],CharPerLine);
	}
}
