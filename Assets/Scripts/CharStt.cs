/// <summary>
/// States that a step of a character's action list can set.
/// </summary>
public enum CharStt { Idle, Walking, Anim, TBT, CarShoot, DisableOnCarShooting, Shooting, DriveCar, Nothing, Dead }
