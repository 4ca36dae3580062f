using UnityEngine;
using System.Reflection;

// A step of Stater: the camera's animation in and out, where it goes next, and what lets it exit
[System.Serializable]
public class State {
	public AnimationClip Anim;
	public AnimationClip ExitAnim;
	public int NextID = -99;
	public int ExitID;
	public PlayerAnimation[] PlayerAnims = new PlayerAnimation[0];
	public bool isInSangar;
	public float VerticalCameraLimit;
	public float HorizontalCameraLimit;
	public GameObject ExitCondition;

	public void SetParams()
	{
		CameraAngler.CameraXLimit = VerticalCameraLimit;
		CameraAngler.CameraYLimit = HorizontalCameraLimit;
	}

	// asks the component of ExitCondition that has a CanExit method
	public bool CanExit()
	{
		if (ExitCondition == null)
			return false;
		foreach (MonoBehaviour MB in ExitCondition.GetComponents<MonoBehaviour>())
		{
			MethodInfo M = MB.GetType().GetMethod("CanExit", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (M != null)
				return (bool)M.Invoke(MB, null);
		}
		return false;
	}
}
