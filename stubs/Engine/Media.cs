// Stand-in for Unity's animation and audio (clocks only), and rendering without drawing
// (renderers, materials, textures, cameras, lights, text meshes, particles). Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
		public AnimationClip () { }
		public AnimationClip (string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState : IEquatable<AnimationState>
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1;
		public int layer;
		public WrapMode wrapMode;
		internal bool playing;
		public bool enabled { get { return playing; } set { playing = value; } }
		public float length { get { return clip == null ? 0 : clip.length; } }
		public bool Equals (AnimationState o) { return ReferenceEquals(this, o); }
	}

	// a clock per state: playing states advance by deltaTime times speed and stop at their length
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		List<string> queue = new List<string>();
		bool autoPlayed;
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator () { return states.ToArray().GetEnumerator(); }
		public void AddClip (AnimationClip c, string name)
		{
			AnimationState s = this[name];
			if (s == null) { s = new AnimationState { name = name }; states.Add(s); }
			s.clip = c;
			s.wrapMode = c.wrapMode;
		}
		public bool isPlaying { get { return states.Exists(s => s.playing); } }
		public bool IsPlaying (string name) { AnimationState s = this[name]; return s != null && s.playing; }

		public bool Play ()
		{
			if (clip == null) return false;
			if (this[clip.name] == null) AddClip(clip, clip.name);
			return Play(clip.name);
		}
		// stops the other states of its layer; a playing state goes on without rewinding
		public bool Play (string name)
		{
			AnimationState s = this[name];
			if (s == null) { Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states) if (o != s && o.layer == s.layer) { o.playing = false; o.time = 0; }
			if (!s.playing) s.time = 0;
			s.playing = true;
			return true;
		}
		/// <summary>
		/// Unity blends in over a default fade time; here the state just plays at once, as with
		/// Play.
		/// </summary>
		public void CrossFade (string name) { Play(name); }
		/// <summary>
		/// fade is ignored: the state starts at once, as with Play, where Unity would blend it in
		/// over fade seconds.
		/// </summary>
		public void CrossFade (string name, float fade) { Play(name); }
		// plays once the others are done
		public AnimationState PlayQueued (string name)
		{
			if (!isPlaying) { Play(name); return this[name]; }
			queue.Add(name);
			return this[name];
		}
		/// <summary>
		/// fade is ignored here as well, so the queued state starts outright when its turn comes.
		/// </summary>
		public AnimationState CrossFadeQueued (string name, float fade) { return PlayQueued(name); }
		public void Stop () { foreach (AnimationState s in states) { s.playing = false; s.time = 0; } queue.Clear(); }
		public void Stop (string name) { AnimationState s = this[name]; if (s != null) { s.playing = false; s.time = 0; } }

		internal override void OnEnabled ()
		{
			if (autoPlayed || !playAutomatically || clip == null) return;
			autoPlayed = true;
			Play();
		}
		internal override void Tick ()
		{
			foreach (AnimationState s in states)
			{
				if (!s.playing) continue;
				s.time += Time.deltaTime * s.speed;
				WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) continue;
				if (s.time >= s.length) { s.playing = false; s.time = 0; }
			}
			if (!isPlaying && queue.Count > 0) { string n = queue[0]; queue.RemoveAt(0); Play(n); }
		}
		internal override void AfterClone (Component source)
		{
			Animation a = (Animation)source;
			states = new List<AnimationState>();
			foreach (AnimationState s in a.states) states.Add(new AnimationState { name = s.name, clip = s.clip, wrapMode = s.wrapMode, speed = s.speed, layer = s.layer });
			queue = new List<string>();
			autoPlayed = false;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
		public int frequency = 44100, channels = 1;
		public int samples { get { return (int)(length * frequency); } }
		public AudioClip () { }
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

	// a clock: playing until the clip's length has passed, unless it loops; silence for output data
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float volumeValue = 1;
		public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
		public float pitch = 1, time;
		public bool loop, playOnAwake = true;
		bool playing, paused, autoPlayed;
		float delay;
		public bool isPlaying { get { return playing && !paused; } }
		public void Play () { Play(0); }
		public void Play (ulong delaySamples) { PlayAfter(delaySamples / 44100f); }
		public void PlayDelayed (float seconds) { PlayAfter(seconds); }
		void PlayAfter (float seconds)
		{
			if (clip == null) return;
			// as Unity: Play on a paused source resumes it where it paused
			if (paused) { paused = false; return; }
			playing = true; time = 0; delay = seconds;
		}
		public void Stop () { playing = false; paused = false; time = 0; }
		public void Pause () { if (playing) paused = true; }
		public void GetOutputData (float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
		/// <summary>
		/// Unity fills samples with the spectrum of what is playing; here they are always zeros,
		/// whatever the window.
		/// </summary>
		public void GetSpectrumData (float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }
		internal override void OnEnabled ()
		{
			if (autoPlayed || !playOnAwake) return;
			autoPlayed = true;
			Play();
		}
		internal override void Tick ()
		{
			if (!playing || paused || clip == null) return;
			float dt = Time.unscaledDeltaTime;
			if (delay > 0) { delay -= dt; return; }
			time += dt * Math.Abs(pitch);
			if (time < clip.length) return;
			if (loop) time = clip.length > 0 ? time % clip.length : 0;
			else { playing = false; time = 0; }
		}
		internal override void AfterClone (Component source) { playing = paused = autoPlayed = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public static class AudioSettings
	{
		public static int outputSampleRate = 44100;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material () { }
		public Material (Material m)
		{
			name = m.name; color = m.color; mainTexture = m.mainTexture;
			foreach (KeyValuePair<string, object> kv in m.props) props[kv.Key] = kv.Value;
		}
		public void SetFloat (string n, float v) { props[n] = v; }
		public float GetFloat (string n) { object v; return props.TryGetValue(n, out v) && v is float ? (float)v : 0; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get { if (mat == null) mat = new Material(); return mat; } set { mat = value; } }
		public int lightmapIndex = -1;
		public Vector4 lightmapTilingOffset = new Vector4(1, 1, 0, 0);
		internal override void AfterClone (Component source)
		{
			Renderer r = (Renderer)source;
			if (r.mat != null) mat = new Material(r.mat);
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();
		public void SetBlendShapeWeight (int index, float value) { weights[index] = value; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		/// <summary>
		/// format and mipmap are ignored and no pixels are stored; only the size is kept.
		/// </summary>
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		// takes a PNG's size from its header; other data leaves the size as it is
		public bool LoadImage (byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture (int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public static class Graphics
	{
		/// <summary>
		/// Nothing is copied or drawn, so dest keeps what it had, unlike Unity, which renders
		/// source into dest (through mat in the overload below).
		/// </summary>
		public static void Blit (Texture source, RenderTexture dest) { }
		public static void Blit (Texture source, RenderTexture dest, Material mat) { }
	}

	// one perspective projection (or orthographic); looks along its transform's forward
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth, orthographicSize = 5;
		public bool orthographic;
		public int cullingMask = -1;
		public float[] layerCullDistances = new float[32];
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				foreach (GameObject g in StandIn.AllObjects())
					if (g.tag == "MainCamera" && g.activeInHierarchy)
					{
						Camera c = g.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { Rect p = pixelRect; return p.height > 0 ? p.width / p.height : 1; } }
		float Tan { get { return Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Ray ScreenPointToRay (Vector3 p)
		{
			Rect r = pixelRect;
			float nx = (p.x - r.x) / r.width * 2 - 1, ny = (p.y - r.y) / r.height * 2 - 1;
			Quaternion rot = transform.rotation;
			if (orthographic)
			{
				Vector3 o = transform.position + rot * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, nearClipPlane);
				return new Ray(o, rot * Vector3.forward);
			}
			Vector3 d = new Vector3(nx * Tan * aspect, ny * Tan, 1);
			return new Ray(transform.position + rot * (d * nearClipPlane), rot * d);
		}
		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Rect r = pixelRect;
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float nx, ny;
			if (orthographic) { nx = l.x / (orthographicSize * aspect); ny = l.y / orthographicSize; }
			else { nx = l.x / (l.z * Tan * aspect); ny = l.y / (l.z * Tan); }
			return new Vector3(r.x + (nx + 1) / 2 * r.width, r.y + (ny + 1) / 2 * r.height, l.z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10;
		public bool enableEmission = true;
		bool playing;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Only the flag changes: no particles are emitted, whatever emissionRate says.
		/// </summary>
		public void Play () { playing = true; }
		public void Stop () { playing = false; }
	}

	public static class QualitySettings
	{
		public static float lodBias = 1;
	}
}
