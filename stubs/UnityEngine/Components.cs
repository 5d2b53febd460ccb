// Stands in for the Unity engine's components and assets as the game calls them: renderers with
// blank materials, animations that end after a fixed time, audio that keeps a record, cameras.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader with the asked name, unlike Unity, which gives null for a
		/// shader it can't find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		// The image file's bytes, as LoadImage got them.
		public byte[] imageBytes { get; private set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Only keeps the bytes and returns true; Unity decodes the image, resizes the texture to
		/// it and returns false on bad data.
		/// </summary>
		public bool LoadImage(byte[] data) { imageBytes = data; return true; }
	}

	public class RenderTexture : Texture { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Shader shader;
		public Vector2 mainTextureScale = new Vector2(1f, 1f);

		public Material(Shader shader) { this.shader = shader; name = "Material"; color = Color.white; }
		public Material(Material source) : this(source.shader)
		{
			foreach (var c in source.colors) colors[c.Key] = c.Value;
			foreach (var t in source.textures) textures[t.Key] = t.Value;
			foreach (var f in source.floats) floats[f.Key] = f.Value;
			foreach (var o in source.offsets) offsets[o.Key] = o.Value;
			mainTextureScale = source.mainTextureScale;
			name = source.name;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public void SetColor(string prop, Color value) { colors[prop] = value; }
		public Color GetColor(string prop) { return colors.TryGetValue(prop, out Color c) ? c : Color.white; }
		public void SetTexture(string prop, Texture value) { textures[prop] = value; }
		public Texture GetTexture(string prop) { return textures.TryGetValue(prop, out Texture t) ? t : null; }
		public void SetFloat(string prop, float value) { floats[prop] = value; }
		public void SetTextureOffset(string prop, Vector2 value) { offsets[prop] = value; }
		public Vector2 GetTextureOffset(string prop) { return offsets.TryGetValue(prop, out Vector2 v) ? v : new Vector2(0f, 0f); }
	}

	public static class Graphics
	{
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool instanced;
		public Material sharedMaterial
		{
			get { return shared ?? (shared = new Material((Shader)null) { name = "Default" }); }
			set { shared = value; instanced = false; }
		}
		// Asking for .material makes this renderer's own copy, as Unity does.
		public Material material
		{
			get
			{
				if (!instanced) { shared = new Material(sharedMaterial); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			var r = (Renderer)src;
			enabled = r.enabled;
			shared = r.shared;
		}
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Component { }

	public class TextMesh : Component
	{
		public string text = string.Empty;
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { text = ((TextMesh)src).text; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { emit = ((ParticleEmitter)src).emit; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { enabled = ((Collider)src).enabled; }
	}
	public class BoxCollider : Collider { }

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public float speed = 1f;
	}

	// No clip exists: each plays for clipLength seconds divided by its speed, then ends.
	public class Animation : Behaviour
	{
		public static float clipLength = 2f;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		float playStart;

		public AnimationState this[string clip]
		{
			get
			{
				if (!states.TryGetValue(clip, out AnimationState s)) states[clip] = s = new AnimationState();
				return s;
			}
		}
		/// <summary>
		/// Always plays the clip named idle, where Unity plays the component's default clip.
		/// </summary>
		public bool Play() { return Play("idle"); }
		public bool Play(string clip)
		{
			playing = this[clip];
			playStart = Time.time;
			return true;
		}
		public void Stop() { playing = null; }
		public bool isPlaying
		{
			get { return playing != null && (playing.speed <= 0f || Time.time - playStart < clipLength / playing.speed); }
		}
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			foreach (var s in ((Animation)src).states) this[s.Key].speed = s.Value.speed;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public int priority = 128;
		public bool isPlaying { get; private set; }
		// The one-shots played, in order, as the speakers would have heard them.
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip shot) { oneShots.Add(shot); }
		/// <summary>
		/// volumeScale is ignored here; Unity scales the shot's volume by it.
		/// </summary>
		public void PlayOneShot(AudioClip shot, float volumeScale) { oneShots.Add(shot); }
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			var a = (AudioSource)src;
			clip = a.clip;
			volume = a.volume;
			loop = a.loop;
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { }
	}

	public class Camera : Behaviour
	{
		public Matrix4x4 projectionMatrix = Matrix4x4.identity;
		public static Camera main
		{
			get
			{
				// Any enabled camera on an active object counts here, unlike Unity, which only
				// takes a camera tagged MainCamera.
				foreach (GameObject go in Loop.SceneObjects())
					if (go.active)
						foreach (Component c in go.components) if (c is Camera cam && !cam.destroyed && cam.enabled) return cam;
				return null;
			}
		}
		/// <summary>
		/// Returns a ray from the raw screen point straight along +z, unlike Unity, which projects
		/// through the camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, new Vector3(0f, 0f, 1f)); }
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { projectionMatrix = ((Camera)src).projectionMatrix; }
	}

	public class Mesh : Object { }
	public class Font : Object { }
	public class ScriptableObject : Object { }
	public class AssetBundle : Object { }
	public class Flare : Object { }
	public class PhysicMaterial : Object { }
	public class TextAsset : Object { }
}
