/*
 * Ends the level on a fixed timeline. The music switches to a slow track, a camera animation plays
 * after 12 seconds, and 30 seconds later the screen fades, saved progress is raised to at least 4
 * and the main menu loads. CanExit always reports false.
 */
using UnityEngine;
using System.Collections;

public class Lvl03_Finishing : MonoBehaviour 
{
    public GameObject SlowMusic;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(Mng());
	}
	
    IEnumerator Mng()
    {
        MusicManager.TurnOff();
        SlowMusic.SetActive(true);
        yield return new WaitForSeconds(12f);
        CameraManager.Sttr.AnimObj.animation.Play("lvl04_End");
        yield return new WaitForSeconds(30f);
        CameraManager.FadeToBlack();

		if (PlayerPrefs.GetInt("CurrentLevel" + DifficultyManager.IsExtreme) < 4)
		{
			PlayerPrefs.SetInt("CurrentLevel" + DifficultyManager.IsExtreme, 4);
		}
        yield return new WaitForSeconds(2.0f);
        DifficultyManager.MakeItHarder();
        MenuItemAmim.MainMeunuStt = 1;
        Application.LoadLevel("MainMenu");
    }

    public bool CanExit()
    {
        return false;
    }
}
