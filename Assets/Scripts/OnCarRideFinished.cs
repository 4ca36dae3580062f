/*
 * Watches the car's route progress and, once it passes point 31, switches from driving to an
 * on-foot scene within one frame. The car is frozen and parked at CarPos, the camera and hands get
 * new parents, Dushka is armed, and the listed objects are switched off. Two coroutines then
 * release the friend and the enemies and, 3.55 seconds in, hide the player and disable this
 * component.
 */
using UnityEngine;
using System.Collections;

public class OnCarRideFinished : MonoBehaviour 
{
    public PointManager PM;
    public GameObject Car;
    public GameObject Player;
    public CharacterPublics Friend;
    public Tirbar Dushka;
    public GameObject PlanE;
    public GameObject CamPos;
    public GameObject CarPos;

    public GameObject EnemyCluster;
    public GameObject[] GOsToDisable;

    bool isDone = false;
    CarPublics CP;
	// Use this for initialization
	void Start () 
    {
        CP = Car.GetComponent<CarPublics>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!isDone)
        {
            // isDone makes this block run only once, even though Update keeps running.
            if (PM.CurrentPoint > 31)
            {
                CameraManager.LoseText = Strings.GetString(30);
                isDone = true;
                Car.GetComponent<CarMobileControl>().enabled = false;

                // A zeroed velocity, a disabled collider and a kinematic body keep the parked car
                // from moving or colliding at CarPos.
                Car.rigidbody.velocity = Vector3.zero;
                Car.collider.enabled = false;

                Car.transform.parent = CarPos.transform;
                Car.transform.localPosition = Vector3.zero;
                Car.transform.localEulerAngles = new Vector3(270.0f, 90.0f, 90.0f);

                Car.rigidbody.isKinematic = true;

                CameraManager.CamMan.enabled = false;
                CameraManager.Hands.SetActive(true);

                CameraManager.CamMan.transform.parent = CameraManager.FPS_Cam.transform;
                CameraManager.CamMan.transform.localPosition = Vector3.zero;
                CameraManager.CamMan.transform.localEulerAngles = new Vector3(0, 270, 0);
                
                CameraManager.Hands.transform.parent = CamPos.transform;
                CameraManager.Hands.transform.localPosition = Vector3.zero;
                CameraManager.Sttr.AnimObj = PlanE.animation;
                Stater.Mode = 0;
                CameraManager.Sttr.ManageState(true);

                StartCoroutine(ApplyFriend());
                StartCoroutine(DisablePlayer());

                Stater.MainCameraAnimator = CamPos;

                Dushka.Delay = 5.5f;
                Dushka.enabled = true;

                CP.audio.Play();

                foreach (GameObject GO in GOsToDisable)
                {
                    GO.SetActive(false);
                }
            }
        }
        else
        {
            // Runs every frame between the switch and the moment DisablePlayer turns this
            // component off.
            CP.CalculateStoppedSuspension();
        }
	}

    IEnumerator ApplyFriend()
    {
        // At 3.55 seconds the friend is detached and stops shooting from the car; 0.6 seconds
        // later its state is applied and the enemy cluster appears.
        yield return new WaitForSeconds(3.55f);
        Friend.transform.parent = null;
        Friend.GetComponent<OnCarShooting>().enabled = false;
        yield return new WaitForSeconds(0.6f);
        Friend.ApplyState();
        EnemyCluster.SetActive(true);
    }

    IEnumerator DisablePlayer()
    {
        yield return new WaitForSeconds(3.55f);
        Player.SetActive(false);
        CP.enabled = false;
        CP.CalculateStoppedSuspension();
        Car.audio.Stop();
        enabled = false;
    }
    bool CanExit()
    {
        return true;
    }
}
