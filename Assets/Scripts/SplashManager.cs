using UnityEngine;

public class SplashManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (PlayerPrefs.GetInt("Language", -1) == -1)
        {
            Menu.MenuState = 5;
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
