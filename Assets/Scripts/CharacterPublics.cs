/*
 * Holds the shared state of one scripted character and moves it through a public list of
 * CharacterActions. While active, it is registered with MNGR as an enemy or as the friend.
 * ApplyState runs the action at CurrentState and advances the index. Helpers such as
 * CharacterWalker call ApplyState back when their action ends, which chains the script. Hits come
 * in through OnShot, OnHeadShot or Explode, and they either lower Life or kill outright. OnDeath
 * either hands collider poses and velocities to a ragdoll or simply deactivates the object, and
 * OnDisable then unregisters it.
 */
using UnityEngine;
using System.Collections;

public class CharacterPublics : MonoBehaviour {
    public bool isEnemy = true;
    public LorlatixAnimator Anim;
    public CharStt State;
    public GameObject Base;
    public GameObject AKGO;
    public GameObject KnifeGO;
    public CharacterTalker CT;
    public bool AutoStateChange = true;
    public AudioClip[] Audios;
    public CharacterAction[] CharacterActions;
    public int CurrentState = 0;
    public float Life = 1;
    private CharacterWalker CW;
    private CharacterAnimator CA;
    public float RotationSpeed = 0.5f;
    public Collider[] Cols;
    private bool BAnimation;
    public float Speed = 1;
    /// <summary>
    /// Reading the flag consumes it: a true value is returned once and reset to false, so the next
    /// read gives false until it is set again.
    /// </summary>
    public bool BlockAnimation {
        get {
            bool N = BAnimation;
            if (BAnimation) {
                BAnimation = false;
            }
            return N;
        }
        set { BAnimation = value; }
    }
    public bool SentForExplosion = false;
    GameObject LastShooter;
    Collider LastColliderHit;
    public int[] Visuals = new int[4];
    public GameObject RagDoll;
    public bool NotShotable = false;
    TBTFight TBT;
    /// <summary>
    /// Enemies join MNGR.Enemies so friendly shooters can pick them. A non-enemy overwrites
    /// MNGR.Friend, so only the last enabled friend is kept.
    /// </summary>
    void OnEnable() {
        if (isEnemy) {
            MNGR.Enemies.Add(this);

        } else {
            MNGR.Friend = this;
        }
    }
    /// <summary>
    /// Components are cached before ApplyState because its cases use CW, CA and TBT. Life is scaled
    /// afterwards: Life 1 with Difficulty 1.5 becomes 1.5.
    /// </summary>
    void Start() {
        Cols = GetComponentsInChildren<Collider>();
        Anim = GetComponent<LorlatixAnimator>();
        CW = GetComponent<CharacterWalker>();
        CA = GetComponent<CharacterAnimator>();
        TBT = GetComponent<TBTFight>();
        ApplyState();
        Life *= DifficultyManager.Difficulty;
    }
    public void SetCollidersActive(bool a) {
        if (a) {
            foreach (Collider C in Cols) {
                C.enabled = true;
            }
        } else {
            foreach (Collider C in Cols) {
                C.enabled = false;
            }
        }
    }
    public void Talk(AudioClip AC) {
        audio.clip = AC;
        enabled = true;
        audio.Play();
    }
    public void ApplyState() {
        // CurrentState counts the actions already applied, and when it equals the array length the
        // call only logs. Example: with 3 actions, calls run indexes 0, 1 and 2, and the fourth
        // call stops here.
        if (CurrentState == CharacterActions.Length) {
            Debug.Log("Character End of Actions!");
            return;
        }
        // Idle is switched off first so that only an Idle action leaves it running.
        GetComponent<CharacterIdle>().enabled = false;

        switch (CharacterActions[CurrentState].State) {
            case CharStt.Idle:
                GetComponent<CharacterIdle>().enabled = true;
                break;
            case CharStt.Walking:
                // Walk follows the children of GObject and calls ApplyState again at the last one,
                // so the next action starts on its own.
                CW.Walk(CharacterActions[CurrentState].GObject.transform);
                break;
            case CharStt.Anim:
                CA.Play(CharacterActions[CurrentState].Clip.name, CharacterActions[CurrentState].GObject, CharacterActions[CurrentState].GObject2, CharacterActions[CurrentState].Check, AutoStateChange, false);
                break;
            case CharStt.TBT:
                TBT.enabled = true;
                break;
            case CharStt.CarShoot:
                GetComponent<OnCarShooting>().enabled = true;
                break;
            case CharStt.DisableOnCarShooting:
                GetComponent<OnCarShooting>().enabled = false;
                break;
            case CharStt.Shooting:
                GetComponent<CharacterShooting>().StartShooting();
                break;
            case CharStt.DriveCar:
                // Attaches the character to the car: its colliders go off, it is registered with
                // the car's CarAI, the car's Switch coroutine runs on this component, and
                // reparenting makes it move with the car.
                SetCollidersActive(false);
                CharacterActions[CurrentState].GObject.GetComponent<CarAI>().AddPersonToCar(this);
                StartCoroutine(CharacterActions[CurrentState].GObject.GetComponent<CarPublics>().Switch(true, false, 1));
                transform.parent = CharacterActions[CurrentState].GObject.transform;
                break;
            case CharStt.Nothing:
                GetComponent<CharacterNothing>().enabled = true;
                break;
        }
        // State mirrors the action just applied. For Walking, CharacterWalker.Walk also calls
        // SetStt, which starts the run animation.
        State = CharacterActions[CurrentState].State;

        // Weapon models follow each action's flags, so an action without them hides the AK and the
        // knife.
        if (CharacterActions[CurrentState].hasAK47) {
            AKGO.SetActive(true);
        } else {
            AKGO.SetActive(false);
        }
        if (CharacterActions[CurrentState].hasKnife) {
            KnifeGO.SetActive(true);
        } else {
            KnifeGO.SetActive(false);
        }
        CurrentState++;
    }
    /// <summary>
    /// Dead is terminal: once set, every later state change is ignored.
    /// </summary>
    public void SetStt(CharStt Stt) {
        if (State == CharStt.Dead) {
            return;
        }
        State = Stt;
        GetComponent<CharacterIdle>().enabled = false;
        switch (Stt) {
            case CharStt.Idle:
                GetComponent<CharacterIdle>().enabled = true;
                break;
            case CharStt.Walking:
                Anim.Play("Character_Run");
                break;
            case CharStt.Shooting:
                GetComponent<CharacterShooting>().StartShooting();
                break;
            case CharStt.Dead:
                if (isEnemy) {
                    MNGR.Enemies.Remove(this);
                    // Integer Random.Range excludes 11 and gives 0..10, and only 9 and 10 pass. So
                    // the player speaks a kill line about 2 times in 11, and only when a TBTFight
                    // exists but is disabled.
                    if (TBT && !TBT.enabled && Random.Range(0, 11) > 8) {
                        MNGR.player.Talk(Player.PlayerVoice.Kill);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// A head shot kills whatever Life remains; damage 2 gives a ragdoll force of 100.
    /// </summary>
    public void OnHeadShot(Collider hitCollider, GameObject Shooter, float _Dmg) {
        if (State == CharStt.Dead || NotShotable) {
            return;
        }
        // The hit collider and the shooter are kept for RagDollIt, which pushes that collider away
        // from the shooter.
        LastColliderHit = hitCollider;
        LastShooter = Shooter;
        float damageForForce = _Dmg * 50;
        OnDeath(damageForForce);
        TimeManager.main.SlowDown(0.3f, 1);
    }
    public void OnShot(float damage, Collider hitCollider, GameObject Shooter) {
        if (State == CharStt.Dead || NotShotable) {
            return;
        }
        LastColliderHit = hitCollider;
        LastShooter = Shooter;

        OnDamage(damage);
    }
    /// <summary>
    /// Example: Life 1 with hits of 0.4 goes 0.6, 0.2, -0.2, and the third hit dies with force 0.4
    /// * 50 = 20.
    /// </summary>
    void OnDamage(float _Dmg) {
        Life -= _Dmg;
        if (Life <= 0) {
            OnDeath(_Dmg * 50);
        }
    }
    public void OnDeath(float Force) {
        // Setting Dead first makes later hits and Explode calls return early.
        SetStt(CharStt.Dead);
        // Above Statics.Lvl_RagDoll a ragdoll replaces the character; otherwise the character
        // simply vanishes.
        if (GraphicManager.GraphicLevel > Statics.Lvl_RagDoll) {
            Debug.Log("Ragdoll");
            StartCoroutine(RagDollIt(Force));
        } else {
            Debug.Log("REmove");
            RemoveIt();
        }
    }
    /// <summary>
    /// Runs on every deactivation, including death, so dead or hidden characters drop out of MNGR's
    /// lists.
    /// </summary>
    void OnDisable() {
        MNGR.Enemies.Remove(this);
        if (MNGR.Friend == this) MNGR.Friend = null;
    }
    void SetRagDoll() {
        RagDoll = MNGR.PM.GetObject(PoolObj.RagDoll);
    }
    /// <summary>
    /// Fetches the ragdoll object from MNGR.PM on first use and reuses it afterwards.
    /// </summary>
    public GameObject GetRagDoll() {
        if (RagDoll == null) {
            SetRagDoll();
        }
        return RagDoll;
    }
    /// <summary>
    /// Uses a fixed force of 150 with the collider and shooter from the last recorded shot. With no
    /// earlier shot, no collider gets the extra push.
    /// </summary>
    public void Explode() {
        if (State == CharStt.Dead) {
            return;
        }

        OnDeath(150);
    }
    public IEnumerator RagDollIt(float Force) {
        if (RagDoll == null) {
            SetRagDoll();
        }
        // Each collider's world pose is captured now and again after the frame ends. The
        // difference divided by Time.deltaTime approximates velocity: a 0.02 move over 0.02 s
        // gives 1 unit per second.
        Vector3[] Poses = new Vector3[Cols.Length];
        Quaternion[] Rots = new Quaternion[Cols.Length];

        int i = 0;
        foreach (Collider C in Cols) {
            Rots[i] = C.transform.rotation;
            Poses[i++] = C.transform.position;
        }
        yield return new WaitForEndOfFrame();
        i = 0;
        Vector3[] PosesDelta = new Vector3[Cols.Length];

        foreach (Collider C in Cols) {
            PosesDelta[i] = (C.transform.position - Poses[i]) / Time.deltaTime;
            if (C == LastColliderHit) {
                // The hit collider also gets Force along the direction from the shooter, so it is
                // thrown away from the shooter.
                PosesDelta[i] += ((C.transform.position - LastShooter.transform.position).normalized) * Force;
            }
            i++;
        }
        // The ragdoll is placed at the first collider, so Cols must not be empty. It receives
        // Visuals so its look matches, and deactivating this object then triggers OnDisable.
        RagDoll.transform.position = Cols[0].transform.position;
        RagDoll.GetComponent<Ragdoller>().RagdollIt(Poses, Rots, PosesDelta, Visuals);
        gameObject.SetActive(false);

    }

    void RemoveIt() {

        gameObject.SetActive(false);
    }
}
