/*
 * Eases Camera.main's field of view toward FoV, closing about three times the remaining gap per
 * second. It turns itself off once within 0.1 degrees, and SetFieldOfView sets a new goal and
 * wakes it.
 */
using UnityEngine;

public class FieldOfViewUpdater : MonoBehaviour
{
	public static FieldOfViewUpdater main;
	public static float FoV = 60;

	private void Awake ()
	{
		main = this;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (Mathf.Abs(FoV - Camera.main.fieldOfView) > 0.1f)
		{
			Camera.main.fieldOfView += (FoV - Camera.main.fieldOfView)* Time.deltaTime * 3;
		}else{
			enabled = false;
		}
	}

	public static void SetFieldOfView (float fov)
	{
		FoV = fov;
		main.enabled = true;
	}

}
