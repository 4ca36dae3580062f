/*
 * Fades this object's material once the player comes within Distance, then deactivates the object
 * when it is nearly transparent.
 */
using UnityEngine;

public class AlphaReducerDistance : MonoBehaviour {

    public float Distance = 10f;
    private Color ThisColor;
    private float Dist;
    private bool isCloseEnough;
	void Start () {
        ThisColor = renderer.material.color;
	}
	
	void Update () {
        Dist = Vector3.Distance(transform.position, MNGR.PlayerGObj.transform.position);
        if (Dist < Distance)
        {
            isCloseEnough = true;
        }
        // isCloseEnough is never cleared, so fading continues after the first approach. At 0.02
        // per frame, an alpha of 1.0 drops below 0.1 after 46 frames.
        if (isCloseEnough)
        {
            ThisColor.a -= 0.02f;
            renderer.material.color = ThisColor;
            if (ThisColor.a < 0.1)
            {         
                gameObject.SetActive(false);
            }
        }
	}
}
