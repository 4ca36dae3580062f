/*
 * Only the object named "Wave 3" polls each second. When all its CPs are dead, it stops player
 * shooting and clears reloading. It then advances the camera state, blocks input and hides the
 * shooting controls.
 */
using UnityEngine;

public class Lvl06_Wave : MonoBehaviour
{


	void Start ()
	{

		if (gameObject.name == "Wave 3")
			InvokeRepeating ("Check",1,1);
	}
	
	public bool CanExit ()
	{
		// This returns true only when every CharacterPublics is Dead, and also when CPs is empty.
		foreach (CharacterPublics cp in CPs) {
			if (cp.State != CharStt.Dead)
				return false;
		}
		return true;
	}

	void Check ()
	{
		if (CanExit ()) {
			MNGR.player.GetComponent<PlayerShooting> ().enabled = false;
			PlayerShooting.isReloading = false;
			CameraManager.Sttr.ManageState (false);
			InputManager.Work = false;
			UIManager.DisableControls ("Shooting");
		}
	}

	public CharacterPublics[] CPs;
}
