/*
 * Every 2 seconds, activates each object in GOs within Distance of the main camera and deactivates
 * the rest.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {
	
	// Use this for initialization
	public GameObject[] GOs;
	
	public float Distance;
	
	void Start () {
		InvokeRepeating("Manage",0.0f,2.0f);
	}
	
	void Manage () {
		
		foreach(GameObject go in GOs)
		{
			
			// Inactive objects keep their positions, so they come back when the camera gets near
			// again.
			if((go.transform.position - Camera.main.transform.position).magnitude <= Distance )
			{
				go.SetActive(true);
			}
			else
			{
				go.SetActive(false);
			}
		}
	}
}
