/*
 * In Awake, copies HighGO's lightmap index and tiling offset onto this renderer and marks the
 * object static.
 */
using UnityEngine;

public class LightMapper : MonoBehaviour {
	public GameObject HighGO;
	// Use this for initialization
	void Awake () {
		renderer.lightmapIndex = HighGO.renderer.lightmapIndex;
		renderer.lightmapTilingOffset = HighGO.renderer.lightmapTilingOffset;
		this.gameObject.isStatic = true;

	}
}
