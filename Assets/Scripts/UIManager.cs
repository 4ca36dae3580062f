/*
 * Awake copies the inspector-assigned UI objects into static fields, so static methods called from
 * elsewhere can show or hide the car, shooting, go and doubth controls without a reference to this
 * component. Those static calls depend on Awake having run first, and a second instance would
 * overwrite the fields.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

    public GameObject CarControls, CarControlsTouch;
    public static GameObject CC, CCTouch;

    public GameObject GO, Shoot, Reload, Aim,DoubthObj;
    public UIPanel DoubthPanel;

    public static GameObject sGO,sShoot,sReload, sAim, sDoubthObj;
    public static UIPanel sDoubthPanel;

    void Start ()
    {
		
	}

    void Awake()
    {
        CC = CarControls;
        CCTouch = CarControlsTouch;

        sGO = GO;
        sShoot = Shoot;
        sReload = Reload;
        sAim = Aim;       
        sDoubthObj = DoubthObj;
        sDoubthPanel = DoubthPanel;
    }

    public static void EnableCarControls()
    {
        // Only one of the two car control sets is shown, chosen by
        // CarMobileControl.ControlWithTouch, while disabling turns both off.
        if (CarMobileControl.ControlWithTouch)
            CCTouch.SetActive(true);
        else
            CC.SetActive(true);
    }
    public static void DisableCarControls()
    {
        CCTouch.SetActive(false);
        CC.SetActive(false);
    }

    public static void EnableControls(string CType)
    {
        // An unrecognised CType changes nothing; "Tirbar" affects only the shoot button, while
        // "Shooting" also covers reload and aim.
        switch (CType)
        {
            case "Shooting":
                sShoot.SetActive(true);
                sReload.SetActive(true);
                sAim.SetActive(true);
                break;
            case "Go":
                sGO.SetActive(true);
                break;
            case "Tirbar":
                sShoot.SetActive(true);
                break;
        }
    }
    public static void DisableControls(string CType)
    {
        switch (CType)
        {
            case "Shooting":
                // Each reference is tested first, using Unity's destroyed-object check, so
                // unassigned or destroyed buttons are skipped.
                if (sShoot)  sShoot.SetActive(false);
                if (sReload) sReload.SetActive(false);
                if (sAim)   sAim.SetActive(false);
                break;
            case "Go":
                if (sGO)  sGO.SetActive(false);
                break;
            case "Tirbar":
                if (sShoot) sShoot.SetActive(false);
                break;
        }
    }

    public static void EnableDoubth()
    {
        sDoubthObj.SetActive(true);
    }

    void Update ()
    {
        // Escape sets MenuState 1 and opens the manual when the main menu is inactive; otherwise
        // it sets MenuState 0 unless CameraManager.isOver is true.
        if(Input.GetKeyUp(KeyCode.Escape) && !Menu.main.gameObject.activeInHierarchy)
        {
            Menu.MenuState = 1;
            Menu.main.EnableManual();
        }
        else if (Input.GetKeyUp(KeyCode.Escape) && CameraManager.isOver == false)
        {
            Menu.MenuState = 0;
        }  
	}
}
