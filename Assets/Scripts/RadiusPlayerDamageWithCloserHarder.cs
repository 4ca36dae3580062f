/*
 * Each frame the target is within Radius, damage to MNGR.player falls off linearly from mainDamage
 * at the centre to 0 at the edge. Distance is measured to T, but damage always goes to
 * MNGR.player.
 */
using UnityEngine;

public class RadiusPlayerDamageWithCloserHarder : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        mainDamage = DamagePerFrame;
        if (CustomTarget)
        {
            T = CustomTarget;
        }
        else
        {
            T = MNGR.player.gameObject;
            Debug.Log(T.name);
        }
    }

    float mainDamage;
    // Update is called once per frame
    void Update()
    {
        if ((transform.position - T.transform.position).magnitude < Radius)
        {
            DamagePerFrame = (1 - (transform.position - T.transform.position).magnitude / Radius) * mainDamage;

            // Multiplying by deltaTime × 60 keeps the per-frame damage at a 60 fps rate. For
            // example, at Radius 5 and distance 2.5, 0.002 becomes 0.001 per frame.
            MNGR.player.Damage(DamagePerFrame * Time.deltaTime * 60, null);
        }
    }

    GameObject T;
    public GameObject CustomTarget;
    public float Radius = 5;
    public float DamagePerFrame = 0.002f;
}
