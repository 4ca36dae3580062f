using UnityEngine;

// A dead character's ragdoll: its bones are its colliders, in the order of the character's
public class Ragdoller : MonoBehaviour {
	public void RagdollIt (Vector3[] Poses, Quaternion[] Rots, Vector3[] Velocities, int[] Visuals) {
		gameObject.SetActive(true);
		Collider[] Bones = GetComponentsInChildren<Collider>();
		for (int i = 0; i < Bones.Length && i < Poses.Length; i++)
		{
			Bones[i].transform.position = Poses[i];
			Bones[i].transform.rotation = Rots[i];
			if (Bones[i].rigidbody)
				Bones[i].rigidbody.velocity = Velocities[i];
		}
		CharacterRandomizer Look = GetComponent<CharacterRandomizer>();
		Look.Visuals = Visuals;
		Look.GenerateCharcter(Visuals);
	}
}
