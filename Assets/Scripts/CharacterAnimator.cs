using UnityEngine;

// CharacterAnimator manages animations that game object that has CharacterHandler.
// FinalRoot concerns final position that character has to be.
// StartRoot to specify character's start position for a specified animation.
public class CharacterAnimator : MonoBehaviour
{
	private GameObject FR;
	private GameObject SR;
	private GameObject R;
	private bool noWait;
	private bool ApllyS = true;
	private bool ChangeRootPos;
	private bool disableAfterMove = true;

	public bool ForceDirrect;
	// Use this for initialization
	private void Start ()
	{
		
	}

	// Play animation..
	public void Play (string CName, GameObject FinalRoot = null, GameObject StartRoot = null, bool NWait = false, bool AS = false, bool Dirrect = false)
	{
		ChangeRootPos = false;
		disableAfterMove = true;

		if (FinalRoot!=null)
		{
			FR = FinalRoot;
			noWait = NWait;
		}else{
			FR = null;
		}
		
		if (StartRoot!=null)
		{
			MoveRoot(StartRoot);
			disableAfterMove = false;
		}
		
		if (!ForceDirrect)
		{
			if (!Dirrect)
			{
				GetComponent<LorlatixAnimator>().Play(CName);
			}else{
				GetComponent<LorlatixAnimator>().Play(CName,LorlatixPlayMode.Direct);
			}
		}else{
			GetComponent<LorlatixAnimator>().Play(CName,LorlatixPlayMode.Direct);
		}

		ApllyS = AS;
		enabled = true;
	}

	// If animation has to change the position ChangeRootPos becomes true. 
	// Note that this system specified only for MeleCharacters script, especially they have 
	// untile officer etc.
	// Changing position sometimes require to start a new animation as well.
	private void Update ()
	{
		if (ChangeRootPos)
		{
			ChangeRootPos = false;
			transform.position = R.transform.position;
			transform.rotation = R.transform.rotation;
			if (disableAfterMove) enabled = false;
		}

		if ((FR==null) && !animation.isPlaying){
			if (ApllyS) GetComponent<CharacterPublics>().ApplyState();
			enabled = false; // Stop updating animator..
			
		}else if ((FR!=null) && !animation.isPlaying){
			if (!noWait)
			{
				MoveRoot(FR); 
			}else{
				MoveRootBefore(FR);
			}
			// the final root is reached once, and the state applied once
			FR = null;

			if (ApllyS)
			{
				ApllyS = false;
				GetComponent<CharacterPublics>().ApplyState();
			}
		}
	}

	private void MoveRoot (GameObject Root)
	{
		R = Root;
		ChangeRootPos = true;
	}

	private void MoveRootBefore (GameObject Root)
	{
		transform.position = Root.transform.position;
		transform.rotation = Root.transform.rotation;
		enabled = false;
	}
}
