/*
 * Tints the screen with blood for a while and then hides its own object. The first run, from
 * Start, tints it from 4 to 8 seconds, and each later re-enable tints it from 6 to 18 seconds.
 */
using UnityEngine;
using System.Collections;

public class Lvl05_BloodifyScreen : MonoBehaviour 
{
    bool FirtsTime = true;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(Mng());
	}

    void OnEnable()
    {
        // FirtsTime keeps OnEnable from starting a second sequence alongside the first one started
        // in Start.
        if (!FirtsTime)
        {
            StartCoroutine(Mng2());
        }
    }

    IEnumerator Mng()
    {
        yield return new WaitForSeconds(4f);
        CameraManager.BloodifyScreen(0.5f);

        yield return new WaitForSeconds(4f);
        CameraManager.BloodifyScreen(0f);
        FirtsTime = false;
        gameObject.SetActive(false);

    }
    IEnumerator Mng2()
    {
        yield return new WaitForSeconds(6f);
        CameraManager.BloodifyScreen(0.5f);

        yield return new WaitForSeconds(12f);
        CameraManager.BloodifyScreen(0f);
        FirtsTime = false;
        gameObject.SetActive(false);

    }
}
