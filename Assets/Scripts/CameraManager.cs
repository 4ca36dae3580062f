/*
 * Static hub through which other scripts reach the camera, hands, fader and blood screen, switch
 * the view between normal, Tirbar and TBT modes, and run the game-over flow. Awake copies
 * inspector arrays into statics, while CameraMan and DieVisuals put themselves into CamMan and
 * DieV from their own Awake. Each mode switch sets CameraAngler.Work, Stater.Mode and the hands'
 * CameraLerper together. DisableTirbarMode relies on the parent saved by EnableTirbarMode.
 */
using UnityEngine;
using System.Collections;

// This class manages camera transitions and collects camera related scripts.
// Also converts camera to tribar mode or normal.

public class CameraManager : MonoBehaviour
{
	public static CameraMan CamMan;
	public static Camera MainCameraObj;
	public static DieVisuals DieV;
	public static GameObject[] SunStuff;
	public static CameraManager main;
	public static GameObject FPS_Cam;
	private static Transform LastCameraParent;
	private static Quaternion LastCameraRot;
	private static Vector3 LastCameraPos;
	public static GameObject Hands;
	public static Stater Sttr;
	public static GameObject GunAim;
	public GameObject[] SunStuffEditor;
	public static bool isOver;
	public static Fader Fdr;
	public static BloodScreen BloodS;

	// Some levels requires lose text.
	public static string LoseText = "";
	public int[] LevelLoseTextIDs;
	public static int[] _LevelLoseTextIDs;

	private void Awake ()
	{
		SunStuff = SunStuffEditor;
		main = this;
		// FPS_Cam is set only when this camera has a parent; EnableTirbarMode later puts the
		// camera back under it.
		if (main.transform.parent!=null) 
			FPS_Cam = main.transform.parent.gameObject;
		
		// Statics keep their values across scene loads, so a lose text left from an earlier level
		// is cleared here.
		LoseText = "";

		MainCameraObj = Camera.main;

		_LevelLoseTextIDs = LevelLoseTextIDs;
	}

	// Use this for initialization
	private void Start ()
	{
		isOver = false;
	}	

	public static void SetAimActive (bool A)
	{
		GunAim.SetActive(A);
	}

	// If graphic level allows set blood leaks on screen.
	public static void BloodifyScreen (float Amount)
	{
		if (GraphicManager.GraphicLevel > Statics.Lvl_ScreenBlood)
			BloodS.Bloodify(Amount);
	}

	public static void DirectBloodifyScreen ()
	{
		if (GraphicManager.GraphicLevel > Statics.Lvl_ScreenBlood)
			BloodS.DirectBloodify();
	}

	public static void FadeToBlack ()
	{
		Fdr.FadeToBlack();
	}
	
	public static void FadeBack ()
	{
		Fdr.FadeBack();
	}

	public static void ShockScreen ()
	{
		// A static method cannot start a coroutine by itself, so the fader's Shock routine runs on
		// the main instance.
		main.StartCoroutine(Fdr.Shock());
	}

	public static void EnableCameraMan (GameObject Target)
	{
		// Unparenting lets CameraMan place the camera in world space instead of being carried by a
		// parent.
		CamMan.gameObject.transform.parent = null;
		CamMan.enabled = true;
	}

	public static void EnableCameraMan ()
	{
		CamMan.gameObject.transform.parent = null;
		CamMan.enabled = true;
	}

	public static void DisableCameraMan ()
	{
		CamMan.enabled = false;
	}

	public static void DieVisually (Transform Killer)
	{
		// DieV is enabled first because its Update moves the view toward the spot that DieVisual
		// computes.
		DieV.enabled = true;
		DieV.DieVisual(Killer);
		GameOver("You Died!");
		Hands.SetActive(false);
	}

	public static void EnableSunFlare()
	{
		if (Sun.SunObjS==null) return;
		Sun.SunObjS.gameObject.SetActive(true); // Flare
		
		Sun.mainObj.gameObject.SetActive(true); // Sun light
		
		foreach (GameObject G in SunStuff)
		{
			G.SetActive(true);
		}
	}

	public static void DisableSunFlare()
	{
		if (!Sun.SunObjS) return;
		Sun.mainObj.gameObject.SetActive(false);
			
		Sun.SunObjS.gameObject.SetActive(false);
		
		foreach (GameObject G in SunStuff)
		{
			G.SetActive(false);
		}
	}

	public static void EnableTirbarMode ()
	{
		// Saved so that DisableTirbarMode can put Hands back under the same parent.
		LastCameraParent = Hands.transform.parent;
		
		Stater.Mode = 1;
		CamMan.enabled = false;
		CamMan.transform.localEulerAngles = new Vector3(0,270,0);

		Hands.transform.position = main.transform.position;
		main.transform.parent = FPS_Cam.transform;
		Hands.SetActive(true);

		FieldOfViewUpdater.SetFieldOfView(40);

		UIManager.EnableControls("Tirbar");

		CameraAngler.Work = false;
	}
	
	public static void DisableTirbarMode ()
	{
		Hands.transform.parent = LastCameraParent;

		PlayerHands.main.PlayQueued("Player_DushkaOut");

		CameraLerper CL = Hands.GetComponent<CameraLerper>();
		CL.LerpLocally = true;
		CL.PosToLerp = Vector3.zero;
		// Hands lerp back to the parent's local origin while turning to face the parent's forward
		// direction.
		CL.RotToLerp = Quaternion.LookRotation(LastCameraParent.transform.forward);
		CL.enabled = true; 
		
		FieldOfViewUpdater.SetFieldOfView(60.0f);
		
		Stater.Mode = 0;
		
		UIManager.DisableControls("Tirbar");

		CameraAngler.Work = true;
	}

	public static void EnableTBT (Vector3 PosToGo, Quaternion Rot)
	{
		Debug.Log("EnableTBT");
		CameraAngler.Work = false;
		InputManager.Work = false;

		Stater.Mode = 1;
        MNGR.TBTMode = 1;

		PlayerHands.main.SetHandObj(0);

		CameraLerper CL = Hands.GetComponent<CameraLerper>();

		LastCameraRot = Hands.transform.rotation;
		LastCameraPos = Hands.transform.position;

		CL.PosToLerp = PosToGo;
		CL.RotToLerp = Rot;
		CL.LerpLocally = false;
		// CameraLerper raises T by Speed per second, so at 3 the target pose is reached after
		// about 0.33 s and the lerp stops when T reaches 1.5, at 0.5 s.
		CL.Speed = 3.0f;
		CL.enabled = true;
	}

	public static void DisableTBT ()
	{
		Debug.Log("DisableTBT");
		Debug.Log("ResetCamPosOf Drag");

		CameraAngler.VectorAngle = new Vector3(0,0,0);
		
		Stater.Mode = 0;
		MNGR.TBTMode = 0;

		PlayerHands.main.DisableHandObjs();

		CameraLerper CL = Hands.GetComponent<CameraLerper>();
		// With a Target set, CameraLerper pulls Hands back to the parent's world pose, at the
		// Speed left by EnableTBT.
		CL.Target = Hands.transform.parent.gameObject;
		CL.LerpLocally = false;
		CL.enabled = true;
		
		PlayerHands.main.Play("Player_HandsOut");

		// Sttr.ManageState runs 0.8 s later, after a lerp at speed 3, which ends at 0.5 s, has
		// finished.
		main.StartCoroutine(ContinueTBTDisable());

		CameraAngler.Work = true;
		InputManager.Work = true;
	}

	private static IEnumerator ContinueTBTDisable ()
	{
		yield return new WaitForSeconds(0.8f);

		Sttr.ManageState(true);
		
		CameraAngler.Work = true;

		InputManager.Work = true;
	}

	public static void EnableShooting ()
	{
		PlayerHands.main.Play("Player_AK47Side");
		PlayerHands.main.GetComponent<PlayerShooting>().enabled = true;
	}
	
	public static void DisableShooting ()
	{
		if (PlayerHands.main)
		{
			PlayerHands.main.Play("Player_HandsOut");
			PlayerHands.main.GetComponent<PlayerShooting>().enabled = false;
		}
	}

	public static void GameOver (string message)
	{
		DifficultyManager.MakeItEasier();
		MNGR.player.audio.Stop();
		isOver = true;
				
		// Lose text order: a non-empty LoseText comes first, then the level's text IDs, then the
		// message passed in.
		if (LoseText == string.Empty)
		{
			if (_LevelLoseTextIDs.Length>0)
			{
				if (_LevelLoseTextIDs.Length==1)
				{
					main.StartCoroutine(Menu.main.DeadShow(Strings.GetString(_LevelLoseTextIDs[0], 100)));
				}else{
					// Random.Range with int bounds excludes the upper bound, so with three IDs the
					// index is 0, 1 or 2.
					main.StartCoroutine(Menu.main.DeadShow(Strings.GetString(_LevelLoseTextIDs[Random.Range(0, _LevelLoseTextIDs.Length)], 100)));	
				}
			}else{
				main.StartCoroutine(Menu.main.DeadShow(message));
			}
		}else{
			main.StartCoroutine(Menu.main.DeadShow(LoseText));
		}
	}
}
