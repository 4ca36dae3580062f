/*
 * Vibrates the device and plays its own audio three times, 1.5 seconds apart. It then plays AC
 * through the main camera, shows Commander, and attaches Asir to AsirPos with a zeroed local
 * transform to play "lvl08_Commander_FF".
 */
using UnityEngine;
using System.Collections;

public class lvl08_CallManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Mng());
    }

    IEnumerator Mng()
    {
        Handheld.Vibrate();
        audio.Play();
        yield return new WaitForSeconds(1.5f);
        Handheld.Vibrate();
       audio.Play();
        yield return new WaitForSeconds(1.5f);
        Handheld.Vibrate();
       audio.Play();
        Camera.main.audio.clip = AC;
        Camera.main.audio.Play();
        ManagerCommanderAndAsir();

    }
    void ManagerCommanderAndAsir()
    {
        Commander.gameObject.SetActive(true);
        Asir.transform.parent = AsirPos;
        Asir.transform.localPosition = Vector3.zero;
        Asir.transform.localEulerAngles = Vector3.zero;
      Asir.Play("lvl08_Commander_FF");
    }
    public AudioClip AC;
    public Animation Commander;
    public Animation Asir;
    public Transform AsirPos;
}
