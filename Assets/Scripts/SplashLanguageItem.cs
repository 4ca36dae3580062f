/*
 * A click saves Lang as the Language pref, applies it to Strings, resets Menu.MenuState and loads
 * Lvl01.
 */
using UnityEngine;

public class SplashLanguageItem : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    void OnClick()
    {
        Menu.MenuState = 0;
        PlayerPrefs.SetInt("Language", Lang);
        Strings.LanguageInd = Lang;
        Application.LoadLevel("Lvl01");
    }

    public int Lang;
}
