using UnityEngine;

// One step of a character's action list (CharacterPublics.ApplyState)
[System.Serializable]
public class CharacterAction {
	public CharStt State;
	public GameObject GObject;
	public GameObject GObject2;
	public AnimationClip Clip;
	public bool Check;
	public bool hasAK47;
	public bool hasKnife;
}
