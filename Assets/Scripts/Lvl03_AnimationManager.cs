/*
 * Plays a chain of animation clips on this object one after another, advancing whenever nothing is
 * playing, and changes props, lighting and another object's animation between steps. Accompanying
 * audio starts after one second, pauses while time is slowed and resumes when normal speed
 * returns.
 */
using UnityEngine;
using System.Collections;

public class Lvl03_AnimationManager : MonoBehaviour 
{
    int animCount = 0;
    public PlayAnimationDelayed Player;
    bool PlayDelayed = false;

    public Animation Hands;

    public AudioSource Audio;

    public GameObject Paper;
    public GameObject Photo;
    public GameObject FadablePhoto;

    public Light DL;

    bool isPaused = false;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(PlayAudioWithDelay());
	}

    IEnumerator PlayAudioWithDelay()
    {
        yield return new WaitForSeconds(1f);
        Audio.Play();
    }
	// Update is called once per frame
	void Update () 
    {
        // Pausing is only considered after the first second of the level, once the audio has been
        // started.
        if (Time.timeScale < 1f && !isPaused && Time.timeSinceLevelLoad > 1f)
        {
            Audio.Pause();
            isPaused = true;
        }
        else if (isPaused && Time.timeScale >= 1f)
        {
            isPaused = false;
            Audio.Play();
        }

        if (!animation.isPlaying)
        {
            string s = nextAnim();
            // nextAnim disables this component once the list is exhausted, so this check keeps the
            // empty clip name from being played.
            if (enabled)
            {
                if (!PlayDelayed)
                {
                    animation.Play(s);
                }
                else
                {
                    // Steps 1 and 2 set PlayDelayed, so their clips start at the end of the frame
                    // instead of immediately.
                    PlayDelayed = false;
                    StartCoroutine(PlayItDelayed(s));
                }
            }
        }
	}

    IEnumerator PlayItDelayed(string next)
    {
        yield return new WaitForEndOfFrame();
        animation.Play(next);

    }

    string nextAnim()
    {
        // animCount advances on every call, so each case runs once in the order 0, 1, 2, and any
        // later call disables the component.
        switch (animCount++)
        {
            case 0:
                return "Lvl02_Part2";
            case 1:
                Player.AnimName = "Lvl03A_Writing";
                Player.enabled = true;
                PlayDelayed = true;
                Paper.SetActive(true);
                Hands.gameObject.SetActive(false);
                Hands.Play("lvl03_Writing");
                return "Lvl02_Part3";
            case 2:
                DL.intensity *= 0.5f;
                PlayDelayed = true;

                Player.enabled = false;
                Player.AnimName = "Lvl03A_Sitting";
                Player.enabled = true;
                Paper.SetActive(false);
                Hands.gameObject.SetActive(true);

                StartCoroutine(ManagePhoto());
                return "Lvl02_Part4";
            default:
                enabled = false;
                return string.Empty;

        }
    }

    IEnumerator ManagePhoto()
    {
        yield return new WaitForSeconds(7.6f);
        Photo.SetActive(true);

        yield return new WaitForSeconds(6.5f);
        FadablePhoto.SetActive(true);
    }
}
