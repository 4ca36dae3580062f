using UnityEngine;
using System.Collections;

public class Lvl04_AK47 : MonoBehaviour 
{
    public GameObject[] Waves;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(Manage());
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    IEnumerator Manage()
    {
        yield return new WaitForSeconds(1);
        CameraManager.EnableShooting();
        foreach(GameObject GO in Waves)
        {
            GO.SetActive(true);
        }
        gameObject.SetActive(false);
    }
}
