/// <summary>
/// Kinds of pooled objects; PoolManager keys its copy lists by these.
/// </summary>
public enum PoolObj { Muzzle, BulletLine, Blood, Bullet, BulletMark, BulletMiniExp, ExplosionVisual, RagDoll, MenuPookeh, MenuPookehR }
