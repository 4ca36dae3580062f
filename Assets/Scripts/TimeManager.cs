/*
 * Controls Time.timeScale: holds it at 0 until three end-of-frame waits pass, then 1; SlowDown
 * sets a lower scale for D unscaled seconds, after which Update raises it by one per real second
 * up to 1 and disables itself.
 */
using UnityEngine;
using System.Collections;

public class TimeManager : MonoBehaviour {

	public static TimeManager main;

	float StartSpeed;
	float Duration;
	bool IsBegan;

	// Use this for initialization
	void Start () {
	
	}

	void Awake(){
		Time.timeScale=0;
		StartCoroutine(PrepareTime());
		main=this;
	}

	[ContextMenu("LowerTime")]
	void Test(){

	}

	// Update is called once per frame
	void Update () {
		if(main.Duration<Time.unscaledTime&&IsBegan){
			Time.timeScale+=Time.unscaledDeltaTime;
		}
		if(Time.timeScale>=1){
			Time.timeScale=1;
			StartSpeed=0;
			main.enabled=false;
		}
	}

	public void SlowDown(float SDto,float D){
		// A request slower than the active slowdown is ignored.
		if(SDto<StartSpeed)
			return;
		main.Duration=Time.unscaledTime+D;
		main.StartSpeed=SDto;
		Time.timeScale=SDto;
		main.enabled=true;
	}

	IEnumerator PrepareTime(){
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		IsBegan=true;
		Time.timeScale=1;
	}
}
