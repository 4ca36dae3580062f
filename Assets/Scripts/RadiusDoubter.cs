using UnityEngine;

public class RadiusDoubter : MonoBehaviour 
{
    public float Radius = 10f;
    public float DoubtZarib = 1f;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Vector3.Distance(MNGR.PlayerGObj.transform.position, transform.position) < Radius)
        {
            DoubtManager.Doubt += DoubtZarib * Statics.RadiusDoubterAmount * Time.deltaTime * DifficultyManager.Difficulty;
            Debug.Log("Difficulty");
        }
	}
}
