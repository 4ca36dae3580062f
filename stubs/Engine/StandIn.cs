// Stand-in for the Unity engine's player loop and scene manager, and the host's API (StandIn):
// not Unity. The example and the tests call StandIn; the game's scripts never do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		public static List<string> Scenes = new List<string>();
		public static Action<string> SceneBuilder;
		public static readonly List<string> Log = new List<string>();
		public static bool Echo = true;
		// Resources.Load answers what the host put here, by path
		public static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool Deferring;
		internal static readonly List<Component> deferred = new List<Component>();
		static object pendingLevel;
		internal static int frameCount;

		class InvokeEntry { public MonoBehaviour mb; public string method; public float next, rate; }

		// ---- objects ----
		internal static void Register (GameObject g) { objects.Add(g); }
		internal static void Unregister (GameObject g) { objects.Remove(g); }
		internal static GameObject[] AllObjects () { return objects.ToArray(); }

		// Builds objects as a scene is loaded: Awake and OnEnable run once the whole build is done
		public static void Build (Action build)
		{
			int first = objects.Count;
			bool was = Deferring;
			Deferring = true;
			try { build(); }
			finally { Deferring = was; }
			if (was) return;
			List<GameObject> made = objects.GetRange(first, objects.Count - first);
			foreach (GameObject g in made) if (!g.destroyed && g.transform.parent == null && g.activeInHierarchy) Activate(g);
			// components added to objects that were there before the build
			Component[] added = deferred.ToArray();
			deferred.Clear();
			foreach (Component c in added) if (!c.destroyed && c.Owner.activeInHierarchy) Awaken(c);
		}

		internal static void Awaken (Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			if (b is MonoBehaviour) Call((MonoBehaviour)b, "Awake", null);
			if (b.enabledValue && !b.destroyed && b.gameObject.activeInHierarchy) Enable(b);
		}
		internal static void Activate (GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed || !g.activeInHierarchy) continue;
				if (!b.awoken) Awaken(b);
				else if (b.enabledValue) Enable(b);
			}
			foreach (Transform ch in g.transform.children.ToArray())
				if (ch.gameObject.activeSelf) Activate(ch.gameObject);
		}
		internal static void Deactivate (GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || !b.awoken || b.destroyed) continue;
				if (b.enabledValue) Disable(b);
				if (b is MonoBehaviour) StopCoroutines((MonoBehaviour)b, null);
			}
			foreach (Transform ch in g.transform.children.ToArray())
				if (ch.gameObject.activeSelf) Deactivate(ch.gameObject);
		}
		internal static void Enable (Behaviour b) { b.OnEnabled(); if (b is MonoBehaviour) Call((MonoBehaviour)b, "OnEnable", null); }
		internal static void Disable (Behaviour b) { if (b is MonoBehaviour) Call((MonoBehaviour)b, "OnDisable", null); }

		// ---- messages ----
		internal static object Call (MonoBehaviour mb, string name, object[] args)
		{
			int count = args == null ? 0 : args.Length;
			Type type = mb.GetType();
			string key = type.FullName + ":" + name + ":" + count;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length == count) { m = mi; break; }
				methods[key] = m;
			}
			if (m == null) return null;
			try
			{
				object r = m.Invoke(mb, args);
				// a message written as a coroutine runs as one
				if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
				return r;
			}
			catch (TargetInvocationException e) { Exception(e.InnerException); return null; }
		}
		internal static void Exception (Exception e)
		{
			Write("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
		internal static void Write (string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine (MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { routine = routine, owner = mb };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}
		static void Step (Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Exception(e); more = false; }
			if (!more) { co.done = true; return; }
			object y = co.routine.Current;
			co.wait = y;
			co.waitFrame = frameCount;
			if (y is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
		}
		internal static void StopCoroutines (MonoBehaviour mb, object which)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)mb && (which == null || co.routine == which))
					co.done = true;
		}
		static void Resume (bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.Owner.activeInHierarchy) { co.done = true; continue; }
				object w = co.wait;
				bool ready;
				if (endOfFrame) ready = w is WaitForEndOfFrame;
				else if (w is WaitForEndOfFrame || co.waitFrame >= frameCount) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= co.waitUntil;
				else if (w is WWW) ready = ((WWW)w).isDone;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else ready = true;
				if (ready) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- invokes ----
		internal static void AddInvoke (MonoBehaviour mb, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { mb = mb, method = method, next = Time.time + time, rate = rate });
		}
		internal static void CancelInvoke (MonoBehaviour mb)
		{
			invokes.RemoveAll(i => i.mb == (object)mb);
		}
		static void RunInvokes ()
		{
			foreach (InvokeEntry i in invokes.ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.mb.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.next) continue;
				if (i.rate < 0) invokes.Remove(i);
				else i.next += Math.Max(i.rate, 0.0001f);
				Call(i.mb, i.method, null);
			}
		}

		// ---- frames ----
		static IEnumerable<Behaviour> Live ()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Behaviour && ((Behaviour)c).awoken) list.Add((Behaviour)c);
			return list;
		}
		static bool Runs (Behaviour b) { return !b.destroyed && b.enabledValue && b.Owner.activeInHierarchy; }

		static void StartAll ()
		{
			foreach (Behaviour b in Live())
				if (!b.started && Runs(b) && b is MonoBehaviour) { b.started = true; Call((MonoBehaviour)b, "Start", null); }
		}
		public static void Frame () { Frame(1 / 60f); }
		public static void Frame (float seconds)
		{
			frameCount++;
			Time.Advance(seconds);
			StartAll();
			// No FixedUpdate is called in a frame, unlike Unity, which calls it at fixedDeltaTime
			// steps before Update.
			foreach (Behaviour b in Live())
				if (b.started && Runs(b) && b is MonoBehaviour) Call((MonoBehaviour)b, "Update", null);
			RunInvokes();
			Resume(false);
			// behaviours enabled or made during Update start before the frame ends
			StartAll();
			foreach (Behaviour b in Live())
				if (b.started && Runs(b) && b is MonoBehaviour) Call((MonoBehaviour)b, "LateUpdate", null);
			// cameras render: their image effects get OnRenderImage with the frame's picture
			object[] picture = { new RenderTexture(Screen.width, Screen.height, 24), null };
			foreach (Behaviour b in Live())
				if (b is MonoBehaviour && Runs(b) && b.started && b.GetComponent<Camera>() != null)
					Call((MonoBehaviour)b, "OnRenderImage", picture);
			Resume(true);
			foreach (Behaviour b in Live())
				if (Runs(b)) b.Tick();
			Input.EndFrame();
			PlayerPrefs.Flush();
			if (pendingLevel != null) { object l = pendingLevel; pendingLevel = null; Load(l); }
		}
		public static void Run (float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += 1 / 60f) Frame(1 / 60f);
		}

		// ---- scenes ----
		internal static void RequestLoad (object level) { pendingLevel = level; }
		// loads a scene now: every object is dropped, then SceneBuilder makes the new ones
		public static void Load (object level)
		{
			int index = level is int ? (int)level : Scenes.IndexOf((string)level);
			// as Unity: a scene not in the build is not loaded
			if (index < 0 || index >= Scenes.Count) { Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings."); return; }
			string name = Scenes[index];
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null) g.DestroyNow();
			Application.loadedLevelName = name;
			Application.loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			if (SceneBuilder != null) Build(() => SceneBuilder(name));
		}

		// ---- input ----
		public static void SetMouse (Vector3 position, bool held) { Input.mouse = position; Input.held = held; }
		public static void SetTouches (params Touch[] touches)
		{
			Input.touchList = touches;
			if (touches.Length > 0)
				SetMouse(touches[0].position, touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled);
		}
		public static void SetKey (KeyCode key, bool held) { if (held) Input.keys.Add(key); else Input.keys.Remove(key); }
		public static void SetAxis (string name, float value) { Input.axes[name] = value; }
		public static void SetAcceleration (Vector3 a) { Input.accel = a; }
		// a finger down and up over the object's screen point, a frame each
		public static void Tap (GameObject g)
		{
			Collider c = g.GetComponent<Collider>();
			Vector3 p = Camera.main.WorldToScreenPoint(c != null ? c.bounds.center : g.transform.position);
			Touch(p, 0);
		}
		public static void Touch (Vector2 p, float seconds)
		{
			SetTouches(new Touch(0, p, TouchPhase.Began));
			Frame();
			for (float t = 1 / 60f; t < seconds; t += 1 / 60f)
			{
				SetTouches(new Touch(0, p, TouchPhase.Stationary));
				Frame();
			}
			SetTouches(new Touch(0, p, TouchPhase.Ended));
			Frame();
			SetTouches();
			Input.held = false;
		}
		public static void Pause (bool paused)
		{
			foreach (Behaviour b in Live())
				if (b is MonoBehaviour && !b.destroyed) Call((MonoBehaviour)b, "OnApplicationPause", new object[] { paused });
		}

		// no objects, and the engine's own state new
		public static void Reset ()
		{
			objects.Clear(); coroutines.Clear(); invokes.Clear();
			Resources.Clear(); Log.Clear();
			pendingLevel = null; Deferring = false; deferred.Clear(); frameCount = 0;
			Time.Reset();
			Input.Reset();
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Application.loadedLevel = -1; Application.loadedLevelName = "";
			Screen.width = 1280; Screen.height = 720;
			PlayerPrefs.Reload();
			Scenes = new List<string>(); SceneBuilder = null;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		internal static void Advance (float dt)
		{
			unscaledDeltaTime = dt;
			// deltaTime has no cap here, unlike Unity, which clamps it to Time.maximumDeltaTime,
			// so one long Frame call moves time forward by the whole amount.
			deltaTime = dt * timeScale;
			time += deltaTime;
			unscaledTime += dt;
			timeSinceLevelLoad += deltaTime;
		}
		internal static void Reset () { deltaTime = unscaledDeltaTime = time = unscaledTime = timeSinceLevelLoad = 0; timeScale = 1; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Touch (int fingerId, Vector2 position, TouchPhase phase) : this()
		{
			this.fingerId = fingerId; this.position = position; this.phase = phase;
		}
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, LeftShift = 304, Mouse0 = 323
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool held, prevHeld;
		internal static Touch[] touchList = new Touch[0];
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), prevKeys = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector3 accel;

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is ever reported as held, unlike Unity, which also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButton (int b) { return b == 0 && held; }
		public static bool GetMouseButtonDown (int b) { return b == 0 && held && !prevHeld; }
		public static bool GetMouseButtonUp (int b) { return b == 0 && !held && prevHeld; }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static bool GetKey (KeyCode k) { return keys.Contains(k); }
		public static bool GetKeyDown (KeyCode k) { return keys.Contains(k) && !prevKeys.Contains(k); }
		public static bool GetKeyUp (KeyCode k) { return !keys.Contains(k) && prevKeys.Contains(k); }
		public static bool GetKey (string k) { return GetKey(Parse(k)); }
		public static bool GetKeyDown (string k) { return GetKeyDown(Parse(k)); }
		public static bool GetKeyUp (string k) { return GetKeyUp(Parse(k)); }
		static KeyCode Parse (string k)
		{
			switch (k)
			{
				case "space": return KeyCode.Space;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "escape": return KeyCode.Escape;
				case "return": return KeyCode.Return;
			}
			KeyCode c;
			// An unknown key name reads as KeyCode.None, so GetKey with it is simply false, unlike
			// Unity, which throws an ArgumentException for a key name it does not know.
			return Enum.TryParse(k, true, out c) ? c : KeyCode.None;
		}
		/// <summary>
		/// An axis the host never set reads 0, unlike Unity, which throws for an axis missing from
		/// its input settings; values come back exactly as set, with none of Unity's smoothing.
		/// </summary>
		public static float GetAxis (string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static Vector3 acceleration { get { return accel; } }
		internal static void EndFrame ()
		{
			prevHeld = held;
			prevKeys = new HashSet<KeyCode>(keys);
		}
		internal static void Reset ()
		{
			mouse = Vector3.zero; held = prevHeld = false; touchList = new Touch[0];
			keys.Clear(); prevKeys.Clear(); axes.Clear(); accel = Vector3.zero;
		}
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return Application.loadedLevelName == level; } }
		internal string level;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel (int index) { StandIn.RequestLoad(index); }
		public static void LoadLevel (string name) { StandIn.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync (int index) { StandIn.RequestLoad(index); return new AsyncOperation { level = StandIn.Scenes[index] }; }
		public static AsyncOperation LoadLevelAsync (string name) { StandIn.RequestLoad(name); return new AsyncOperation { level = name }; }
		// the device's browser: the link is logged
		public static void OpenURL (string url) { StandIn.Write("OpenURL: " + url); }
		// a setting (STANDIN_DATA), else the folder "data" under the working directory
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("STANDIN_DATA");
				if (string.IsNullOrEmpty(p)) p = System.IO.Path.Combine(Environment.CurrentDirectory, "data");
				System.IO.Directory.CreateDirectory(p);
				return p;
			}
		}
	}

	public static class Debug
	{
		public static void Log (object message) { StandIn.Write(message == null ? "Null" : message.ToString()); }
		public static void LogError (object message) { StandIn.Write("Error: " + message); }
	}

	public static class Resources
	{
		public static Object Load (string path) { Object o; return StandIn.Resources.TryGetValue(path, out o) ? o : null; }
	}

	public static class Handheld
	{
		public static void Vibrate () { StandIn.Write("Vibrate"); }
	}

	public static class SystemInfo
	{
		// stable for the machine
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.MachineName;
				try { id = System.IO.File.ReadAllText("/etc/machine-id").Trim(); } catch (Exception) { }
				byte[] h = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(id));
				return Convert.ToHexString(h).ToLowerInvariant();
			}
		}
	}
}
