/*
 * Makes a character face a target and fire AK47 bullets in timed bursts. StartShooting enables the
 * component and starts the Shoot coroutine, which picks a target through setEnemy before each
 * burst and toggles isFiring. Update turns the character toward the target and, while isFiring is
 * true, fires once per Statics.ShootingFireRate. Enemies target the friend or the player, friends
 * target a random enemy, and a friend with no enemies left returns to Idle. Enemy characters also
 * speak a random clip every 7 to 14 seconds.
 */
using UnityEngine;
using System.Collections;

public class CharacterShooting : MonoBehaviour {
    public GameObject KillerT;
    /// <summary>
    /// Progress of the turn from mainRot to RotToLookAt; it is reset to 0 whenever a new target is
    /// chosen.
    /// </summary>
    float T = 0;
    GameObject LookTarget;
    bool isFiring = false;
    GameObject CurrentEnemy;
    Quaternion mainRot;
    Quaternion RotToLookAt;
    float LastShootTime;
    public GameObject MPoint;
    bool isEnemy;
    public AudioSource AS;
    CharacterPublics CP;
    float TimeToSpeak;
    void Start() {
        CP = GetComponent<CharacterPublics>();
        // Integer Random.Range excludes 15, so the first line comes after 7 to 14 seconds.
        TimeToSpeak = Time.time + Random.Range(7, 15);
    }
    public void StartShooting() {
        isEnemy = GetComponent<CharacterPublics>().isEnemy;
        // The helper object is created once and hidden from the hierarchy and from saving; it only
        // carries a flattened target position.
        if (!LookTarget) {
            LookTarget = new GameObject();
            LookTarget.hideFlags = HideFlags.HideAndDontSave;
        }
        setEnemy();
        enabled = true;
        StopCoroutine(Shoot());
        StartCoroutine(Shoot());
    }
    void Update() {
        if (CP.isEnemy && TimeToSpeak < Time.time) {
            TimeToSpeak = Time.time + Random.Range(7, 15);
            CP.Talk(CP.Audios[Random.Range(0, CP.Audios.Length)]);
        }
        // At 10 per second the turn finishes in 0.1 s, and Lerp clamps any T above 1.
        T += Time.deltaTime * 10;
        transform.rotation = Quaternion.Lerp(mainRot, RotToLookAt, T);
        // Muzzlize stamps LastShootTime, which spaces the shots by the fire rate while isFiring is
        // true.
        if (isFiring && LastShootTime + Statics.ShootingFireRate < Time.time) {
            Muzzlize();
            Fire();
        }
    }
    void Fire() {
        // The player is aimed at its position directly; other targets are aimed 0.85 units above
        // their origin.
        if (CurrentEnemy == MNGR.player.gameObject) {
            PublicFunctions.ShootBullet(BulletType.AK47, MPoint.transform.position, (CurrentEnemy.transform.position - MPoint.transform.position), KillerT, false);
        } else {
            PublicFunctions.ShootBullet(BulletType.AK47, MPoint.transform.position, CurrentEnemy.transform.position + new Vector3(0, 0.85f, 0) - MPoint.transform.position, KillerT, false);
        }
        AS.Play();
    }
    void setEnemy() {
        // A friend with no enemies left disables this component, lets CharacterIdle look for
        // enemies and freezes its rotation so Update stops turning.
        if (!isEnemy) {
            if (MNGR.Enemies.Count == 0) {
                enabled = false;
                GetComponent<CharacterIdle>().CheckForEnemy = true;
                GetComponent<CharacterPublics>().SetStt(CharStt.Idle);
                RotToLookAt = transform.rotation;
                mainRot = transform.rotation;
                return;
            } else {
                CurrentEnemy = MNGR.Enemies[Random.Range(0, MNGR.Enemies.Count)].gameObject;
            }
        } else {
            // Integer Random.Range(0, 2) gives 0 or 1, so the friend is chosen half the time when
            // one exists.
            if (MNGR.Friend != null && Random.Range(0, 2)==1) {//%50
                CurrentEnemy = MNGR.Friend.gameObject;
            } else {
                CurrentEnemy = MNGR.player.gameObject;//%50
            }
        }
        if (CurrentEnemy != null) {
            // The target is flattened to this character's height so the turn is only around the
            // vertical axis.
            LookTarget.transform.position = new Vector3(CurrentEnemy.transform.position.x, transform.position.y, CurrentEnemy.transform.position.z);
            RotToLookAt = Quaternion.LookRotation(((LookTarget.transform.position) - transform.position), transform.up);
            mainRot = transform.rotation;
            T = 0;
        }
    }
    void OnDisable() {
        StopCoroutine(Shoot());
    }
    /// <summary>
    /// Each cycle fires three bursts split by 0.3 to 1 s pauses, then reloads for 1.9 s. The first
    /// two bursts last 0.3 to 1 s, and the third lasts what is left of 3 s: 0.5 and 0.8 leave 1.7.
    /// enabled is checked after each wait, so disabling the component ends the loop.
    /// </summary>
    IEnumerator Shoot() {
        float TotalWait = 0;
        float CurrentWait = 0;
        while (enabled) {
            TotalWait = 0;
            // setEnemy can disable the component when no target exists, hence the check right
            // after it.
            setEnemy();
            if (!enabled) {
                break;
            }
            CurrentWait = Random.Range(0.3f, 1f);

            animation.Play("Character_ShootGun");
            isFiring = true;

            TotalWait += CurrentWait;
            yield return new WaitForSeconds(CurrentWait);


            if (!enabled) {
                break;
            }
            animation.Play("Character_IdleGun");
            isFiring = false;
            yield return new WaitForSeconds(Random.Range(0.3f, 1f));

            CurrentWait = Random.Range(0.3f, 1f);


            if (!enabled) {
                break;
            }
            animation.Play("Character_ShootGun");
            isFiring = true;
            TotalWait += CurrentWait;
            setEnemy();
            if (!enabled) {
                break;
            }

            yield return new WaitForSeconds(CurrentWait);

            if (!enabled) {
                break;
            }
            animation.Play("Character_IdleGun");
            isFiring = false;
            yield return new WaitForSeconds(Random.Range(0.3f, 1f));

            if (!enabled) {
                break;
            }


            CurrentWait = 3 - TotalWait;
            setEnemy();

            if (!enabled) {
                break;
            }

            animation.Play("Character_ShootGun");
            isFiring = true;
            yield return new WaitForSeconds(CurrentWait);

            if (!enabled) {
                break;
            }
            animation.Play("Character_ReloadGun");
            isFiring = false;
            yield return new WaitForSeconds(1.9f);
            if (!enabled) {
                break;
            }

        }
    }
    /// <summary>
    /// Shows a muzzle object from MNGR.PM at the barrel point and records the shot time for the
    /// fire-rate check in Update.
    /// </summary>
    void Muzzlize() {
        MNGR.PM.GetObject(PoolObj.Muzzle).GetComponent<Muzzle>().Init(MPoint.transform.position, 1);
        LastShootTime = Time.time;
    }
}
