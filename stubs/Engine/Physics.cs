// Stand-in for Unity's physics without simulation: box colliders, raycasts, overlap tests, rigidbodies
// that keep their velocities, wheels that find the ground with a short ray. Not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int (LayerMask m) { return m.value; }
		public static implicit operator LayerMask (int v) { return new LayerMask { value = v }; }
		static string[] names;
		static string[] Names
		{
			get
			{
				if (names != null) return names;
				names = new string[32];
				names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
				// the project's own ProjectSettings/TagManager.asset: a "layers:" list, index = layer number
				string path = System.IO.Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
				if (System.IO.File.Exists(path))
				{
					bool inLayers = false; int i = 0;
					foreach (string raw in System.IO.File.ReadAllLines(path))
					{
						string line = raw.Trim();
						if (line == "layers:") { inLayers = true; continue; }
						if (!inLayers) continue;
						if (!line.StartsWith("-")) break;
						string n = line.Substring(1).Trim();
						if (i < 32 && n.Length > 0) names[i] = n;
						i++;
					}
				}
				return names;
			}
		}
		public static int NameToLayer (string name) { return Array.IndexOf(Names, name); }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	// every collider is a box (center, size) scaled with its transform, without rotation
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)));
			}
		}
		public bool Raycast (Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Bounds b = bounds;
			Vector3 lo = b.min, hi = b.max;
			float tmin = 0, tmax = distance;
			int axis = -1; float sign = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-9f) { if (o < lo[i] || o > hi[i]) return false; continue; }
				float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
				float s = -1;
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; s = 1; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			// a ray that starts inside the box doesn't hit it
			if (axis < 0) return false;
			Vector3 n = Vector3.zero;
			n[axis] = sign;
			hit = new RaycastHit { point = ray.GetPoint(tmin), normal = n, distance = tmin, collider = this };
			return true;
		}
		public Vector3 ClosestPointOnBounds (Vector3 p) { Bounds b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
	}
	public class BoxCollider : Collider { }

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		/// <summary>
		/// Nothing in this stub pulls a rigidbody by this gravity, unlike Unity, where each
		/// non-kinematic body that uses gravity falls by it every physics step.
		/// </summary>
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static bool Live (Collider c, int mask)
		{
			return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && (mask & (1 << c.gameObject.layer)) != 0;
		}
		static IEnumerable<Collider> All ()
		{
			foreach (GameObject g in StandIn.AllObjects())
				foreach (Component c in g.components)
					if (c is Collider) yield return (Collider)c;
		}
		// the nearest enabled collider of an active object in the mask
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance, int mask)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in All())
			{
				RaycastHit h;
				if (Live(c, mask) && c.Raycast(ray, out h, distance) && (!found || h.distance < hit.distance)) { hit = h; found = true; }
			}
			return found;
		}
		public static bool Raycast (Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast (Ray ray, float distance, int mask) { RaycastHit h; return Raycast(ray, out h, distance, mask); }
		public static bool Raycast (Vector3 o, Vector3 d, out RaycastHit hit, float distance, int mask) { return Raycast(new Ray(o, d), out hit, distance, mask); }
		public static bool Raycast (Vector3 o, Vector3 d, out RaycastHit hit, float distance) { return Raycast(new Ray(o, d), out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast (Vector3 o, Vector3 d, out RaycastHit hit) { return Raycast(new Ray(o, d), out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast (Vector3 o, Vector3 d, float distance, int mask) { RaycastHit h; return Raycast(new Ray(o, d), out h, distance, mask); }
		public static bool Raycast (Vector3 o, Vector3 d, float distance) { return Raycast(o, d, distance, DefaultRaycastLayers); }
		public static bool Raycast (Vector3 o, Vector3 d) { return Raycast(o, d, Mathf.Infinity, DefaultRaycastLayers); }
		public static Collider[] OverlapSphere (Vector3 p, float radius, int mask)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in All())
				if (Live(c, mask) && (c.ClosestPointOnBounds(p) - p).sqrMagnitude <= radius * radius) list.Add(c);
			return list.ToArray();
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	// keeps its velocities; Add* change them by force over mass; nothing moves by itself
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic;
		public void AddForce (Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce (Vector3 f, ForceMode mode) { if (!isKinematic) velocity += Change(f, mode); }
		public void AddTorque (Vector3 t) { AddTorque(t, ForceMode.Force); }
		/// <summary>
		/// Torque goes through the same division by mass as force, unlike Unity, which scales the
		/// angular change by the body's inertia tensor.
		/// </summary>
		public void AddTorque (Vector3 t, ForceMode mode) { if (!isKinematic) angularVelocity += Change(t, mode); }
		public void AddTorque (float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
		/// <summary>
		/// The position is ignored, so no torque arises here, unlike Unity, which also turns the
		/// body when the point is off its center of mass.
		/// </summary>
		public void AddForceAtPosition (Vector3 f, Vector3 p) { AddForce(f); }
		public void AddForceAtPosition (Vector3 f, Vector3 p, ForceMode mode) { AddForce(f, mode); }
		public void AddExplosionForce (float force, Vector3 p, float radius, float up)
		{
			Vector3 d = transform.position - p;
			float fall = radius > 0 ? Mathf.Clamp01(1 - d.magnitude / radius) : 1;
			// as Unity: the upwards modifier moves the apparent explosion point down
			AddForce((d + Vector3.up * up).normalized * force * fall);
		}
		Vector3 Change (Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return f * (Time.fixedDeltaTime / mass);
				case ForceMode.Impulse: return f / mass;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				default: return f;
			}
		}
	}

	public struct WheelHit
	{
		public Vector3 point, normal;
		public Collider collider { get; set; }
	}

	// keeps torques and steer angle; finds the ground with a short ray down; rpm stays as set
	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, radius = 0.4f, suspensionDistance = 0.3f, rpm, mass = 1;
		public bool GetGroundHit (out WheelHit hit)
		{
			hit = new WheelHit();
			RaycastHit h;
			bool was = enabled; enabled = false;
			bool found = Physics.Raycast(transform.position, -transform.up, out h, radius + suspensionDistance + 0.05f);
			enabled = was;
			if (!found) return false;
			hit = new WheelHit { point = h.point, normal = h.normal, collider = h.collider };
			return true;
		}
		public bool isGrounded { get { WheelHit h; return GetGroundHit(out h); } }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider otherCollider { get; set; }
	}

	// made by the host: there is no simulation to raise collisions
	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity;
		public Collider collider { get; set; }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}
}
