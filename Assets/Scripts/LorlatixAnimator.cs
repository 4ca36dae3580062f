using UnityEngine;

// LorlatixAnimator manages animations that we have in Game its some kind of trick that we are using.
// You can either play queued animations or not.
// Besides, you can make it cross fading animation or direct play for testing purposes.

[RequireComponent(typeof(Animation))]
public class LorlatixAnimator : MonoBehaviour
{
	private void Start()
	{
		
	}

	public void Play(string State)
	{
		CrossFade(State);
	}

	public void PlayQeueued(string State)
	{
		CrossFadeQueued(State);
	}

	public void Play(string State, LorlatixPlayMode Mode)
	{
		switch (Mode)
		{
			case LorlatixPlayMode.Direct:
				DirectPlay(State);
				break;

			case LorlatixPlayMode.Fade:
				CrossFade(State);
				break;
		}
	}

	public void PlayQeueued(string State, LorlatixPlayMode Mode)
	{
		switch (Mode)
		{
			case LorlatixPlayMode.Direct:
				DirectPlayQueued(State);
				break;

			case LorlatixPlayMode.Fade:
				CrossFadeQueued(State);
				break;
		}
	}

	private void CrossFade(string State)
	{
		try
		{
			animation.clip = animation[State].clip;
			animation.CrossFade(State, 0.3f);
		}
		catch (UnityException)
		{
			Debug.LogError("Animator Failed");
		}
	}

	private void DirectPlay(string State)
	{
		animation.clip = animation[State].clip;
		animation.Play(State);
	}

	private void CrossFadeQueued(string State)
	{
		animation.clip = animation[State].clip;
		animation.CrossFadeQueued(State, 0.3f);
	}

	private void DirectPlayQueued(string State)
	{
		animation.clip = animation[State].clip;
		animation.PlayQueued(State);
	}
}
