/*
 * Schedules local notifications when the app goes to the background and cancels them when it
 * returns, recording the leave time in LastOut.
 */
using UnityEngine;

public class NotificationMngr : MonoBehaviour {

	public static long MahsulFullTime = 0;
	public static long LastOut = 0;

	public static string NtfTitle = "خاک";
	public static string NtfMsg = "تمام جانهای شما پر شده اند.";
	public static string NtfMsg2 = "آماده مبارزه با نفسی تازه هستی؟";

	//For Notifications
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			//Game to Background
			LastOut = TimeTools.GetCurrentTimeStamp();

			SetUpNotifiocations();
		} else {
			//Game to Foreground
			LocalNotification.CancelNotification(1);
			// Ids 1–3 match those scheduled in SetUpNotifiocations, so returning clears every
			// pending reminder.
			LocalNotification.CancelNotification(2);
			LocalNotification.CancelNotification(3);
		}
	}

	public static void SetUpNotifiocations() {
		// Ids 1 and 2 fire after one and two days with the first message. Id 3 first fires after
		// four days and then repeats every three days with the second message.
		long tmpTimeA = 24 * 60 * 60; //24 Hours
		LocalNotification.SendNotification(1, tmpTimeA, NtfTitle, NtfMsg, new Color32(255, 68, 68, 255), true, true, true, "app_icon", LocalNotification.NotificationExecuteMode.Inexact);

		LocalNotification.SendNotification(2, tmpTimeA*2, NtfTitle, NtfMsg, new Color32(255, 68, 68, 255), true, true, true, "app_icon", LocalNotification.NotificationExecuteMode.Inexact);

		LocalNotification.SendRepeatingNotification(3, tmpTimeA*4, tmpTimeA*3, NtfTitle, NtfMsg2, new Color32(255, 68, 68, 255), true, true, true, "app_icon");
	}
}
