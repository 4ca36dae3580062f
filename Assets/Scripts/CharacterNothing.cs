using UnityEngine;
using System.Collections;

// Character nothing script.
// Used for CharacterPublic.cs scrpipts when there is no action with specified time.
public class CharacterNothing : MonoBehaviour
{
	public float WaitTime;
	
	// Use this for initialization
	private void Start ()
	{
	
	}
	
	private void OnEnable ()
	{
		if (WaitTime > 0)
		{
			StartCoroutine(ManageState());
		}
	}
	
	private IEnumerator ManageState ()
	{
		yield return new WaitForSeconds(WaitTime);
		// off again, so that a next Nothing action starts its own wait
		enabled = false;
		GetComponent<CharacterPublics>().ApplyState();
	}
}
