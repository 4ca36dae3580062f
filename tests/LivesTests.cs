/*
 * Tests of the life counter. Saved writes a life count and the last refill moment both as a
 * wall-clock timestamp and as device uptime in seconds, each moved back by secondsAgo, before any
 * scene loads.
 */
using UnityEngine;
using Xunit;

// Lives, through PlayLifes, PlayLifeReducer and SafeInt
public class LivesTests : GameTest
{
	static void Saved (int lives, long secondsAgo)
	{
		PlayerPrefs.SetInt("CurrentLifes", lives);
		PlayerPrefs.SetString("LastRelifeTime", (PlayLifes.GetCurrentTimeStamp() - secondsAgo).ToString());
		PlayerPrefs.SetString("LastRelifeUpTime", (DeviceUptime.GetSystemUptime() / 1000 - secondsAgo).ToString());
	}

	[Fact]
	public void LivesComeBackEveryTwentyMinutesAndAChapterCostsOne ()
	{
		// With 3 lives saved 2 × 20 min + 30 s ago, two refills give 5, and 30 s into the next
		// twenty minutes leaves 19:30 to wait.
		Saved(3, 2 * 20 * 60 + 30);
		Scene("MainMenu");
		Assert.Equal(5, PlayLifes.CurrentLifes.Get());
		Assert.Equal("5/10", GameObject.Find("Lbl_LifesCount").GetComponent<TextMesh>().text);
		// the clock is real: a second may pass while the scene loads
		Assert.Matches("^19:(30|29)$", GameObject.Find("Lbl_TimeToNext").GetComponent<TextMesh>().text);

		Scene("Lvl01");
		Assert.Equal(4, PlayLifes.CurrentLifes.Get());
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentLifes"));
		Assert.Equal("Lvl01", Application.loadedLevelName);
	}

	[Fact]
	public void WithNoLifeLeftTheChapterSendsBackToTheMenu ()
	{
		Saved(0, 60);
		Scene("MainMenu");
		Scene("Lvl01");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, PlayLifes.CurrentLifes.Get());
		Assert.False(GameObject.Find("LoadLevel"));
	}

	[Fact]
	public void LivesNeverExceedTheMaximum ()
	{
		// Five periods' worth of refills on 9 lives must stop at 10.
		Saved(9, 5 * 20 * 60);
		Scene("MainMenu");
		Assert.Equal(10, PlayLifes.CurrentLifes.Get());
		Assert.False(GameObject.Find("Btn_FastLife"));
	}
}
