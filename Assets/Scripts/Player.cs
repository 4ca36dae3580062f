/*
 * Holds the player's health, which regenerates each frame up to 1, and handles damage, death and
 * voice playback. Awake registers this instance as MNGR.player and resets the static flags. Start
 * publishes the GameObject and caches the audio sources: source 0 plays one-shot voice lines and
 * source 1 plays breathing. Update heals, refreshes the blood overlay, and starts or stops
 * breathing based on Life. Damage arrives directly or through OnBulletHit and can end the game.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public static bool isImmortal = false;
    public enum PlayerVoice
    {
        GetHit1,
        GetHit2,
        Kill,
        Nafas,
        NafasEnd,
        Attack1,
        Attack2,
        Attack3
    }

    public float Life;

    void Awake()
    {
        MNGR.player = this;
        // Static fields keep their values between scenes, so both flags are reset for each new
        // Player.
        OnlyConversation = false;
        isImmortal = false;
    }

    private bool isBreathing;
    private float LastTimeBreath;

    void Start()
    {
        MNGR.PlayerGObj = this.gameObject;
        ASs = GetComponents<AudioSource>();
    }

    public AudioClip[] Audios;

    private AudioSource[] ASs;

    public void Talk(PlayerVoice PV)
    {
        if (OnlyConversation)
            return;
        // The enum's integer value indexes Audios, so the clip order in Audios must match the
        // order of PlayerVoice.
        ASs[0].clip = Audios[(int)PV];
        ASs[0].Play();
    }

    public void Talk(AudioClip AC)
    {
        ASs[0].clip = AC;
        ASs[0].Play();
    }

    public void Nafas()
    {
        // Nafas reads isBreathing before Update flips it. The first call loops the Nafas clip, and
        // the next call replaces it with NafasEnd, played once.
        if (!isBreathing)
        {
            ASs[1].clip = Audios[(int)PlayerVoice.Nafas];
            ASs[1].loop = true;
            ASs[1].Play();
        }
        else
        {
            ASs[1].clip = Audios[(int)PlayerVoice.NafasEnd];
            ASs[1].loop = false;
            ASs[1].Play();
        }
    }

    public static bool OnlyConversation = false;

    void Update()
    {
        Life += Time.deltaTime * Statics.PlayerHealAmount;
        Life = Mathf.Min(1f, Life);
        CameraManager.DirectBloodifyScreen();
        // The gap between 0.6 and 0.9 keeps breathing from toggling every frame while Life hovers
        // near a single threshold.
        if (Life < 0.6f && !isBreathing)
        {
            Nafas();
            isBreathing = true;
        }
        else if (Life >= 0.9f && isBreathing)
        {
            Nafas();
            isBreathing = false;
        }
    }

    public void Damage(float DMG, GameObject Shtr)
    {
        if (isImmortal)
        {
            return;
        }
        if (MNGR.TBTMode == 0)
        {
            if (DMG < 0)
            {
                Debug.Log("Dmg2");
            }
            // In mode 0, damage is scaled by the global multiplier and the difficulty.
            Life -= DMG * Statics.EnemyBulletDamageZarib * DifficultyManager.Difficulty;
            // Random.Range with integers excludes 11, so this passes for 9 or 10: 2 chances out of
            // 11. The line is then blocked for 3 seconds.
            if (UnityEngine.Random.Range(0, 11) > 8 && LastTimeBreath < Time.time)
            {
                LastTimeBreath = Time.time + 3f;
                if (UnityEngine.Random.Range(0, 11) > 5)
                    Talk(PlayerVoice.GetHit1);
                else
                    Talk(PlayerVoice.GetHit2);
            }
        }
        else
        {
            Life -= DMG;
            if (UnityEngine.Random.Range(0, 11) > 5)
                Talk(PlayerVoice.GetHit1);
            else
                Talk(PlayerVoice.GetHit2);
        }
        // The isOver check stops repeated death handling. With a shooter, the death view turns
        // toward it; otherwise the game ends with a text message.
        if (Life <= 0 && !CameraManager.isOver)
        {
            if (Shtr)
                CameraManager.DieVisually(Shtr.transform);
            else
                CameraManager.GameOver(Strings.GetString(2, 20));
        }
    }

    /// <summary>
    /// PublicFunctions.HitBullet finds this method by name and invokes it with (float, Vector3,
    /// GameObject), so the signature must stay the same.
    /// </summary>
    public void OnBulletHit(float Dmg, Vector3 P, GameObject Shooter)
    {
        Damage(Dmg, Shooter);
    }
}
