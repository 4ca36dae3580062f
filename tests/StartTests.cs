/*
 * Tests of start-up: the splash's logo sequence, the first language choice, and Beginner loading
 * the next scene on a tap.
 */
using UnityEngine;
using Xunit;

// The splash and first language, and tap to begin
public class StartTests : GameTest
{
	[Fact]
	public void LogosFadeInTurnThenTheFirstLanguageIsAskedSavedAndChapterOneLoads ()
	{
		// 2.5 s into the splash the first logo is about half faded in. Four seconds later it is
		// off and the second logo shows, and 6.5 s after that the language buttons appear.
		Scene("Splash", 2.5f);
		Assert.True(Logged("Analytics: started"));
		UITexture logo1 = GameObject.Find("Logo1").GetComponent<UITexture>();
		Assert.InRange(logo1.alpha, 0.4f, 0.6f);
		Assert.Equal(5, Menu.MenuState);
		Assert.False(GameObject.Find("Logo2"));
		StandIn.Run(4);
		Assert.False(logo1.gameObject.activeSelf);
		Assert.True(GameObject.Find("Logo2"));
		Assert.False(GameObject.Find("LanguagePanel"));
		StandIn.Run(6.5f);
		GameObject persian = GameObject.Find("Btn_Persian");
		Assert.True(persian);
		// its label is shaped into joined letter forms
		Assert.Contains(persian.GetComponent<UILabel>().text, c => c >= '\uFB50');
		persian.SendMessage("OnClick");
		StandIn.Frame();
		// Persian saves index 2 and, with no language saved before, goes on to Lvl01 rather than
		// the main menu.
		Assert.Equal(2, PlayerPrefs.GetInt("Language"));
		Assert.Equal(2, Strings.LanguageInd);
		Assert.Equal("Lvl01", Application.loadedLevelName);
	}

	[Fact]
	public void SavedLanguageGoesStraightToTheMainMenu ()
	{
		PlayerPrefs.SetInt("Language", 1);
		Scene("Splash");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Strings.LanguageInd);
	}

	[Fact]
	public void TapLoadsTheFirstBuildIndexWithTimeStoppedAndNormalGravity ()
	{
		// Before the tap nothing is loaded (index -1). The tap loads build index 1 with timeScale
		// 0 and gravity reset from -0.3 to -9.81.
		StandIn.Scenes = Scenes.BuildOrder;
		StandIn.Build(() => Add<Beginner>(Make("Beginner")));
		Physics.gravity = new Vector3(0, -0.3f, 0);
		StandIn.Run(0.5f);
		Assert.Equal(-1, Application.loadedLevel);
		StandIn.SetMouse(new Vector3(640, 360), true);
		StandIn.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(-9.81f, Physics.gravity.y);
	}
}
