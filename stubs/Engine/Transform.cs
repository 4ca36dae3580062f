// Stand-in for Unity's Transform: parent and children, local and world pose. Not Unity.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentValue;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentValue; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				bool was = gameObject.activeInHierarchy;
				SetParentLocal(value);
				// Only world position and rotation are put back here; localScale is left
				// unchanged, whereas Unity's parent setter also changes the local scale to keep
				// the world scale.
				position = p; rotation = r;
				bool now = gameObject.activeInHierarchy;
				if (was && !now) StandIn.Deactivate(gameObject);
				if (!was && now) StandIn.Activate(gameObject);
			}
		}
		internal void SetParentLocal (Transform p)
		{
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = p;
			if (p != null) p.children.Add(this);
		}
		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }
		public Transform FindChild (string name) { return Find(name); }
		public Transform Find (string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children) if (c.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}
		/// <summary>
		/// Scales are multiplied axis by axis with parent rotation ignored, while Unity derives
		/// lossyScale from the whole world matrix, so the two differ under rotated, unevenly scaled
		/// parents.
		/// </summary>
		public Vector3 lossyScale { get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		/// <summary>
		/// right has only a getter here; Unity's Transform.right can also be set.
		/// </summary>
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentValue == null ? v : parentValue.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 v = parentValue == null ? p : parentValue.InverseTransformPoint(p);
			v = Quaternion.Inverse(localRotation) * (v - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		static float Div (float a, float b) { return b == 0 ? 0 : a / b; }
		public Vector3 InverseTransformDirection (Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Rotate (Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate (Vector3 euler, Space s)
		{
			if (s == Space.Self) localRotation = localRotation * Quaternion.Euler(euler);
			else rotation = Quaternion.Euler(euler) * rotation;
		}
		public void Rotate (float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate (Vector3 axis, float angle, Space s)
		{
			if (s == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void LookAt (Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt (Transform target, Vector3 up) { LookAt(target.position, up); }
		public void LookAt (Vector3 target) { LookAt(target, Vector3.up); }
		public void LookAt (Vector3 target, Vector3 up)
		{
			Vector3 d = target - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, up);
		}
	}
}
