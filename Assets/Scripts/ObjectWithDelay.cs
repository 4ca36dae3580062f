using UnityEngine;
using System.Collections;

// An object to switch on, or off, after a delay
[System.Serializable]
public class ObjectWithDelay {
	public GameObject GO;
	public float Delay;
	public bool Deactivate;

	public IEnumerator Work()
	{
		yield return new WaitForSeconds(Delay);
		WorkWithoutDelay();
	}

	public void WorkWithoutDelay()
	{
		GO.SetActive(!Deactivate);
	}
}
