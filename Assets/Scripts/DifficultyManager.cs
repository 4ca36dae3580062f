using UnityEngine;

public class DifficultyManager : MonoBehaviour 
{
    public static float Difficulty2 = 1.1f;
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
			Difficulty2 = PlayerPrefs.GetFloat("DifficultyEx",DiffMax);
		}
		else
		{
			Difficulty2 = PlayerPrefs.GetFloat("Difficulty",1.1f);
		}
		Debug.Log("Difficulty:" + Difficulty2);
        
	}
    public static void MakeItHarder()
    {
        Statistics.Win();
        if (Difficulty2 < DiffMax)
        {
            Difficulty2 += 0.4f;
        }
		Difficulty2 = Mathf.Min(Difficulty2,DiffMax);
		if (IsExtreme)
		{
			PlayerPrefs.SetFloat("DifficultyEx",Difficulty2);
		}
		else
		{
			PlayerPrefs.SetFloat("Difficulty",Difficulty2);
		}
    }
	
    public static void MakeItEasier()
    {
		Statistics.Lose();
		if (!_MakeEasyOnLoose)
			return;
		if (Difficulty2 > DiffMin)
		{
			Difficulty2 -= 0.05f;
		}
		if (IsExtreme)
		{
			Difficulty2 = Mathf.Max(Difficulty2, DiffMinEx);
			PlayerPrefs.SetFloat("DifficultyEx",Difficulty2);
		}
		else
		{
			Difficulty2 = Mathf.Max(Difficulty2, DiffMin);
			PlayerPrefs.SetFloat("Difficulty",Difficulty2);
		}
    }
	
	
}
