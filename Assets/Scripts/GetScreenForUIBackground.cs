/*
 * Copies one rendered frame into a screen-sized render texture and shows it on the UI texture with
 * its blur turned on. It still passes the frame to the screen, then turns itself off and hands off
 * to Menu.TurnCamera.
 */
using UnityEngine;

public class GetScreenForUIBackground : MonoBehaviour
{
	public UITexture texture;
	private RenderTexture RT;
	
	// Use this for initialization
	private void Start ()
	{
	
	}
	
	private void Awake ()
	{
		RT = new RenderTexture(Screen.width,Screen.height,0);
	}
	
	private void OnRenderImage (RenderTexture source, RenderTexture dest)
	{
		Graphics.Blit(source,RT);
		texture.mainTexture = RT;
		Graphics.Blit(source,dest);
		texture.GetComponent<UI_BackgroundBlur>().enabled = true;
		enabled = false;
		Menu.TurnCamera(false);
	}
	
}
