/*
 * Asks a web service for promoted-app entries, one per button, unless the saved life count is
 * above 4, in which case it hides every button instead. On success it sets the static
 * ConnectedToNet and ReceivedData, parses the JSON reply, and passes the entries App1, App2 and so
 * on to the matching buttons' SetupBtn, two seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using SimpleJSON;


public class LorlatixMoreGames : MonoBehaviour 
{
	public GameObject[] Btns;
	public static  JSONNode ReceivedData = null;
	public static bool ConnectedToNet;
	public string ThisAppID = "1";
	
	void Start()
	{
		if (PlayLifes.CurrentLifes.Get() > 4)
		{
			for (int i = 0; i < Btns.Length; i++)
			{
				Btns[i].SetActive(false);
			}
		}
		else
		{
			StartCoroutine(GetAds());
		}
	}
	IEnumerator GetAds()
	{
		Debug.Log("AAA");
		WWWForm form = new WWWForm();
		form.AddField("AppID", ThisAppID);
		// Requests as many entries as there are buttons.
		form.AddField("AddCount", "" + Btns.Length);
		form.AddField("AdType", "icon");
		form.AddField("Language", "fa");
		WWW w = new WWW("http://www.ads-server.example/games/ads/GetAds.php", form);
		yield return w;
		Debug.Log("BBB");
		if (!string.IsNullOrEmpty(w.error))
		{
			print(w.error);
			Debug.Log("CCC");
		}
		else
		{
			Debug.Log("DDD");
			ConnectedToNet = true;
			Debug.Log(w.text);
			ReceivedData		= JSON.Parse(w.text);
			
			int i = 1;
			
			JSONNode Class = ReceivedData["Apps"]["App" + i];
			
			// Entry i goes to Btns[i-1], and the loop ends at the first missing entry or after the
			// last button; with 3 buttons and a reply holding App1 and App2, two buttons are set.
			// An inactive button still uses up its entry.
			while(Class != null && i <= Btns.Length)
			{
				if (Btns[i-1].activeSelf)
				{
					Btns[i-1].GetComponent<LorlatixGameBtn>().SetupBtn((string)Class["Name"], (string)Class["Url"], (string)Class["ID"], (string)Class["Graphic"]);
				}
				i++;
				
				Class = ReceivedData["Apps"]["App" + i];
				

				
				yield return new WaitForSeconds(2);
			}
		}
	}
	
	
	void Update()
	{
		
	}
	
}
