/*
 * Moves this object's local position in a straight line from where it was to a target. T grows by
 * deltaTime × Speed, Sun.CalculateDir is called each frame, and the component disables itself at T
 * ≥ 1. Move restarts the motion, e.g. speed 0.15 takes about 6.7 s. The state is static, so only
 * the last instance to run Awake is moved.
 */
using UnityEngine;

public class SunMover : MonoBehaviour {

	static Vector3 PosToLerp,mainPos;
	static float T,Speed = 1.0f;
	static SunMover main;
	void Start () {
	
	}
	void Awake()
	{
		main = this;
	}
	// Update is called once per frame
	void Update () {
		T += Time.deltaTime*Speed;
		main.transform.localPosition = Vector3.Lerp(mainPos,PosToLerp,T);
		Sun.CalculateDir();
		if(T >= 1.0f) main.enabled = false;
	}
	public static void Move(Vector3 pos,float S)
	{
		mainPos = main.transform.localPosition;
		PosToLerp = pos;
		T = 0.0f;
        Speed = S;
		main.enabled = true;
	}
}
