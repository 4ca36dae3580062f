/*
 * A reusable muzzle flash. Init places it, scales BeginScale by ScaleFactor, faces the camera with
 * a random roll and reactivates it. Update then fades alpha by 24 per second while growing the
 * scale by 15 × BeginScale per second. The flash switches off at zero alpha, after about 0.042
 * seconds.
 */
using UnityEngine;

public class Muzzle : MonoBehaviour
{

    // Use this for initialization
	void Start ()
	{
        mat = Txtr.renderer.material;
	}

    public void Init(Vector3 Pos, float  ScaleFactor)
    {
        transform.position = Pos;
        transform.localScale = BeginScale * ScaleFactor;
        gameObject.SetActive(true);
        C.a = 1;
        transform.LookAt(Camera.main.transform);
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, Random.Range(0, 360));
        
    }


	// Update is called once per frame
	void Update ()
	{
        // The colour is applied before alpha drops, so the first visible frame is fully opaque.
        mat.color = C;
        C.a -= Time.deltaTime * 24;
        transform.localScale += BeginScale * Time.deltaTime * 15;
        if (C.a <= 0)
            gameObject.SetActive(false);
	}

    Material mat;
    public GameObject Txtr;
    Color C = new Color(1, 1, 1, 1);
    Vector3 BeginScale = new Vector3(0.5f, 0.5f, 0.5f);
}
