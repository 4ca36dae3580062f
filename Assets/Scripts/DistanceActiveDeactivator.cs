/*
 * Checks the distance to Target every frame. The first time it exceeds Distance, it triggers every
 * ObjectWithDelay in GOs and then disables itself, so it fires only once.
 */
using UnityEngine;

public class DistanceActiveDeactivator : MonoBehaviour {

    public float Distance;
    public GameObject Target;
    public bool DoWithDelay;
    public ObjectWithDelay[] GOs;

    void Start () {
	}
	
	void Update () {
        if ((Target.transform.position - transform.position).magnitude > Distance)
        {
            if (DoWithDelay)
            {
                foreach (ObjectWithDelay Obj in GOs)
                {
                    // Entries whose Delay is zero or negative skip the coroutine and act in the
                    // same frame.
                    if (Obj.Delay > 0)
                    {
                        StartCoroutine(Obj.Work());
                    }
                    else
                    {
                        Obj.WorkWithoutDelay();
                    }
                }
            }
            else
            {
                // Without DoWithDelay, every entry acts at once and its Delay is ignored.
                foreach (ObjectWithDelay Obj in GOs)
                {
                    Obj.WorkWithoutDelay();
                }
            }
            enabled = false;
        }
	}
}
