/*
 * On enable, plays the idle gun animation and, when WaitTime is positive, applies the character's
 * next state after that many seconds. With CheckForEnemy set, any enemy in MNGR.Enemies switches
 * the character to shooting and turns this script off.
 */
using UnityEngine;
using System.Collections;

// Character idle script.

public class CharacterIdle : MonoBehaviour
{
	public bool CheckForEnemy;
	public float WaitTime;
	
	// Use this for initialization
	private void Start ()
	{
	
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (CheckForEnemy && MNGR.Enemies.Count > 0)
		{
			GetComponent<CharacterPublics>().SetStt(CharStt.Shooting);
			enabled = false;
		}
	}

	private void OnEnable ()
	{
		GetComponent<LorlatixAnimator>().Play("Character_IdleGun");
		if (WaitTime > 0)
		{
			StartCoroutine(ManageState());
		}
	}

	private IEnumerator ManageState ()
	{
		yield return new WaitForSeconds(WaitTime);
		GetComponent<CharacterPublics>().ApplyState();
	}
}
