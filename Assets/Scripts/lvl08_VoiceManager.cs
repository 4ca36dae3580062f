/*
 * After 2 seconds, plays Audios in order. Even indices play through Commander and odd indices
 * through the main camera's AudioSource. Each clip waits its length plus Waits[i] before the next.
 * Null entries wait only Waits[i], so Waits must be at least as long as Audios.
 */
using UnityEngine;
using System.Collections;

public class lvl08_VoiceManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Mng());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator Mng()
    {
        yield return new WaitForSeconds(2);
        for (int i = 0; i < Audios.Length; i++)
        {
            if (Audios[i] != null)
            {
                if (i % 2 == 1)
                {
                    Camera.main.audio.clip = Audios[i];
                    Camera.main.audio.Play();
                }
                else
                {
                    Commander.clip = Audios[i];
                    Commander.Play();
                }

                yield return new WaitForSeconds(Audios[i].length + Waits[i]);
            }
            else
                yield return new WaitForSeconds(Waits[i]);
        }
    }

    public AudioClip[] Audios;
    public AudioSource Commander;
    public float[] Waits;
}
