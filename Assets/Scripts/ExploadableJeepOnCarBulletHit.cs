/*
 * Forwards bullet hits to the ExploadAbleJeep. Each hit subtracts a fixed Statics amount from its
 * Life whatever BulletDamage is, and at zero or below the jeep explodes. Blood spawns above
 * Statics.Lvl_Blood.
 */
using UnityEngine;

public class ExploadableJeepOnCarBulletHit : MonoBehaviour {
    public ExploadAbleJeep EJ;
    public void OnBulletHit(float BulletDamage, Vector3 P, GameObject Shooter) {
        EJ.Life -= Statics.ExploadAbleJeepHumanLifeReduction;
        if (EJ.Life <= 0) {
            EJ.Explode();
        }
        if (GraphicManager.GraphicLevel>Statics.Lvl_Blood) {
            MNGR.PM.GetObject(PoolObj.Blood).GetComponent<Blood>().Init(P, Shooter.transform.position, 1.5f);
        }
    }
}
