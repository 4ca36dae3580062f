/*
 * Handles the player's automatic rifle: firing with a 0.1 s cooldown, recoil, muzzle flash, sound,
 * hand animations and reloading after 30 shots or on request. Update reads input each frame but
 * does nothing while the static isReloading flag is set. The flag is set and cleared by the Reload
 * coroutine and cleared when the component is enabled or disabled. Cover state comes from the
 * camera's current state; while in cover, only the side pose is played.
 */
using UnityEngine;
using System.Collections;

public class PlayerShooting : MonoBehaviour
{
    void Start()
    {
        // Shows both the clip and the gun hand objects when shooting starts.
        PlayerHands.main.SetHandObj(1);
        PlayerHands.main.SetHandObj(2);
    }

    private float LastShoot;
    public GameObject MPoint;

    public static bool isReloading = false;
    /// <summary>
    /// Hides this mode's controls and clears the reload flag so a reload interrupted by disabling
    /// does not block firing later.
    /// </summary>
    void OnDisable()
    {
        UIManager.DisableControls("Shooting");
        UIManager.DisableControls("Go");
        isReloading = false;
    }

    void OnEnable()
    {
        UIManager.EnableControls("Shooting");
        UIManager.EnableControls("Go");
        isReloading = false;
    }


    private void Shoot()
    {
        // No clip is set here; Shoot relies on Reload restoring Audios[0] as the clip after a
        // reload.
        MPoint.audio.pitch = UnityEngine.Random.Range(0.8f, 1f);
        MPoint.audio.volume = UnityEngine.Random.Range(0.8f, 1f);
        MPoint.audio.Play();
        // LastShoot stores the next allowed shot time, which caps firing at one shot per 0.1 s.
        LastShoot = Time.time + 0.1f;
        CameraAngler.PlayerIsShooting = true;

        Lagad();

        PublicFunctions.ShootBullet(BulletType.AK47, CameraManager.GunAim.transform.position, CameraManager.main.transform.forward, gameObject, true);

        Muzzlize();
        PlayerHands.main.Play("Player_AK47Fire");
        CameraShaker.Shake(0.03f, transform.position);
        BulletShootCount++;
        // The 30th shot starts an automatic reload.
        if (BulletShootCount >= 30)
        {
            StartCoroutine(Reload());
        }
    }

    private bool hasGoneSide;
    private bool hasIdled;

    void Update()
    {
        if (isReloading)
            return;
        // hasGoneSide ensures the side animation starts only once per entry into cover.
        if (CameraManager.Sttr.States[CameraManager.Sttr.CurrentState].isInSangar && !hasGoneSide)
        {
            PlayerHands.main.Play("Player_AK47Side");
            hasGoneSide = true; hasIdled = false;
        }
        else if (!CameraManager.Sttr.States[CameraManager.Sttr.CurrentState].isInSangar)
        {
            hasGoneSide = false;
            if (InputManager.Button0)//Fire the AK47
            {
                hasIdled = false;
                if (LastShoot < Time.time)
                    Shoot();
            }
            else if (!hasIdled)
            {
                hasIdled = true;
                LagadYZarib = 1f;
                // If the side-in animation is still running, idle is queued after it rather than
                // cutting it off.
                if (PlayerHands.main.animation.IsPlaying("Player_AK47SideIn"))
                {
                    PlayerHands.main.PlayQueued("Player_AK47Idle");
                }
                else
                {
                    PlayerHands.main.Play("Player_AK47Idle");
                }
            }
        }
        // A manual reload is allowed only after at least one shot.
        if (BulletShootCount > 0 && InputManager.Button2)
        {
            StartCoroutine(Reload());
        }
    }

    private int BulletShootCount;

    private Vector3 LagadV;
    private float LagadYZarib;

    void Muzzlize()
    {
        MNGR.PM.GetObject(PoolObj.Muzzle).GetComponent<Muzzle>().Init(MPoint.transform.position, 1f);
    }

    public AudioClip[] Audios;//0->gun, 1->reload

    IEnumerator Reload()
    {
        // The flag is set only while enabled, so a reload started while disabled does not lock
        // Update afterwards.
        if (enabled)
            isReloading = true;
        MPoint.audio.clip = Audios[1];
        MPoint.audio.volume = 1f;
        MPoint.audio.pitch = 1f;
        MPoint.audio.Play();
        // The reload clip plays, and the pose matching the current cover state is queued to follow
        // it.
        PlayerHands.main.Play("Player_AK47Reload");
        if (CameraManager.Sttr.States[CameraManager.Sttr.CurrentState].isInSangar)
        {
            PlayerHands.main.PlayQueued("Player_AK47Side");
        }
        else
        {
            PlayerHands.main.PlayQueued("Player_AK47Idle");
        }

        // Waits frame by frame until the reload animation ends, then resets the count and restores
        // the firing clip.
        while (PlayerHands.main.animation.IsPlaying("Player_AK47Reload"))
        {
            yield return new WaitForEndOfFrame();
        }

        BulletShootCount = 0;
        MPoint.audio.clip = Audios[0];
        isReloading = false;
    }

    void Lagad()
    {
        // Recoil kick: z is between −1.5 and 0, and y is between −0.5 and 0.5. It is added to the
        // camera angle for each shot. LagadYZarib shrinks by 0.8 per shot (1, 0.8, 0.64) and
        // resets to 1 when firing stops.
        LagadV.z = -UnityEngine.Random.Range(0, 0.1f) * 15f;
        LagadYZarib *= 0.8f;
        LagadV.y = UnityEngine.Random.Range(-0.5f, 0.5f);
        CameraAngler.VectorAngle += LagadV;
    }
}
