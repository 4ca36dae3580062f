/*
 * Shows one promoted-app button whose name, link, ID and image URL are saved in PlayerPrefs under
 * keys ending in BtnID. Start restores those values and keeps the button hidden and unclickable
 * until its image loads. SetupBtn saves new values and loads their image. DownShow reads the image
 * from a file cache in persistentDataPath, or downloads it and fills the cache, then shows the
 * button. OnClick sends an analytics event with the app name and opens the saved URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class LorlatixGameBtn : MonoBehaviour 
{
	public int BtnID;
	
    int AdWidth = 256;
    int AdHeight = 256;
	
	
    string AppName = "";
    string AppUrl = "";
    string AppID = "";
    string AppGraphic = "";
	
    string AdLorlatix_Pic = "";
    string AdLorlatix_Url = "";
	
    string NewAdLorlatix_Pic = "";
    string NewAdLorlatix_Url = "";
	
	
	
	void Start () 
    {
		AppName = PlayerPrefs.GetString("AppName" + BtnID, "");
		AppUrl = PlayerPrefs.GetString("AppUrl" + BtnID, "");
		AppID = PlayerPrefs.GetString("AppID" + BtnID, "");
		AppGraphic = PlayerPrefs.GetString("AppGraphic" + BtnID, "");
		
		renderer.enabled = false;
		collider.enabled = false;
		
		// With no saved image URL the button stays hidden until SetupBtn supplies one.
		if (AppGraphic != "")
		{
			StartCoroutine(DownShow(this.gameObject, AppGraphic));
		}
		
		
	}
	
	public void OnClick()
	{
		
		Dictionary <string, object> MyDicEvnts = new Dictionary<string, object>();
		MyDicEvnts.Add("Game",AppName);
		
		UnityAnalytics.CustomEvent("LorlatixAdClick", MyDicEvnts);
		
		Debug.Log(AppName);
		Application.OpenURL(AppUrl);
	}
	

	
	public void SetupBtn(string Name_, string Url_, string ID_, string Graphic_)
	{
		AppName = Name_;
		AppUrl = Url_;
		AppID = ID_;
		AppGraphic = Graphic_;
		
		
		
		// Keys join the field name and BtnID, so button 2 writes "AppName2" and each button keeps
		// its own entry.
		PlayerPrefs.SetString("AppName" + BtnID, AppName);
		PlayerPrefs.SetString("AppUrl" + BtnID, AppUrl);
		PlayerPrefs.SetString("AppID" + BtnID, AppID);
		PlayerPrefs.SetString("AppGraphic" + BtnID, AppGraphic);
		
		Debug.Log(AppGraphic);
		StartCoroutine(DownShow(this.gameObject, AppGraphic));
		
		
	}
	IEnumerator DownShow(GameObject go, string url)
	{
		// The cache is keyed by file name alone, so two URLs that end in the same file name share
		// one cached image.
		string justFilename=Path.GetFileName(url); 
		
		string localName = Application.persistentDataPath + "/" + justFilename;
		
		if(File.Exists(localName))
		{
			// The cached file is read back through WWW with a file URL.
			WWW Cached = new WWW("file:///" + localName);
			
			yield return Cached;
			
			go.renderer.material.mainTexture = new Texture2D(AdWidth,AdHeight, TextureFormat.DXT1, false);
			Cached.LoadImageIntoTexture(go.renderer.material.mainTexture as Texture2D);
		}
		else
		{
			WWW www = new WWW(url);
			
			
			yield return www;
			// a failed download is neither cached nor shown
			if (www.error != null) yield break;
			
			go.renderer.material.mainTexture = new Texture2D(AdWidth,AdHeight, TextureFormat.DXT1, false);
			www.LoadImageIntoTexture(go.renderer.material.mainTexture as Texture2D);
			
			
			// The raw downloaded bytes are saved so that the next load takes the cached branch.
			File.WriteAllBytes(localName,www.bytes);
		}
		
		// Reveals this object rather than go; the two match because both callers pass
		// this.gameObject.
		renderer.enabled = true;
		collider.enabled = true;
		
		
		

	}
	
}
