/*
 * Calls CameraManager.Sttr.ManageState(false) every half second, starting after 3 seconds, until
 * all listed characters are dead. A CanExit call that finds them all dead stops that polling,
 * disables player shooting, plays the hands-out animation and starts a timed sequence. That
 * sequence shows the SIM card and then reparents the Mobile onto the Probe.
 */
using UnityEngine;
using System.Collections;

public class Lvl04_LastPartCanExit : MonoBehaviour 
{
    public CharacterPublics[] CPs;
    public GameObject SimCard;
    public GameObject Mobile;
    public GameObject Probe;
	// Use this for initialization
	void Start () 
    {
        InvokeRepeating("Check", 3f, 0.5f);
	}

    void Check()
    {
        CameraManager.Sttr.ManageState(false);
    }
	
	public bool CanExit()
    {
        foreach (CharacterPublics CP in CPs)
        {
            if (CP.State != CharStt.Dead)
            {
                return false;
            }
        }
        CancelInvoke();
        StartCoroutine(Manage());
        MNGR.player.GetComponent<PlayerShooting>().enabled = false;
        PlayerHands.main.Play("Player_HandsOut");
        return true;
    }

    IEnumerator Manage()
    {
        yield return new WaitForSeconds(2.0f);
        SimCard.SetActive(true);
        PlayerHands.main.DisableHandObjs();
        yield return new WaitForSeconds(6.1f);
        Mobile.transform.parent = Probe.transform;
        Mobile.transform.localPosition = Vector3.zero;
        Mobile.transform.localEulerAngles = Vector3.zero;
    }
}
