/*
 * Once CurrentPoint passes 229 or the C key is pressed, runs the ending a single time. It switches
 * the player to FakePlayerCar, turns off camera shake, and fixes the camera under CamPlace. It
 * then plays AnimObj and hides the real car and every enemy car. After 14 seconds it fades to
 * black. After 2 more seconds it saves progress, raises the difficulty and loads MainMenu.
 */
using UnityEngine;
using System.Collections;

public class lvl07_Finishing : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // This requires a Lvl08_EnemyCArsManager on the same GameObject; its Enemies list is
        // hidden later.
        CarMngr = GetComponent<Lvl08_EnemyCArsManager>();
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PM.CurrentPoint > 229 || Input.GetKeyDown(KeyCode.C))
        {
            StartCoroutine(Mng());
            // Disabling here stops Update, so the coroutine cannot start twice.
            enabled = false;
        }
    }

    Lvl08_EnemyCArsManager CarMngr;

    IEnumerator Mng()
    {
        GraphicManager.GraphicLevel += 30;
        GraphicManager.UpdateGraphicLevel();
        MNGR.PlayerGObj = FakePlayerCar;
        Camera.main.GetComponent<CameraShaker>().enabled = false;
        Camera.main.fieldOfView = 60;
        Cam.transform.parent = CamPlace.transform;
        AnimObj.SetActive(true);
        PlayerCar.SetActive(false);

       foreach(GameObject GO in CarMngr.Enemies)
           GO.SetActive(false);
            
        // Local values are reset after reparenting, so the camera sits at CamPlace facing -90° in
        // yaw.
        Cam.transform.localPosition = Vector3.zero;
        Cam.transform.localEulerAngles = new Vector3(0, -90, 0);
        yield return new WaitForSeconds(14);
        CameraManager.FadeToBlack();
        yield return new WaitForSeconds(2);
        // Progress is only raised to 8, never lowered.
        if (PlayerPrefs.GetInt("CurrentLevel" + DifficultyManager.IsExtreme, -1) < 8)
        {
            PlayerPrefs.SetInt("CurrentLevel" + DifficultyManager.IsExtreme, 8);
        }

        DifficultyManager.MakeItHarder();
        MenuItemAmim.MainMeunuStt = 1; 
        Application.LoadLevel("MainMenu");
    }
        
    public PointManager PM;
    public GameObject PlayerCar;
    public GameObject FakePlayerCar;
    public GameObject AnimObj;
    public GameObject Cam;
    public GameObject CamPlace;
}
