/*
 * Gives the whole UTC seconds elapsed since a fixed instant, as a long.
 */
using UnityEngine;
using System;

public class TimeTools : MonoBehaviour {
	void Start () {		
	}
	void Update () {	
	}
	public static long GetCurrentTimeStamp() {
		DateTime Year2010 = new DateTime(2010, 1, 1, 8, 0, 0, DateTimeKind.Utc);
		// The cast drops the fraction, so 12.9 seconds gives 12.
		return (long)(DateTime.UtcNow - Year2010).TotalSeconds;
	}
}
