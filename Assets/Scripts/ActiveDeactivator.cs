/*
 * Starts the Work coroutine of every ObjectWithDelay in Objects once, when Start runs.
 */
using UnityEngine;

public class ActiveDeactivator : MonoBehaviour
{

    public ObjectWithDelay[] Objects;
    void Start()
    {
        foreach (ObjectWithDelay O in Objects)
        {
            StartCoroutine(O.Work());
        }
    }

    void Update()
    {
    }
}
