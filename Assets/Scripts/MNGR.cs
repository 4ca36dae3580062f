/*
 * Holds shared static references. Start caches PublicFunctions and PoolManager from this
 * GameObject, so PF and PM are null until then. Enemies starts as an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MNGR : MonoBehaviour {

	public static PublicFunctions PF;
	public static PoolManager PM;
	public static List<CharacterPublics> Enemies = new List<CharacterPublics>{};
	public static CharacterPublics Friend;
	public static Player player;
	public static int TBTMode = 0;
	public static GameObject PlayerGObj;
	// Use this for initialization
	void Start () {
		PF = this.GetComponent<PublicFunctions>();
		PM = this.GetComponent<PoolManager>();
	}
}
