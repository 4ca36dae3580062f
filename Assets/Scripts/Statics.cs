/*
 * Shared tuning values read through static fields: damage, miss chances, fire rate, timing and
 * heal amounts, plus Lvl_ graphics thresholds. The shown shooter and fight code treat
 * ShootingFireRate as the least time in seconds between shots, and turn on blood or tracers only
 * when GraphicManager.GraphicLevel is strictly above Lvl_Blood or Lvl_BulletLine.
 */
using UnityEngine;

public class Statics {
	
	public static int AppVersion = 2;
	public static float AnimationFadeTime = .6f;
	/// <summary>
	/// At 0.1 s between shots a firing enemy makes at most about 10 shots per second.
	/// </summary>
	public static float ShootingFireRate = .10f;
	public static float AK47Damage = 0.25f;
	public static float EnemyBulletDamageZarib = 0.1f;
	public static float DushkaDamage = 0.6f;
	public static float PlayerBulletMiss = 0.01f;
	public static float EnemyBulletMiss = 0.02f;
	public static float SlowMotionCoolDownSpeed = 0.15f;
	public static float PlayerHealAmount = 0.25f;

	public static float RadiusDoubterAmount = 0.05f;
	public static float SpeedDoubterAmount = 0.1f;
	public static float CarHitDoubterAmount = 0.01f;
	public static float DoubterReductionAmount = 0.05f;
	
	public static int Lvl_CamMin = 40;
	public static int Lvl_CamMax = 90;
	
	public static int Lvl_Blood = 30;
	public static int Lvl_BulletMark = 20;
	/// <summary>
	/// Tracers need a graphics level above 40; blood needs one above 30.
	/// </summary>
	public static int Lvl_BulletLine = 40;
	
	public static int Lvl_ScreenBlood = -1;
	public static int Lvl_ScreenBFlare = 40;
	public static int Lvl_CarWheelParticle = 50;
	
	public static float Lvl_LODMin = 0.3f;
	public static float Lvl_LODMax = 1.5f;
	
	public static float Lvl_Explosion = 10;

	public static int Lvl_RagDoll = -1;

	public static float ExploadAbleJeepDushkaLifeReduction = 0.5f;
	public static float ExploadAbleJeepHumanLifeReduction = 1.0f;

}
