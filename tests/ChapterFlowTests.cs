/*
 * Plays chapter endings, death and restart, the pause menu and difficulty changes through StandIn
 * and checks what each leaves behind. Ending builds a set of objects for each named ending script,
 * and the theory runs each ending with its own expected saved level, menu page and running time.
 * Results are read from PlayerPrefs, the loaded scene name, static members such as
 * DifficultyManager.Difficulty and the log checked by Logged, so the order of Scene, StandIn.Run,
 * Key and the asserts matters.
 */
using UnityEngine;
using Xunit;

// Chapter flow and endings; game over, restart, main menu, pause background; difficulty
public class ChapterFlowTests : GameTest
{
	static GameObject Child (string name) { return Make(name); }

	/// <summary>
	/// An unknown script name builds nothing, as the switch has no default.
	/// </summary>
	static void Ending (string script)
	{
		switch (script)
		{
			case "LastPartEnemyManager":
				LastPartEnemyManager last = Add<LastPartEnemyManager>(Make("LastPart"));
				// Each of the five groups is built inactive around a MainChars character already
				// in the Dead state.
				last.Enemies3 = new GameObject[5];
				for (int i = 0; i < 5; i++)
				{
					last.Enemies3[i] = Make("Group" + i);
					Add<CharacterPublics>(Make("MainChars", last.Enemies3[i])).State = CharStt.Dead;
					last.Enemies3[i].SetActive(false);
				}
				GameObject dushka = Make("Dushka");
				Add<Tirbar>(dushka).enabled = false;
				last.PivotOfDushka = Make("Pivot", dushka);
				CharacterPublics friend = Scenes.Enemy("Friend", 2, 3);
				friend.isEnemy = false;
				friend.CharacterActions = new CharacterAction[0];
				Scenes.Clips(friend.gameObject, "lvl01B_GetHit", "lvl01B_GetShaked", "lvl01B_PutDown");
				last.Friend = Add<CharacterAnimator>(friend.gameObject);
				Add<CharacterWalker>(friend.gameObject).Points = new[] { Make("FriendSpot").transform };
				last.DieDetails = Make("DieDetails");
				last.EnemiesAfterDeath = Make("EnemiesAfterDeath");
				last.RezaEye1 = Make("Eye1");
				last.RezaEye2 = Make("Eye2");
				last.RezaHead = Make("Head");
				Add<SkinnedMeshRenderer>(last.RezaHead);
				Rigs.HandClips("lvl01B_LookAtFriend");
				last.ACs = new[] { new AudioClip("a", 1), new AudioClip("b", 1), new AudioClip("c", 1) };
				break;
			case "FadeIn":
				Add<MeshRenderer>(Make("TheEnd"));
				Add<FadeIn>(GameObject.Find("TheEnd"));
				break;
			case "Lvl03_Finishing":
				Add<AudioSource>(Make("Music"));
				Add<MusicManager>(GameObject.Find("Music"));
				Add<Lvl03_Finishing>(Make("Finishing")).SlowMusic = Make("SlowMusic");
				break;
			case "Lvl05_Finisher":
				Lvl05_Finisher f5 = Add<Lvl05_Finisher>(Make("Finisher"));
				f5.Roshanayi = Make("Light");
				f5.RoshanayiReplacement = Make("Dark");
				break;
			case "Lvlk06_LoadMainMenu":
				Add<Lvlk06_LoadMainMenu>(Make("Loader"));
				break;
			case "lvl07_Finishing":
				Add<CameraShaker>(Camera.main.gameObject);
				GameObject end = Make("Finishing");
				Lvl08_EnemyCArsManager cars = Add<Lvl08_EnemyCArsManager>(end);
				cars.Points = new[] { 1000 };
				lvl07_Finishing f7 = Add<lvl07_Finishing>(end);
				// One PointManager, from the player car, is given to both lvl07_Finishing and
				// Lvl08_EnemyCArsManager.
				f7.PM = cars.Plyr = Rigs.Car("PlayerCar", Rigs.Road(2), 0).GetComponent<PointManager>();
				f7.PlayerCar = f7.PM.gameObject;
				f7.FakePlayerCar = Make("FakeCar");
				f7.AnimObj = Make("EndAnimation");
				f7.Cam = Make("CamRig");
				f7.CamPlace = Make("CamPlace");
				break;
			case "lvl08_FadeManager":
				Add<lvl08_FadeManager>(Make("Fader8"));
				break;
		}
	}

	// each ending unlocks the next chapter and returns to the menu; most raise the difficulty
	[Theory]
	[InlineData("LastPartEnemyManager", 2, true, 1, 45)]
	[InlineData("FadeIn", 3, false, 1, 4)]
	[InlineData("Lvl03_Finishing", 4, true, 1, 45)]
	[InlineData("Lvl05_Finisher", 6, true, 1, 20)]
	[InlineData("Lvlk06_LoadMainMenu", 7, false, 1, 11)]
	[InlineData("lvl07_Finishing", 8, true, 1, 17)]
	[InlineData("lvl08_FadeManager", 9, false, 4, 21)]
	public void EndingUnlocksTheNextChapterAndReturnsToTheMenu (string script, int level, bool harder, int page, float seconds)
	{
		// CurrentLevelFalse is set to 1 before the scene loads, so the level column is what the
		// ending writes, from 2 for LastPartEnemyManager up to 9 for lvl08_FadeManager.
		PlayerPrefs.SetInt("CurrentLevelFalse", 1);
		Scene("Lvl01");
		StandIn.Build(() => Ending(script));
		StandIn.Run(1.5f);
		// Only FadeIn gets a touch and only lvl07_Finishing the C key, both after the first 1.5 s;
		// the seconds column is run afterwards.
		if (script == "FadeIn") StandIn.Touch(new Vector2(100, 100), 0);
		if (script == "lvl07_Finishing") Key(KeyCode.C);
		StandIn.Run(seconds);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(level, PlayerPrefs.GetInt("CurrentLevelFalse"));
		// Endings marked harder are expected at 1.5 and to log an Analytics win; the others at 1.1
		// with no win logged, compared to 3 decimals.
		Assert.Equal(harder ? 1.5f : 1.1f, DifficultyManager.Difficulty, 3);
		Assert.Equal(harder, Logged("Analytics: win"));
		Assert.Equal(page, MenuItemAmim.MainMeunuStt);
		// Only the level 9 row, lvl08_FadeManager, expects UnlockedExtreme set, and it alone ends
		// on menu page 4.
		Assert.Equal(level == 9 ? 1 : 0, PlayerPrefs.GetInt("UnlockedExtreme"));
	}

	[Fact]
	public void DeathShowsTheLoseTextRestartReloadsAndMainMenuLeaves ()
	{
		Scene("Lvl01");
		// Damage 100 ends the game at once: isOver, difficulty 1.05 and the gameOver log are all
		// checked before any frame runs.
		MNGR.player.Damage(100, null);
		Assert.True(CameraManager.isOver);
		Assert.Equal(1.05f, DifficultyManager.Difficulty, 3);
		Assert.True(Logged("Analytics: gameOver"));
		StandIn.Run(2.1f);
		Assert.Equal("You Died", Menu.main.LoseLabel.text);
		Assert.True(Menu.main.gameObject.activeSelf);
		// Buttons are pressed by sending OnClick to objects found by name, so Btn_Restart and
		// Btn_MainMenu must be active in the loaded scene.
		GameObject.Find("Btn_Restart").SendMessage("OnClick");
		StandIn.Run(0.2f);
		Assert.Equal("Lvl01", Application.loadedLevelName);
		Assert.False(CameraManager.isOver);
		Assert.InRange(MNGR.player.Life, 0.9f, 1);

		// Escape pauses first, so the main menu is left from the pause menu, and time must run at
		// 1 again in MainMenu.
		Key(KeyCode.Escape);
		GameObject.Find("Btn_MainMenu").SendMessage("OnClick");
		StandIn.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SecondPauseCopiesTheScreenBehindTheMenuAndShowsIt ()
	{
		Scene("Lvl01");
		int mask = Camera.main.cullingMask;
		// Two full pause rounds, each closed and followed by 1.1 s, come before the third pause
		// that is checked.
		for (int i = 0; i < 2; i++)
		{
			Key(KeyCode.Escape);
			StandIn.Frame();
			Key(KeyCode.Escape);
			StandIn.Run(1.1f);
		}
		Key(KeyCode.Escape);
		StandIn.Frame();
		UITexture back = GameObject.Find("PauseBackground").GetComponent<UITexture>();
		Assert.IsType<RenderTexture>(back.mainTexture);
		// The camera draws nothing while the copy is shown; the mask saved beforehand must come
		// back once Escape closes the menu.
		Assert.Equal(0, Camera.main.cullingMask);
		StandIn.Run(0.5f);
		Assert.Equal(1, back.alpha);
		Assert.False(back.GetComponent<UI_BackgroundBlur>().enabled);
		Key(KeyCode.Escape);
		Assert.Equal(mask, Camera.main.cullingMask);
	}

	[Fact]
	public void DifficultyMovesWithinItsBoundsAndIsSavedPerMode ()
	{
		PlayerPrefs.SetFloat("Difficulty", 1.9f);
		Scene("Lvl01");
		Assert.True(Logged("Statistics Loaded Level Lvl01"));
		Assert.Equal(1.9f, DifficultyManager.Difficulty);
		DifficultyManager.MakeItHarder();
		// From the loaded 1.9 one MakeItHarder gives 2, saved under Difficulty; forty MakeItEasier
		// calls then end at 0.5.
		Assert.Equal(2, DifficultyManager.Difficulty);
		Assert.Equal(2, PlayerPrefs.GetFloat("Difficulty"));
		for (int i = 0; i < 40; i++) DifficultyManager.MakeItEasier();
		Assert.Equal(0.5f, DifficultyManager.Difficulty);
		// The win line carries hardness=1.9, the value from before MakeItHarder.
		Assert.True(Logged("Analytics: win hardness=1.9, scene=Lvl01, graphicLvl=80"));

		// Extreme mode loads 2 and saves under DifficultyEx: ten MakeItEasier calls bring it to
		// 1.6 while Difficulty keeps 0.5.
		DifficultyManager.IsExtreme = true;
		Scene("Lvl01");
		Assert.Equal(2, DifficultyManager.Difficulty);
		for (int i = 0; i < 10; i++) DifficultyManager.MakeItEasier();
		Assert.Equal(1.6f, DifficultyManager.Difficulty);
		Assert.Equal(1.6f, PlayerPrefs.GetFloat("DifficultyEx"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Difficulty"));

		// With _MakeEasyOnLoose false, MakeItEasier leaves 1.6 unchanged.
		DifficultyManager._MakeEasyOnLoose = false;
		DifficultyManager.MakeItEasier();
		Assert.Equal(1.6f, DifficultyManager.Difficulty);
	}
}
