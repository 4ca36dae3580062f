using UnityEngine;

// Attaching this script to a secondary camera will make it always staying within the bounds of two specified points on a secondary camera.
// You can, for example attach this with two screen attached empty game objects. The camera will stay transformed to that area.

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	private Camera mCam;
	
	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) 
			sourceCamera = Camera.main;
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 temp1 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 temp2 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			Rect rect = new Rect(
				temp1.x / Screen.width,
				temp2.y / Screen.height,
				(temp2.x - temp1.x) / Screen.width,
				(temp1.y - temp2.y) / Screen.height);

			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
