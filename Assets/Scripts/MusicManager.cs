/*
 * Fades the attached AudioSource. TurnOff lowers the volume by 0.1 ten times over about a second
 * and then disables the source. TurnOn enables it and raises the volume the same way. main is set
 * in Start, so both need Start to have run first.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour {

	// Use this for initialization
	public static MusicManager main;
	void Start () {
		main = this;
	}
	public static void TurnOff()
	{
		main.StartCoroutine(FadeOut());
	}
	public static void TurnOn()
	{
		main.StartCoroutine(FadeIn());
		
	}
	static IEnumerator FadeOut()
	{
		for(int i = 0;i < 10;i ++)
		{
			main.audio.volume -= 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		main.audio.enabled = false;
	}
	static IEnumerator FadeIn()
	{
		main.audio.enabled = true;
		for(int i = 0;i < 10;i ++)
		{
			main.audio.volume += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		
	}
}
