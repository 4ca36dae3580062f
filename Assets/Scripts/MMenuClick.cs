/*
 * Handles all touch input on the main menu. A vertical drag with inertia scrolls the level list,
 * and a release that barely moved is raycast against UI colliders and routed by collider name.
 * Screens are switched by writing MenuItemAmim.MainMeunuStt, which each MenuItemAmim reads to
 * slide in or out. DragColl is switched on only for the level-list screen, so drag raycasts hit
 * only there. A chosen level name waits in the static LevelToLoad until the LoadLevel button
 * starts it, provided lives remain.
 */
using UnityEngine;
using System.Collections;

public class MMenuClick : MonoBehaviour {
	public GameObject Levels;
	
	LayerMask DragColliderMask;
	LayerMask ClickColliderMask;

	Vector3 DownPoint;
	Vector3 LastPoint;

	public static string LevelToLoad = "";

	Vector3 MousDownPos;

	Vector3 PosToApply;

	public GameObject DragColl;

	int IsGameUnlocked = 0;
	int DPrefs = 4;
	int ClickCounterForLoad = 0;

	bool IsFirstBuyClick = true;

	string LastClickedLevel = "";

	float Speed;

	public GameObject Btn_Telegram;
	public GameObject Btn_Instagram;
	public GameObject Btn_Rate;
	public GameObject Btn_Video;

	void Start () {
		Btn_Telegram.SetActive(PlayerPrefs.GetInt("JoinedTelegram", 0) == 0);
		Btn_Instagram.SetActive(PlayerPrefs.GetInt("JoinedInstagram", 0) == 0);
		Btn_Rate.SetActive(PlayerPrefs.GetInt("RatedApp", 0) == 0);

		// Low gravity applies while in the menu scene, and LoadLevel restores standard gravity
		// before leaving.
		Physics.gravity = new Vector3(0, -0.3f, 0);

		// Drag raycasts hit only the TransparentFX layer and tap raycasts only the UI layer, so
		// the drag surface does not intercept button taps.
		DragColliderMask = 1 << LayerMask.NameToLayer("TransparentFX");
		ClickColliderMask = 1 << LayerMask.NameToLayer("UI");

		PosToApply = Levels.transform.localPosition;
		LastPoint = Levels.transform.localPosition;
	}

	public Level[] LevelCodes;

	void OnEnable(){
		Time.timeScale = 1;
	}


	//Drag View

	string tmpDP = "";
	void Update () {
		//drag
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 10, DragColliderMask)) {
				LastPoint = hit.point;
				DownPoint = hit.point;

				MousDownPos = Input.mousePosition;
			}
		}
		if(Input.GetMouseButton(0)){
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 10, DragColliderMask)) {
				// Speed is a running average of the per-frame drag delta, with the old value
				// halved each frame, and it becomes the fling velocity on release.
				Speed = (Speed + (hit.point.y - LastPoint.y))/2;

				PosToApply.y += hit.point.y - LastPoint.y;
				// The list's scroll range is clamped to 0..0.135 local units.
				PosToApply.y = Mathf.Clamp(PosToApply.y, 0, 0.135f);

				Levels.transform.localPosition = PosToApply;
				LastPoint = hit.point;
			}
		}else{
			// Multiplying by 60 makes one frame at 60 fps move by exactly Speed, using unscaled
			// time.
			PosToApply.y += Speed * Time.unscaledDeltaTime * 60;
			PosToApply.y = Mathf.Clamp(PosToApply.y, 0, 0.135f);

			Levels.transform.localPosition = PosToApply;

			// Friction moves Speed toward zero by 0.03 per second, and anything within ±0.002
			// snaps to 0 so the scrolling settles.
			if(Speed > 0){
				Speed -= Time.deltaTime * 0.03f;
			}else if(Speed < 0){
				Speed += Time.deltaTime * 0.03f;
			}
			if(Speed < 0.002f && Speed > -0.002f){
				Speed = 0;
			}
		}


		//click
		if(Input.GetMouseButtonUp(0) && Vector3.Distance(LastPoint, DownPoint) < 0.01f){
			// A release counts as a tap only if the drag points are less than 0.01 apart, and
			// those points update only when the drag raycast hits.
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 10, ClickColliderMask)) {
				if(hit.collider.name == "Btn_GotoChapter"){
					// Every level re-runs CheckUnlock after the difficulty changes, because its
					// lock state reads the key for that difficulty.
					DifficultyManager.IsExtreme = false;
					foreach(Level LevelCode in LevelCodes){
						LevelCode.CheckUnlock();
					}
					MenuItemAmim.MainMeunuStt = 1;
					DragColl.SetActive(true);
				}else if(hit.collider.name == "Btn_BackTo0"){
					MenuItemAmim.MainMeunuStt = 0;
					DragColl.SetActive(false);
				}else if(hit.collider.name == "Btn_BackTo1"){
				Debug.Log("1111");
					MenuItemAmim.MainMeunuStt = 1;
					DragColl.SetActive(true);
				}else if(hit.collider.name == "Btn_BackTo2"){
					MenuItemAmim.MainMeunuStt = 2;
					DragColl.SetActive(false);
				}else if(hit.collider.name == "Btn_GoToSettings"){
					MenuItemAmim.MainMeunuStt = 2;
					DragColl.SetActive(false);
				}else if(hit.collider.name == "Btn_Languages"){
					MenuItemAmim.MainMeunuStt = 3;
					DragColl.SetActive(false);
				}else if(hit.collider.name == "Btn_DeletePrefs"){
					// Deleting prefs takes four taps. The first tap stores the label text, each
					// tap shows the remaining count, e.g. "(3)", and at 0 all prefs except
					// Language are wiped and the scene reloads.
					if(DPrefs == 4){
						tmpDP = hit.collider.transform.FindChild("Text").GetComponent<TextMesh>().text;
					}
					hit.collider.transform.FindChild("Text").GetComponent<TextMesh>().text = tmpDP + " (" + (DPrefs-=1) + ")";
					if(DPrefs <= 0){
						int tmpLang = PlayerPrefs.GetInt("Language", 0);
						PlayerPrefs.DeleteAll();
						PlayerPrefs.SetInt("Language", tmpLang);

						MenuItemAmim.MainMeunuStt = 0;
						Application.LoadLevel(Application.loadedLevel);
						Debug.Log("Prefs Deleted");
					}
				}else if(hit.collider.name == "Btn_AboutUs"){
					MenuItemAmim.MainMeunuStt = 4;
					DragColl.SetActive(false);
				}else if(hit.collider.name == "Btn_GoToMaster"){
					// Extreme mode opens only when UnlockedExtreme is 1.
					if(PlayerPrefs.GetInt("UnlockedExtreme", 0) == 1){
						DifficultyManager.IsExtreme = true;
						foreach(Level LevelCode in LevelCodes){
							LevelCode.CheckUnlock();
						}
						MenuItemAmim.MainMeunuStt = 1;
						DragColl.SetActive(true);
					}
				}else if(hit.collider.name == "Btn_English"){
					Strings.SetLang(0);
				}else if(hit.collider.name == "Btn_Turkish"){
					Strings.SetLang(1);
				}else if(hit.collider.name == "Btn_Persian"){
					Strings.SetLang(2);
				}else if(hit.collider.name.Substring(0,3) == "Lvl"){
					int tmpNum = 0;
					// The level number is the single character at index 4 of the name. If it fails
					// to parse, tmpNum stays 0 and the check below passes.
					int.TryParse(hit.collider.name.Substring(4,1), out tmpNum);
					// A locked level also opens once more than 30 taps on that same level have
					// been counted. Tapping a different locked level resets the count, and each
					// locked tap replays the fade.
					if(PlayerPrefs.GetInt("CurrentLevel"+DifficultyManager.IsExtreme, 1) >= tmpNum || IsGameUnlocked > 30){
						LevelToLoad = hit.collider.name;
						MenuItemAmim.MainMeunuStt = 5;
					}else{
						if(LastClickedLevel != hit.collider.name){
							IsGameUnlocked = 0;
						}
						LastClickedLevel = hit.collider.name;
						Level tmpLev = hit.collider.GetComponent<Level>();
						tmpLev.StopAllCoroutines();
						StartCoroutine(tmpLev.BWEffect());
						IsGameUnlocked++;
					}
				}else if(hit.collider.name == "LoadLevel"){
					// More than 40 taps on the load button grant 10 lives and reset the counter.
					// The level loads only while at least one life remains.
					ClickCounterForLoad++;
					if(ClickCounterForLoad > 40){
						ClickCounterForLoad = 0;
						PlayLifes.LifeAdd(10);
					}

					if(PlayLifes.CurrentLifes.Get() > 0){
						LoadLevel(LevelToLoad);
					}
				}else if(hit.collider.name == "Btn_FastLife"){
					MenuItemAmim.MainMeunuStt = 6;
				}else if(hit.collider.name == "Btn_Telegram"){
					// SocialAct tests connectivity first, and only then opens the link and hides
					// the button.
					StartCoroutine(SocialAct("JoinedTelegram", "https://telegram.me/sampledev", hit.collider.gameObject));
				}else if(hit.collider.name == "Btn_Instagram"){
					StartCoroutine(SocialAct("JoinedInstagram", "instagram://user?username=sampledev", hit.collider.gameObject));
				}else if(hit.collider.name == "Btn_Rate"){
					StartCoroutine(SocialAct("RatedApp", "market://details?id=com.sampledev.khak", hit.collider.gameObject));

				}else if(hit.collider.name == "Btn_Video"){
					// The video button is hidden for 5 seconds while the ad is shown.
					StartCoroutine(DisableForSeconds(5, Btn_Video));
					Camera.main.GetComponent<AdInit>().ShowVideo();
				}else if(hit.collider.name == "LorlatixAd"){
					hit.collider.gameObject.GetComponent<LorlatixGameBtn>().OnClick();
				}else if(hit.collider.name == "Btn_Buy"){
					// The first buy tap only asks the store whether product 0 is already owned,
					// and every later tap starts the purchase.
					if(IsFirstBuyClick){
						Debug.Log("Buy Check");
						IsFirstBuyClick = false;
						GameObject.Find("com.bobardo IAB").GetComponent<InAppStore>().checkIfUserHasProduct(0);
					}else{
						Debug.Log("Buy");
						GameObject.Find("com.bobardo IAB").GetComponent<InAppStore>().purchaseProduct(0);
					}
				}
			}
		}

		// The back key returns to screen 0 from any other screen.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(MenuItemAmim.MainMeunuStt > 0){
				MenuItemAmim.MainMeunuStt = 0;
			}
		}
	}

	IEnumerator DisableForSeconds(int Seconds, GameObject Obj){
		Obj.SetActive(false);
		yield return new WaitForSeconds(Seconds);
		Obj.SetActive(true);
	}

	public static bool ConnectedToNet = false;
	/// <summary>
	/// Posts a placeholder form only to test the connection. On error it shows a hint string on the
	/// button and leaves the button visible. On success it hides the button and opens the link,
	/// then after 2 seconds grants 2 lives and saves the key, so Start keeps that button hidden on
	/// later runs.
	/// </summary>
	IEnumerator SocialAct(string KeyToDisable,string LinkToOpen, GameObject Btn){
		WWWForm form = new WWWForm();
		form.AddField( "Tmp", "Tmp");
		
		//To check if was connected to loag in
		WWW w = new WWW("http://sampledev.example/games/khak/NetCheck.php", form);
		
		yield return w;
		
		if (!string.IsNullOrEmpty(w.error)){
			print (w.error);
			ConnectedToNet = false;
			Btn.transform.FindChild("Text-hint").GetComponent<TextMesh>().text = Strings.GetString(106,50);
		}else{
			ConnectedToNet = true;
			Btn.SetActive(false);
			
			MenuItemAmim.MainMeunuStt = 5;
			
			Application.OpenURL(LinkToOpen);
			yield return new WaitForSeconds(2);
			PlayLifes.LifeAdd(2);
			
			PlayerPrefs.SetInt(KeyToDisable, 1);
		}
	}

	/// <summary>
	/// Restores standard gravity, since Start lowered it for the menu.
	/// </summary>
	void LoadLevel(string LvlID) {
		Physics.gravity = new Vector3(0, -9.81f, 0);
		Application.LoadLevel(LvlID);
	}
}
