/*
 * Sets up the car section on start. It turns on the camera-man view, moves the hands away, parents
 * the friend to BackStand and the player to the car, and plays a clip. It also switches the car on
 * with MNGR.PlayerGObj pointing at it, sets Stater.Mode to 1, enables the listed enemies and
 * clears the blood tint.
 */
using UnityEngine;

public class OnFirstPartFinished : MonoBehaviour 
{
    public LorlatixAnimator GAnim;
    public CarPublics Car;
    public Transform Friend;
    public Transform Plr;
    public Transform BackStand;
    public AudioClip AC;
    public CharacterPublics[] Enemies;
    public AudioSource AS;
	// Use this for initialization
	void Start () 
    {
        CameraManager.EnableCameraMan();
        Debug.Log("Must Delete");
        CameraManager.Hands.transform.position = new Vector3(100f, 0f, 0f);
        CameraManager.LoseText = Strings.GetString(29);
        Friend.parent = BackStand;
        Plr.parent = Car.transform;

        AS.clip = AC;
        AS.Play();

        StartCoroutine(Car.Switch(true, true, 1f));
        MNGR.PlayerGObj = Car.gameObject;
        Stater.Mode = 1;
        foreach (CharacterPublics CHP in Enemies)
        {
            CHP.enabled = true;
        }
        CameraManager.BloodifyScreen(0f);
	}
}
