using UnityEngine;

// You can specify "Target" in the inspector in order to Camera Man to follow it
// The way it follows, basically making raycast start & end points above the character and camera to determine whether we should change position or not.

public class CameraMan : MonoBehaviour
{
	public GameObject Target; // Target to follow.
	public static FollowerGO T; // Target's followergo script in order to get raycast objects.
	private Vector3 Pos; // Sum of transition from Target.
	public bool Dirrectorize; // Is this camera will dirrectorize?
	public GameObject DirrectorPoint; // If it will dirrectorize get this object as well.
		
	private GameObject RaycastGO; // Start point of raycast.
	private RaycastHit Hit;
	private LayerMask Walls; // Layermask of walls.

	private void Awake ()
	{
		CameraManager.CamMan = this;
		if (Target)
		T = Target.GetComponent<FollowerGO>();

	}

	// Use this for initialization
	private void Start ()
	{
		RaycastGO = Target.GetComponent<FollowerGO>().Targert;
		Walls = 1 << LayerMask.NameToLayer("Walls");
	}
	
	private void LateUpdate ()
	{
		if (!enabled) return;
		if (Dirrectorize){ // If dirrectorize calculate raycast in between dirrector point and target.
			Pos += ((Target.transform.position + DirrectorPoint.transform.position)/2 - Pos) * Time.deltaTime * 3;
		}
		else{
			// Target follow procedure during dirrectorize.
			Pos += (Target.transform.position - Pos) * Time.deltaTime * 3;
			if ((Pos - Target.transform.position).magnitude > 3.0f)
        		Pos = Target.transform.position + (Pos - Target.transform.position).normalized * 3.0f;
		}
		
		// Raycast procedure.
		// Start --> Start point of raycast, end point --> Position we want to go.
		if(Physics.Raycast(RaycastGO.transform.position, Pos - RaycastGO.transform.position, out Hit, (Pos - RaycastGO.transform.position).magnitude, Walls))
        {
            Pos = Hit.point;
        }

		transform.position = Pos;
		transform.LookAt(RaycastGO.transform);
	}
}
