/*
 * Static builders for driving scenes. Road lays a ground collider and a chain of waypoint
 * children. Car builds a car whose PointManager refers to that chain, with one CarPoint per child,
 * so the road has to be built first and its child count sets the array length. HandClips adds
 * named clips to the player's hands and appends them to animation group 0.
 */
using UnityEngine;

// Test helpers that build what the chapters' scenes hold: a road with waypoints and cars on it
public static class Rigs
{
	/// <summary>
	/// localPosition is set after parenting, so local is relative to the parent when one is given
	/// and a world position otherwise.
	/// </summary>
	static GameObject Make (string name, GameObject parent, Vector3 local)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = local;
		return g;
	}

	// flat ground, and waypoints every 10 m along +z
	public static GameObject Road (int points)
	{
		GameObject ground = Make("Ground", null, new Vector3(0, -0.5f, 0));
		ground.layer = LayerMask.NameToLayer("Ground");
		// Centred 0.5 below with a thickness of 1, the ground's top is at y = 0. It spans z from
		// -2000 to 2000, which is enough for waypoints up to index 200.
		ground.AddComponent<BoxCollider>().size = new Vector3(400, 1, 4000);
		GameObject road = Make("Points", null, Vector3.zero);
		for (int i = 0; i < points; i++) Make("P" + i, road, new Vector3(0, 0, 10 * i));
		return road;
	}

	// a car as the driving chapters have it: body, four wheels and their meshes, its path
	public static CarPublics Car (string name, GameObject road, float z)
	{
		GameObject car = Make(name, null, new Vector3(0, 0, z));
		car.AddComponent<Rigidbody>().mass = 1000;
		car.AddComponent<AudioSource>().clip = new AudioClip("Engine", 1);
		car.AddComponent<AudioSource>().clip = new AudioClip("Crash", 1);
		BoxCollider body = car.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 1, 0);
		body.size = new Vector3(2, 1, 4);
		PointManager pm = car.AddComponent<PointManager>();
		pm.PointsObj = road;
		pm.Points = new CarPoint[road.transform.childCount];
		for (int i = 0; i < pm.Points.Length; i++) pm.Points[i] = new CarPoint();
		CarPublics cp = car.AddComponent<CarPublics>();
		cp.Wheels = new WheelCollider[4];
		cp.WheelObjects = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Even indices go left and odd ones right, and indices below 2 go to the front at z =
			// 1.4, so wheels 0 and 1 form the front pair.
			Vector3 at = new Vector3(i % 2 == 0 ? -0.9f : 0.9f, 0.4f, i < 2 ? 1.4f : -1.4f);
			cp.Wheels[i] = Make("Wheel" + i, car, at).AddComponent<WheelCollider>();
			cp.WheelObjects[i] = Make("WheelMesh" + i, car, at);
			cp.WheelObjects[i].AddComponent<ThrowWheel>().Center = car.transform;
			cp.WheelObjects[i].GetComponent<ThrowWheel>().enabled = false;
		}
		cp.FrontWheels = new[] { cp.WheelObjects[0], cp.WheelObjects[1] };
		cp.LolaObj = Make("Lola", car, Vector3.zero);
		cp.ObjUp = Make("Up", car, new Vector3(0, 1, 0));
		cp.ObjDown = Make("Down", car, Vector3.zero);
		cp.BackLightsObj = Make("BackLights", car, Vector3.zero);
		cp.PSs = new[] { Make("Dust", car, Vector3.zero).AddComponent<ParticleSystem>() };
		car.AddComponent<CarAI>().enabled = false;
		return cp;
	}

	// more animations for the player's hands, in their one group
	public static void HandClips (params string[] names)
	{
		PlayerHands hands = PlayerHands.main;
		Scenes.Clips(hands.gameObject, names);
		// The group's existing clips are copied into a list first so the new ones are appended
		// instead of replacing them.
		System.Collections.Generic.List<AnimationClip> all = new System.Collections.Generic.List<AnimationClip>(hands.AnimGroups[0].Anims);
		foreach (string n in names) all.Add(hands.animation[n].clip);
		hands.AnimGroups[0].Anims = all.ToArray();
	}
}
