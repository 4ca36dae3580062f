using UnityEngine;

// Hand animations that belong together; GroupID is its index in PlayerHands.AnimGroups
[System.Serializable]
public class AnimationGroup {
	public int GroupID;
	public AnimationClip[] Anims;
	public bool FadeGroup;
	public AnimationClip InAnim;
	public AnimationClip OutAnim;
}
