/*
 * After an 8 second delay, loops while the object is active: it waits 2 to 4 seconds, plays a
 * random clip from ACs and waits for that clip to finish.
 */
using UnityEngine;
using System.Collections;

public class lvl01_CarRandomVoices : MonoBehaviour 
{
    public AudioClip[] ACs;
    int WaitSeconds;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(Do());
	}

    IEnumerator Do()
    {
        yield return new WaitForSeconds(8);
        while (gameObject.activeSelf)
        {
            WaitSeconds = Random.Range(2, 5);
            yield return new WaitForSeconds(WaitSeconds);
            int i = Random.Range(0, ACs.Length);
            audio.clip = ACs[i];
            audio.Play();
            yield return new WaitForSeconds(ACs[i].length);
        }
    }
}
