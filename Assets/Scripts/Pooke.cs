/*
 * Init places and turns the object, then launches it along its local right axis with random
 * jitter. The z jitter is always between -0.8 and -0.4. Update applies a downward pull of 3 units
 * per second squared and deactivates the object once y falls below -5.
 */
using UnityEngine;

public class Pooke : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}


    public void Init(Vector3 Pos, Vector3 Rot)
    {
        transform.position = Pos;
        transform.eulerAngles = Rot;
        gameObject.SetActive(true);

        Speed = transform.right;
        Speed += new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(-0.4f, 0.4f), Random.Range(-0.8f, -0.4f));
    }

    Vector3 Speed;
    // Update is called once per frame
    void Update()
    {
        transform.position += Speed * Time.deltaTime;
        Speed.y -= 3 * Time.deltaTime;
        if (transform.position.y < -5)
            gameObject.SetActive(false);
    }
}
