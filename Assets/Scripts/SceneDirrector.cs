using UnityEngine;

// Class used for making camera go or not to directed way.
// Camera automatically purplexed to spot in the level to make player watch action.
// Director points are class created objects. They works with triggers or simply actions.

public class SceneDirrector : MonoBehaviour
{
	public GameObject Player;
	public GameObject[] Enemies;
	public GameObject[] DPs;
	int id;
	public CameraMan CM;
	private float T;
	private int i;
	private float NearstDist;

	// Use this for initialization
	private void Start ()
	{}
	
	// Update is called once per frame
	private void Update ()
	{
		NearstDist = 10;
		for (i = 0; i < Enemies.Length; i++)
		{
			if ((Player.transform.position - Enemies[i].transform.position).magnitude < NearstDist)
			{
				NearstDist = (Player.transform.position - Enemies[i].transform.position).magnitude;
				CM.DirrectorPoint = DPs[i];
			}
		}
		if (NearstDist < 7) CM.Dirrectorize = true;
		else CM.Dirrectorize = false;
	}
}
