/*
 * Shared static helpers for bullets and explosions, used by both the player and enemies.
 * ShootBullet adds random spread and then either raycasts instantly at normal time scale or spawns
 * a pooled slow bullet when time is slowed. A raycast hit goes to HitBullet, which places a decal
 * and finds and invokes an OnBulletHit method on the hit object by reflection. CreateExplosion
 * pushes throwable rigidbodies and explodes enemies within the radius. The layer masks are set
 * only when an instance's Start runs.
 */
using UnityEngine;
using System.Reflection;

public class PublicFunctions : MonoBehaviour
{
    private static MonoBehaviour MB;
    private static System.Type HitType;
    private static MethodInfo HitMethod;
    private static RaycastHit Hit;
    private static GameObject TempBullet, TempBulletMark;

    public static ParticleSystem BulletHitParticle, CarHitParticle;

    void Start()
    {
        // Until this runs, both masks are 0, and raycasts or overlap tests using them find
        // nothing.
        ShootingMask = (1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("ShootingWalls")) | (1 << LayerMask.NameToLayer("Ground")) | (1 << LayerMask.NameToLayer("EnemyCars"));
        ExplosiveThrowableMask = (1 << LayerMask.NameToLayer("Throwable"));
    }

    public static void BulletHitParticlize(Vector3 Pos)
    {
        // A single shared particle system is moved to each new point and replayed, with randomized
        // sound pitch and volume.
        if (BulletHitParticle)
        {
            BulletHitParticle.transform.position = Pos;
            BulletHitParticle.Play();
            BulletHitParticle.audio.pitch = UnityEngine.Random.Range(0.8f, 1f);
            BulletHitParticle.audio.volume = UnityEngine.Random.Range(0.8f, 1f);
            BulletHitParticle.audio.Play();
        }
    }

    public static void CarHitParticlize(Vector3 Pos, Vector3 Speed)
    {
        if (CarHitParticle)
        {
            CarHitParticle.transform.position = Pos;
            // Emission scales with impact speed: a speed magnitude of 2 gives 1000 particles per
            // second.
            CarHitParticle.emissionRate = Speed.magnitude * 500f;
            CarHitParticle.Play();
            CarHitParticle.audio.pitch = UnityEngine.Random.Range(0.8f, 1f);
            CarHitParticle.audio.volume = UnityEngine.Random.Range(0.8f, 1f);
            CarHitParticle.audio.Play();
        }
    }
	
    public static LayerMask ShootingMask, ExplosiveThrowableMask;

	#region Shoot
	
	public static void CreateExplosion(Vector3 Pos, float Radius)
	{
        CreateExplosionVisuals(Pos);
        //Bisi Shikanja
        Collider[] Objs = Physics.OverlapSphere(Pos, Radius, ExplosiveThrowableMask);
        // Only colliders on the Throwable layer are pushed, with force 1000 and an upward modifier
        // of 20.
        foreach (Collider CC in Objs)
        {
            if (CC.rigidbody)
            {
                CC.rigidbody.AddExplosionForce(1000, Pos, Radius, 20f);
            }
        }
        //Dealing Damage
        for (int i = MNGR.Enemies.Count - 1; i >= 0; i--)
        {
            // The list is walked from the end, which keeps indices valid even if Explode removes
            // that enemy from MNGR.Enemies.
            if (Vector3.Distance(Pos, MNGR.Enemies[i].transform.position) <= Radius)
                MNGR.Enemies[i].Explode();
        }
    }

    public static void CreateExplosionVisuals(Vector3 Pos)
    {
        MNGR.PM.GetObject(PoolObj.ExplosionVisual).GetComponent<ExplosionVisual>().Init(Pos);
        CameraShaker.Shake(Random.Range(0.2f, 0.25f), Pos);
    }

    public static void ShootBullet(BulletType Type, Vector3 Pos, Vector3 Rot, GameObject Shooter, bool isPlayer)
    {
        Vector3 Miss;
        // Spread is a random offset on each axis added to the normalized direction. Enemy spread
        // is divided by difficulty: a miss value of 0.1 at difficulty 2 allows at most ±0.05 per
        // axis.
        if (isPlayer)
            Miss = new Vector3(Random.Range(-Statics.PlayerBulletMiss, Statics.PlayerBulletMiss), Random.Range(-Statics.PlayerBulletMiss, Statics.PlayerBulletMiss), Random.Range(-Statics.PlayerBulletMiss, Statics.PlayerBulletMiss));
        else
            Miss = new Vector3(Random.Range(-Statics.EnemyBulletMiss, Statics.EnemyBulletMiss), Random.Range(-Statics.EnemyBulletMiss, Statics.EnemyBulletMiss), Random.Range(-Statics.EnemyBulletMiss, Statics.EnemyBulletMiss)) / DifficultyManager.Difficulty;
        // At normal or faster time the shot is an instant raycast with unlimited range; when time
        // is slowed, a visible projectile is spawned instead.
        if (Time.timeScale >= 1)
        {
            if (Physics.Raycast(Pos, Rot.normalized + Miss, out Hit, Mathf.Infinity, ShootingMask))
            {
                // Only AK47 and Dushka deal damage; other bullet types still draw a line but hit
                // nothing.
                switch (Type)
                {
                    case BulletType.AK47:
                        HitBullet(Hit, Statics.AK47Damage, Shooter);
                        break;
                    case BulletType.Dushka:
                        HitBullet(Hit, Statics.DushkaDamage, Shooter);
                        break;
                }
                if (GraphicManager.GraphicLevel > Statics.Lvl_BulletLine)
                {
                    MNGR.PM.GetObject(PoolObj.BulletLine).GetComponent<BulletLine>().Init(Pos, Hit.point);
                }
            }
            else
            {
                // A miss draws the tracer 100 units along the deviated direction.
                if (GraphicManager.GraphicLevel > Statics.Lvl_BulletLine)
                    MNGR.PM.GetObject(PoolObj.BulletLine).GetComponent<BulletLine>().Init(Pos, Pos + (Rot.normalized + Miss) * 100);
            }
        }
        else
        {
            // The pooled bullet is given its shooter, start point, tracer and damage before being
            // aimed, placed and activated.
            TempBullet = MNGR.PM.GetObject(PoolObj.Bullet);
            Bullet SlowBullet = TempBullet.GetComponent<Bullet>();
            SlowBullet.Shooter = Shooter;
            SlowBullet.StartPoint = Pos;
            SlowBullet.BLine = MNGR.PM.GetObject(PoolObj.BulletLine);
            switch (Type)
            {
                case BulletType.AK47:
                    SlowBullet.Damage = Statics.AK47Damage;
                    break;
                case BulletType.Dushka:
                    SlowBullet.Damage = Statics.DushkaDamage;
                    break;
            }
            TempBullet.transform.forward = Rot.normalized + Miss;
            TempBullet.transform.position = Pos;
            TempBullet.SetActive(true);
            if (SlowBullet.BLine)
            {
                // The tracer starts with zero length at the muzzle.
                SlowBullet.BLine.GetComponent<BulletLine>().Init(Pos, Pos);
            }
        }
    }

    public static void HitBullet(RaycastHit rayHit, float BulletDamage, GameObject Shooter)
    {
        // Only the component returned by GetComponent<MonoBehaviour> is checked for OnBulletHit.
        MB = rayHit.collider.gameObject.GetComponent<MonoBehaviour>();
        // Decals appear only on colliders tagged BulletMarkable and above the graphics threshold.
        // The mark is lifted 0.04 units along the normal so it sits just above the surface.
        if (GraphicManager.GraphicLevel > Statics.Lvl_BulletMark && rayHit.collider.tag == "BulletMarkable")
        {
            TempBulletMark = MNGR.PM.GetObject(PoolObj.BulletMark);
            TempBulletMark.SetActive(true);
            TempBulletMark.transform.rotation = Quaternion.LookRotation(rayHit.normal);
            TempBulletMark.transform.position = rayHit.point + rayHit.normal * 0.04f;
            TempBulletMark = MNGR.PM.GetObject(PoolObj.BulletMiniExp);
            TempBulletMark.GetComponent<BulletMiniExplosion>().Init(rayHit.point, rayHit.normal);
        }
        if (MB != null)
        {
            HitType = MB.GetType();
            // The method is found by name, so any component with a public OnBulletHit(float,
            // Vector3, GameObject) receives hits, such as Player. GetMethod with only a name fails
            // if the method is overloaded.
            HitMethod = HitType.GetMethod("OnBulletHit");
            if (HitMethod != null)
            {
                HitMethod.Invoke(MB, new object[] { BulletDamage, rayHit.point, Shooter });
            }
        }
    }
    #endregion
}
