/*
 * Ends the level in timed steps. At 4 seconds it bloodies the screen. At 8.3 seconds it saves
 * progress and fades to black. At 10.8 seconds it loads MainMenu with the menu state set to 1.
 */
using UnityEngine;
using System.Collections;

public class Lvlk06_LoadMainMenu : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Mng());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator Mng()
    {
      
        yield return new WaitForSeconds(4);
        CameraManager.BloodifyScreen(0.3f);
        yield return new WaitForSeconds(4.3f);
        // The key joins "CurrentLevel" with DifficultyManager.IsExtreme. Progress is only raised
        // to 7, never lowered, and a missing key reads as -1.
        if (PlayerPrefs.GetInt("CurrentLevel" + DifficultyManager.IsExtreme, -1) < 7)
        {
            PlayerPrefs.SetInt("CurrentLevel" + DifficultyManager.IsExtreme, 7);
        }

        CameraManager.FadeToBlack();
        yield return new WaitForSeconds(2.5f);
        MenuItemAmim.MainMeunuStt = 1;
      Application.LoadLevel("MainMenu");

    }

    public bool CanExit()
    {
        // This always returns false.
        return false;
    }
}
