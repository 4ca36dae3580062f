/*
 * One second after start, brings back a character's live object in place of its ragdoll with
 * shooting disabled, poses it in a dead animation and reveals the Mobile object.
 */
using UnityEngine;
using System.Collections;

public class Lvl04_DeadManager : MonoBehaviour 
{
    public CharacterPublics CP;
    public GameObject Mobile;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(Manage());
	}

    IEnumerator Manage()
    {
        yield return new WaitForSeconds(1.0f);
        CP.GetComponent<CharacterShooting>().enabled = false;
        CP.GetRagDoll().SetActive(false);
        CP.gameObject.SetActive(true);
        Mobile.SetActive(true);
        CP.GetComponent<CharacterAnimator>().Play("Character_DeadPos");
    }
}
