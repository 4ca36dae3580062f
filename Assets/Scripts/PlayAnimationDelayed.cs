using UnityEngine;
using System.Collections;
// Simple script that plays specified animation with delay. 
// After playing it disables the component.

public class PlayAnimationDelayed : MonoBehaviour
{
	private bool hasPlayed;
	public float Delay;
	public string AnimName;
	public AudioClip SND;
	public bool Fade;

	// Use this for initialization
	void Start ()
	{
	
	}

	void OnEnable ()
	{
		hasPlayed = false;
	}
	
	void Update ()
	{
		if (!hasPlayed)
		{
			hasPlayed = true;
			StartCoroutine(Play());
		}
	}

	public IEnumerator Play ()
	{
		yield return new WaitForSeconds(Delay);

		if (AnimName != string.Empty)
		{
			if (!Fade)
			{
				animation.Play(AnimName);
			}else{
				animation.CrossFade(AnimName);
			}
		}else{
			animation.Play();
		}
		
		if (SND != null)
		{
			audio.clip = SND;
			audio.Play();
		}

		enabled = false;
	}
}
