/*
 * Drops menu shells from this object's position. From 0.2 s on, every 0.7 s a coin flip decides
 * whether a drop happens. On a drop, it takes the next shell and the next mirror copy from the
 * PoolManager on this same object and points the mirror at the shell. It then resets the shell's
 * motion, gives it a random pose, a push along x and a small spin, and flashes LightObj over four
 * frames.
 */
using UnityEngine;
using System.Collections;

public class PookeManager : MonoBehaviour
{

    public GameObject Pooke;
    PoolManager PM;
    void Start()
    {
        // The PoolManager must sit on this object; its Awake has filled the pools before this
        // Start runs.
        PM = GetComponent<PoolManager>();
        InvokeRepeating("DropPooke", 0.2f, 0.7f);
    }

    public GameObject Mirror;

    GameObject Dropped;
    GameObject DroppedMirror;

    public GameObject LightObj;
    void DropPooke()
    {
        // About half of the 0.7 s ticks drop nothing.
        if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
            return;


        StartCoroutine(LightAct());

        Dropped = PM.GetObject(PoolObj.MenuPookeh);
        DroppedMirror = PM.GetObject(PoolObj.MenuPookehR);

        DroppedMirror.GetComponent<PookeMirror>().GOToMirror = Dropped;

        DroppedMirror.SetActive(true);

        Dropped.transform.position = transform.position;
        Dropped.transform.eulerAngles = new Vector3(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));
        Dropped.SetActive(true);
        // Pooled shells keep the motion of their last drop, so velocity and angular velocity are
        // zeroed before the new force and torque are added.
        Dropped.rigidbody.velocity = Vector3.zero;
        // The z push of at most ±0.00005 keeps each fall nearly in the x–y plane.
        Dropped.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(1.7f, 2.5f), 0, UnityEngine.Random.Range(-0.00005f, 0.00005f)));

        Dropped.rigidbody.angularVelocity = Vector3.zero;
        Dropped.rigidbody.AddTorque(new Vector3(UnityEngine.Random.Range(-0.095f, 0.095f), UnityEngine.Random.Range(-0.095f, 0.095f), UnityEngine.Random.Range(-0.095f, 0.095f)));
    }

    /// <summary>
    /// Alpha steps 1, 0.75, 0.5, 0.25 across four end-of-frame waits, then the light is hidden. A
    /// drop that starts a new LightAct while one is still running lets both write the color.
    /// </summary>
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
