using UnityEngine;
using System.Collections;

public class PookeManager : MonoBehaviour
{

    public GameObject Pooke;
    PoolManager PM;
    void Start()
    {
        PM = GetComponent<PoolManager>();
        InvokeRepeating("DropPooke", 0.2f, 0.7f);
    }

    public GameObject Mirror;

    GameObject TMP;
    GameObject TMP2;

    public GameObject LightObj;
    void DropPooke()
    {
        if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
            return;


        StartCoroutine(LightAct());

        TMP = PM.GetObject(PoolObj.MenuPookeh);
        TMP2 = PM.GetObject(PoolObj.MenuPookehR);

        TMP2.GetComponent<PookeMirror>().GOToMirror = TMP;

        TMP2.SetActive(true);

        TMP.transform.position = transform.position;
        TMP.transform.eulerAngles = new Vector3(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));
        TMP.SetActive(true);
        TMP.rigidbody.velocity = Vector3.zero;
        TMP.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(1.7f, 2.5f), 0, UnityEngine.Random.Range(-0.00005f, 0.00005f)));

        TMP.rigidbody.angularVelocity = Vector3.zero;
        TMP.rigidbody.AddTorque(new Vector3(UnityEngine.Random.Range(-0.095f, 0.095f), UnityEngine.Random.Range(-0.095f, 0.095f), UnityEngine.Random.Range(-0.095f, 0.095f)));
    }

    IEnumerator LightAct()
    {
        LightObj.SetActive(true);
        LightObj.renderer.material.color = new Color(1, 1, 1, 1);
        yield return new WaitForEndOfFrame();
        LightObj.renderer.material.color = new Color(1, 1, 1, 0.75f);
        yield return new WaitForEndOfFrame();
        LightObj.renderer.material.color = new Color(1, 1, 1, 0.5f);
        yield return new WaitForEndOfFrame();
        LightObj.renderer.material.color = new Color(1, 1, 1, 0.25f);
        yield return new WaitForEndOfFrame();
        LightObj.SetActive(false);
    }
}
