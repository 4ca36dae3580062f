using UnityEngine;
// You can specify WhatToLerp to lerp different objects rather than current object on this script is attached (Default)
// Two option for lerping. 1st is Locally, 2nd is normal.
// What does Locally mean? It means that if parent of "WhatToLerp" is moved/rotated that it will effect currect location of the "WhatToLerp".
// Lerping speed can be modfied in the Editor with the "Speed" option.


public class CameraLerper : MonoBehaviour
{
	public GameObject WhatToLerp;
	public bool LerpLocally = true;
	public float Speed = 1;
	private bool Work = true;

	public Vector3 PosToLerp;
	public Quaternion RotToLerp;
	public GameObject Target;

	// First lerp position and rotation of WhatToLerp
	private Vector3 mainPos;
	private Quaternion mainRot;
	private float T;

	// Use this for initialization
	private void Start()
	{
	}


	private void OnEnable ()
	{
		Work = true;
		if (WhatToLerp == null)  // Set target to current object.
			WhatToLerp = gameObject;

		if (LerpLocally) // Set start local position or normal position to current position of Target
			mainPos = WhatToLerp.transform.localPosition;
		else
			mainPos = WhatToLerp.transform.position;

		mainRot = WhatToLerp.transform.rotation;
		T = 0;
	}

	private void OnDisable ()
	{
		Target = null; // Because it will work while Target isnt null.
	}

	// Update is called once per frame
	private void Update ()
	{
		if (!Work)
		{
			enabled = false;
			return;
		}
		T += Time.deltaTime * Speed;
		if (Target) // If we have a target
		{
			WhatToLerp.transform.position = Vector3.Lerp(mainPos, Target.transform.position, T);
			WhatToLerp.transform.rotation = Quaternion.Lerp(mainRot, Target.transform.rotation, T);
		} 
		else // If we dont have target. Just lerp using given criterias in the editor.
		{
			if (LerpLocally)
				WhatToLerp.transform.localPosition = Vector3.Lerp(mainPos, PosToLerp, T);
			else
				WhatToLerp.transform.position = Vector3.Lerp(mainPos, PosToLerp, T);

			WhatToLerp.transform.rotation = Quaternion.Lerp(mainRot, RotToLerp, T);
		}
		if (T >= 1.5f) 
			Work = false;
	}
}
