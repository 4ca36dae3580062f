 /*
  * On Awake, spawns the prefab at Resources path "Prefabs/" plus PrefabName with this object's
  * position, rotation and scale, and copies the stored lightmap index and offset onto its renderer
  * if it has one.
  */
 using UnityEngine;

public class EmptyGOToPrefab : MonoBehaviour {

	public string PrefabName;

	public int LightMapIndex;
	public Vector4 LightMapOffset;
	// Use this for initialization
	void Awake () {
		GameObject go= (GameObject)Instantiate(Resources.Load("Prefabs/"+PrefabName));
		go.transform.position=transform.position;
		go.transform.rotation=transform.rotation;
		go.transform.localScale=transform.localScale;
		if(go.GetComponent<Renderer>()!=null){
			go.renderer.lightmapIndex=LightMapIndex;
			go.renderer.lightmapTilingOffset=LightMapOffset;
		}
	}

	void Start(){

	}

	// Update is called once per frame
	void Update () {
	
	}


}
