/*
 * Shows one level entry as unlocked, current or locked by comparing LvlID with the saved progress
 * for the active difficulty, and sets the image material's _Amount value to match.
 */
using UnityEngine;
using System.Collections;

public class Level : MonoBehaviour {
	public int LvlID = 1;
	public GameObject Lock;
	public GameObject Img;

	public bool isPlayable = false;

	void Start () {	
	}

	void OnEnable(){
		CheckUnlock();
	}

	public void CheckUnlock(){
		// The key joins "CurrentLevel" with the difficulty bool, so normal and extreme progress
		// are stored separately, and with no saved value level 1 counts as current. For example,
		// with a saved value of 3, levels 1–2 get _Amount 0, level 3 gets 1 and is playable, and
		// level 4 and up are locked.
		if(PlayerPrefs.GetInt("CurrentLevel"+DifficultyManager.IsExtreme, 1) > LvlID){
			isPlayable = true;
			Lock.SetActive(false);
			Img.renderer.material.SetFloat("_Amount", 0);
		}else if(PlayerPrefs.GetInt("CurrentLevel"+DifficultyManager.IsExtreme, 1) == LvlID){
			isPlayable = true;
			Lock.SetActive(false);
			Img.renderer.material.SetFloat("_Amount", 1);
		}else{
			isPlayable = false;
			Lock.SetActive(true);
			Img.renderer.material.SetFloat("_Amount", 1);
		}
	}

	private float EffectAmount;
	/// <summary>
	/// Ramps _Amount from 0 to 1 over about one second of scaled time, one step per frame.
	/// </summary>
	public IEnumerator BWEffect(){
		this.StopAllCoroutines();
		Img.renderer.material.SetFloat("_Amount",0);
		EffectAmount = 0;
		while(EffectAmount < 1){
			EffectAmount += Time.deltaTime * 1f;
			Img.renderer.material.SetFloat("_Amount",EffectAmount);
			yield return new WaitForEndOfFrame();
		}
	}
}
