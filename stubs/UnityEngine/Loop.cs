// Stands in for the Unity engine's player loop (not a Unity class): the host and the tests
// register scenes and step frames; Awake, Start (also as a coroutine), Update, coroutines,
// OnGUI, end of frame, deferred Destroy and quitting run as in Unity 4.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Loop
	{
		public static float step = 0.02f;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static bool building;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<string, AsyncOperation>> pendingScenes = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		public static int frameCount;
		// Script Execution Order, as a project sets it: lower runs first (default 0).
		public static readonly Dictionary<string, int> executionOrder = new Dictionary<string, int>();

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build)) { Debug.Log("Level '" + name + "' is not registered"); return; }
			var before = new HashSet<GameObject>(roots);
			building = true;
			try { build(); } finally { building = false; }
			foreach (GameObject root in roots.Where(r => !before.Contains(r)).ToArray()) AwakeAll(root);
		}
		internal static AsyncOperation LoadSceneAsync(string name)
		{
			var op = new AsyncOperation();
			pendingScenes.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		// One frame: scenes asked for, Start, Update, coroutines, OnGUI, end of frame, Destroy.
		public static void Step()
		{
			frameCount++;
			// Each frame advances time by the same fixed step, where Unity measures the real time
			// that has passed.
			Time.deltaTime = step;
			Time.time += step;
			foreach (var pending in pendingScenes.ToArray())
			{
				pendingScenes.Remove(pending);
				LoadScene(pending.Key);
				pending.Value.isDone = true;
			}
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour mb in behaviours)
				if (!mb.started && Running(mb))
				{
					mb.started = true;
					object ret = Call(mb, "Start");
					if (ret is IEnumerator e) mb.StartCoroutine(e);
				}
			// Unity also calls FixedUpdate and LateUpdate; this stub never calls them.
			foreach (MonoBehaviour mb in behaviours) if (mb.started && Running(mb)) Call(mb, "Update");
			foreach (MonoBehaviour mb in behaviours) if (Running(mb)) StepCoroutines(mb, false);
			GUILayout.labels.Clear();
			// a full-screen window without focus is hidden: nothing is drawn
			if (focused || !Screen.fullScreen) foreach (MonoBehaviour mb in behaviours) if (mb.started && Running(mb)) Call(mb, "OnGUI");
			foreach (MonoBehaviour mb in behaviours) if (Running(mb)) StepCoroutines(mb, true);
			foreach (var d in destroyQueue.ToArray())
				if (d.Value <= Time.time + 1e-4f) { destroyQueue.Remove(d); Object.DestroyImmediate(d.Key); }
			Input.EndFrame();
			Application.EndFrame();
		}
		public static void Run(float seconds)
		{
			for (int n = Mathf.RoundToInt(seconds / step); n > 0 && !Application.quitted; n--) Step();
		}
		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			for (int n = Mathf.RoundToInt(maxSeconds / step); n > 0 && !Application.quitted; n--)
			{
				if (done()) return true;
				Step();
			}
			return done();
		}

		// Forget everything: the scene, time, input and the engine's stores (for a fresh start).
		public static void Reset()
		{
			foreach (Object o in Object.live.ToArray()) o.DestroyNow();
			Object.live.Clear();
			roots.Clear();
			Random.seed = 1;
			destroyQueue.Clear();
			pendingScenes.Clear();
			Time.time = 0f;
			frameCount = 0;
			focused = true;
			Resources.Clear();
			Input.EndFrame();
			Input.pointerObject = null;
			Application.Restart();
		}

		static bool focused = true;
		public static void Focus(bool state) { focused = state; Send("OnApplicationFocus", state); }
		internal static void Send(string message, object arg)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.destroyed) Call(mb, message, arg);
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb) list.Add(mb);
			return list.OrderBy(mb => executionOrder.TryGetValue(mb.GetType().Name, out int order) ? order : 0).ToList();
		}
		internal static IEnumerable<GameObject> SceneObjects()
		{
			var stack = new Stack<GameObject>(roots.Where(r => !r.isAsset).Reverse());
			while (stack.Count > 0)
			{
				GameObject go = stack.Pop();
				yield return go;
				for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].gameObject);
			}
		}
		static bool Running(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.active; }

		internal static void AwakeAll(GameObject go)
		{
			if (go.isAsset || building || !go.active) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Awake(mb);
			foreach (Transform child in go.transform.children.ToArray()) AwakeAll(child.gameObject);
		}
		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		static object Call(MonoBehaviour mb, string method, params object[] args)
		{
			for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var m = t.GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
					| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
				if (m == null) continue;
				try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
				catch (System.Reflection.TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
			}
			return null;
		}

		static void StepCoroutines(MonoBehaviour mb, bool endOfFrame)
		{
			foreach (Coroutine co in mb.coroutines.ToArray())
				if (!co.done && co.endOfFrame == endOfFrame && co.Ready()) co.Step(mb);
			mb.coroutines.RemoveAll(c => c.done);
		}

		// Scripts by class name, as Unity finds them in Assembly-CSharp (then anywhere loaded).
		internal static Type TypeByName(string name)
		{
			if (types.TryGetValue(name, out Type t)) return t;
			t = Type.GetType(name + ", Assembly-CSharp") ?? Type.GetType("UnityEngine." + name);
			if (t == null || !typeof(Component).IsAssignableFrom(t)) throw new ArgumentException("No component type " + name);
			return types[name] = t;
		}

		// The art that a placeholder answers for when the code asks for it.
		internal static Type ArtFor(Type asked)
		{
			if (asked == typeof(Renderer) || asked == typeof(MeshRenderer)) return typeof(MeshRenderer);
			if (asked == typeof(Animation) || asked == typeof(ParticleEmitter) || asked == typeof(TextMesh)) return asked;
			return null;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingFor;
		int yieldFrame;
		internal bool done, endOfFrame;
		internal Coroutine(IEnumerator routine) { stack.Push(routine); }

		internal bool Ready()
		{
			if (!endOfFrame && yieldFrame == Loop.frameCount) return false;
			if (waitingFor is AsyncOperation op) return op.isDone;
			if (waitingFor is Coroutine co) return co.done;
			// Any other yielded value, including a WaitForSeconds, resumes on the next frame here,
			// where Unity waits out the time.
			return true;
		}
		internal void Step(MonoBehaviour owner)
		{
			waitingFor = null;
			endOfFrame = false;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				waitingFor = y;
				yieldFrame = Loop.frameCount;
				endOfFrame = y is WaitForEndOfFrame;
				return;
			}
			done = true;
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
