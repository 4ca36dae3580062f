using UnityEngine;

public class Lvl01_Starter : MonoBehaviour 
{

    public GameObject All;

	// Use this for initialization
	void Start () 
    {
        audio.Play();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!audio.isPlaying)
        {
            GetComponent<AudioListener>().enabled = false;
            All.SetActive(true);
			CameraManager.FadeBack();
            gameObject.SetActive(false);
        }
	}
}
