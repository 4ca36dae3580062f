/*
 * Shows Lbl at full alpha when the UnlockedExtreme pref is 1 and at half alpha otherwise, keeping
 * its RGB.
 */
using UnityEngine;

public class ExtremeModeBtn : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        ThisColor = Lbl.color;
		if (PlayerPrefs.GetInt("UnlockedExtreme", 0) == 1)
		{
            ThisColor.a = 1;
            Lbl.color = ThisColor;

		}
        else
        {
            ThisColor.a = 0.5f;
            Lbl.color = ThisColor;
        }
    }
    public TextMesh Lbl;
    Color ThisColor;
 
}
