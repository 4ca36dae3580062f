/*
 * Turns shooting on through CameraManager while this object is enabled, and off when it is
 * disabled.
 */
using UnityEngine;

public class Lvl06_enableshooting : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
       CameraManager.EnableShooting();
    }

    void OnDisable()
    {
        CameraManager.DisableShooting();
    }
    
	
}
