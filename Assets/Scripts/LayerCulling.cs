using UnityEngine;

public class LayerCulling : MonoBehaviour
{
	public float[] Distances = new float[32];

	// Use this for initialization
	private void Start ()
	{
		camera.layerCullDistances = Distances;
	}
}
