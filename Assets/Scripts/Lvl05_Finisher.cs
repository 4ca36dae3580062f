/*
 * Ends the level 19 seconds after start by swapping Roshanayi for its replacement. Half a second
 * later it raises saved progress to at least 6, sets InputManager.Work, raises difficulty and
 * loads the main menu asynchronously.
 */
using UnityEngine;
using System.Collections;

public class Lvl05_Finisher : MonoBehaviour 
{
    public GameObject Roshanayi;
    public GameObject RoshanayiReplacement;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(Mng());

	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    IEnumerator Mng()
    {
        yield return new WaitForSeconds(19);
        Roshanayi.SetActive(false);
        RoshanayiReplacement.SetActive(true);

        yield return new WaitForSeconds(0.5f);
		if (PlayerPrefs.GetInt("CurrentLevel" + DifficultyManager.IsExtreme) < 6)
		{
			PlayerPrefs.SetInt("CurrentLevel" + DifficultyManager.IsExtreme, 6);
		}
        InputManager.Work = true;
        DifficultyManager.MakeItHarder();
        MenuItemAmim.MainMeunuStt = 1;
        Application.LoadLevelAsync("MainMenu");
    }
}
