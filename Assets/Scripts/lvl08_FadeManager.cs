/*
 * Fades to black at start. After 2.5 seconds it zeroes the current state's camera limits, applies
 * them, fades back and blocks input. After 15 more seconds it fades again. After a final 2.5
 * seconds it saves progress, unlocks Extreme mode and loads MainMenu with menu state 4.
 */
using UnityEngine;
using System.Collections;

public class lvl08_FadeManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
       CameraManager.FadeToBlack();
       StartCoroutine(FadeBack());
    }

    IEnumerator FadeBack()
    {
        yield return new WaitForSeconds(2.5f);
        CameraManager.Sttr.States[CameraManager.Sttr.CurrentState].VerticalCameraLimit = 0f;
        CameraManager.Sttr.States[CameraManager.Sttr.CurrentState].HorizontalCameraLimit = 0f;
        // The limit changes take effect only once SetParams is called.
        CameraManager.Sttr.States[CameraManager.Sttr.CurrentState].SetParams();
        CameraManager.FadeBack();
        InputManager.Work = false;

        yield return new WaitForSeconds(15);
        CameraManager.FadeToBlack();
        yield return new WaitForSeconds(2.5f);
       
        if (PlayerPrefs.GetInt("CurrentLevel" + DifficultyManager.IsExtreme, -1) < 9)
        {
            PlayerPrefs.SetInt("CurrentLevel" + DifficultyManager.IsExtreme, 9);
        }

        // InputManager.Work is static, so it stays false into the next scene unless it is restored
        // here.
        InputManager.Work = true;
         PlayerPrefs.SetInt("UnlockedExtreme", 1);
        
        MenuItemAmim.MainMeunuStt = 4; 
        Application.LoadLevel("MainMenu");
    }

}
