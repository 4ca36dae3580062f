/*
 * Accumulates a static doubt level from the car's speed and from other scripts, clamps it to 0..1
 * each frame and shows it as the vertical clip offset of a UI panel. Reaching 1 starts enemy
 * shooting and drains player health. Reaching route point 106 before that fades the screen, saves
 * progress and loads the main menu.
 */
using UnityEngine;
using System.Collections;

public class DoubtManager : MonoBehaviour 
{
    public Rigidbody Car;
    public PointManager CarPM;

    public static float Doubt = 0;
    Vector3 Scale =  new Vector2 (0f, 0f);
	// Use this for initialization
	void Start () 
    {
        Doubt = 0;
        UIManager.EnableDoubth();
        Scale = UIManager.sDoubthPanel.clipOffset;
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Speeds outside the 5..11 band raise doubt; inside the band, doubt only decays.
        if (Car.velocity.magnitude > 11f || Car.velocity.magnitude < 5f)
        {
            Doubt += Statics.SpeedDoubterAmount * Time.deltaTime * DifficultyManager.Difficulty;
            
        }
        if (Doubt < 1f)
        {
            Doubt -= Time.deltaTime * Statics.DoubterReductionAmount;
        }

        Doubt = Mathf.Clamp01(Doubt);
        // The panel offset tracks doubt linearly; for example, doubt 0.4 gives an offset of 60.
        Scale.y = Mathf.Min(Doubt * 150f, 150f);

        UIManager.sDoubthPanel.clipOffset = Scale;

        if (Doubt >= 1f)
        {
            IdleShooting.StartShooting = true;
            MNGR.player.Damage(5 * Time.deltaTime / DifficultyManager.Difficulty, null);
        }
        else if (CarPM.CurrentPoint >= 106)
        {
            enabled = false;
            StartCoroutine(Mng());
        }
	}

    IEnumerator Mng()
    {
        CameraManager.FadeToBlack();
		if (PlayerPrefs.GetInt("CurrentLevel" + DifficultyManager.IsExtreme) < 5)
		{
			PlayerPrefs.SetInt("CurrentLevel" + DifficultyManager.IsExtreme, 5);
		}
        yield return new WaitForSeconds(1f);
        DifficultyManager.MakeItHarder();
        MenuItemAmim.MainMeunuStt = 1;
        Application.LoadLevel("MainMenu");
    }
}
