/*
 * Turns touches into a camera drag and on-screen button flags each frame. FingersInfo keeps each
 * finger's last position and time by finger id. Horizontal movement is subtracted into MDeltaPos.y
 * and vertical movement added into MDeltaPos.z. The result goes through Tirbar.CalcGunDrag into
 * CameraAngler.VectorAngle. Fingers on the right half also set the static Button flags, and
 * Button1 advances the Stater.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	// Use this for initialization
	private Stater Sttr;

	//MousePos
	private Vector3 MFirstPos,MDeltaPos,JSMainPos;

	//PadPos
	private bool isPadTouched,isPadOld;
	private Vector3 OldPadPos;
	public static bool Work = true;
	// Multitouch, indexed by finger id
	// x => PosX
	// y => PosY
	// z => Time
	
	private Vector4[] FingersInfo = new Vector4[10];
	private float LastFingerDownTime = -100.0f;
	
	
	private Vector2 LeftFingerPos,RightFingerPos,OldFingerPos;
	
	/// <summary>
	/// Worked out once when the object is created, with integer division, e.g. width 1280 gives
	/// 256.
	/// </summary>
	private float oneFifthfWidth = Screen.width / 5;
	private float oneThirdOfHeight = Screen.height / 3;
	
	public static bool Button0,Button1,Button2;
	void Start () {
		Sttr = this.GetComponent<Stater>();
	}
	
	void OnEnable()
	{

	}
	// Update is called once per frame
	void Update () {


		if(!Work)
			return;
		
		// Reset every frame, so a flag is true only in frames where a matching touch is processed.
		Button0 = Button1 = Button2 = false;
		
		MDeltaPos.y = 0.0f;
		MDeltaPos.z = 0.0f;
		
		for (int i = 0; i < Input.touches.Length; i++) 
		{
			
			Touch t = Input.touches[i];
			if(t.phase == TouchPhase.Began)
			{
				FingersInfo[t.fingerId].x = t.position.x;
				FingersInfo[t.fingerId].y = t.position.y;
				FingersInfo[t.fingerId].z = Time.time;
			}
			
			if(t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
			{
				// If the stored sample is more than 0.2 s old, the baseline moves to the current
				// position, so this touch adds no delta.
				if(FingersInfo[t.fingerId].z <  Time.time - 0.2f)
				{
					FingersInfo[t.fingerId].x = t.position.x;
					FingersInfo[t.fingerId].y = t.position.y;
				}
				// Delta since the previous frame; on the Began frame the stored position equals
				// the current one, so it is zero.
				MDeltaPos.y -= (t.position.x - FingersInfo[t.fingerId].x);
				MDeltaPos.z += (t.position.y - FingersInfo[t.fingerId].y);
				
				// The test uses the stored position from before this frame's update below.
				if(FingersInfo[t.fingerId].x > Screen.width/2)
				{
					GetButton(new Vector2(FingersInfo[t.fingerId].x,FingersInfo[t.fingerId].y));
					Debug.Log("YES");
				}
				
			}
			
			// Stored for every phase, including Ended and Canceled, as the baseline for the next
			// frame.
			FingersInfo[t.fingerId].x = t.position.x;
			FingersInfo[t.fingerId].y = t.position.y;
			FingersInfo[t.fingerId].z = Time.time;
			
		}
		MDeltaPos.x = 0.0f;
		
		CameraAngler.VectorAngle += Tirbar.CalcGunDrag(MDeltaPos);
		
		if(Button1 && Sttr.enabled)
			Sttr.ManageState(false);
		
	}

	/// <summary>
	/// Screen y starts at the bottom. In the right fifth, the bottom third is button 0 and the
	/// middle third is button 1. In the fourth fifth, the bottom third is button 2. Returns -99
	/// when no region matches. Example at 1280×720: x&gt;1024 with y&lt;240 gives 0.
	/// </summary>
	int GetButton(Vector2 PosOnScreen)
	{
		int ret = -99;
		if(PosOnScreen.x > oneFifthfWidth*4.0f && PosOnScreen.y < oneThirdOfHeight)
		{
			ret = 0;
			Button0 = true;
		}
		else if(PosOnScreen.x > oneFifthfWidth*4.0f && PosOnScreen.y > oneThirdOfHeight && PosOnScreen.y < oneThirdOfHeight*2.0f)
		{
			ret = 1;
			Button1 = true;
		}
		else if(PosOnScreen.x > oneFifthfWidth*3.0f && PosOnScreen.y < oneThirdOfHeight)
		{
			ret = 2;
			Button2 = true;
		}
		return ret;
	}
}
