using UnityEngine;

// An animation of the player's hands that a state plays, with its sound
[System.Serializable]
public class PlayerAnimation {
	public AnimationClip Anim;
	public float Delay;
	public AudioClip Audio;
	public float AudioDelay;
	public GameObject PosToGo;
}
