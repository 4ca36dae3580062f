/*
 * Switches each listed GameObject on or off after its own delay, with one coroutine per entry
 * started from Start.
 */
using UnityEngine;
using System.Collections;

public class ArrayedACDC : MonoBehaviour {
    [System.Serializable]
    public class ACDCObj{
        public bool Deactivate;
        public float TimeToAct;
        public GameObject GO;
        /// <summary>
        /// Waits TimeToAct seconds of scaled game time, then sets GO inactive if Deactivate is true
        /// and active otherwise.
        /// </summary>
        public IEnumerator Act()
        {
            yield return new WaitForSeconds(TimeToAct);
            if (Deactivate)
            {
                GO.SetActive(false);
            }
            else
            {
                GO.SetActive(true);
            }
        }
    }

    public ACDCObj[] Objects;
    void Start () {
        foreach (ACDCObj ACDC in Objects)
        {
            StartCoroutine(ACDC.Act());
        }
	}
}
