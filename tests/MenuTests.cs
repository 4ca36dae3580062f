/*
 * UI tests for the main menu and a chapter's pause menu, driven through taps, Escape, mouse
 * positions and OnClick messages, with simulated time run after each so animations settle. The
 * current page is read from MenuItemAmim.MainMeunuStt or Menu.MenuState, and saved choices are
 * read back from PlayerPrefs. Tap waits 1.5 s by default; tests pass shorter waits when they must
 * look at a transition before it ends.
 */
using UnityEngine;
using Xunit;

// The main menu's pages, chapters, languages, ad and buying, deleting data, and the pause menu's car control
public class MenuTests : GameTest
{
	/// <summary>
	/// GameObject.Find returns only active objects, so the tapped button must be showing at call
	/// time.
	/// </summary>
	static void Tap (string name, float wait = 1.5f)
	{
		StandIn.Tap(GameObject.Find(name));
		StandIn.Run(wait);
	}

	/// <summary>
	/// Pages are found by name as Page plus the state number; the current one sits near its local
	/// origin.
	/// </summary>
	static Vector3 Page (int stt) { return GameObject.Find("Page" + stt).transform.localPosition; }

	[Fact]
	public void TapsSwitchPagesEscapeGoesBackAndCreditsScroll ()
	{
		Scene("MainMenu", 1.5f);
		Assert.Equal(0, MenuItemAmim.MainMeunuStt);
		Tap("Btn_GoToSettings");
		Assert.Equal(2, MenuItemAmim.MainMeunuStt);
		// The settings page settles within 0.5 of its origin, while the main page has moved more
		// than 19 along z and its visual has nearly faded out.
		Assert.True(Page(2).magnitude < 0.5f);
		Assert.True(Page(0).z > 19);
		Assert.True(GameObject.Find("Page0").transform.Find("Visual").renderer.material.color.a < 0.05f);
		Tap("Btn_Languages");
		Assert.Equal(3, MenuItemAmim.MainMeunuStt);
		Key(KeyCode.Escape);
		Assert.Equal(0, MenuItemAmim.MainMeunuStt);
		StandIn.Run(1.5f);
		// Waiting only 0.1 s takes the credits' starting x before they have scrolled far; over the
		// next second they must move between 0.07 and 0.08.
		Tap("Btn_AboutUs", 0.1f);
		float x = GameObject.Find("Credits").transform.localPosition.x;
		StandIn.Run(1);
		Assert.InRange(GameObject.Find("Credits").transform.localPosition.x - x, 0.07f, 0.08f);
	}

	[Fact]
	public void ItemsFadeBackInAtOnceAndSlideWithoutAWidget ()
	{
		InGameMenuAnim item = null, bare = null;
		StandIn.Build(() =>
		{
			GameObject g = Make("Item");
			Add<UIWidget>(g);
			item = Add<InGameMenuAnim>(g);
			item.ThisStt = 5;
			bare = Add<InGameMenuAnim>(Make("Bare"));
			bare.ThisStt = 5;
			bare.IsWidget = false;
			bare.Delta = new Vector3(0, 0, 20);
		});
		// Three seconds first let both items settle away while the state is not 5. After 0.2 s in
		// state 5, the widget item's alpha is already at least 0.5, and the bare item is part-way
		// along its Delta of 20 in z.
		StandIn.Run(3);
		Menu.MenuState = 5;
		StandIn.Run(0.2f);
		Assert.InRange(item.GetComponent<UIWidget>().alpha, 0.5f, 1);
		Assert.InRange(bare.transform.localPosition.z, 1, 19);
	}

	[Fact]
	public void DragScrollsTheChapterListWithinItsBounds ()
	{
		Scene("MainMenu", 1.5f);
		Tap("Btn_GotoChapter");
		Assert.True(GameObject.Find("DragCollider"));
		Transform levels = GameObject.Find("Levels").transform;
		// The drag starts at y = 300 and moves in 10-pixel steps, one frame each. By y = 400 the
		// list lies between 0.05 and 0.135, and going on to 700 must clamp it at exactly 0.135.
		StandIn.SetMouse(new Vector3(640, 300), true);
		StandIn.Frame();
		for (int y = 310; y <= 400; y += 10) { StandIn.SetMouse(new Vector3(640, y), true); StandIn.Frame(); }
		Assert.InRange(levels.localPosition.y, 0.05f, 0.135f);
		for (int y = 410; y <= 700; y += 10) { StandIn.SetMouse(new Vector3(640, y), true); StandIn.Frame(); }
		Assert.Equal(0.135f, levels.localPosition.y);
		// Releasing the mouse leaves the chapter page, state 1, showing.
		StandIn.SetMouse(new Vector3(640, 700), false);
		StandIn.Run(1);
		Assert.Equal(1, MenuItemAmim.MainMeunuStt);
	}

	[Fact]
	public void ChaptersOpenUpToTheCurrentOneAndStartWhileLivesRemain ()
	{
		PlayerPrefs.SetInt("CurrentLevelFalse", 3);
		Scene("MainMenu", 1.5f);
		Tap("Btn_GotoChapter");
		// With CurrentLevelFalse at 3, Lvl03 is the last chapter without a lock, and an open
		// chapter's image has an _Amount of 0.
		Assert.False(GameObject.Find("Lvl03").transform.Find("Lock").gameObject.activeSelf);
		Assert.True(GameObject.Find("Lvl04").transform.Find("Lock").gameObject.activeSelf);
		Assert.Equal(0, GameObject.Find("Lvl02").transform.Find("Img").renderer.material.GetFloat("_Amount"));

		// a locked one plays the grey effect and stays on the page
		Material img = GameObject.Find("Lvl05").transform.Find("Img").renderer.material;
		// A 0.3 s wait catches the locked chapter's _Amount part-way, between 0.1 and 0.5.
		Tap("Lvl05", 0.3f);
		Assert.InRange(img.GetFloat("_Amount"), 0.1f, 0.5f);
		Assert.Equal(1, MenuItemAmim.MainMeunuStt);

		// extreme mode stays shut until unlocked
		Tap("Btn_BackTo0");
		// Without UnlockedExtreme, this tap leaves the menu on page 0 with extreme mode off.
		Tap("Btn_GoToMaster");
		Assert.Equal(0, MenuItemAmim.MainMeunuStt);
		Assert.False(DifficultyManager.IsExtreme);

		Tap("Btn_GotoChapter");
		// An open chapter leads to page 5, whose LoadLevel button loads it, and gravity must be
		// back to -9.81 afterwards.
		Tap("Lvl03");
		Assert.Equal(5, MenuItemAmim.MainMeunuStt);
		Tap("LoadLevel", 0.1f);
		Assert.Equal("Lvl03", Application.loadedLevelName);
		Assert.Equal(-9.81f, Physics.gravity.y);
	}

	[Fact]
	public void UnlockedExtremeModeOpensItsOwnChapters ()
	{
		PlayerPrefs.SetInt("UnlockedExtreme", 1);
		PlayerPrefs.SetInt("CurrentLevelTrue", 2);
		Scene("MainMenu", 1.5f);
		// Once unlocked, the extreme button's text is fully opaque. Its progress comes from
		// CurrentLevelTrue, so with a value of 2, Lvl02 is open and Lvl03 is locked.
		Assert.Equal(1, GameObject.Find("Btn_GoToMaster").transform.Find("Text").GetComponent<TextMesh>().color.a);
		Tap("Btn_GoToMaster");
		Assert.True(DifficultyManager.IsExtreme);
		Assert.Equal(1, MenuItemAmim.MainMeunuStt);
		Assert.False(GameObject.Find("Lvl02").transform.Find("Lock").gameObject.activeSelf);
		Assert.True(GameObject.Find("Lvl03").transform.Find("Lock").gameObject.activeSelf);
	}

	[Fact]
	public void LanguageButtonsSwitchEveryLabelAndReloadTheScene ()
	{
		Scene("MainMenu", 1.5f);
		UILabel label = GameObject.Find("Lbl_Language").GetComponent<UILabel>();
		Assert.Equal("Language", label.text);
		Tap("Btn_GoToSettings");
		Tap("Btn_Languages");
		// A language tap saves its index and reloads the scene, so the old label reads as false
		// under Unity's null check and the newly found one shows the new text.
		Tap("Btn_Turkish", 0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("Language"));
		Assert.False(label);
		Assert.Equal("Dil", GameObject.Find("Lbl_Language").GetComponent<UILabel>().text);
		Tap("Btn_Persian", 0.1f);
		// "zaban" shaped (isolated za, initial be, final alef, isolated nun) and turned right to left
		Assert.Equal("\uFEE5\uFE8E\uFE91\uFEAF", GameObject.Find("Lbl_Language").GetComponent<UILabel>().text);
		// The text for 104, 10 must split into three lines, the first ending in 5000.
		Assert.Equal(3, Strings.GetString(104, 10).Split('\n').Length);
		Assert.EndsWith("5000", Strings.GetString(104, 10).Split('\n')[0]);
	}

	[Fact]
	public void NoVideoAdAndNoPurchaseAreGrantedUntilATestPays ()
	{
		PlayerPrefs.SetInt("CurrentLifes", 3);
		Scene("MainMenu", 1.5f);
		// With no video available, the tap logs it and hides the button, which is back after 5 s.
		Tap("Btn_Video", 0.1f);
		Assert.True(Logged("Ad: no video"));
		Assert.False(GameObject.Find("Btn_Video"));
		StandIn.Run(5);
		Assert.True(GameObject.Find("Btn_Video"));
		// Two taps on Buy log that product 0 is not owned and that the purchase was not made;
		// lives stay at 3 and the full version is not saved.
		Tap("Btn_Buy", 0.1f);
		Tap("Btn_Buy", 0.1f);
		Assert.True(Logged("Store: product 0 not owned"));
		Assert.True(Logged("Store: purchase of product 0 not made"));
		Assert.Equal(3, PlayLifes.CurrentLifes.Get());
		Assert.False(PlayLifes.IsFullVersion);
		Assert.Equal(0, PlayerPrefs.GetInt("IsFullVersion"));

		// the store's purchase callback, sent by the test alone
		Object.FindObjectOfType<PlayLifes>().FullVersionBought();
		// After FullVersionBought, the buy button gives way to its label and RelifePeriod becomes
		// 1.
		Assert.True(PlayLifes.IsFullVersion);
		Assert.False(GameObject.Find("Btn_Buy"));
		Assert.True(GameObject.Find("Lbl_Buy"));
		Assert.Equal(1, PlayLifes.RelifePeriod);
	}

	[Fact]
	public void FourTapsDeleteEverySavedValueButTheLanguage ()
	{
		PlayerPrefs.SetInt("Language", 1);
		PlayerPrefs.SetInt("CurrentLevelFalse", 4);
		PlayerPrefs.SetInt("CurrentLifes", 3);
		Scene("MainMenu", 1.5f);
		Tap("Btn_GoToSettings");
		// Each of the first three taps counts the label down 3, 2, 1, in the Turkish text chosen
		// by Language 1, and the saved data stays meanwhile.
		for (int i = 3; i >= 1; i--)
		{
			Tap("Btn_DeletePrefs", 0.1f);
			Assert.Equal("Data Sil (" + i + ")", GameObject.Find("Btn_DeletePrefs").transform.Find("Text").GetComponent<TextMesh>().text);
		}
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevelFalse"));
		// The fourth tap deletes every saved value except Language, refills lives to 10, goes back
		// to page 0 and restores the plain label.
		Tap("Btn_DeletePrefs", 0.1f);
		Assert.False(PlayerPrefs.HasKey("CurrentLevelFalse"));
		Assert.Equal(1, PlayerPrefs.GetInt("Language"));
		Assert.Equal(10, PlayLifes.CurrentLifes.Get());
		Assert.Equal(0, MenuItemAmim.MainMeunuStt);
		Assert.Equal("Data Sil", GameObject.Find("Btn_DeletePrefs").transform.Find("Text").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void CarControlChoiceIsSavedSwapsTheControlsAndMovesTheMarker ()
	{
		// the choice is in a chapter's pause menu
		Scene("Lvl01");
		Key(KeyCode.Escape);
		GameObject touch = GameObject.Find("Btn_Touch");
		Transform marker = GameObject.Find("CarControlMarker").transform;
		// The marker starts over the phone button.
		Assert.Equal(GameObject.Find("Btn_Phone").transform.localPosition, marker.localPosition);
		touch.SendMessage("OnClick");
		// The one-second run lets the marker reach the touch button; switching back is checked
		// without any run, so saving and swapping happen on the click itself.
		StandIn.Run(1);
		Assert.Equal(1, PlayerPrefs.GetInt("ControlWithTouch"));
		Assert.True(GameObject.Find("CarControlsTouch"));
		Assert.False(GameObject.Find("CarControls"));
		Assert.True((marker.localPosition - touch.transform.localPosition).magnitude < 0.01f);
		GameObject.Find("Btn_Phone").SendMessage("OnClick");
		Assert.Equal(0, PlayerPrefs.GetInt("ControlWithTouch"));
		Assert.True(GameObject.Find("CarControls"));
		Assert.False(GameObject.Find("CarControlsTouch"));
	}
}
