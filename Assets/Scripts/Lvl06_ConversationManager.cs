/*
 * Runs a scripted dialogue. After 4.5 seconds it sets the player's hand object to 2. It then plays
 * Audios in order, waiting each clip's length plus Waits[i] before the next one. A null entry
 * waits only Waits[i]. Waits must therefore be at least as long as Audios.
 */
using UnityEngine;
using System.Collections;

public class Lvl06_ConversationManager : MonoBehaviour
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
        yield return new WaitForSeconds(4.5f);
        PlayerHands.main.SetHandObj(2);

        for (int i = 0; i < Audios.Length; i++)
        {
            if (Audios[i] != null)
            {
                // Even indices play through the main camera's AudioSource.
                if (i % 2 == 0)
                {
                    Camera.main.audio.clip = Audios[i];
                    Camera.main.audio.Play();
                  

                }
                else
                {
                    // Odd indices 1, 3 and 5 use Asir; odd indices 7 and above use Asir2.
                    if (i < 6)
                    {
                       Asir.clip = Audios[i];
                       Asir.Play();
                    }
                    else
                    {
                        Asir2.clip = Audios[i];
                        Asir2.Play();
                    }
                }

                yield return new WaitForSeconds(Audios[i].length + Waits[i]);
            }
            else
                yield return new WaitForSeconds(Waits[i]);
        }

    }
    public AudioClip[] Audios;
    public AudioSource Asir;
    public AudioSource Asir2;
    public float[] Waits;

}
