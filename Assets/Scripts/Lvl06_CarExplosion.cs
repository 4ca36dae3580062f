/*
 * Plays the audio from the start, with pitch following local y. When the parent's default
 * animation clip reaches TimeToExplode, it spawns explosion visuals, hides FakePerson and disables
 * itself.
 */
using UnityEngine;

public class Lvl06_CarExplosion : MonoBehaviour {

    public GameObject FakePerson;
    // Use this for initialization
    void Start () {
        audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
        // The pitch stays within 0.5 ± 0.6, which is -0.1 to 1.1.
        audio.pitch = .5f + Mathf.Sin(transform.localPosition.y * 0.2f)*0.6f;
        if (transform.parent.gameObject.animation[transform.parent.gameObject.animation.clip.name].time >= TimeToExplode)
        {
            PublicFunctions.CreateExplosionVisuals(transform.position);
            audio.Stop();
            FakePerson.SetActive(false);
            enabled = false;
        }
	}

    public float TimeToExplode = 1;
}
