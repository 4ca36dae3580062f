/*
 * Activates a group of enemies after a set delay, or earlier once a linked Last manager reports
 * that its own enemies can exit, which lets groups chain. CanExit is true when every enemy in this
 * group is dead.
 */
using UnityEngine;
using System.Collections;

public class Lvl04_EnemyManager : MonoBehaviour 
{
    public GameObject[] Enemies;
    public float Delay;
    CharacterPublics[] CPs;
    public Lvl04_EnemyManager Last;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(ActivateEnemies());
        if (Last)
        {
            InvokeRepeating("Check", 1.0f, 1.0f);
        }
	}

    /// <summary>
    /// Awake fills CPs before any Start runs, so CanExit has data before a linked manager polls it.
    /// </summary>
    void Awake()
    {
        CPs = new CharacterPublics[Enemies.Length];
        int i = 0;
        foreach (GameObject GO in Enemies)
        {
            CPs[i++] = GO.transform.FindChild("MainChars").GetComponent<CharacterPublics>();
        }
    }

    void Check()
    {
        if (Last.CanExit())
        {
            StopAllCoroutines();
            CancelInvoke();

            foreach(GameObject GO in Enemies)
            {
                GO.SetActive(true);
            }
        }
    }

    IEnumerator ActivateEnemies()
    {
        yield return new WaitForSeconds(Delay);
        foreach (GameObject GO in Enemies)
        {
            GO.SetActive(true);
        }
        // Stops the polling of Last once the group is already active.
        CancelInvoke();
    }

    public bool CanExit()
    {
        foreach (CharacterPublics CHP in CPs)
        {
            if (CHP.State != CharStt.Dead)
            {
                return false;
            }
        }
        return true;
    }
}
