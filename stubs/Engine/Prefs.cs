// Stand-in for Unity's PlayerPrefs: kept in a file in Application.persistentDataPath. Not Unity.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
						if (p[0] == "i") values[key] = int.Parse(v);
						else if (p[0] == "f") values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
						else values[key] = v;
					}
				return values;
			}
		}
		internal static void Reload () { values = null; dirty = false; }
		public static void Save ()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				lines.Add(t + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(v));
			}
			File.WriteAllLines(FilePath, lines);
			dirty = false;
		}
		static bool dirty;
		// written once a frame, and by Save
		internal static void Flush () { if (dirty) Save(); }
		/// <summary>
		/// Each Set only marks the store dirty, so the change reaches the file at the end of the
		/// frame, unlike Unity, which writes PlayerPrefs to disk only on Save and on quit.
		/// </summary>
		static void Set (string key, object v) { Values[key] = v; dirty = true; }
		static T Get<T> (string key, T def) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : def; }

		public static void SetInt (string key, int v) { Set(key, v); }
		public static void SetFloat (string key, float v) { Set(key, v); }
		public static void SetString (string key, string v) { Set(key, v); }
		public static int GetInt (string key) { return Get(key, 0); }
		public static int GetInt (string key, int def) { return Get(key, def); }
		public static float GetFloat (string key) { return Get(key, 0f); }
		public static float GetFloat (string key, float def) { return Get(key, def); }
		public static string GetString (string key) { return Get(key, ""); }
		public static string GetString (string key, string def) { return Get(key, def); }
		public static bool HasKey (string key) { return Values.ContainsKey(key); }
		public static void DeleteAll () { Values.Clear(); dirty = true; }
	}
}
