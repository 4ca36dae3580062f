/*
 * After Delay seconds, activates every object in GOsToActivate, deactivates every object in
 * GOsToDeactivate, then disables this component.
 */
using UnityEngine;
using System.Collections;

public class DelayedAcDe : MonoBehaviour {

    public float Delay;
    public GameObject[] GOsToActivate;
    public GameObject[] GOsToDeactivate;

    void Start () {
        StartCoroutine(EnableWithDelay());
	}
	
    IEnumerator EnableWithDelay()
    {
        yield return new WaitForSeconds(Delay);
        foreach (GameObject GO in GOsToActivate)
        	GO.SetActive(true);
        // Deactivation runs second, so an object in both lists ends up inactive.
        foreach (GameObject GO in GOsToDeactivate)
            GO.SetActive(false);
        enabled = false;
    }
}
