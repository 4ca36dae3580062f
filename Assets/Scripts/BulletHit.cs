/*
 * Passes a bullet hit on this collider to CP as body damage, then spawns pooled blood facing from
 * the shooter when graphics allow.
 */
using UnityEngine;

public class BulletHit : MonoBehaviour
{
	public CharacterPublics CP;

	public void OnBulletHit (float BulletDamage, Vector3 P, GameObject Shooter)
	{
		CP.OnShot(BulletDamage,collider, Shooter);

		if (GraphicManager.GraphicLevel > Statics.Lvl_Blood)
		MNGR.PM.GetObject(PoolObj.Blood).GetComponent<Blood>().Init(P,Shooter.transform.position, 1.5f);
	}
}
