/*
 * Holds back the Feleshes targets until the stater's next exit animation has played. Awake
 * publishes the array and the instance in statics and switches the manager off. Each enable waits
 * the length of the exit clip of States[StateIndex], moving the index on by one. It then shows
 * every target and switches the manager off again, and Disable hides the manager and the targets.
 */
using UnityEngine;
using System.Collections;

public class lvl06_FeleshManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
     
    }

    void Awake()
    {
        FS = Feleshes;
        main = this;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
       
        StartCoroutine(Manage());
    }

    IEnumerator Manage()
    {
        yield return new WaitForSeconds(CameraManager.Sttr.States[StateIndex++].ExitAnim.length);
       foreach(GameObject GO in Feleshes)
       {
           GO.SetActive(true);
       }
        gameObject.SetActive(false);
    }

  public  GameObject[] Feleshes;
   public static GameObject[] FS;
    int StateIndex = 1;
    static lvl06_FeleshManager main;
    public static void Disable()
    {
        // a tap before the targets show cancels them
        main.gameObject.SetActive(false);

        foreach(GameObject GO in FS)
        GO.SetActive(false);
    }
}
