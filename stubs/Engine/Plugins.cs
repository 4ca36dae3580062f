// Stand-ins for the device and store plug-ins: LocalNotification (keeps and logs what is scheduled),
// DeviceUptime, InAppStore (billing: always answers not paid), AdInit (ads: shows none),
// FastBloom and ColorCorrectionCurves (image effects: only enabled). Not the real plug-ins.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public enum NotificationExecuteMode { Inexact = 0, Exact = 1, ExactAndAllowWhileIdle = 2 }

	// id -> seconds from now, as scheduled
	public static readonly Dictionary<int, long> Scheduled = new Dictionary<int, long>();

	public static void SendNotification (int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
	{
		Scheduled[id] = delay;
		StandIn.Write("Notification " + id + " in " + delay + " s: " + title + ": " + message);
	}
	public static void SendRepeatingNotification (int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
	{
		Scheduled[id] = delay;
		StandIn.Write("Notification " + id + " in " + delay + " s, every " + timeout + " s: " + title + ": " + message);
	}
	public static void CancelNotification (int id)
	{
		if (Scheduled.Remove(id)) StandIn.Write("Notification " + id + " cancelled");
	}
}

public static class DeviceUptime
{
	// milliseconds since the machine started
	public static long GetSystemUptime () { return System.Environment.TickCount64; }
}

// billing: no purchase is ever made, and none is called back
public class InAppStore : MonoBehaviour
{
	public void checkIfUserHasProduct (int index) { StandIn.Write("Store: product " + index + " not owned"); }
	public void purchaseProduct (int index) { StandIn.Write("Store: purchase of product " + index + " not made"); }
}

// ads: no video is shown and nothing is granted
public class AdInit : MonoBehaviour
{
	public void ShowVideo () { StandIn.Write("Ad: no video available"); }
}

public class FastBloom : MonoBehaviour { }
public class ColorCorrectionCurves : MonoBehaviour { }
