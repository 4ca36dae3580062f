/*
 * Holds one shared difficulty value and saves it in PlayerPrefs, with a separate key for extreme
 * mode. Start loads the saved value for the current mode and copies the inspector easing flag into
 * a static, so that flag only takes effect once Start has run. MakeItHarder and MakeItEasier each
 * record a result with Statistics, step the value, clamp it and save it back.
 */
using UnityEngine;

public class DifficultyManager : MonoBehaviour 
{
    public static float Difficulty = 1.1f;
    private static float DifZarib;
	private static float DiffMax = 2;
	private static float DiffMin = 0.5f;
	private static float DiffMinEx = 1.6f;
    public static bool IsExtreme;
    public bool MakeEasyOnLoose = true;
    public static bool _MakeEasyOnLoose = true;
	void Start () 
    {
        _MakeEasyOnLoose = MakeEasyOnLoose;
		if (IsExtreme)
		{
			Difficulty = PlayerPrefs.GetFloat("DifficultyEx",DiffMax);
		}
		else
		{
			Difficulty = PlayerPrefs.GetFloat("Difficulty",1.1f);
		}
		Debug.Log("Difficulty:" + Difficulty);
        
	}
    /// <summary>
    /// Each win adds 0.4, clamped to DiffMax; starting from 1.1 the value goes 1.5, 1.9, then 2.3,
    /// which is clamped to 2.
    /// </summary>
    public static void MakeItHarder()
    {
        Statistics.Win();
        if (Difficulty < DiffMax)
        {
            Difficulty += 0.4f;
        }
		Difficulty = Mathf.Min(Difficulty,DiffMax);
		if (IsExtreme)
		{
			PlayerPrefs.SetFloat("DifficultyEx",Difficulty);
		}
		else
		{
			PlayerPrefs.SetFloat("Difficulty",Difficulty);
		}
    }
	
    /// <summary>
    /// The loss is recorded even when easing is off; otherwise each loss takes off 0.05, with a
    /// floor of 0.5, or 1.6 in extreme mode (1.62 gives 1.57, raised to 1.6).
    /// </summary>
    public static void MakeItEasier()
    {
		Statistics.Lose();
		if (!_MakeEasyOnLoose)
			return;
		if (Difficulty > DiffMin)
		{
			Difficulty -= 0.05f;
		}
		if (IsExtreme)
		{
			Difficulty = Mathf.Max(Difficulty, DiffMinEx);
			PlayerPrefs.SetFloat("DifficultyEx",Difficulty);
		}
		else
		{
			Difficulty = Mathf.Max(Difficulty, DiffMin);
			PlayerPrefs.SetFloat("Difficulty",Difficulty);
		}
    }
	
	
}
