/*
 * Gates the game behind a one-time password. If the saved login flag is 1 it goes straight to
 * Splash. Otherwise a click sends the entered password and the device identifier to the server and
 * acts on the text reply.
 */
using UnityEngine;
using System.Collections;

public class PassCheck2 : MonoBehaviour {

	public GameObject Input_Password;
	public GameObject Lbl_NetworkError;
	public GameObject Lbl_NotFound;
	public GameObject Lbl_Used;
	public GameObject Lbl_Wait;

	SafeInt IsLogged = new SafeInt(0);
	
	void Start () {
		IsLogged.LoadInt("IsLogged", 0);

		if(IsLogged.Get() == 1){
			Application.LoadLevel("Splash");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		Debug.Log("Click");
		StartCoroutine(Check());
	}

	IEnumerator Check(){
		string NewPass = Input_Password.GetComponent<UIInput>().text.Trim();

		WWWForm form = new WWWForm();
		form.AddField( "action", "send");
		form.AddField( "Password", NewPass);
		form.AddField( "IMEI", SystemInfo.deviceUniqueIdentifier);



		// The HASH field is an MD5 of the password, the device identifier and a fixed key in that
		// order, so the server can recompute it from the same fields.
		string AllStr = NewPass + SystemInfo.deviceUniqueIdentifier;
		string SecretKey = "YOUR_SECRET_KEY";

		form.AddField( "HASH", Md5.Md5Sum(AllStr + SecretKey));

		// Earlier result labels are cleared, and the wait label shows until the request ends.
		Lbl_NetworkError.SetActive(false);
		Lbl_NotFound.SetActive(false);
		Lbl_Used.SetActive(false);
		Lbl_Wait.SetActive(true);

		WWW w = new WWW("http://sampledev.example/games/khak/PassCheck.php", form);
		
		yield return w;

		Lbl_Wait.SetActive(false);

		if (!string.IsNullOrEmpty(w.error)){
			Debug.Log(w.error);
			Lbl_NetworkError.SetActive(true);
		}else{
			Debug.Log(w.text);
			// Only the exact replies OK, NotFound and Used are handled, and any other text just
			// leaves the wait label hidden.
			if(w.text == "OK"){


				IsLogged.Set(1);
				// Saving the flag lets Start skip this screen on later runs.
				IsLogged.SaveInt("IsLogged");

				Application.LoadLevel("Splash");
			}else if(w.text == "NotFound"){
				Lbl_NotFound.SetActive(true);
			}else if(w.text == "Used"){
				Lbl_Used.SetActive(true);
			}
		}
	}
}
