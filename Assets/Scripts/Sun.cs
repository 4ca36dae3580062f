/*
 * Shows, hides and places the sun glare sprites. Dir points from DirObj to SunObj and is
 * recomputed by CalculateDir, which SunMover also calls while moving the sun. Each frame the glare
 * is hidden when a SunBlocker collider lies within 50 units along Dir, or when the point Dir away
 * from the camera is nearer the forward marker than the back one. Otherwise SunReflection is
 * placed 0.3 from the camera along Dir and scaled, and both lens sprites are placed and scaled
 * from it.
 */
using UnityEngine;

public class Sun : MonoBehaviour {
	public GameObject SunObj,DirObj;
	public static GameObject SunObjS,DirObjS;
	public GameObject SunReflection,SunOnLense,SunOnLense2;

	public static Vector3 Dir;
	private LayerMask SunBlocker;
	private Vector3 DistanceFromCam;

	public GameObject forward,back;
	public static Sun mainObj;
	void Awake()
	{
		mainObj = this;
		
		// Unassigned references are found by name. forward and back are deactivated, but Update
		// still reads their positions.
		if(SunReflection == null) SunReflection = GameObject.Find("Sun");
		if(SunOnLense == null) SunOnLense = GameObject.Find("SunOnLense");
		if(SunOnLense2 == null) SunOnLense2 = GameObject.Find("SunOnLense2");
		if(forward == null) forward = GameObject.Find("forward");
		if(back == null) back = GameObject.Find("back");
		forward.SetActive(false);
		back.SetActive(false);


	}
	void Start () {
		SunObjS = SunObj;
		DirObjS = DirObj;
		CalculateDir();
		SunBlocker = 1<<LayerMask.NameToLayer("SunBlocker");
		SuneOrginalSize = SunReflection.transform.localScale;
		
	}
	public static void CalculateDir()
	{
		Dir  =  (SunObjS.transform.position  -  DirObjS.transform.position);
	}
	private float SinMinusCam;
	private Vector3 SuneOrginalSize;
	private Vector3 Vec;
	// Update is called once per frame
	void Update () {
		// The sun offset carried along with the camera, compared with the two markers below.
		DistanceFromCam = Dir  +  Camera.main.transform.position;
		if(Physics.Raycast(Camera.main.transform.position,Dir,50.0f,SunBlocker) 
		   || (DistanceFromCam - back.transform.position).magnitude > (DistanceFromCam - forward.transform.position).magnitude
		   )
		{
			SunReflection.SetActive(false);
			SunOnLense.SetActive(false);
			SunOnLense2.SetActive(false);
		}
		else
		{
			SunReflection.SetActive(true);
			SunOnLense.SetActive(true);
			SunOnLense2.SetActive(true);
			SunReflection.transform.position = Camera.main.transform.position + Dir.normalized*0.3f;
			
			// Scales the local position so its z becomes -0.3, e.g. local z 0.15 gives factor -2.
			float x = -0.3f/SunReflection.transform.localPosition.z;
			SunReflection.transform.localPosition *= x;
			// Off-center distance minus 0.35, clamped to 0–0.6 and mapped to 1–4.6 times the
			// original size, e.g. 0.5 → 0.15 → 1.9.
			float Scale = SunReflection.transform.localPosition.magnitude - 0.35f;
			Scale = Mathf.Max(0.0f,Scale);
			Scale = Mathf.Min(0.6f,Scale);
			Scale = 1.0f + Scale*6.0f;
			SunReflection.transform.localScale = SuneOrginalSize*Scale;
			
			// Lens sprites sit on the opposite side of center at -0.3 and -0.1 of the reflection's
			// x and y, with the same z.
			Vec.x = SunReflection.transform.localPosition.x*-0.3f;
			Vec.y = SunReflection.transform.localPosition.y*-0.3f;
			Vec.z = SunReflection.transform.localPosition.z;
			SunOnLense.transform.localPosition = Vec;
			
			Vec.x = SunReflection.transform.localPosition.x*-0.1f;
			Vec.y = SunReflection.transform.localPosition.y*-0.1f;
			Vec.z = SunReflection.transform.localPosition.z;
			SunOnLense2.transform.localPosition = Vec;
			// Lens sprite size shrinks in inverse proportion to the reflection's distance from the
			// camera.
			SinMinusCam = 1.0f/(SunReflection.transform.position - Camera.main.transform.position).magnitude;
			Vec.x = SinMinusCam;
			Vec.y = SinMinusCam;
			Vec.z = SinMinusCam;
			SunOnLense.transform.localScale = Vec*0.12f;
			SunOnLense2.transform.localScale = Vec*0.05f;

		}

	}
}
