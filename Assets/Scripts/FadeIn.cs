/*
 * Fades this renderer's material in over one second while it drifts randomly around its start
 * position. Once it is opaque, the first mouse click fades the screen, raises saved level progress
 * to at least 3 and loads the main menu.
 */
using UnityEngine;
using System.Collections;

public class FadeIn : MonoBehaviour 
{
    Color ThisColor;
    Vector3 BeginPos;
    Vector3 Drift = new Vector3 (0f, 0f, 0f);
    bool hasPressed;
	// Use this for initialization
	void Start () 
    {
        BeginPos = transform.localPosition;

        ThisColor = renderer.material.color;
        ThisColor.a = 0f;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Alpha grows with elapsed time and is held at 1, so clicks count only after one second.
        ThisColor.a += Time.deltaTime;
        if (ThisColor.a >= 1f)
        {
            ThisColor.a = 1f;
            if (!hasPressed)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    hasPressed = true;
                    StartCoroutine(Mng());
                }
            }
        }

        Drift += new Vector3(Random.Range(-Time.deltaTime, Time.deltaTime), Random.Range(-Time.deltaTime, Time.deltaTime), Random.Range(-Time.deltaTime, Time.deltaTime));
        // Each frame pulls the local position back by a fraction of its offset from the start, so
        // the random drift stays near it.
        transform.localPosition -= (transform.localPosition - BeginPos) * Time.deltaTime;
        Drift -= Drift * Time.deltaTime;
        transform.position += Drift * Time.deltaTime;

        renderer.material.color = ThisColor;
	}

    IEnumerator Mng()
    {
        CameraManager.FadeToBlack();
        
		if (PlayerPrefs.GetInt("CurrentLevel" + DifficultyManager.IsExtreme) < 3)
		{
			PlayerPrefs.SetInt("CurrentLevel" + DifficultyManager.IsExtreme, 3);
		}
        yield return new WaitForSeconds(1.5f);
        MenuItemAmim.MainMeunuStt = 1;
        Application.LoadLevel("MainMenu");
    }
}
