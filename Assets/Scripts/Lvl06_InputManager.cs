/*
 * Turns mouse or touch drags into camera rotation through CameraAngler.VectorAngle. A short tap
 * advances CameraManager.Sttr's state. The tap also records whether it landed on the screen half
 * that suits the current state, and CanExit reports this. From 15 seconds on, a 0.2-second check
 * advances the state by itself once the state animation stops playing. The static Work flag turns
 * all input handling on or off, and other scripts clear it.
 */
using UnityEngine;

public class Lvl06_InputManager : MonoBehaviour
{
	private bool CorrectSide;
	private bool isRight;
	private Vector3 StartPos;
	private Vector3 MDeltaPos;
	private Vector2 OldFingerPos;
    public static bool Work = true;
   /// <summary>
   /// This value is static, so it lasts across scene reloads. Only after this component has been
   /// disabled once does a tap in state 1 skip the opening dialogue.
   /// </summary>
   private static int firstTimePlayingThisLevel = 1;
    // Use this for initialization
    void Start ()
	{
        Work = true;
		InvokeRepeating ("CheckForAutoState", 15, 0.2f);
	}

    void OnDisable()
    {
        firstTimePlayingThisLevel = 0;
    }
	// Update is called once per frame
	void Update ()
	{
        if (!Work)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            MDeltaPos = Vector3.zero;
            OldFingerPos = Input.mousePosition;
        }

        if (Input.GetMouseButton(0))
        {

            // Horizontal finger motion feeds y and vertical motion feeds z.
            MDeltaPos.y = OldFingerPos.x - Input.mousePosition.x;
            MDeltaPos.z = -OldFingerPos.y + Input.mousePosition.y;
            MDeltaPos.x = 0;

            // Dividing by screen height makes drags resolution-independent. The next line caps the
            // step at a length of 0.05.
            MDeltaPos /= Screen.height;
            MDeltaPos = MDeltaPos.normalized * Mathf.Min(MDeltaPos.magnitude, 0.05f);

            OldFingerPos = Input.mousePosition;

            // The response grows with the square of the step. A 0.05 step adds 0.05 × 0.05 × 2700
            // = 6.75, while a 0.01 step adds only 0.27, in the opposite direction.
            CameraAngler.VectorAngle += MDeltaPos * MDeltaPos.magnitude * 1800 * -1.5f;

        }

	    if (Input.GetMouseButtonDown(0))
			StartPos = Input.mousePosition;

		if (Input.GetMouseButtonUp(0))
        {
         


			// A release more than 10% of the screen width from the press counts as a look-around,
			// not a tap. On a 1920-pixel-wide screen, that limit is 192 pixels.
			if (Vector3.Distance (StartPos, Input.mousePosition) > Screen.width * 0.1f)
				return;

            if (CameraManager.Sttr.CurrentState == 1)
            {
                if (firstTimePlayingThisLevel == 0)
                {
                    PlayerHands.main.Play("Player_HandsOut");
                    CancelInvoke();
                    // The skip stops the camera's and the dialogue's coroutines, so neither one
                    // advances the state a second time.
                    CameraManager.Sttr.StopAllCoroutines();
                    GetComponent<Lvl06_ConversationManager>().StopAllCoroutines();
                    CameraManager.Sttr.SkipState();
                    AsirFriend.SetActive(false);
                }
            }
           

            if(Input.mousePosition.x > Screen.width/2)
			{

				isRight = true;
			}
			else
			{
				isRight = false;
			}

            // The tap is correct when it lands on the right half during an isInSangar state, or on
            // the left half otherwise.
            CorrectSide = ((CameraManager.Sttr.States[CameraManager.Sttr.CurrentState].isInSangar & isRight) ||
                (!CameraManager.Sttr.States[CameraManager.Sttr.CurrentState].isInSangar & !isRight));

            // Taps advance the state with false; the automatic path below uses true.
            CameraManager.Sttr.ManageState(false);
            lvl06_FeleshManager.Disable();
        }

	}

	public GameObject AsirFriend;

	public bool CanExit ()
	{
		return CorrectSide;
	}

	void CheckForAutoState ()
	{
		if (!CameraManager.Sttr.AnimObj.animation.isPlaying) {
			CancelInvoke ();
            CameraManager.Sttr.ManageState(true);
		}
	}
}
