/*
 * On level start, recomputes lives, returns to MainMenu if none remain, and otherwise spends one
 * life.
 */
using UnityEngine;

public class PlayLifeReducer : MonoBehaviour {

	void Start () {
		PlayLifes.CalcLifesCount();

		if(PlayLifes.CurrentLifes.Get() <= 0){
			Application.LoadLevel("MainMenu");
			return;
		}

		PlayLifes.LifeLose();
	}
	
	void Update () {
	
	}
}
