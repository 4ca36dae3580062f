/*
 * Switches the car on after Delay and registers it as the player's car when isPlayer is set.
 */
using UnityEngine;

public class TurnOnCar : MonoBehaviour
{
	void Start()
	{
		StartCoroutine(GetComponent<CarPublics>().Switch(true, isPlayer, Delay));
		if (isPlayer)
		{
			MNGR.PlayerGObj = gameObject;
		}
	}
	public bool isPlayer;
	public float Delay;
}
