// Stands in for the Unity engine's services: Time, Input (set by the host or a test), Application,
// Screen, Resources (registered assets, else blank placeholders), PlayerPrefs, Debug, GUI,
// QualitySettings, Physics picking and WWW.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly bool[] mouse = new bool[3];
		// What the host or the test says is under the pointer.
		public static GameObject pointerObject;
		public static Vector3 mousePosition;
		public static string inputString { get; private set; } = string.Empty;
		public static int touchCount { get; set; }

		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void PressMouse(int button) { mouse[button] = true; }
		public static void Type(string text) { inputString += text; }
		internal static void EndFrame()
		{
			keys.Clear();
			Array.Clear(mouse, 0, mouse.Length);
			inputString = string.Empty;
		}

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// A pressed key lasts one frame: GetKey and GetKeyDown both answer true until EndFrame,
		/// unlike Unity, where GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouse[button]; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer }

	public static class Application
	{
		public static string dataPath { get; set; } = Directory.GetCurrentDirectory();
		public static string streamingAssetsPath { get; set; } = Directory.GetCurrentDirectory();
		public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();
		/// <summary>
		/// platform is always OSXPlayer and isEditor always false, whatever machine runs this,
		/// unlike Unity, which reports the real one.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.OSXPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitted { get; private set; }
		static bool quitAsked, cancelled;

		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Loop.LoadSceneAsync(name); }
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		public static void Quit() { quitAsked = true; }
		public static void CancelQuit() { cancelled = true; }

		// Quitting at the end of the frame: OnApplicationQuit goes to every script; a CancelQuit
		// keeps the application running, and a Quit asked meanwhile is a new request, next frame.
		internal static void EndFrame()
		{
			if (!quitAsked) return;
			quitAsked = cancelled = false;
			Loop.Send("OnApplicationQuit", null);
			if (!cancelled) quitted = true;
		}
		internal static void Restart()
		{
			quitted = quitAsked = cancelled = false;
			openedURLs.Clear();
		}
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		public static Resolution currentResolution = new Resolution { width = 1024, height = 768, refreshRate = 60 };
		public static int width = 1024, height = 768;
		public static bool fullScreen = true;
		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { ints[key] = value; }
		/// <summary>
		/// Values live only in memory for this run, unlike Unity, which keeps them between runs.
		/// </summary>
		public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
	}

	public static class Debug
	{
		public static TextWriter output = Console.Out;
		public static readonly List<string> history = new List<string>();
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			history.Add(line);
			output.WriteLine(line);
		}
		public static void LogException(Exception ex) { Log(ex.ToString()); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		// The host registers what a path holds (prefabs with scripts); a GameObject becomes an asset.
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go) MakeAsset(go);
			assets[path] = asset;
		}
		static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			Loop.roots.Remove(go);
			foreach (Transform child in go.transform) MakeAsset(child.gameObject);
		}

		public static Object Load(string path)
		{
			if (path.StartsWith("Audio/")) return Load(path, typeof(AudioClip));
			if (path.StartsWith("Animation/")) return Load(path, typeof(AnimationClip));
			return Load(path, typeof(GameObject));
		}
		public static Object Load(string path, Type type)
		{
			// A path with nothing registered gives a blank object of the asked type, kept for
			// later calls, where Unity returns null.
			if (assets.TryGetValue(path, out Object asset) && asset && type.IsInstanceOfType(asset)) return asset;
			if (placeholders.TryGetValue(path, out Object blank) && blank && type.IsInstanceOfType(blank)) return blank;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject))
			{
				var go = new GameObject(name);
				MakeAsset(go);
				blank = go;
			}
			else if (type == typeof(Material)) blank = new Material((Shader)null);
			else blank = (Object)Activator.CreateInstance(type);
			blank.name = name;
			return placeholders[path] = blank;
		}
		public static void UnloadUnusedAssets() { }
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var found = new List<Object>();
			foreach (Object o in Object.live) if (type.IsInstanceOfType(o)) found.Add(o);
			return found.ToArray();
		}
		internal static void Clear()
		{
			assets.Clear();
			placeholders.Clear();
		}
	}

	public static class QualitySettings
	{
		public static int maxQueuedFrames = 2;
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class GUI
	{
		public static void Box(Rect position, string text) { if (text.Length > 0) GUILayout.labels.Add(text); }
	}

	public static class GUILayout
	{
		// The labels of this frame's OnGUI, as the screen would show them.
		public static readonly List<string> labels = new List<string>();
		public static void BeginArea(Rect area) { }
		public static void EndArea() { }
		public static void Label(string text) { labels.Add(text); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		// No scene lays objects out: the pointer hits the object the host or test put under it.
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		/// <summary>
		/// distance is ignored too, and hit.point is the object's own position rather than a point
		/// on its collider's surface.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			GameObject go = Input.pointerObject;
			if (!go || !go.active) return false;
			var box = (Collider)go.GetComponent(typeof(Collider));
			if (!box || !box.enabled) return false;
			hit.collider = box;
			hit.point = go.transform.position;
			return true;
		}
	}

	public class WWW
	{
		public readonly string url;
		public readonly byte[] bytes;
		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
		}
		/// <summary>
		/// This stub reads only local files, at once in the constructor; a web URL gives no bytes,
		/// and isDone is always true.
		/// </summary>
		public bool isDone { get { return true; } }
		public Texture2D texture
		{
			get
			{
				var tex = new Texture2D(2, 2);
				tex.LoadImage(bytes);
				return tex;
			}
		}
	}
}
