/*
 * Plays movement callouts each time this object is enabled. In state 20 it waits 3 seconds, plays
 * the last GoSounds clip and starts idle shooting. Otherwise it plays a random go clip. If the
 * previous state can be exited, it plays a random StopSounds clip at 90% of that state's exit
 * animation, then deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class lvl06_WayConversations : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnEnable()
	{
        if (CameraManager.Sttr.CurrentState == 20)
        {
            StartCoroutine(StartSh());
            return;
        }

        // The integer Random.Range leaves out its upper bound, so the last GoSounds clip is never
        // picked here. Only StartSh plays it.
        int index = UnityEngine.Random.Range(0, GoSounds.Length - 1);

        if (GoSounds[index] != null)
        {
            Camera.main.audio.clip = GoSounds[index];
            Camera.main.audio.Play();
        }

        index = UnityEngine.Random.Range(0, StopSounds.Length);
        // This uses CurrentState - 1, so it needs CurrentState to be at least 1.
        if (CameraManager.Sttr.States[CameraManager.Sttr.CurrentState - 1].CanExit())
            if (StopSounds[index] != null)
        {
            
            StartCoroutine(Manage(index));
        }
	}


    IEnumerator Manage(int index)
    {

        yield return new WaitForSeconds(CameraManager.Sttr.States[CameraManager.Sttr.CurrentState - 1].ExitAnim.length * 0.9f);
        Camera.main.audio.clip = StopSounds[index];
        Camera.main.audio.Play();
        gameObject.SetActive(false);
    }

    IEnumerator StartSh()
    {
        yield return new WaitForSeconds(3);
        Camera.main.audio.clip = GoSounds[GoSounds.Length - 1];
        Camera.main.audio.Play();
        IdleShooting.StartShooting = true;
    }

    public AudioClip[] GoSounds;
    public AudioClip[] StopSounds;
}
