// The host's part of the example: builds each scene's objects from the game's own classes, as the
// scene files would (scenes are not written as files). Missing art is blank: clips and sounds get
// lengths, textures sizes.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The positions in BuildOrder are build indices: Application.loadedLevel and reloads by number
/// resolve through this list.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Order matters. For example, index 0 is PassCheck, 2 is Splash, 3 is MainMenu and 8 is Lvl06.
	/// </summary>
	public static readonly List<string> BuildOrder = new List<string> { "PassCheck", "Lvl01", "Splash", "MainMenu", "Lvl02", "Lvl03", "Lvl04", "Lvl05", "Lvl06", "Lvl07", "Lvl08" };

	public static void Build (string name)
	{
		// Every other name, including Lvl01 to Lvl08 and any unknown name, builds the same
		// chapter.
		switch (name)
		{
			case "PassCheck": PassCheck(); break;
			case "Splash": Splash(); break;
			case "MainMenu": MainMenu(); break;
			default: Chapter(); break;
		}
	}

	// ---- helpers ----
	public static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		// The parent is set before localPosition, so x, y and z are relative to the parent.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
	public static T Add<T> (GameObject g) where T : Component { return g.AddComponent<T>(); }
	public static Animation Clips (GameObject g, params string[] names)
	{
		Animation a = g.GetComponent<Animation>() ?? Add<Animation>(g);
		// Each clip has length 1 and is registered under its own name, which is the name later
		// lookups like animation["Cam_Fight"] use.
		foreach (string n in names) a.AddClip(new AnimationClip(n, 1), n);
		return a;
	}
	public static AudioClip Sound (string name) { return new AudioClip(name, 1); }
	public static GameObject Camera (GameObject parent = null)
	{
		GameObject cam = Obj("Main Camera", parent);
		// Tagged MainCamera so that Camera.main finds it.
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<AudioListener>(cam);
		return cam;
	}
	// a box collider on a layer, for taps and shots
	public static GameObject Box (string name, GameObject parent, float x, float y, float z, string layer, float size = 0.5f)
	{
		GameObject g = Obj(name, parent, x, y, z);
		g.layer = LayerMask.NameToLayer(layer);
		// The box's size gives x and y; it is only 0.05 deep along z, a flat target facing the
		// camera. The drag surface passes 20 for a large area.
		Add<BoxCollider>(g).size = new Vector3(size, size, 0.05f);
		Add<MeshRenderer>(g);
		return g;
	}
	static GameObject Label (string name, GameObject parent, string text = "", bool active = true)
	{
		GameObject g = Obj(name, parent);
		Add<UILabel>(g).text = text;
		// Labels built with active=false stay hidden until something switches them on.
		g.SetActive(active);
		return g;
	}
	static GameObject Text (string name, GameObject parent, string text = "")
	{
		GameObject g = Obj(name, parent);
		Add<TextMesh>(g).text = text;
		return g;
	}
	// an inactive template for a pool, with its components
	static GameObject Prefab (string name, GameObject parent, params Type[] components)
	{
		GameObject g = Obj(name, parent);
		foreach (Type t in components) g.AddComponent(t);
		// Deactivated after its components are added, so the template's components have already
		// woken. The copies PoolManager instantiates from it start inactive and wake only when
		// first shown.
		g.SetActive(false);
		return g;
	}
	static PoolManager.PoolItem Pool (PoolObj kind, GameObject prefab, int count)
	{
		// PoolManager.Awake makes Count copies and GetObject cycles through them, so Count limits
		// how many of a kind can be live before the oldest is reused.
		return new PoolManager.PoolItem { Kind = kind, Prefab = prefab, Count = count };
	}

	// ---- 0: the licence gate ----
	static void PassCheck ()
	{
		Camera();
		GameObject ui = Obj("UI Root");
		GameObject btn = Obj("Btn_Check", ui);
		// PassCheck2 gets its input field and four hidden outcome labels by reference. There is no
		// Strings component in this scene, so these texts stay as written.
		PassCheck2 pc = Add<PassCheck2>(btn);
		pc.Input_Password = Obj("Input_Password", ui);
		Add<UIInput>(pc.Input_Password);
		pc.Lbl_NetworkError = Label("Lbl_NetworkError", ui, "Network error", false);
		pc.Lbl_NotFound = Label("Lbl_NotFound", ui, "Password not found", false);
		pc.Lbl_Used = Label("Lbl_Used", ui, "Password used", false);
		pc.Lbl_Wait = Label("Lbl_Wait", ui, "Please wait", false);
	}

	// ---- 2: logos, then the first language ----
	static void Splash ()
	{
		Camera();
		// Strings is present here, so its Awake loads the saved language and its Update can reload
		// the splash after SetLang.
		Add<Strings>(Obj("Strings"));
		Add<SplashManager>(Obj("SplashManager"));
		Add<UnityAnalyticsIntegration>(Obj("Analytics"));
		GameObject ui = Obj("UI Root");
		GameObject panel = Obj("LanguagePanel", ui);
		Add<UIWidget>(panel);
		Add<InGameMenuAnim>(panel).ThisStt = 5;
		string[] langs = { "Btn_English", "Btn_Turkish", "Btn_Persian" };
		for (int i = 0; i < 3; i++)
		{
			// Button captions come from column 0 of rows 1, 18 and 19: i=0 gives row 1, i=1 gives
			// 17+1=18, and i=2 gives 19. Each language's name is therefore shown the same whatever
			// column is selected.
			GameObject b = Label(langs[i], panel, Strings.StringsArr[i == 0 ? 1 : 17 + i].Lang[0]);
			// Lang is the button's position, 0 to 2, the same numbering as Strings' columns.
			Add<SplashLanguageItem>(b).Lang = i;
			if (i == 2) Add<SetFarsiUILabel>(b).WhatLabel = 19;
		}
		panel.SetActive(false);
		// The logos are built last to first so each can reference the next: Logo1 leads to Logo2,
		// and Logo2 to the language panel. Only Logo1 starts active, and both start transparent.
		GameObject logo2 = Obj("Logo2", ui);
		Add<UITexture>(logo2).alpha = 0;
		Add<SplashItem>(logo2).NextItem = panel;
		logo2.SetActive(false);
		GameObject logo1 = Obj("Logo1", ui);
		Add<UITexture>(logo1).alpha = 0;
		Add<SplashItem>(logo1).NextItem = logo2;
	}

	// ---- 3: the main menu ----
	static MenuItemAmim Page (GameObject root, int stt)
	{
		GameObject p = Obj("Page" + stt, root);
		MenuItemAmim m = Add<MenuItemAmim>(p);
		// The page number goes into both its name (Page0, Page1, and so on) and ThisStt.
		m.ThisStt = stt;
		m.OutDeltaPos = new Vector3(0, 0, 20);
		m.ItemVisualObj = Obj("Visual", p);
		Add<MeshRenderer>(m.ItemVisualObj);
		return m;
	}

	static void MainMenu ()
	{
		GameObject cam = Camera();
		Add<AdInit>(cam);
		// A Strings component in the menu picks up DoReset and reloads the menu after a language
		// change.
		Add<Strings>(Obj("Strings"));
		Add<InAppStore>(Obj("com.bobardo IAB"));
		Add<NotificationMngr>(Obj("Notifications"));
		GameObject root = Obj("Menu Root");

		// page 0: the main page
		GameObject p0 = Page(root, 0).gameObject;
		// Buttons are colliders on the UI layer at z 5, named for their actions. The tap command
		// finds them by name, so names should be unique among active objects.
		Box("Btn_GotoChapter", p0, -3, 2, 5, "UI");
		Box("Btn_GoToSettings", p0, -2, 2, 5, "UI");
		Box("Btn_AboutUs", p0, -1, 2, 5, "UI");
		GameObject master = Box("Btn_GoToMaster", p0, 0, 2, 5, "UI");
		// The extreme-mode button's caption is a TextMesh on a child named Text.
		Add<ExtremeModeBtn>(master).Lbl = Add<TextMesh>(Obj("Text", master));
		GameObject telegram = Box("Btn_Telegram", p0, -3, 1, 5, "UI");
		Text("Text-hint", telegram);
		GameObject instagram = Box("Btn_Instagram", p0, -2, 1, 5, "UI");
		Text("Text-hint", instagram);
		GameObject rate = Box("Btn_Rate", p0, -1, 1, 5, "UI");
		Text("Text-hint", rate);
		GameObject video = Box("Btn_Video", p0, 0, 1, 5, "UI");
		GameObject buy = Box("Btn_Buy", p0, 1, 1, 5, "UI");
		GameObject fastLife = Box("Btn_FastLife", p0, 2, 1, 5, "UI");
		LorlatixMoreGames more = Add<LorlatixMoreGames>(Obj("MoreGames", p0));
		more.Btns = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// Both ad buttons are named LorlatixAd, at x -3 and -2 on row 0, with BtnID 1 and 2. A
			// lookup by name reaches only one of them.
			more.Btns[i] = Box("LorlatixAd", p0, -3 + i, 0, 5, "UI");
			Add<LorlatixGameBtn>(more.Btns[i]).BtnID = i + 1;
		}

		// page 1: the chapters, dragged up and down
		GameObject p1 = Page(root, 1).gameObject;
		Box("Btn_BackTo0", p1, -3, -2, 5, "UI");
		GameObject levels = Obj("Levels", p1);
		// the lives first: a deletion by the clicks is the frame's last word
		PlayLifes lifes = Add<PlayLifes>(Obj("PlayLifes"));
		MMenuClick click = Add<MMenuClick>(Obj("MenuClick"));
		click.Levels = levels;
		click.LevelCodes = new Level[8];
		for (int i = 0; i < 8; i++)
		{
			// Eight tiles on two rows of four. i%4*1.5 gives x -3, -1.5, 0 and 1.5, and 1 - i/4
			// with integer division gives y 1 then 0. For example, i=5 is Lvl06 at (-1.5, 0) with
			// LvlID 6.
			GameObject lvl = Box("Lvl0" + (i + 1), levels, -3 + i % 4 * 1.5f, 1 - i / 4, 5, "UI");
			Level l = Add<Level>(lvl);
			l.LvlID = i + 1;
			l.Lock = Obj("Lock", lvl);
			l.Img = Obj("Img", lvl);
			Add<MeshRenderer>(l.Img);
			click.LevelCodes[i] = l;
		}
		// A 20-unit drag surface on TransparentFX sits one unit behind the tiles at z 6; it starts
		// hidden.
		click.DragColl = Box("DragCollider", p1, 0, 0, 6, "TransparentFX", 20);
		click.DragColl.SetActive(false);

		// page 2: settings
		GameObject p2 = Page(root, 2).gameObject;
		Box("Btn_Languages", p2, -3, 2, 5, "UI");
		GameObject delete = Box("Btn_DeletePrefs", p2, -2, 2, 5, "UI");
		// The delete button's caption uses Strings row 20.
		Add<TextMeshSetLabel>(Text("Text", delete)).WhatLabel = 20;

		// page 3: languages
		GameObject p3 = Page(root, 3).gameObject;
		Box("Btn_English", p3, -3, 2, 5, "UI");
		Box("Btn_Turkish", p3, -2, 2, 5, "UI");
		Box("Btn_Persian", p3, -1, 2, 5, "UI");
		Box("Btn_BackTo2", p3, -3, -2, 5, "UI");
		// The language page title uses Strings row 17.
		Add<SetLabel>(Label("Lbl_Language", p3)).WhatLabel = 17;

		// page 4: about us, the credits scroll
		GameObject p4 = Page(root, 4).gameObject;
		Add<AboutUs>(Obj("Credits", p4, -0.6f, 0, 5));

		// page 5: start the chosen chapter; page 6: lives
		GameObject p5 = Page(root, 5).gameObject;
		GameObject load = Box("LoadLevel", p5, 2, -2, 5, "UI");
		Box("Btn_BackTo1", p5, -3, -2, 5, "UI");
		GameObject p6 = Page(root, 6).gameObject;
		// PlayLifes' labels are spread over pages: the count on page 5, the two timers on page 6,
		// and the buy notice on page 0, which starts hidden.
		lifes.Lbl_LifesCount = Text("Lbl_LifesCount", p5);
		lifes.Lbl_TimeToNext = Text("Lbl_TimeToNext", p6);
		lifes.Lbl_TimeToAll = Text("Lbl_TimeToAll", p6);
		// The start, fast-life and buy buttons built above are handed to PlayLifes by reference.
		lifes.Btn_BeginGame = load;
		lifes.Btn_FasterLife = fastLife;
		lifes.Btn_Buy = buy;
		lifes.Lbl_Buy = Text("Lbl_Buy", p0, "Thank you for buying");
		lifes.Lbl_Buy.SetActive(false);
		// The four link and video buttons from page 0 go to MMenuClick.
		click.Btn_Telegram = telegram;
		click.Btn_Instagram = instagram;
		click.Btn_Rate = rate;
		click.Btn_Video = video;

		// the shells that drop behind the menu, and their mirror
		Obj("Mirror", root, 0, -1, 8);
		Add<ParticleSystem>(Obj("ParticleContact", root));
		GameObject prefabs = Obj("Prefabs");
		// The shell template carries the Rigidbody that PookeManager pushes and spins, and an
		// AudioSource with playOnAwake off, so waking a copy plays nothing by itself.
		GameObject shell = Prefab("MenuPookeh", prefabs, typeof(MenuPukeh), typeof(Rigidbody), typeof(AudioSource));
		MenuPukeh pukeh = shell.GetComponent<MenuPukeh>();
		pukeh.ShadowObj = Obj("Shadow", shell);
		Add<MeshRenderer>(pukeh.ShadowObj);
		pukeh.Model = Obj("Model", shell);
		Add<MeshRenderer>(pukeh.Model);
		shell.audio.playOnAwake = false;
		// The mirror template; PookeManager sets its GOToMirror to the shell dropped with it.
		GameObject mirror = Prefab("MenuPookehR", prefabs, typeof(PookeMirror));
		PookeMirror pm = mirror.GetComponent<PookeMirror>();
		pm.Model = Obj("Model", mirror);
		Add<MeshRenderer>(pm.Model);
		GameObject drop = Obj("ShellDrop", root, 2, 2, 8);
		// PoolManager and PookeManager share the ShellDrop object, as PookeManager's GetComponent
		// needs, and shells drop from its position (2, 2, 8). With five of each kind and at most
		// one drop every 0.7 s, a shell is reused no sooner than 5 × 0.7 = 3.5 s after it fell.
		PoolManager pool = Add<PoolManager>(drop);
		pool.Items = new[] { Pool(PoolObj.MenuPookeh, shell, 5), Pool(PoolObj.MenuPookehR, mirror, 5) };
		PookeManager pooke = Add<PookeManager>(drop);
		pooke.LightObj = Obj("ShellLight", root);
		Add<MeshRenderer>(pooke.LightObj);
		// The flash starts hidden; LightAct shows it for four frames on each drop.
		pooke.LightObj.SetActive(false);
		MenugraphicManager graphics = Add<MenugraphicManager>(Obj("MenuGraphics"));
		// MenugraphicManager gets the same pool and two materials named High and Low.
		graphics.PM = pool;
		graphics.HighMat = new Material { name = "High" };
		graphics.LowMat = new Material { name = "Low" };
		graphics.ParticleSystems = new[] { Obj("MenuParticles", root) };
	}

	// ---- every chapter: the player, two shooting enemies, the pause menu ----
	public static CharacterPublics Enemy (string name, float x, float z)
	{
		GameObject e = Obj(name, null, x, 0, z);
		// Each enemy faces the player's rig at the origin. For (-0.25, 7), LookRotation of (0.25,
		// 0, -7) points back along -z.
		e.transform.rotation = Quaternion.LookRotation(new Vector3(-x, 0, -z));
		CharacterPublics cp = Add<CharacterPublics>(e);
		Add<AudioSource>(e).playOnAwake = false;
		Clips(e, "Character_IdleGun", "Character_ShootGun", "Character_ReloadGun", "Character_Run");
		Add<LorlatixAnimator>(e);
		// Idle and shooting behaviours start disabled; the only entry in CharacterActions is a
		// Shooting step with hasAK47 set.
		Add<CharacterIdle>(e).enabled = false;
		CharacterShooting cs = Add<CharacterShooting>(e);
		cs.enabled = false;
		// The muzzle point is 1.3 up and 0.6 forward and has its own AudioSource for the rifle
		// sound.
		cs.MPoint = Obj("MPoint", e, 0, 1.3f, 0.6f);
		cs.AS = Add<AudioSource>(cs.MPoint);
		cs.AS.playOnAwake = false;
		cs.AS.clip = Sound("AK47");
		cs.KillerT = e;
		cp.Audios = new[] { Sound("Enemy talk") };
		cp.AKGO = Obj("AK47", e);
		cp.KnifeGO = Obj("Knife", e);
		cp.CharacterActions = new[] { new CharacterAction { State = CharStt.Shooting, hasAK47 = true } };
		// There are two hit boxes on the Enemy layer: a 0.6 × 1.7 × 0.4 body centred at 0.85 and a
		// 0.3 head at 1.7. Both point to the same CharacterPublics, and only the head uses
		// BulletHitHeadShot.
		GameObject body = Box("Body", e, 0, 0.85f, 0, "Enemy");
		body.GetComponent<BoxCollider>().size = new Vector3(0.6f, 1.7f, 0.4f);
		Add<BulletHit>(body).CP = cp;
		GameObject head = Box("Head", e, 0, 1.7f, 0, "Enemy", 0.3f);
		Add<BulletHitHeadShot>(head).CP = cp;
		return cp;
	}

	static void Chapter ()
	{
		// the controls and the pause menu
		GameObject ui = Obj("UI Root");
		// UIManager gets the controls by reference; the doubt panel and both car control sets
		// start hidden.
		UIManager uim = Add<UIManager>(ui);
		uim.GO = Obj("Btn_Go", ui);
		uim.Shoot = Obj("Btn_Shoot", ui);
		uim.Reload = Obj("Btn_Reload", ui);
		uim.Aim = Obj("Crosshair", ui);
		uim.DoubthObj = Obj("Doubt", ui);
		uim.DoubthObj.SetActive(false);
		uim.DoubthPanel = Add<UIPanel>(uim.DoubthObj);
		uim.CarControls = Obj("CarControls", ui);
		uim.CarControlsTouch = Obj("CarControlsTouch", ui);
		uim.CarControls.SetActive(false);
		uim.CarControlsTouch.SetActive(false);
		GameObject menuObj = Obj("Menu", ui);
		Add<UIWidget>(menuObj);
		Menu menu = Add<Menu>(menuObj);
		menu.AA = Add<AlphaAnimation>(menuObj);
		menu.PauseBtn = Obj("Btn_Pause", ui);
		menu.LoseLabel = Label("Lbl_Lose", menuObj).GetComponent<UILabel>();
		GameObject restart = Label("Btn_Restart", menuObj);
		// The pause menu's restart and main menu captions use Strings rows 4 and 5.
		Add<SetLabel>(restart).WhatLabel = 4;
		Add<Menu_Restart>(restart);
		GameObject toMenu = Label("Btn_MainMenu", menuObj);
		Add<SetLabel>(toMenu).WhatLabel = 5;
		Add<Menu_MainMenu>(toMenu);
		// the car control choice, and its marker
		GameObject touch = Obj("Btn_Touch", menuObj, -0.3f, -0.3f);
		// The touch button at (-0.3, -0.3) is flagged IsTouchBtn, and the phone button at (0.3,
		// -0.3) is not; the marker gets both.
		Add<Menu_CarControlSwitch>(touch).IsTouchBtn = true;
		GameObject phone = Obj("Btn_Phone", menuObj, 0.3f, -0.3f);
		Add<Menu_CarControlSwitch>(phone);
		Menu_CarCtrlStt marker = Add<Menu_CarCtrlStt>(Obj("CarControlMarker", menuObj));
		marker.Btn_Touch = touch;
		marker.Btn_Phone = phone;
		GameObject back = Obj("PauseBackground", menuObj);
		Add<UITexture>(back);
		// Starts disabled. UI_BackgroundBlur sets alpha to 0 on each enable and fades in on
		// unscaled time, so it works while the game is paused.
		Add<UI_BackgroundBlur>(back).enabled = false;
		Add<UI_BackGroundHelper>(back);

		// managers, pools and their prefabs
		GameObject mngr = Obj("MNGR");
		// MNGR, PublicFunctions, the chapter's PoolManager and the other managers share one
		// object.
		Add<MNGR>(mngr);
		Add<PublicFunctions>(mngr);
		GameObject prefabs = Obj("Prefabs");
		GameObject muzzle = Prefab("Muzzle", prefabs, typeof(Muzzle));
		muzzle.GetComponent<Muzzle>().Txtr = Obj("Flash", muzzle);
		Add<MeshRenderer>(muzzle.GetComponent<Muzzle>().Txtr);
		GameObject line = Prefab("BulletLine", prefabs, typeof(BulletLine), typeof(MeshRenderer));
		GameObject blood = Prefab("Blood", prefabs, typeof(Blood), typeof(ParticleSystem));
		GameObject bullet = Prefab("Bullet", prefabs, typeof(Bullet));
		GameObject mark = Prefab("BulletMark", prefabs, typeof(MeshRenderer));
		GameObject mini = Prefab("BulletMiniExp", prefabs, typeof(BulletMiniExplosion), typeof(ParticleSystem));
		GameObject boom = Prefab("ExplosionVisual", prefabs, typeof(ExplosionVisual), typeof(ParticleSystem), typeof(AudioSource));
		boom.audio.clip = Sound("Explosion");
		// The ragdoll template does not randomize; Ragdoller passes it the dead character's
		// Visuals. Its colliders, Body then Head, take the first two poses in
		// GetComponentsInChildren order, and any further poses are ignored.
		GameObject ragdoll = Prefab("RagDoll", prefabs, typeof(Ragdoller), typeof(CharacterRandomizer));
		ragdoll.GetComponent<CharacterRandomizer>().Randomize = false;
		Add<Rigidbody>(Box("Body", ragdoll, 0, 0.8f, 0, "Default"));
		Add<Rigidbody>(Box("Head", ragdoll, 0, 1.7f, 0, "Default", 0.3f));
		PoolManager pool = Add<PoolManager>(mngr);
		// Pool sizes cap live effects. With 20 bullet lines, the 21st shot reuses the first line
		// even if it is still fading, and a third death reuses the first of the 2 ragdolls.
		pool.Items = new[] {
			Pool(PoolObj.Muzzle, muzzle, 6), Pool(PoolObj.BulletLine, line, 20), Pool(PoolObj.Blood, blood, 6),
			Pool(PoolObj.Bullet, bullet, 10), Pool(PoolObj.BulletMark, mark, 10), Pool(PoolObj.BulletMiniExp, mini, 6),
			Pool(PoolObj.ExplosionVisual, boom, 2), Pool(PoolObj.RagDoll, ragdoll, 2)
		};
		Add<TimeManager>(Obj("TimeManager"));
		Add<DifficultyManager>(mngr);
		Add<PlayLifeReducer>(mngr);
		Add<Statistics>(mngr);
		Add<NotificationMngr>(mngr);

		// the player's rig: the camera, and the hands that are the player (his body to be shot, his voice, his gun)
		GameObject player = Obj("Player");
		// The rig yaws 90 and the camera and hands roots each add 270, so 90 + 270 = 360 and both
		// face +z, toward the enemies at z 7.
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		GameObject fps = Obj("FPS_Cam", player, 0, 1.6f, 0);
		Add<CameraAngler>(fps);
		GameObject shaker = Obj("Shaker", fps);
		Add<CameraShaker>(shaker);
		GameObject cam = Camera(shaker);
		cam.transform.localEulerAngles = new Vector3(0, 270, 0);
		// CameraManager and the effect components sit on the camera; CameraMan, DieVisuals and the
		// screen grab start disabled.
		CameraManager cm = Add<CameraManager>(cam);
		Add<CameraMan>(cam).enabled = false;
		Add<DieVisuals>(cam).enabled = false;
		cm.SunStuffEditor = new GameObject[0];
		cm.LevelLoseTextIDs = new int[0];
		Add<AudioSource>(cam).playOnAwake = false;
		Add<GraphicManager>(cam);
		Add<FastBloom>(cam);
		Add<ColorCorrectionCurves>(cam);
		Add<FieldOfViewUpdater>(cam);
		Add<GetScreenForUIBackground>(cam).enabled = false;
		Add<Aim>(Obj("Aim", cam, 0, 0, 0.5f));
		// The fader at 0.31 is nearer than the blood screen at 0.32. Both register themselves with
		// CameraManager in Awake.
		GameObject fader = Obj("Fader", cam, 0, 0, 0.31f);
		Add<MeshRenderer>(fader);
		Add<Fader>(fader);
		GameObject bloodScreen = Obj("BloodScreen", cam, 0, 0, 0.32f);
		Add<MeshRenderer>(bloodScreen);
		Add<BloodScreen>(bloodScreen);
		GameObject handsRoot = Obj("HandsRoot", fps);
		handsRoot.transform.localEulerAngles = new Vector3(0, 270, 0);
		Add<CameraLerper>(handsRoot).enabled = false;
		GameObject hands = Obj("Hands", Obj("HandsMid", handsRoot));
		hands.layer = LayerMask.NameToLayer("ShootingWalls");
		Player p = Add<Player>(hands);
		// Full life: DirectBloodify shows max(level, 1 - 1) = the Bloodify level only.
		p.Life = 1;
		// A 0.6 × 2 × 0.6 body, centred 0.6 below the hands on the ShootingWalls layer, is what
		// enemies' shots hit.
		Add<BoxCollider>(hands).size = new Vector3(0.6f, 2, 0.6f);
		hands.GetComponent<BoxCollider>().center = new Vector3(0, -0.6f, 0);
		Add<AudioSource>(hands).playOnAwake = false;
		Add<AudioSource>(hands).playOnAwake = false;
		p.Audios = new AudioClip[8];
		// Clip i is named after Player.PlayerVoice value i, for 0 to 7.
		for (int i = 0; i < 8; i++) p.Audios[i] = Sound(((Player.PlayerVoice)i).ToString());
		string[] handClips = { "Player_AK47Fire", "Player_AK47Idle", "Player_AK47Side", "Player_AK47SideIn", "Player_AK47Reload", "Player_HandsOut", "Player_DushkaOut" };
		Clips(hands, handClips);
		Add<LorlatixAnimator>(hands);
		PlayerHands ph = Add<PlayerHands>(hands);
		ph.Knife = Obj("Knife", hands);
		ph.GunClip = Obj("GunClip", hands);
		ph.Gun = Obj("Gun", hands);
		AnimationClip[] groupClips = new AnimationClip[handClips.Length];
		for (int i = 0; i < handClips.Length; i++) groupClips[i] = hands.animation[handClips[i]].clip;
		// A single group with GroupID 0 at index 0 holds all seven hand clips.
		ph.AnimGroups = new[] { new AnimationGroup { GroupID = 0, Anims = groupClips } };
		// Reload is the only hand clip longer than 1 s: 2 s.
		hands.animation["Player_AK47Reload"].clip.length = 2;
		PlayerShooting shooting = Add<PlayerShooting>(hands);
		shooting.MPoint = Obj("MPoint", hands, 0, 0, 0.6f);
		Add<AudioSource>(shooting.MPoint).playOnAwake = false;
		shooting.Audios = new[] { Sound("AK47"), Sound("Reload") };
		// The rifle sound is Audios[0] and is also the muzzle source's clip.
		shooting.MPoint.audio.clip = shooting.Audios[0];

		// the enemies, and the camera's states: shoot both, then the way is clear
		CharacterPublics e1 = Enemy("Enemy1", -0.25f, 7);
		CharacterPublics e2 = Enemy("Enemy2", 0.25f, 7);
		GameObject exit = Obj("EnemiesDead");
		// State.CanExit uses reflection to find the first component on this object that has a
		// CanExit method, here EnemiesDeadCanExit over both enemies.
		Add<EnemiesDeadCanExit>(exit).Enemies = new[] { e1, e2 };
		GameObject stater = Obj("Stater");
		GameObject camAnim = Obj("CameraAnimator");
		Clips(camAnim, "Cam_Fight", "Cam_Exit", "Cam_Clear");
		Stater st = Add<Stater>(stater);
		st.AnimObj = camAnim.animation;
		st.GAnim = hands.GetComponent<LorlatixAnimator>();
		st.Ang = handsRoot;
		st.Cam = cam;
		st.PlyrCamera = camAnim;
		st.FPSCameraContainer = shaker;
		// State 0 fights within limits of 0.5 and 0.5 and exits to 1 once CanExit is true. State 1
		// has no ExitCondition, so its CanExit is always false; SetParams gives it the wide 30 and
		// 60 limits.
		st.States = new[] {
			new State { Anim = camAnim.animation["Cam_Fight"].clip, ExitAnim = camAnim.animation["Cam_Exit"].clip, ExitID = 1, ExitCondition = exit, VerticalCameraLimit = 0.5f, HorizontalCameraLimit = 0.5f },
			new State { Anim = camAnim.animation["Cam_Clear"].clip, ExitAnim = camAnim.animation["Cam_Clear"].clip, ExitID = 1, VerticalCameraLimit = 30, HorizontalCameraLimit = 60 }
		};
		// With playAutomatically off, the camera animator starts no clip by itself when enabled.
		camAnim.animation.playAutomatically = false;
		Add<InputManager>(stater);

	}
}
