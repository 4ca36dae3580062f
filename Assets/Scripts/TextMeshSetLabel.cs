/*
 * On every enable, sets the sibling TextMesh text from Strings.GetString(WhatLabel, CharPerLine).
 */
using UnityEngine;

public class TextMeshSetLabel : MonoBehaviour {

    public int WhatLabel;
    public int CharPerLine = 100;

    void Start ()
    {
		
	}

    void OnEnable()
    {
        GetComponent<TextMesh>().text = Strings.GetString(WhatLabel, CharPerLine);
    }
}
