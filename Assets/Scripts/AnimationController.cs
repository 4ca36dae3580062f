/*
 * Holds the object's default clip frozen and poses it at the point set through time, which Update
 * clamps to 0..1 and applies only when it changes.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
	public float time;
	private float oldTime;
		
	// Use this for initialization
	private void Start ()
	{
		animation.Play();
		animation[animation.clip.name].speed = 0.0f;
	}
	
	// Update is called once per frame
	private void Update () {
		time = Mathf.Clamp01(time);
		
		if (time != oldTime)
		{
			animation[animation.clip.name].speed = 1;
			// Normalized time is mapped onto the clip's length: 0.5 on a 4-second clip seeks to 2
			// seconds.
			animation[animation.clip.name].time = time*animation.clip.length;
			animation[animation.clip.name].speed = 0;
			oldTime = time;
		}
	}
}
