/*
 * Network tests that start a local GameServer and point the game at it through the STANDIN_SERVER
 * environment variable, or point it at port 1 on localhost to make connections fail. Replies that
 * arrive asynchronously are awaited with Until. server.Requests holds the paths and queries the
 * game sent, for checking afterwards. Dispose clears the variable and shuts the server down before
 * the base cleanup.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The licence gate, social rewards and more games, against the server stand-in
public class ServerTests : GameTest
{
	GameServer server;

	void Serve ()
	{
		// Starts from a random port between 20000 and 40000 and counts upward, skipping ports
		// whose listener throws HttpListenerException.
		for (int port = new System.Random().Next(20000, 40000); server == null; port++)
			try { server = new GameServer(port); } catch (System.Net.HttpListenerException) { }
		Environment.SetEnvironmentVariable("STANDIN_SERVER", server.Address);
	}

	public override void Dispose ()
	{
		Environment.SetEnvironmentVariable("STANDIN_SERVER", null);
		if (server != null) server.Dispose();
		base.Dispose();
	}

	static bool Shown (string name) { return GameObject.Find(name); }

	[Fact]
	public void LicenceServerRefusesAPasswordAndNoServerIsANetworkError ()
	{
		Serve();
		Scene("PassCheck");
		// The password is typed with spaces around it. The request must carry it trimmed, both as
		// Password and inside the MD5 of the password, the device identifier and the key string.
		GameObject.Find("Input_Password").GetComponent<UIInput>().text = " 1234 ";
		GameObject.Find("Btn_Check").SendMessage("OnClick");
		Assert.True(Shown("Lbl_Wait"));
		// The wait label shows at once; when the reply comes, it gives way to the not-found label,
		// and the player stays logged out on PassCheck.
		Assert.True(Until(() => Shown("Lbl_NotFound")));
		Assert.False(Shown("Lbl_Wait"));
		string hash = Md5.Md5Sum("1234" + SystemInfo.deviceUniqueIdentifier + "YOUR_SECRET_KEY");
		Assert.Contains(server.Requests, r => r.StartsWith("/games/khak/PassCheck.php") && r.Contains("Password=1234") && r.Contains("HASH=" + hash));
		Assert.Equal("PassCheck", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("IsLogged"));

		// Nothing listens on port 1, so the same click must end in the network-error label
		// instead.
		Environment.SetEnvironmentVariable("STANDIN_SERVER", "http://127.0.0.1:1");
		GameObject.Find("Btn_Check").SendMessage("OnClick");
		Assert.True(Until(() => Shown("Lbl_NetworkError")));
		Assert.False(Shown("Lbl_NotFound"));
	}

	[Fact]
	public void SavedLoginGoesOnToTheSplash ()
	{
		PlayerPrefs.SetInt("IsLogged", 1);
		Scene("PassCheck");
		Assert.Equal("Splash", Application.loadedLevelName);
	}

	[Fact]
	public void SocialButtonOpensItsLinkAddsTwoLivesAndHidesForGood ()
	{
		Serve();
		PlayerPrefs.SetInt("CurrentLifes", 3);
		Scene("MainMenu", 1.5f);
		// The tap opens the link and hides the button. The two lives arrive only after 2.1 s, so
		// the count stays at 3 until then.
		StandIn.Tap(GameObject.Find("Btn_Telegram"));
		Assert.True(Until(() => Logged("OpenURL: https://telegram.me/sampledev")));
		Assert.False(Shown("Btn_Telegram"));
		Assert.Equal(3, PlayLifes.CurrentLifes.Get());
		StandIn.Run(2.1f);
		Assert.Equal(5, PlayLifes.CurrentLifes.Get());
		// the reward opened page 5 with no chapter chosen: its start button loads nothing
		StandIn.Tap(GameObject.Find("LoadLevel"));
		StandIn.Run(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(5, PlayLifes.CurrentLifes.Get());
		// After a reload the button is still hidden, so the reward is remembered.
		Scene("MainMenu");
		Assert.False(Shown("Btn_Telegram"));
	}

	[Fact]
	public void SocialButtonWithoutTheServerSaysNoInternet ()
	{
		Environment.SetEnvironmentVariable("STANDIN_SERVER", "http://127.0.0.1:1");
		Scene("MainMenu", 1.5f);
		GameObject btn = GameObject.Find("Btn_Instagram");
		StandIn.Tap(btn);
		// Without the server, the hint shows the no-internet text, the button stays active and no
		// URL is opened.
		Assert.True(Until(() => btn.transform.Find("Text-hint").GetComponent<TextMesh>().text == "No Internet"));
		Assert.True(btn.activeSelf);
		Assert.DoesNotContain(StandIn.Log, l => l.StartsWith("OpenURL"));
	}

	[Fact]
	public void MoreGamesButtonsAreSetUpFromTheAdsAndOpenTheirApp ()
	{
		Serve();
		PlayerPrefs.SetInt("CurrentLifes", 4);
		Scene("MainMenu", 1.5f);
		GameObject ad = GameObject.Find("LorlatixAd");
		// The ad's renderer turns on only after the ad list and picture arrive. The 256-pixel-wide
		// picture is also cached under persistentDataPath, and the name is saved as AppName1.
		Assert.True(Until(() => ad.renderer.enabled));
		Assert.Equal("Desert Runner", PlayerPrefs.GetString("AppName1"));
		Assert.Equal(256, ad.renderer.material.mainTexture.width);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "runner.png")));
		Assert.Contains(server.Requests, r => r.StartsWith("/games/ads/GetAds.php") && r.Contains("AppID=1"));
		StandIn.Tap(ad);
		Assert.True(Logged("Analytics: LorlatixAdClick Game=Desert Runner"));
		Assert.True(Logged("OpenURL: market://details?id=com.sampledev.runner"));

		// a picture the server can't give is neither cached nor shown
		Texture shown = ad.renderer.material.mainTexture;
		// A picture path the server lacks: the request is seen, but Until returns false because no
		// file appears within 1.5 s, and the earlier texture stays.
		ad.GetComponent<LorlatixGameBtn>().SetupBtn("Gone", "market://details?id=gone", "9", "http://www.ads-server.example/games/ads/pictures/gone.jpg");
		string gone = Path.Combine(Application.persistentDataPath, "gone.jpg");
		Assert.True(Until(() => server.Requests.Exists(r => r.Contains("gone.jpg"))));
		Assert.False(Until(() => File.Exists(gone), 1.5f));
		Assert.Same(shown, ad.renderer.material.mainTexture);
	}

	[Fact]
	public void MoreGamesButtonsHideWithManyLives ()
	{
		PlayerPrefs.SetInt("CurrentLifes", 5);
		Scene("MainMenu");
		// With 5 lives, the ad button is hidden from the start and nothing is logged as AAA.
		Assert.False(Shown("LorlatixAd"));
		Assert.False(Logged("AAA"));
	}
}
