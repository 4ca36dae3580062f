using UnityEngine;
using System.Collections;

public class Lvl06_StartShooting : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
       StartCoroutine(StartSh());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator StartSh()
    {
        CameraManager.LoseText = Strings.GetString(21, 40);
       Lvl06_InputManager.Work = false;
        yield return new WaitForSeconds(2);
       IdleShooting.StartShooting = true;
    }
}
