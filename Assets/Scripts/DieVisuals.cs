/*
 * Runs the player's death camera. DieVisual picks a resting spot pushed away from the killer,
 * drops it onto the ground and detaches the camera from CameraMan. Update then eases the camera
 * down to that spot while it turns toward the killer, and ends with a small shake.
 */
using UnityEngine;

// Script that happens after player has killed.

public class DieVisuals : MonoBehaviour
{
    private bool isDead;
    private Vector3 DeadPos;
    private Transform Killer;
	public GameObject K;
	private RaycastHit Hit;
	private Vector3 Vec;

    // Use this for initialization
    private void Awake ()
    {
        CameraManager.DieV = this;
    }

    // Update is called once per frame
    private void Update ()
    {
        if (isDead)
        {
            // Movement continues until the camera is within 0.1 above DeadPos.y. After that it
            // shakes once and the component disables itself.
            if (transform.position.y > DeadPos.y+0.1)
            {
				Vec.x = (DeadPos.x - transform.position.x) * Time.deltaTime * 1.5f;
				// Height closes twice as fast as the horizontal distance (3 versus 1.5 of the gap
				// per second), so the fall reads as a drop first.
				Vec.y = (DeadPos.y - transform.position.y) * Time.deltaTime * 3;
				Vec.z = (DeadPos.z - transform.position.z) * Time.deltaTime * 1.5f;
				transform.position += Vec;
            }else{
				CameraShaker.Shake(0.3f, transform.position);
				enabled = false;
            }
            transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(Killer.position-transform.position),Time.deltaTime*2);
        }
    }

    // Kill 
    public void DieVisual (Transform KilledBy)
    {
        float Dist = 1.5f;
        Vector3 KillerDir = transform.position - KilledBy.position;
        Vector3 KD = new Vector3(KillerDir.x,0,KillerDir.z);

		Vector3 UnsettledPos;
			
		// The spot lies up to 1.5 units away from the killer along a flat direction. A wall hit
		// stops it 0.2 short of the wall; otherwise it ends 1.3 units out, so a killer due east
		// puts it 1.3 units west.
		if (Physics.Raycast(transform.position,KD, out Hit, Dist))
        {
        	UnsettledPos = Hit.point - KillerDir.normalized * 0.2f;
		}else{
            UnsettledPos = transform.position + KillerDir.normalized * (Dist-0.2f);		
		}
		
		Vector3 SettledPos = new Vector3();
		// The spot is settled 0.2 above the ground found within 2.5 units below it, falling back
		// to the ground under the camera. If neither ray hits, DeadPos stays at the zero vector.
		if (Physics.Raycast(UnsettledPos, - Vector3.up, out Hit, 2.5f))
		{
			SettledPos = Hit.point + Vector3.up * 0.2f;
		}else if (Physics.Raycast(transform.position, - Vector3.up, out Hit, 2.5f)){
			SettledPos = Hit.point + Vector3.up * 0.2f;
		}
				
		DeadPos = SettledPos;
                
        isDead = true;
        Killer = KilledBy;
        transform.parent = null;
        // CameraMan is turned off so its LateUpdate no longer moves the camera back.
        GetComponent<CameraMan>().enabled = false;
    }
}
