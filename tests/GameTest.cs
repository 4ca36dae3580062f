using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

// Every test starts on a new engine, new game statics and an empty PlayerPrefs folder
public abstract class GameTest : IDisposable
{
	readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest ()
	{
		Environment.SetEnvironmentVariable("STANDIN_DATA", data);
		StandIn.Reset();
		StandIn.Echo = false;
		UnityEngine.Random.seed = 20261218;
		LocalNotification.Scheduled.Clear();
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(MNGR).Assembly.GetTypes())
				if (!t.IsGenericTypeDefinition)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly) initial[f] = Copy(f.GetValue(null));
		}
		foreach (KeyValuePair<FieldInfo, object> kv in initial) kv.Key.SetValue(null, Copy(kv.Value));
	}

	// the game's statics as they were before any test ran
	static Dictionary<FieldInfo, object> initial;
	static object Copy (object v)
	{
		if (v == null || v is string || v.GetType().IsValueType || v is UnityEngine.Object) return v;
		if (v is Array) return ((Array)v).Clone();
		if (v is IDictionary)
		{
			IDictionary d = (IDictionary)Activator.CreateInstance(v.GetType());
			foreach (DictionaryEntry e in (IDictionary)v) d.Add(e.Key, e.Value);
			return d;
		}
		if (v is IList)
		{
			IList list = (IList)Activator.CreateInstance(v.GetType());
			foreach (object o in (IList)v) list.Add(o);
			return list;
		}
		return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
	}

	public virtual void Dispose ()
	{
		string thrown = StandIn.Log.Find(l => l.StartsWith("Exception:"));
		StandIn.Reset();
		Environment.SetEnvironmentVariable("STANDIN_DATA", null);
		try { Directory.Delete(data, true); } catch (IOException) { }
		// the game logged no exception during the test
		Xunit.Assert.True(thrown == null, thrown);
	}

	protected static GameObject Make (string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	protected static T Add<T> (GameObject g) where T : Component { return g.AddComponent<T>(); }

	protected static void Key (KeyCode k)
	{
		StandIn.SetKey(k, true);
		StandIn.Frame();
		StandIn.SetKey(k, false);
		StandIn.Frame();
	}

	// loads a scene of the example's build, as the program does
	protected static void Scene (string name, float seconds = 0.2f)
	{
		StandIn.Scenes = Scenes.BuildOrder;
		StandIn.SceneBuilder = Scenes.Build;
		StandIn.Load(name);
		StandIn.Run(seconds);
	}

	// a finger held at a screen pixel for that long (the fire button is at the bottom right)
	protected static void Hold (float x, float y, float seconds)
	{
		StandIn.Touch(new Vector2(x, y), seconds);
	}

	// frames until the condition holds, in real time too (servers answer in real time)
	protected static bool Until (Func<bool> done, float seconds = 10)
	{
		for (float t = 0; t < seconds; t += 1 / 60f)
		{
			if (done()) return true;
			StandIn.Frame();
			if (t > 1) System.Threading.Thread.Sleep(2);
		}
		return done();
	}

	protected static bool Logged (string text) { return StandIn.Log.Exists(l => l.Contains(text)); }
}
