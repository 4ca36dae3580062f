/*
 * Skips its first enable, then on each later enable hands its UITexture to the main camera's
 * GetScreenForUIBackground and turns that component on.
 */
using UnityEngine;

public class UI_BackGroundHelper : MonoBehaviour {

    bool FirstTime = true;

    void Start ()
    {
		
	}
	
	void OnEnable()
    {
        if (FirstTime)
        {
            FirstTime = false;
            return;
        }

        if(Camera.main)
        {
            GetScreenForUIBackground _BackGround = Camera.main.GetComponent<GetScreenForUIBackground>();
            _BackGround.texture = GetComponent<UITexture>();
            _BackGround.enabled = true;
        }
    }
}
