/// <summary>
/// Bullet kinds for ShootBullet: AK47 for riders' rifles, Dushka for Tirbar.
/// </summary>
public enum BulletType { AK47, Dushka }
