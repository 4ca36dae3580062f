using UnityEngine;

public class SelectedOnes : MonoBehaviour {

	public GameObject[] Points;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
