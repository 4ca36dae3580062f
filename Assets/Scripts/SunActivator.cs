/*
 * Enables the camera's sun flare once Delay seconds have passed after start.
 */
using UnityEngine;
using System.Collections;

public class SunActivator : MonoBehaviour 
{
    public float Delay;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(StartSun());
	}

    IEnumerator StartSun()
    {
        yield return new WaitForSeconds(Delay);
        CameraManager.EnableSunFlare();
    }
}
