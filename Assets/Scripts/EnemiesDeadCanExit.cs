/*
 * Reports whether every listed enemy is in the Dead state. CanExit returns true for an empty list.
 */
using UnityEngine;

public class EnemiesDeadCanExit : MonoBehaviour {

    public CharacterPublics[] Enemies;
	void Start () {
	}
	
    public bool CanExit()
    {
        foreach (CharacterPublics CP in Enemies)
        {
            if (CP.State != CharStt.Dead)
                return false;
        }
        return true;
    }
}
