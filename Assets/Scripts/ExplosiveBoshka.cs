using UnityEngine;

public class ExplosiveBoshka : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	bool hasExploded = false;

	public void	OnBulletHit (float BulletDamage, Vector3 P, GameObject Shooter)
	{
		if (hasExploded)
			return;

		Life -= 1;

		if (Life <= 0) {
			hasExploded = true;
			PublicFunctions.CreateExplosion (transform.position, Rad);
			gameObject.SetActive (false);
		}

	}

	public float Life = 2;
	public float Rad = 10;
}
