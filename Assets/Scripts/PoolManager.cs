using UnityEngine;
using System.Collections.Generic;

// Keeps ready copies of the pooled objects and hands them out in turn
public class PoolManager : MonoBehaviour {
	[System.Serializable]
	public class PoolItem {
		public PoolObj Kind;
		public GameObject Prefab;
		public int Count;
	}

	public PoolItem[] Items;

	Dictionary<PoolObj, List<GameObject>> Objects = new Dictionary<PoolObj, List<GameObject>>();
	Dictionary<PoolObj, int> Next = new Dictionary<PoolObj, int>();

	void Awake () {
		foreach (PoolItem Item in Items)
		{
			List<GameObject> List = new List<GameObject>();
			for (int i = 0; i < Item.Count; i++)
			{
				GameObject GO = (GameObject)Instantiate(Item.Prefab);
				GO.SetActive(false);
				List.Add(GO);
			}
			Objects[Item.Kind] = List;
			Next[Item.Kind] = 0;
		}
	}

	// the next copy of that kind, round robin; not activated
	public GameObject GetObject (PoolObj Kind) {
		List<GameObject> List = Objects[Kind];
		GameObject GO = List[Next[Kind]];
		Next[Kind] = (Next[Kind] + 1) % List.Count;
		return GO;
	}
}
