/*
 * Starting 2 seconds in, fires every 0.07 seconds. Each shot plays the audio and shows a Muzzle
 * flash scaled by MuzzleSize at MuzzlePoint. A BulletLine is drawn to Enemies[index] while that
 * enemy's local z is above -5. Once its z is -5 or lower, index moves to the next enemy. At the
 * last index, the repeat is cancelled and the script disables itself.
 */
using UnityEngine;

public class DushkaAutoMuzzle : MonoBehaviour
{

    // Use this for initialization
	void Start ()
	{
        InvokeRepeating("Muzzlize", 2, 0.07f);
    }

    void Muzzlize()
    {

        audio.Play();
        MNGR.PM.GetObject(PoolObj.Muzzle).GetComponent<Muzzle>().Init(MuzzlePoint.transform.position, MuzzleSize);
        
        if (index < Enemies.Length)
        {
            if (Enemies[index].transform.localPosition.z > -5)
            {
                 MNGR.PM.GetObject(PoolObj.BulletLine).GetComponent<BulletLine>().Init(MuzzlePoint.transform.position, Enemies[index].transform.position);
            }
            else
            {
                      // With 3 enemies, reaching index 2 here cancels the repeat before index
                      // becomes 3.
                      if (index >= Enemies.Length - 1)
                      {
                          CancelInvoke();
                          enabled = false;
                      }
                      Debug.Log("Indexed");
                      index++;
            }
           
        }
        else
        {
            if (index >= Enemies.Length - 1)
            {
                CancelInvoke();
                enabled = false;
            }
            Debug.Log("Indexed");
            index++;
        }
    }

    public GameObject MuzzlePoint;
    public GameObject[] Enemies;
    int index = 0;
    public float MuzzleSize = 7;

}
