/*
 * Starting at 10 seconds, checks every 2 seconds whether the player's CurrentPoint has reached
 * Points[index]. At that point, Enemies[index] is activated only if Actives is below
 * Maximums[index]; otherwise it is skipped. Either way index advances, and checking stops after
 * the last enemy. Points and Maximums must be at least as long as Enemies.
 */
using UnityEngine;

public class Lvl08_EnemyCArsManager : MonoBehaviour
{
    public static int Actives = 0;

    public PointManager Plyr;
    public int[] Points;
    public GameObject[] Enemies;
    public int[] Maximums;
    int index = 0;
    // Use this for initialization
	void Start ()    
	{
        // Actives is static, so it is reset to 0 each time the scene starts.
        Actives = 0;
        InvokeRepeating("Check", 10, 2);
	}

    void Check()
    {
        if (Plyr.CurrentPoint >= Points[index])
        {
            if(Actives < Maximums[index])
            {
                Enemies[index].SetActive(true);
                if (index < Enemies.Length - 1)
                    index++;
                else
                    CancelInvoke();
                
            }
            else
            {
                if (index < Enemies.Length - 1) 
                    index++;
                else
                    CancelInvoke();
            }
        }
    }
}
