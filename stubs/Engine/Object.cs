// Stand-in for Unity 4's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// not Unity. Lifecycle messages, coroutines and invokes as Unity runs them; see StandIn.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute { public ContextMenu (string name) { } }
	public class UnityException : Exception { public UnityException () { } public UnityException (string m) : base(m) { } }
	public class MissingReferenceException : Exception { public MissingReferenceException (string m) : base(m) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu (string menu) { } }

	public class Object
	{
		static int nextId;
		internal bool destroyed;
		readonly int id = ++nextId;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }
		public HideFlags hideFlags;

		public override string ToString () { return name + " (" + GetType().Name + ")"; }
		public override bool Equals (object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode () { return id; }

		static bool IsNull (Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull(o); }

		public static void DestroyImmediate (Object o)
		{
			if (!IsNull(o)) o.DestroyNow();
		}
		internal virtual void DestroyNow () { destroyed = true; }

		public static Object Instantiate (Object original)
		{
			if (original is GameObject) return Cloner.Clone((GameObject)original);
			// Only GameObjects and components are handled here: any other Object, such as a
			// Material or an AudioClip, fails the cast and throws InvalidCastException, where
			// Unity returns a copy of that asset.
			return Cloner.Clone(((Component)original).gameObject).GetComponent(original.GetType());
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			List<T> list = new List<T>();
			foreach (GameObject g in StandIn.AllObjects())
				if (g.activeInHierarchy) list.AddRange(g.GetComponents<T>());
			return list.ToArray();
		}
		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (GameObject g in StandIn.AllObjects())
				if (g.activeInHierarchy) { T c = g.GetComponent(typeof(T)) as T; if (c) return c; }
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		public Transform transform { get; private set; }
		public int layer;
		public string tag = "Untagged";
		public bool isStatic;

		public GameObject () : this("New Game Object") { }
		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			StandIn.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfValue) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive (bool value)
		{
			if (activeSelfValue == value || destroyed) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			bool now = activeInHierarchy;
			if (was == now) return;
			if (now) StandIn.Activate(this);
			else StandIn.Deactivate(this);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type);
			Cloner.Serialized(c);
			c.Attach(this);
			components.Add(c);
			if (StandIn.Deferring) StandIn.deferred.Add(c);
			else if (activeInHierarchy) StandIn.Awaken(c);
			return c;
		}

		public T GetComponent<T> () where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent (Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T> () where T : class
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T) list.Add(c as T);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T> () where T : class { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : class
		{
			List<T> list = new List<T>();
			Collect(transform, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T> (Transform t, List<T> list, bool inactive) where T : class
		{
			if (!inactive && !t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components) if (!c.destroyed && c is T) list.Add(c as T);
			foreach (Transform ch in t.children.ToArray()) Collect(ch, list, inactive);
		}
		public T GetComponentInChildren<T> () where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject Find (string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject g in StandIn.AllObjects())
				{
					if (g.name != parts[0] || g.transform.parent != null || !g.activeInHierarchy) continue;
					Transform t = g.transform;
					for (int i = 1; i < parts.Length && t != null; i++) t = t.FindChild(parts[i]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject g in StandIn.AllObjects()) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		public void SendMessage (string method) { SendMessage(method, null); }
		public void SendMessage (string method, object arg)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) StandIn.Call((MonoBehaviour)c, method, arg == null ? null : new object[] { arg });
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		internal override void DestroyNow ()
		{
			if (destroyed) return;
			if (activeInHierarchy) StandIn.Deactivate(this);
			foreach (Transform ch in transform.children.ToArray()) ch.gameObject.DestroyNow();
			foreach (Component c in components) c.destroyed = true;
			if (transform.parent != null) transform.parent.children.Remove(transform);
			destroyed = true;
			StandIn.Unregister(this);
		}
	}

	public class Component : Object
	{
		GameObject owner;
		internal void Attach (GameObject g) { owner = g; }
		// as in Unity, a destroyed component's members can't be reached
		public GameObject gameObject { get { Check(); return owner; } }
		public Transform transform { get { Check(); return owner.transform; } }
		internal GameObject Owner { get { return owner; } }
		void Check ()
		{
			if (destroyed) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
		}
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		/// <summary>
		/// tag and the lookups below read owner without Check, so they still answer on a destroyed
		/// component, where Unity throws MissingReferenceException.
		/// </summary>
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T> () where T : class { return owner.GetComponent<T>(); }
		public Component GetComponent (Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T> () where T : class { return owner.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T> () where T : class { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : class { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInChildren<T> () where T : class { return owner.GetComponentInChildren<T>(); }
		public void SendMessage (string method) { owner.SendMessage(method); }
		public void SendMessage (string method, object arg) { owner.SendMessage(method, arg); }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }
		public Light light { get { return owner.light; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }

		internal override void DestroyNow ()
		{
			if (destroyed) return;
			if (this is Behaviour && owner.activeInHierarchy && ((Behaviour)this).enabledValue && ((Behaviour)this).awoken) StandIn.Disable((Behaviour)this);
			destroyed = true;
			owner.components.Remove(this);
		}
		// engine components copy what reflection can't share (see Cloner)
		internal virtual void AfterClone (Component source) { }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		internal bool awoken, started;
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (!awoken || destroyed || !gameObject.activeInHierarchy) return;
				if (value) StandIn.Enable(this);
				else StandIn.Disable(this);
			}
		}
		// engine components: called when enabled, and once a frame while they run (clocks)
		internal virtual void OnEnabled () { }
		internal virtual void Tick () { }
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal int waitFrame;
		internal MonoBehaviour owner;
		internal object wait;
		internal float waitUntil;
		internal bool done;
	}
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) { return StandIn.StartCoroutine(this, routine); }
		public void StopCoroutine (IEnumerator routine) { StandIn.StopCoroutines(this, routine); }
		public void StopAllCoroutines () { StandIn.StopCoroutines(this, null); }
		public void Invoke (string method, float time) { StandIn.AddInvoke(this, method, time, -1); }
		public void InvokeRepeating (string method, float time, float rate) { StandIn.AddInvoke(this, method, time, rate); }
		public void CancelInvoke () { StandIn.CancelInvoke(this); }
		public static void print (object message) { Debug.Log(message); }
	}

	// Instantiate: deep copy of a hierarchy; references into the copied hierarchy point at the copies
	static class Cloner
	{
		public static GameObject Clone (GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool defer = StandIn.Deferring;
			StandIn.Deferring = true;
			GameObject copy = CopyTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.name = original.name + "(Clone)";
			StandIn.Deferring = defer;
			if (!defer) StandIn.Activate(copy);
			return copy;
		}

		// as Unity deserializes a component: its fields shown in the inspector are never null
		internal static void Serialized (Component c)
		{
			for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only public null fields are filled. A private [SerializeField] field stays
					// null, unlike Unity, and a public [NonSerialized] field is filled, where
					// Unity leaves it null.
					if (f.GetValue(c) != null || !f.IsPublic) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(c, "");
					else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) || IsData(ft)) f.SetValue(c, Activator.CreateInstance(ft));
				}
		}

		static GameObject CopyTree (GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject c = new GameObject(g.name);
			c.layer = g.layer; c.tag = g.tag; c.isStatic = g.isStatic; c.hideFlags = g.hideFlags;
			c.activeSelfValue = g.activeSelfValue;
			map[g] = c;
			map[g.transform] = c.transform;
			if (parent != null) c.transform.SetParentLocal(parent);
			c.transform.localPosition = g.transform.localPosition;
			c.transform.localRotation = g.transform.localRotation;
			c.transform.localScale = g.transform.localScale;
			foreach (Component comp in g.components)
			{
				if (comp is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(comp.GetType());
				nc.Attach(c);
				c.components.Add(nc);
				map[comp] = nc;
			}
			foreach (Transform ch in g.transform.children) CopyTree(ch.gameObject, c.transform, map);
			return c;
		}

		static void CopyFields (Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour) ((Behaviour)dst).enabledValue = ((Behaviour)src).enabledValue;
			for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				// Every instance field is copied, private and [NonSerialized] ones too, while
				// Unity copies only serialized fields and leaves the others at their defaults.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(dst, Remap(f.GetValue(src), map));
			}
			dst.AfterClone(src);
		}

		// the project's own [Serializable] classes are copied with the component, as Unity serializes them
		static bool IsData (Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
				&& t.Assembly != typeof(Object).Assembly && t.GetConstructor(Type.EmptyTypes) != null;
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : value; }
			Array a = value as Array;
			if (a != null && a.Rank == 1 && (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()) || IsData(a.GetType().GetElementType())))
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (value != null && IsData(value.GetType()))
			{
				object n = Activator.CreateInstance(value.GetType());
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(n, Remap(f.GetValue(value), map));
				return n;
			}
			// Other values are returned as they are, so a List, or an array of plain values, ends
			// up shared between the original and the clone, where Unity gives the clone its own
			// copy.
			return value;
		}
	}
}
