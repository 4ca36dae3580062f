using UnityEngine;

public class Statistics : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable()
	{
		LoadLevel(Application.loadedLevelName);
	}
	// Update is called once per frame
	void Update () {
	
	}
	public static void LoadLevel(string LevelName)
	{
		Debug.Log("Statistics Loaded Level " + LevelName);
	}
	public static void Win()
	{
		UnityAnalyticsIntegration.Win();
	}
	public static void Lose()
	{
		UnityAnalyticsIntegration.Lose();
	}
}
