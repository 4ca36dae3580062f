/*
 * Moves itself under the scene object named "Mirror". Each frame it copies GOToMirror's local
 * position and rotation and forces unit scale. SetMaterial swaps Model's material.
 */
using UnityEngine;

public class PookeMirror:MonoBehaviour {
	public GameObject GOToMirror;
	GameObject Mirror;
	void Start()
	{
        if (Mirror == null)
        {
            Mirror = GameObject.Find("Mirror");
            transform.parent = Mirror.transform;
        }

	}

    public GameObject Model;

    public void  SetMaterial(Material Mat)
    {
        Model.renderer.material = Mat;
    }
	    void Update () {
		transform.localRotation = GOToMirror.transform.localRotation;
		transform.localPosition = GOToMirror.transform.localPosition;
		transform.localScale = new Vector3(1, 1, 1);
	}
}
