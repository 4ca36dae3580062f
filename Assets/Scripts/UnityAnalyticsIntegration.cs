/*
 * Starts the analytics SDK and sends "win" and "gameOver" custom events. Each event carries the
 * difficulty, the loaded scene name and the graphics level. Pressing Return calls Statistics.Lose.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class UnityAnalyticsIntegration : MonoBehaviour {

    void Start() {
        UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_APP_ID");
        Debug.Log("Analytic");
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Return)) {
            Statistics.Lose();
        }
    }

    public static void Win() {
        Debug.Log("AnalyticWin");
        Dictionary<string, object> pairs = new Dictionary<string, object>();
        // Difficulty is rounded to one decimal, so 1.26 is sent as 1.3.
        pairs.Add("hardness", (Mathf.Round(DifficultyManager.Difficulty * 10f)) / 10f);
        pairs.Add("scene", Application.loadedLevelName);
        // The graphics level is rounded to the nearest 10, so 47 is sent as 50.
        pairs.Add("graphicLvl", (Mathf.Round(GraphicManager.GraphicLevel/10f)*10f));
        UnityAnalytics.CustomEvent("win", pairs);
    }
    public static void Lose() {
        Debug.Log("AnalyticLose");
        Dictionary<string, object> pairs = new Dictionary<string, object>();
        pairs.Add("hardness", (Mathf.Round(DifficultyManager.Difficulty * 10f)) / 10f);
        pairs.Add("scene", Application.loadedLevelName);
        pairs.Add("graphicLvl", (Mathf.Round(GraphicManager.GraphicLevel/10f)*10f));
        UnityAnalytics.CustomEvent("gameOver", pairs);
    }
}
