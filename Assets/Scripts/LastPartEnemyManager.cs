/*
 * Runs a scripted fight in which enemy groups are switched on in four timed waves. Once enough
 * enemies of the last two waves are dead, a cutscene plays with slow motion, blood effects, voice
 * lines and camera work, and then progress is saved and the main menu is loaded. Polling of the
 * dead count uses the CharacterPublics gathered in Start, and CanExit reports whether the cutscene
 * has been triggered.
 */
using UnityEngine;
using System.Collections;

public class LastPartEnemyManager : MonoBehaviour
{
    public GameObject[] Enemies;
    public GameObject[] Enemies2;
    public GameObject[] Enemies3;
    public GameObject[] Enemies4;
    /// <summary>
    /// Holds the CharacterPublics of Enemies3 followed by those of Enemies4, filled once in Start.
    /// </summary>
    private CharacterPublics[] CPs;
    private bool hasKilledAll = false;

    public GameObject PivotOfDushka;
    public CharacterAnimator Friend;

    public Transform CamAnimator;

    public GameObject DieDetails;
    public GameObject EnemiesAfterDeath;

    public AudioClip[] ACs;

    public GameObject RezaEye1;
    public GameObject RezaEye2;
    public GameObject RezaHead;

    void Start()
    {
        StartCoroutine(Activate());
        // Each entry of Enemies3 and Enemies4 is expected to have a child named MainChars carrying
        // a CharacterPublics.
        CPs = new CharacterPublics[Enemies3.Length + Enemies4.Length];
        
        int i = 0;
        foreach (GameObject GO in Enemies3)
        {
            CPs[i++] = GO.transform.FindChild("MainChars").GetComponent<CharacterPublics>();
        }
        foreach (GameObject GO in Enemies4)
        {
            CPs[i++] = GO.transform.FindChild("MainChars").GetComponent<CharacterPublics>();
        }
        // Polling starts after 3 seconds and repeats each second, and it runs even while later
        // waves are still inactive.
        InvokeRepeating("CheckEnemies", 3f, 1.0f);
    }

    void CheckEnemies()
    {
        int kills = 0;
        foreach (CharacterPublics CHP in CPs)
        {
            if (CHP.State == CharStt.Dead)
            {
                kills++;
            }
        }
        // Five dead is enough regardless of group sizes; for example, 3 dead in Enemies3 and 2 in
        // Enemies4 trigger the cutscene. CancelInvoke stops the polling, so Manage starts once.
        if (kills >= 5)
        {
            hasKilledAll = true;
            CancelInvoke();
            StartCoroutine(Manage());
        }
    }

    IEnumerator Manage()
    {
        // The player is made immortal and limited to conversation for the rest of the scene.
        Player.isImmortal = true;
        Player.OnlyConversation = true;
        PivotOfDushka.transform.parent.gameObject.GetComponent<Tirbar>().SetReady = false;
        PivotOfDushka.transform.localEulerAngles = new Vector3(10f, 325f, 0f);
        TimeManager.main.SlowDown(0.4f, 25f);
        CameraManager.BloodifyScreen(0.5f);
        PlayerHands.main.Play("lvl01B_LookAtFriend");
        yield return new WaitForSeconds(0.34f);
        Friend.GetComponent<CharacterIdle>().enabled = false;
        Friend.GetComponent<CharacterShooting>().enabled = false;
        MNGR.player.Talk(ACs[0]);
        // Turns the friend to match the rotation of its last walker point before the hit animation
        // plays.
        Friend.transform.rotation = Friend.GetComponent<CharacterWalker>().Points[Friend.GetComponent<CharacterWalker>().Points.Length - 1].transform.rotation;
        Friend.Play("lvl01B_GetHit");
        GameObject Shtr = new GameObject();
        Shtr.transform.position = Friend.transform.position + Friend.transform.forward * -5f + new Vector3(0f, 1f, 0f);
        // Two pooled blood effects spray from near the friend's chest toward opposite sides, and
        // two more follow slightly higher 0.2 seconds later.
        MNGR.PM.GetObject(PoolObj.Blood).GetComponent<Blood>().Init(Friend.transform.position + new Vector3 (0.1f, 1f, 0f), Friend.transform.position + new Vector3(-5f, 1f, -5f), 1f);
        MNGR.PM.GetObject(PoolObj.Blood).GetComponent<Blood>().Init(Friend.transform.position + new Vector3(0.1f, 1f, 0f), Friend.transform.position + new Vector3(5f, 1f, 5.1f), 1f);
        yield return new WaitForSeconds(0.2f);
        Shtr.transform.position += new Vector3(0f, 0.5f, 0f);
        MNGR.PM.GetObject(PoolObj.Blood).GetComponent<Blood>().Init(Friend.transform.position + new Vector3(-0.5f, 1.45f, 0f), Friend.transform.position + new Vector3(5.5f, 1.45f, -5f), 1f);
        MNGR.PM.GetObject(PoolObj.Blood).GetComponent<Blood>().Init(Friend.transform.position + new Vector3(-0.5f, 1.45f, 0f), Friend.transform.position + new Vector3(-5.5f, 1.45f, 5f), 1f);
        yield return new WaitForSeconds(1.1f);

        DieDetails.SetActive(true);
        RezaEye1.SetActive(false);
        RezaEye2.SetActive(false);
        RezaHead.GetComponent<SkinnedMeshRenderer>().SetBlendShapeWeight(3, 100.0f);

        PivotOfDushka.transform.parent.gameObject.GetComponent<Tirbar>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        CameraManager.Sttr.ManageState(true);
        yield return new WaitForSeconds(1.3f);
        Friend.Play("lvl01B_GetShaked");
        MNGR.player.Talk(ACs[1]);
        yield return new WaitForSeconds(1.3f);

        EnemiesAfterDeath.SetActive(true);

        yield return new WaitForSeconds(2.0f);
        MNGR.player.Talk(ACs[2]);
        yield return new WaitForSeconds(1.2f);
        Friend.Play("lvl01B_PutDown", null, null, false, false, true);
        yield return new WaitForSeconds(2f);
        CameraManager.FadeToBlack();
        yield return new WaitForSeconds(1.0f);
        // Saved progress only rises, so a stored level above 2 is left as is. The key is suffixed
        // with DifficultyManager.IsExtreme, so each mode keeps its own progress.
        if (PlayerPrefs.GetInt("CurrentLevel" + DifficultyManager.IsExtreme) < 2)
        {
            PlayerPrefs.SetInt("CurrentLevel" + DifficultyManager.IsExtreme, 2);
        }
        DifficultyManager.MakeItHarder();
        MenuItemAmim.MainMeunuStt = 1;
        Application.LoadLevel("MainMenu");
        
    }

    IEnumerator Activate()
    {
        // Waves appear 10, 20, 31 and 44 seconds after Start.
        yield return new WaitForSeconds(10f);
        for (int i = 0; i < Enemies.Length; i++)
        {
            Enemies[i].SetActive(true);
        }
        yield return new WaitForSeconds(10f);
        for (int i = 0; i < Enemies2.Length; i++)
        {
            Enemies2[i].SetActive(true);
        }

        yield return new WaitForSeconds(11f);
        for (int i = 0; i < Enemies3.Length; i++)
        {
            Enemies3[i].SetActive(true);
        }

        yield return new WaitForSeconds(13f);
        for (int i = 0; i < Enemies4.Length; i++)
        {
            Enemies4[i].SetActive(true);
        }
    }

    /// <summary>
    /// True only once the kill threshold has started the cutscene.
    /// </summary>
    public bool CanExit()
    {
        Debug.Log(hasKilledAll);
        return hasKilledAll;
    }
}
