/*
 * Checks the engine behaviour the other tests lean on: pausing with Escape, and the order in which
 * StandIn sends MonoBehaviour messages and resumes coroutines. The pause test builds a minimal
 * UIManager and Menu by hand, without loading a scene, and reads Time.timeScale and the menu
 * widget's colour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EngineTests : GameTest
{
	// Escape pauses (time stops, the menu shows) and a second Escape resumes
	[Fact]
	public void EscapePausesAndResumes ()
	{
		Menu menu = null;
		StandIn.Build(() =>
		{
			Add<TimeManager>(Make("TimeManager"));
			GameObject ui = Make("UIManager");
			UIManager uim = Add<UIManager>(ui);
			uim.GO = Make("Btn_Go", ui); uim.Shoot = Make("Btn_Shoot", ui); uim.Reload = Make("Btn_Reload", ui);
			uim.Aim = Make("Aim", ui); uim.DoubthObj = Make("Doubt", ui);
			GameObject m = Make("Menu");
			Add<UILabel>(m);
			menu = Add<Menu>(m);
			menu.AA = Add<AlphaAnimation>(m);
			menu.PauseBtn = Make("Btn_Pause");
			menu.LoseLabel = Add<UILabel>(Make("Lbl_Lose", m));
		});
		Assert.False(menu.gameObject.activeSelf);
		// Right after Build timeScale is 0; 0.2 s later it must be 1.
		Assert.Equal(0, Time.timeScale);
		StandIn.Run(0.2f);
		Assert.Equal(1, Time.timeScale);

		Key(KeyCode.Escape);
		Assert.True(menu.gameObject.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// the menu fades in
		UIWidget widget = menu.GetComponent<UIWidget>();
		StandIn.Frame();
		// The fade runs while timeScale is 0, so it cannot depend on scaled time; after one frame
		// alpha lies between 0.01 and 0.2, and after 0.4 s more the colour is fully white.
		Assert.InRange(widget.alpha, 0.01f, 0.2f);
		StandIn.Run(0.4f);
		Assert.Equal(Color.white, widget.color);

		Key(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		StandIn.Run(1.2f);
		Assert.False(menu.gameObject.activeSelf);
	}

	class Order : MonoBehaviour
	{
		/// <summary>
		/// Static, so it outlives each Order instance and must be cleared before each use.
		/// </summary>
		public static List<string> Calls = new List<string>();
		void Awake () { Calls.Add("Awake"); }
		void OnEnable () { Calls.Add("OnEnable"); }
		void Start () { Calls.Add("Start"); StartCoroutine(Co()); }
		void Update () { Calls.Add("Update"); }
		void OnDisable () { Calls.Add("OnDisable"); }
		IEnumerator Co ()
		{
			Calls.Add("Co");
			yield return null;
			Calls.Add("Co next frame");
			yield return new WaitForEndOfFrame();
			Calls.Add("Co end of frame");
			yield return new WaitForSeconds(1);
			Calls.Add("Co after 1 s");
		}
	}

	// The stand-in calls the messages in Unity's order, and coroutines resume as Unity's do
	[Fact]
	public void LifecycleAndCoroutinesRunInUnityOrder ()
	{
		Order.Calls.Clear();
		GameObject g = null;
		// Awake and OnEnable must wait until the Build callback returns, not run inside
		// AddComponent.
		StandIn.Build(() => { g = Make("G"); Add<Order>(g); Assert.Empty(Order.Calls); });
		Assert.Equal(new[] { "Awake", "OnEnable" }, Order.Calls);
		StandIn.Frame();
		Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Co", "Update" }, Order.Calls);
		StandIn.Frame();
		// Entries 5 to 7: the second frame's Update, the coroutine resumed after yield null, then
		// after WaitForEndOfFrame within the same frame.
		Assert.Equal(new[] { "Update", "Co next frame", "Co end of frame" }, Order.Calls.GetRange(5, 3));
		// With timeScale 0, two seconds pass but WaitForSeconds(1) does not finish, since it
		// counts scaled time.
		Time.timeScale = 0;
		StandIn.Run(2);
		Assert.DoesNotContain("Co after 1 s", Order.Calls);
		Time.timeScale = 1;
		StandIn.Run(1.1f);
		Assert.Contains("Co after 1 s", Order.Calls);
		g.SetActive(false);
		Assert.Equal("OnDisable", Order.Calls[Order.Calls.Count - 1]);
	}
}
