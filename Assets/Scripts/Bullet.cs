/*
 * Moves a shot and resolves its hits. When Time.timeScale is 1 or more, the shot is instant: one
 * unlimited raycast resolves the hit on the first Update. A BulletLine is drawn from StartPoint to
 * the hit point, or 100 units ahead on a miss, and then the shot and its trail are switched off.
 * When time is slowed, the bullet flies at 40 units per second. It stretches its BLine trail back
 * to StartPoint and only raycasts across the ground it covered since OldPos.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	RaycastHit Hit;
	Vector3 OldPos;

	// a fired or reused bullet measures its first step from where it is fired
	void OnEnable ()
	{
		OldPos = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	    {
        if (Time.timeScale >= 1)
        {

            if (Physics.Raycast(transform.position, transform.forward, out Hit, float.PositiveInfinity, PublicFunctions.ShootingMask))
            {
                PublicFunctions.HitBullet(Hit, Damage, Shooter);
                // Lines are drawn only when the graphic level is above Statics.Lvl_BulletLine.
                if(GraphicManager.GraphicLevel > Statics.Lvl_BulletLine)
                {
                    MNGR.PM.GetObject(PoolObj.BulletLine).GetComponent<BulletLine>().Init(StartPoint, Hit.point);
                }
            }
            else
            {
                if (GraphicManager.GraphicLevel > Statics.Lvl_BulletLine)
                {
                    MNGR.PM.GetObject(PoolObj.BulletLine).GetComponent<BulletLine>().Init(StartPoint, StartPoint + transform.forward * 100);
                }
               
            }
            BLine.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
        else
        {
            // At a deltaTime of 0.02, each step is 0.8 units.
            transform.position += transform.forward * 40 * Time.deltaTime;

            if(BLine)
            {
                // The trail's z scale equals the distance back to StartPoint, so the trail
                // lengthens as the bullet flies.
                BLScale.z = Vector3.Distance(transform.position, StartPoint);
                BLine.transform.localScale = BLScale;
                Vector3 Target = StartPoint + (transform.position - StartPoint).normalized ;
                // The up hint points from the camera to the bullet, which rolls the trail toward
                // the viewer.
                BLine.transform.rotation = Quaternion.LookRotation(transform.position - Target, transform.position - Camera.main.transform.position);
            }

            // The ray length is 1.1 times the last step plus 0.1. For a 0.8 step this gives 0.98,
            // so a step never skips past thin colliders.
            if (Physics.Raycast(transform.position, transform.forward, out Hit, (transform.position - OldPos).magnitude * 1.1f + 0.1f, PublicFunctions.ShootingMask))
            {
                PublicFunctions.HitBullet(Hit, Damage, Shooter);
                BLine.GetComponent<BulletLine>().isHit = true;
                gameObject.SetActive(false);
            }

            // OldPos must be updated after the raycast, so the next frame measures only its own
            // step.
            OldPos = transform.position;
        }
	}
    public float Damage = 0.05f;
    public Vector3 StartPoint;
    public GameObject BLine;

    public GameObject Shooter;
    /// <summary>
    /// Only z changes per frame; x and y stay at 1.
    /// </summary>
    Vector3 BLScale = new Vector3 (1, 1, 0);
}
