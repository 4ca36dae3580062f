using System.Linq;
using UnityEngine;
using Xunit;

// The shells behind the main menu, and the menu's graphic level
public class MenuBackgroundTests : GameTest
{
	[Fact]
	public void ShellsDropWithMirrorsAndFollowTheFrameRate ()
	{
		Scene("MainMenu", 10);
		MenuPukeh[] shells = Object.FindObjectsOfType<MenuPukeh>();
		PookeMirror[] mirrors = Object.FindObjectsOfType<PookeMirror>();
		Assert.NotEmpty(shells);
		Assert.All(mirrors, m => Assert.Equal("Mirror", m.transform.parent.name));
		Assert.All(mirrors, m => Assert.Equal(m.GOToMirror.transform.localPosition, m.transform.localPosition));

		MenugraphicManager graphics = null;
		// on slow frames, and again on the next visit
		for (int visit = 0; visit < 2; visit++)
		{
			if (visit > 0) Scene("MainMenu");
			graphics = Object.FindObjectOfType<MenugraphicManager>();
			for (int i = 0; i < 32; i++) StandIn.Frame(0.1f);
			Assert.False(MenugraphicManager.isHigh);
			Assert.False(GameObject.Find("MenuParticles"));
			// its five calls reach all five shells
			for (int i = 0; i < 5; i++)
				Assert.Same(graphics.LowMat, graphics.PM.GetObject(PoolObj.MenuPookeh).GetComponent<MenuPukeh>().Model.renderer.material);
		}

		StandIn.Run(6.5f);
		Assert.True(MenugraphicManager.isHigh);
		Assert.True(GameObject.Find("MenuParticles"));
		for (int i = 0; i < 5; i++)
			Assert.Same(graphics.HighMat, graphics.PM.GetObject(PoolObj.MenuPookeh).GetComponent<MenuPukeh>().Model.renderer.material);
	}
}
