/*
 * Manage replaces this object with an empty of the same name, transform and lightmap settings
 * carrying an EmptyGOToPrefab, which respawns the prefab of that name from Resources/Prefabs on
 * Awake.
 */
using UnityEngine;

public class PrefabToEmptyGO : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Manage(){
		Object go=Resources.Load("Prefabs/"+gameObject.name);
		// Without a matching prefab the object is left unchanged.
		if(go==null){
			Debug.Log("SssS");
			Debug.LogError(gameObject.name+" Not Found in Resources/Prefabs/");
			return;
		}
		GameObject EmptyGO=new GameObject(gameObject.name);
		EmptyGO.transform.position=transform.position;
		EmptyGO.transform.localScale=transform.localScale;
		EmptyGO.transform.rotation=transform.rotation;
		EmptyGOToPrefab e=EmptyGO.AddComponent<EmptyGOToPrefab>();
		if(GetComponent<Renderer>()!=null){
			e.LightMapIndex=renderer.lightmapIndex;
			e.LightMapOffset=renderer.lightmapTilingOffset;
		}
		e.PrefabName=gameObject.name;
		DestroyImmediate(gameObject);
		Debug.Log("SS");
	}
}
