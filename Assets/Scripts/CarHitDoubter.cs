/*
 * Raises the shared DoubtManager.Doubt on collisions, by an amount that depends on the layer of
 * the first contact's other collider.
 */
using UnityEngine;

public class CarHitDoubter : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	}

    void OnCollisionEnter(Collision c)
    {
        if (c.contacts.Length > 0 && c.contacts[0].otherCollider.gameObject.layer == 9)
        {
            DoubtManager.Doubt += Statics.CarHitDoubterAmount * c.relativeVelocity.magnitude * DifficultyManager.Difficulty;
            Debug.Log("Difficulty");
        }
        else if (c.contacts.Length > 0)
        {
            if (c.contacts[0].otherCollider.gameObject.layer == 13 || c.contacts[0].otherCollider.gameObject.layer == 18)
            {
                // DoubtManager clamps Doubt to 0..1 every frame, so this flat 1.1 alone pushes
                // doubt to its maximum and starts the shooting.
                DoubtManager.Doubt += 1.1f;
            }
        }
    }
}
