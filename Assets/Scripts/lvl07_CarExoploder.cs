using UnityEngine;

public class lvl07_CarExoploder : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    Vector3 OldPos;
    Vector3 OldPos2;
    // Update is called once per frame
    void Update()
    {

        if (transform.position.y < -5)
        {
            PublicFunctions.CreateExplosionVisuals(OldPos2);
            enabled = false;
        }
        else
        {
            OldPos2 = OldPos;
            OldPos = transform.position;
        }
    }
}
