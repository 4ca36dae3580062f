/*
 * Adjusts a saved quality level from 0 to 100 to match the measured frame rate, then applies that
 * level to the main camera and render settings. Start loads the stored level (80 if none) and
 * applies it. Update counts frames while timeScale is 1 and every three seconds works out the
 * average FPS. It lowers the level below 30 FPS and raises it above 50, saving each change to
 * PlayerPrefs. UpdateGraphicLevel turns the level into culling layers, LOD bias, far clip
 * distance, the sun flare and image effects.
 */
using UnityEngine;

public class GraphicManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GraphicLevel = PlayerPrefs.GetFloat("GraphicLevel",80.0f);
		UpdateGraphicLevel();
		NexTimeToCheck = Time.time + CheckPeriods;
	}
	private int FramesCount;
	private float CheckPeriods = 3.0f;
	private float NexTimeToCheck;

	private int LastFPS;
	
	public static float GraphicLevel = 80.0f;
	void Update () {

		if(Time.timeScale != 1.0f) return;
		FramesCount ++;

		if(Time.time > NexTimeToCheck)
		{
			// Average over the period, e.g. 150 frames in 3 s gives 50, which is neither below 30
			// nor above 50, so the level stays.
			LastFPS = Mathf.RoundToInt(FramesCount / CheckPeriods);
			FramesCount = 0;
			NexTimeToCheck = Time.time + CheckPeriods;

			if(LastFPS < 30)
			{
				DecreaseGraphic();
			}
			if(LastFPS > 50)
			{
				IncreaseGraphic();
			}
		}

	}

	void IncreaseGraphic()
	{
		// Steps are 15 below 75 and 7 from 75 up, e.g. 70 → 85, 85 → 92, 98 → 105 clamped to 100.
		if(GraphicLevel < 75.0f)
		{
			GraphicLevel += 15.0f;
		}
		else
		{
			GraphicLevel += 7.0f;
		}
		GraphicLevel = Mathf.Min(GraphicLevel,100.0f);
		PlayerPrefs.SetFloat("GraphicLevel",GraphicLevel);
		UpdateGraphicLevel();

	}
	void DecreaseGraphic()
	{
		GraphicLevel -= 15.0f;
		GraphicLevel = Mathf.Max(GraphicLevel,0.0f);
		PlayerPrefs.SetFloat("GraphicLevel",GraphicLevel);
		UpdateGraphicLevel();
	}

	public static void UpdateGraphicLevel()
	{
		// Nothing is applied while Menu.MenuState is 1.
		if(Menu.MenuState == 1)
			return;
		
		if(GraphicLevel > 80.0f)
		{
			// The top tier only adds layers 15–17 to the existing mask, but the lower tiers assign
			// the whole mask, which turns on every layer except the ones they exclude.
			Camera.main.cullingMask |= (1<<15) | (1<<16) | (1<<17);
			
			
		}
		else if(GraphicLevel > 60.0f)
		{
			Camera.main.cullingMask = ~(1<<16);
			Camera.main.cullingMask |= (1<<15) | (1<<17);
			
		}
		else if(GraphicLevel > 40.0f)
		{
			Camera.main.cullingMask = ~( (1<<15) | (1<<16) );
			Camera.main.cullingMask |= (1<<17);
			
		}
		else
		{
			Camera.main.cullingMask = ~( (1<<15) | (1<<16) | (1<<17) );
			
		}
		
		// Layers 5 and 12 are removed in every tier, after the assignments above.
		Camera.main.cullingMask &= ~( (1<<5) | (1<<12) );
		
		
		// Linear mapping, so level 50 gives the value halfway between Statics.Lvl_LODMin and
		// Statics.Lvl_LODMax; the far clip plane follows the same rule.
		QualitySettings.lodBias = Statics.Lvl_LODMin + (Statics.Lvl_LODMax - Statics.Lvl_LODMin)*GraphicLevel/100.0f;
		
		Camera.main.farClipPlane = Statics.Lvl_CamMin + (Statics.Lvl_CamMax - Statics.Lvl_CamMin)*GraphicLevel/100.0f;
		
		if(GraphicLevel > Statics.Lvl_ScreenBFlare)
		{
			CameraManager.EnableSunFlare();
		}
		else
		{
			CameraManager.DisableSunFlare();
		}
		
		if(GraphicLevel > 95.0f)
		{
			Camera.main.GetComponent<FastBloom>().enabled = true;
			Camera.main.GetComponent<ColorCorrectionCurves>().enabled = true;
			
		}
		else if(GraphicLevel > 85.0f)
		{
			Camera.main.GetComponent<FastBloom>().enabled = false;
			Camera.main.GetComponent<ColorCorrectionCurves>().enabled = true;
			
		}
		else
		{
			Camera.main.GetComponent<FastBloom>().enabled = false;
			Camera.main.GetComponent<ColorCorrectionCurves>().enabled = false;
		}
		// For "Lvl08" this replaces the far clip set above with 1.5 × Statics.Lvl_CamMax at any
		// level.
		if(Application.loadedLevelName == "Lvl08")
			Camera.main.farClipPlane = Statics.Lvl_CamMax*1.5f;
	}
}
