using UnityEngine;

public class PlayAudioOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
