/*
 * Tests of assorted helper behaviours. Each one loads a scene with Scene, or builds a few objects
 * inside StandIn.Build with Make and Add. It then moves simulated time forward with StandIn.Run or
 * StandIn.Frame and asserts on component state. The timed tests pick run lengths that fall just
 * either side of each configured delay or distance, so every assert lands between two events.
 * Several checks read static state, such as GraphicManager.GraphicLevel,
 * LocalNotification.Scheduled and MusicManager, rather than instance fields.
 */
using UnityEngine;
using Xunit;

// The graphics level, notifications, scene helpers and the chapters' sequencing helpers
public class HelperTests : GameTest
{
	/// <summary>
	/// Starts from a saved level of 90. Right after loading, it checks the camera's far clip, LOD
	/// bias, culling-mask bits 16 and 5, and which image effects are on. Slow frames then lower the
	/// level, which is written back to PlayerPrefs.
	/// </summary>
	[Fact]
	public void GraphicLevelFollowsTheFrameRate ()
	{
		PlayerPrefs.SetFloat("GraphicLevel", 90);
		Scene("Lvl01");
		GameObject counter = null;
		// counter is assigned inside the lambda so the test can read the TextMesh later; gt is the
		// TextMesh the FPSCounter writes its reading into.
		StandIn.Build(() => Add<FPSCounter>(counter = Make("FPS")).gt = Add<TextMesh>(counter));
		Camera cam = Camera.main;
		Assert.Equal(85, cam.farClipPlane, 3);
		Assert.Equal(1.38f, QualitySettings.lodBias, 3);
		Assert.True((cam.cullingMask & (1 << 16)) != 0);
		Assert.Equal(0, cam.cullingMask & (1 << 5));
		Assert.True(cam.GetComponent<ColorCorrectionCurves>().enabled);
		Assert.False(cam.GetComponent<FastBloom>().enabled);
		StandIn.Run(1);
		// After one simulated second of default frames, the counter's reading must lie between 55
		// and 65.
		Assert.InRange(float.Parse(counter.GetComponent<TextMesh>().text), 55, 65);

		// 140 frames of 0.05 s are 7 simulated seconds at 20 frames per second. By then the level
		// must be exactly 75, bit 16 of the culling mask must be cleared and the colour curves
		// switched off.
		for (int i = 0; i < 140; i++) StandIn.Frame(0.05f);
		Assert.Equal(75, GraphicManager.GraphicLevel);
		Assert.Equal(75, PlayerPrefs.GetFloat("GraphicLevel"));
		Assert.Equal(0, cam.cullingMask & (1 << 16));
		Assert.False(cam.GetComponent<ColorCorrectionCurves>().enabled);
		// Six more seconds of default-length frames let the level climb back to 82.
		StandIn.Run(6);
		Assert.Equal(82, GraphicManager.GraphicLevel);

		// restarted from the pause menu, it still follows the frame rate
		Key(KeyCode.Escape);
		// Escape opens the pause menu so its restart button exists to receive OnClick, and the
		// short run lets the reload take place before the slow frames begin.
		GameObject.Find("Btn_Restart").SendMessage("OnClick");
		StandIn.Run(0.2f);
		// 70 frames of 0.05 s (3.5 s at 20 fps) must leave the restarted scene at exactly level
		// 67.
		for (int i = 0; i < 70; i++) StandIn.Frame(0.05f);
		Assert.Equal(67, GraphicManager.GraphicLevel);
		// Camera.main is looked up again rather than reusing cam, since the restart loaded the
		// scene anew.
		Assert.Equal(0, Camera.main.cullingMask & (1 << 16));
	}

	/// <summary>
	/// Pausing the app must schedule notifications keyed 1, 2 and 3 at 86400, 172800 and 345600
	/// seconds (one, two and four days). It must also stamp LastOut within the two seconds before
	/// now, and resuming must empty the schedule.
	/// </summary>
	[Fact]
	public void GoingToTheBackgroundSchedulesTheNotificationsAndComingBackCancelsThem ()
	{
		Scene("MainMenu");
		StandIn.Pause(true);
		Assert.Equal(24 * 60 * 60, LocalNotification.Scheduled[1]);
		Assert.Equal(48 * 60 * 60, LocalNotification.Scheduled[2]);
		Assert.Equal(96 * 60 * 60, LocalNotification.Scheduled[3]);
		Assert.InRange(NotificationMngr.LastOut, TimeTools.GetCurrentTimeStamp() - 2, TimeTools.GetCurrentTimeStamp());
		StandIn.Pause(false);
		Assert.Empty(LocalNotification.Scheduled);
	}

	/// <summary>
	/// At 1.1 s, A (Delay 1) is on, B (Delay 2) is not yet off, C (TimeToAct 1) is off and D (Delay
	/// 1.5) is still on. One second later, B and D are off, and Far is off once Walker has moved.
	/// </summary>
	[Fact]
	public void ObjectsSwitchOnAndOffAfterTheirDelaysAndDistances ()
	{
		GameObject a = null, b = null, c = null, d = null, far = null;
		StandIn.Build(() =>
		{
			a = Make("A"); b = Make("B"); c = Make("C"); d = Make("D"); far = Make("Far");
			a.SetActive(false);
			// An entry without Deactivate switches its object on, and one with Deactivate switches
			// it off; A starts inactive so its activation can be seen.
			Add<ActiveDeactivator>(Make("AcDe")).Objects = new[] { new ObjectWithDelay { GO = a, Delay = 1 }, new ObjectWithDelay { GO = b, Delay = 2, Deactivate = true } };
			Add<ArrayedACDC>(Make("Arrayed")).Objects = new[] { new ArrayedACDC.ACDCObj { GO = c, TimeToAct = 1, Deactivate = true } };
			DelayedAcDe de = Add<DelayedAcDe>(Make("Delayed"));
			de.Delay = 1.5f;
			de.GOsToDeactivate = new[] { d };
			DistanceActiveDeactivator dist = Add<DistanceActiveDeactivator>(Make("Distance"));
			dist.Target = Make("Walker");
			dist.Distance = 5;
			dist.GOs = new[] { new ObjectWithDelay { GO = far, Deactivate = true } };
		});
		StandIn.Run(1.1f);
		Assert.True(a.activeSelf);
		Assert.True(b.activeSelf);
		Assert.False(c.activeSelf);
		Assert.True(d.activeSelf);
		Assert.True(far.activeSelf);
		// Far stays active until Walker is moved to x = 6, past the Distance of 5.
		GameObject.Find("Walker").transform.position = new Vector3(6, 0, 0);
		StandIn.Run(1);
		Assert.False(b.activeSelf);
		Assert.False(d.activeSelf);
		Assert.False(far.activeSelf);
	}

	[Fact]
	public void AnimationsAndSoundsPlayOnCueAndTheMusicFades ()
	{
		Scene("Lvl01");
		GameObject anim = null, music = null, intro = null, all = null;
		StandIn.Build(() =>
		{
			anim = Make("Door");
			Scenes.Clips(anim, "Door_Open");
			PlayAnimationDelayed pad = Add<PlayAnimationDelayed>(anim);
			pad.Delay = 1;
			pad.AnimName = "Door_Open";
			pad.SND = new AudioClip("Creak", 1);
			Add<AudioSource>(anim).playOnAwake = false;
			music = Make("Music");
			Add<AudioSource>(music).clip = new AudioClip("Theme", 100);
			Add<PlayAudioOnStart>(music);
			Add<MusicManager>(music);
			intro = Make("Intro");
			Add<AudioSource>(intro).clip = new AudioClip("Voice", 1);
			Add<AudioListener>(intro);
			all = Make("All");
			all.SetActive(false);
			Add<Lvl01_Starter>(intro).All = all;
		});
		// At 0.5 s the door's one-second Delay has not passed, but the theme started by
		// PlayAudioOnStart is already playing.
		StandIn.Run(0.5f);
		Assert.False(anim.animation.isPlaying);
		Assert.True(music.audio.isPlaying);
		// At 1.1 s, past the Delay of 1 and the one-second voice clip, the door clip and its sound
		// play, All is shown and Intro is hidden.
		StandIn.Run(0.6f);
		Assert.True(anim.animation.IsPlaying("Door_Open"));
		Assert.True(anim.audio.isPlaying);
		Assert.True(all.activeSelf);
		Assert.False(intro.activeSelf);
		// After TurnOff, the music's AudioSource must be disabled within 1.1 s.
		MusicManager.TurnOff();
		StandIn.Run(1.1f);
		Assert.False(music.audio.enabled);
	}

	[Fact]
	public void PlaceholdersBecomeTheirPrefabsAndLightmapsCopy ()
	{
		GameObject prefab = new GameObject("CratePrefab");
		prefab.transform.position = new Vector3(100, 0, 0);
		Add<MeshRenderer>(prefab);
		// The prefab is registered under the resource path Prefabs/Crate at x = 100, so the
		// clone's position shows it took the placeholder's place.
		StandIn.Resources["Prefabs/Crate"] = prefab;
		GameObject low = null;
		StandIn.Build(() =>
		{
			// the editor's tool left an empty placeholder that remembers the object; the scene wakes it
			GameObject saved = Make("Crate");
			saved.transform.position = new Vector3(1, 2, 3);
			Add<MeshRenderer>(saved).lightmapIndex = 2;
			Add<PrefabToEmptyGO>(saved).Manage();
			GameObject high = Make("High");
			Add<MeshRenderer>(high).lightmapIndex = 4;
			low = Make("Low");
			Add<MeshRenderer>(low);
			Add<LightMapper>(low).HighGO = high;
		});
		// Unity's bool conversion on renderer is false here, so the placeholder's own renderer
		// must be gone.
		Assert.False(GameObject.Find("Crate").renderer);
		GameObject clone = GameObject.Find("CratePrefab(Clone)");
		// The clone sits at the placeholder's (1, 2, 3), not the prefab's x = 100, and keeps its
		// lightmap index of 2.
		Assert.Equal(new Vector3(1, 2, 3), clone.transform.position);
		Assert.Equal(2, clone.renderer.lightmapIndex);
		// LightMapper copies High's lightmap index 4 onto Low and marks Low static.
		Assert.Equal(4, low.renderer.lightmapIndex);
		Assert.True(low.isStatic);
	}

	[Fact]
	public void CameraHelpersMoveAsNamed ()
	{
		Scene("Lvl01");
		GameObject far = null, near = null, director = null, flare = null, fade = null, stick = null, lerp = null;
		CameraMan cm = null;
		StandIn.Build(() =>
		{
			far = Make("FarThing"); far.transform.position = new Vector3(0, 0, 100);
			near = Make("NearThing"); near.transform.position = new Vector3(0, 0, 10);
			SceneManager sm = Add<SceneManager>(Make("SceneManager"));
			sm.GOs = new[] { far, near };
			sm.Distance = 50;
			cm = Add<CameraMan>(Make("CameraMan"));
			cm.enabled = false;
			SceneDirrector sd = Add<SceneDirrector>(Make("Director"));
			sd.Player = MNGR.player.gameObject;
			sd.Enemies = new[] { near };
			sd.DPs = new[] { director = Make("DirectorPoint") };
			sd.CM = cm;
			flare = Make("Flare");
			Add<Flare>(flare);
			fade = Make("Glass");
			fade.transform.position = new Vector3(0, 0, 3);
			Add<MeshRenderer>(fade);
			Add<AlphaReducerDistance>(fade).Distance = 5;
			stick = Make("Stick");
			Add<Stick>(stick);
			lerp = Make("Lerped");
			CameraLerper cl = Add<CameraLerper>(lerp);
			cl.LerpLocally = false;
			cl.PosToLerp = new Vector3(0, 0, 4);
			cl.RotToLerp = Quaternion.identity;
			cl.Speed = 2;
			// Distances is indexed by layer; layer 13's value of 30 must reach the camera's
			// layerCullDistances.
			Add<LayerCulling>(Camera.main.gameObject).Distances[13] = 30;
		});
		// SceneManager's Distance of 50 hides the object at z = 100 and keeps the one at z = 10.
		// Moving the enemy to z = 5 then makes SceneDirrector turn on the CameraMan's director
		// mode within one frame, pointing it at the director point.
		StandIn.Run(0.1f);
		Assert.False(far.activeSelf);
		Assert.True(near.activeSelf);
		Assert.False(cm.Dirrectorize);
		near.transform.position = new Vector3(0, 0, 5);
		StandIn.Frame();
		Assert.True(cm.Dirrectorize);
		Assert.Same(director, cm.DirrectorPoint);
		Assert.Equal(Camera.main.transform.rotation, flare.transform.rotation);
		Assert.Equal(30, Camera.main.layerCullDistances[13]);
		StandIn.Run(1);
		// Glass, at z = 3 with a fade Distance of 5, must be switched off after a second. With
		// Speed 2, the non-local lerp must reach exactly (0, 0, 4) in that time.
		Assert.False(fade.activeSelf);
		Assert.Equal(new Vector3(0, 0, 4), lerp.transform.position);

		// A 200-pixel horizontal drag, from x = 100 to x = 300, must leave the stick at world x =
		// 60.
		StandIn.SetMouse(new Vector3(100, 100), true);
		stick.SendMessage("OnDown");
		StandIn.SetMouse(new Vector3(300, 100), true);
		stick.SendMessage("OnDrag");
		Assert.Equal(new Vector3(60, 0, 0), stick.transform.position);

		float fov = Camera.main.fieldOfView;
		// Three seconds after asking for 40, the field of view must be within 0.2 of it.
		FieldOfViewUpdater.SetFieldOfView(40);
		StandIn.Run(3);
		Assert.InRange(Camera.main.fieldOfView, 39.8f, 40.2f);
		// A 0.5 s shake offsets the Shaker object by the next frame, and 0.6 s later its local
		// position must be back at zero.
		CameraShaker.Shake(0.5f, Camera.main.transform.position);
		StandIn.Frame();
		Assert.NotEqual(Vector3.zero, GameObject.Find("Shaker").transform.localPosition);
		StandIn.Run(0.6f);
		Assert.Equal(Vector3.zero, GameObject.Find("Shaker").transform.localPosition);
	}

	[Fact]
	public void ViewportCameraFollowsItsCornersAndScrubbedAnimationHoldsItsTime ()
	{
		Scene("Lvl01");
		UIViewport vp = null;
		AnimationController ac = null;
		StandIn.Build(() =>
		{
			GameObject v = Make("MapCamera");
			vp = Add<UIViewport>(v);
			// The corners sit at (-1, 1, 5) and (1, -1, 5) under the main camera, symmetric about
			// its axis. So the map camera's rect must be centred at x = 0.5, and its orthographic
			// size must equal the rect's height.
			vp.topLeft = Make("TopLeft", Camera.main.gameObject).transform;
			vp.topLeft.localPosition = new Vector3(-1, 1, 5);
			vp.bottomRight = Make("BottomRight", Camera.main.gameObject).transform;
			vp.bottomRight.localPosition = new Vector3(1, -1, 5);
			GameObject a = Make("Scrubbed");
			Scenes.Clips(a, "Cutscene").clip = a.animation["Cutscene"].clip;
			a.animation.clip.length = 4;
			ac = Add<AnimationController>(a);
		});
		StandIn.Frame();
		Rect r = vp.camera.rect;
		Assert.Equal(0.5f, r.x + r.width / 2, 3);
		Assert.Equal(r.height, vp.camera.orthographicSize, 3);
		// With a clip length of 4 and time set to 0.5, the clip must read 2 (0.5 × 4) even after a
		// second has run, so the time is held.
		ac.time = 0.5f;
		StandIn.Run(1);
		Assert.Equal(2, ac.animation["Cutscene"].time, 3);
	}
}
