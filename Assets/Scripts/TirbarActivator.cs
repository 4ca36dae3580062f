using UnityEngine;
using System.Collections;

public class TirbarActivator : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Activate());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator Activate()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<Tirbar>().enabled = true;
    }
}
