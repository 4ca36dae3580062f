// Stand-in for Unity's animation and audio (clocks only), and rendering without drawing
// (renderers, materials, textures, cameras, lights, text meshes, particles). Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationClip : Object
	{
		public float length = 1;
		public float frameRate = 30;
		public WrapMode wrapMode;
		public AnimationClip () { }
		public AnimationClip (string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState : IEquatable<AnimationState>
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1, weight = 1;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		internal bool playing;
		public bool enabled { get { return playing; } set { playing = value; } }
		public float length { get { return clip == null ? 0 : clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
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
		public bool animatePhysics;

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator () { return states.ToArray().GetEnumerator(); }
		public int GetClipCount () { return states.Count; }
		public AnimationClip GetClip (string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public void AddClip (AnimationClip c, string name)
		{
			AnimationState s = this[name];
			if (s == null) { s = new AnimationState { name = name }; states.Add(s); }
			s.clip = c;
			s.wrapMode = c.wrapMode;
		}
		public void RemoveClip (string name) { states.RemoveAll(s => s.name == name); }
		public bool isPlaying { get { return states.Exists(s => s.playing); } }
		public bool IsPlaying (string name) { AnimationState s = this[name]; return s != null && s.playing; }

		public bool Play () { return Play(PlayMode.StopSameLayer); }
		public bool Play (PlayMode mode)
		{
			if (clip == null) return false;
			if (this[clip.name] == null) AddClip(clip, clip.name);
			return Play(clip.name, mode);
		}
		public bool Play (string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play (string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) { Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.playing = false; o.time = 0; }
			if (!s.playing) s.time = 0;
			s.playing = true;
			return true;
		}
		public void CrossFade (string name) { Play(name); }
		public void CrossFade (string name, float fade) { Play(name); }
		public void CrossFade (string name, float fade, PlayMode mode) { Play(name, mode); }
		public AnimationState PlayQueued (string name) { return PlayQueued(name, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued (string name, QueueMode mode)
		{
			if (mode == QueueMode.PlayNow || !isPlaying) { Play(name); return this[name]; }
			queue.Add(name);
			return this[name];
		}
		public AnimationState PlayQueued (string name, QueueMode mode, PlayMode p) { return PlayQueued(name, mode); }
		public AnimationState CrossFadeQueued (string name) { return PlayQueued(name); }
		public AnimationState CrossFadeQueued (string name, float fade) { return PlayQueued(name); }
		public AnimationState CrossFadeQueued (string name, float fade, QueueMode mode) { return PlayQueued(name, mode); }
		public AnimationState CrossFadeQueued (string name, float fade, QueueMode mode, PlayMode p) { return PlayQueued(name, mode); }
		public void Stop () { foreach (AnimationState s in states) { s.playing = false; s.time = 0; } queue.Clear(); }
		public void Stop (string name) { AnimationState s = this[name]; if (s != null) { s.playing = false; s.time = 0; } }
		public void Rewind () { foreach (AnimationState s in states) s.time = 0; }
		public void Rewind (string name) { AnimationState s = this[name]; if (s != null) s.time = 0; }
		public void Sample () { }
		public void Blend (string name) { Play(name); }
		public void Blend (string name, float weight) { Play(name); }
		public void Blend (string name, float weight, float fade) { Play(name); }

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
		public float pitch = 1, time, minDistance = 1, maxDistance = 500, panLevel = 1, spatialBlend;
		public bool loop, mute, playOnAwake = true, ignoreListenerPause;
		bool playing, paused, autoPlayed;
		float delay;
		public bool isPlaying { get { return playing && !paused; } }
		public void Play () { Play(0); }
		public void Play (ulong delaySamples) { PlayAfter(delaySamples / 44100f); }
		public void PlayDelayed (float seconds) { PlayAfter(seconds); }
		void PlayAfter (float seconds)
		{
			if (clip == null) return;
			playing = true; paused = false; time = 0; delay = seconds;
		}
		public void PlayOneShot (AudioClip c) { }
		public void PlayOneShot (AudioClip c, float volume) { }
		public void Stop () { playing = false; paused = false; time = 0; }
		public void Pause () { if (playing) paused = true; }
		public void UnPause () { paused = false; }
		public void GetOutputData (float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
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

	public class Shader : Object
	{
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material () { }
		public Material (Shader s) { shader = s; }
		public Material (Material m)
		{
			name = m.name; color = m.color; mainTexture = m.mainTexture; shader = m.shader;
			mainTextureOffset = m.mainTextureOffset; mainTextureScale = m.mainTextureScale;
			foreach (KeyValuePair<string, object> kv in m.props) props[kv.Key] = kv.Value;
		}
		public void SetFloat (string n, float v) { props[n] = v; }
		public float GetFloat (string n) { object v; return props.TryGetValue(n, out v) && v is float ? (float)v : 0; }
		public void SetColor (string n, Color c) { if (n == "_Color") color = c; else props[n] = c; }
		public Color GetColor (string n) { object v; return n == "_Color" ? color : props.TryGetValue(n, out v) && v is Color ? (Color)v : Color.white; }
		public void SetTexture (string n, Texture t) { if (n == "_MainTex") mainTexture = t; else props[n] = t; }
		public Texture GetTexture (string n) { object v; return n == "_MainTex" ? mainTexture : props.TryGetValue(n, out v) ? v as Texture : null; }
		public bool HasProperty (string n) { return true; }
		internal override Object CloneAsset () { return new Material(this); }
	}

	public class Renderer : Component
	{
		public bool enabled = true, castShadows = true, receiveShadows = true;
		Material mat;
		public Material material { get { if (mat == null) mat = new Material(); return mat; } set { mat = value; } }
		public Material sharedMaterial { get { return material; } set { mat = value; } }
		public Material[] materials { get { return new Material[] { material }; } set { if (value.Length > 0) mat = value[0]; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		public int lightmapIndex = -1;
		public Vector4 lightmapTilingOffset = new Vector4(1, 1, 0, 0);
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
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
		public float GetBlendShapeWeight (int index) { float v; return weights.TryGetValue(index, out v) ? v : 0; }
	}
	public class LineRenderer : Renderer
	{
		public void SetPosition (int i, Vector3 p) { }
		public void SetVertexCount (int n) { }
		public void SetWidth (float a, float b) { }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
		public int anisoLevel;
	}

	public class Texture2D : Texture
	{
		public TextureFormat format;
		public Texture2D (int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; this.format = format; }
		public void SetPixel (int x, int y, Color c) { }
		public Color GetPixel (int x, int y) { return Color.clear; }
		public void Apply () { }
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
		public int depth;
		public RenderTexture (int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
		public bool Create () { return true; }
		public void Release () { }
	}

	public static class Graphics
	{
		public static void Blit (Texture source, RenderTexture dest) { }
		public static void Blit (Texture source, RenderTexture dest, Material mat) { }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	// one perspective projection (or orthographic); looks along its transform's forward
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth, orthographicSize = 5;
		public bool orthographic;
		public int cullingMask = -1;
		public float[] layerCullDistances = new float[32];
		public bool layerCullSpherical;
		public Rect rect = new Rect(0, 0, 1, 1);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;
		public RenderTexture targetTexture;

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
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (GameObject g in StandIn.AllObjects())
					foreach (Camera c in g.GetComponents<Camera>()) if (c.enabled && g.activeInHierarchy) list.Add(c);
				return list.ToArray();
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
		public Vector3 WorldToViewportPoint (Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p); Rect r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Ray ray = ScreenPointToRay(p);
			float along = Vector3.Dot(ray.direction, transform.forward);
			return transform.position + ray.direction * (along > 0 ? p.z / along : p.z);
		}
	}

	public enum LightType { Spot, Directional, Point }
	public enum LightShadows { None, Hard, Soft }
	public class Light : Behaviour
	{
		public float intensity = 1, range = 10, spotAngle = 30, shadowStrength = 1;
		public Color color = Color.white;
		public LightType type = LightType.Point;
		public LightShadows shadows;
		public int cullingMask = -1;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10, startSize = 1, startSpeed = 5, startLifetime = 5, playbackSpeed = 1, duration = 5;
		public Color startColor = Color.white;
		public bool enableEmission = true, loop = true, playOnAwake = true;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public int particleCount { get { return 0; } }
		public void Play () { playing = true; }
		public void Play (bool withChildren) { playing = true; }
		public void Stop () { playing = false; }
		public void Stop (bool withChildren) { playing = false; }
		public void Pause () { playing = false; }
		public void Clear () { }
		public void Emit (int count) { }
	}

	public static class QualitySettings
	{
		public static float lodBias = 1;
		public static int maximumLODLevel, pixelLightCount = 4, antiAliasing, vSyncCount = 1;
		public static float shadowDistance = 150;
		public static int GetQualityLevel () { return level; }
		public static void SetQualityLevel (int l) { level = l; }
		public static void SetQualityLevel (int l, bool apply) { level = l; }
		static int level;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor, ambientLight;
		public static float fogDensity, fogStartDistance, fogEndDistance;
	}

	public class LightmapData
	{
		public Texture2D lightmapFar, lightmapNear;
	}
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}
}
