/*
 * When the main camera comes within 30 units, disables the listed characters' colliders, activates
 * the enemies on the cars and enables each car's radius damage, then turns itself off so this runs
 * once.
 */
using UnityEngine;

public class StartCars : MonoBehaviour 
{
    public PointManager PM;
    public CarPublics[] Cars;
    public PointManager[] CarsPMs;

    public GameObject[] Enemies;
    public CharacterPublics[] CPs;

	// Use this for initialization
	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
        if ((Vector3.Distance(Camera.main.transform.position, transform.position) < 30f))
        {
            int j = 0;
            int k = 0;
            foreach(CharacterPublics CHP in CPs)
            {
                CHP.SetCollidersActive(false);
            }
            foreach (GameObject GO in Enemies)
            {
                GO.SetActive(true);
                k++;
                GO.transform.parent = Cars[j].transform;
                // j advances after every second enemy, so enemies 1 and 2 ride Cars[0] and 3 and 4
                // ride Cars[1]; Cars therefore needs at least half as many entries as Enemies,
                // rounded up.
                if (k % 2 == 0)
                {
                    j++;
                }
                
            }

            foreach (CarPublics CP in Cars)
            {
                CP.GetComponent<RadiusPlayerDamageWithCloserHarder>().enabled = true;
            }
            enabled = false;
        }
	}
}
