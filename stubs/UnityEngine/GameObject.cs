// Stands in for the Unity engine: GameObject, components by type and by name, SendMessage,
// activation and cloning. A Find of a missing path makes blank placeholder objects along it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool isAsset;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			Loop.roots.Add(this);
		}

		public bool active
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
			set { activeSelf = value; if (value) Loop.AwakeAll(this); }
		}
		public void SetActiveRecursively(bool value)
		{
			SetRecursively(this, value);
			if (value) Loop.AwakeAll(this);
		}
		static void SetRecursively(GameObject go, bool value)
		{
			go.activeSelf = value;
			foreach (Transform child in go.transform.children.ToArray()) SetRecursively(child.gameObject, value);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public static GameObject Find(string path)
		{
			string trimmed = path.TrimStart('/');
			int slash = trimmed.IndexOf('/');
			string rootName = slash < 0 ? trimmed : trimmed.Substring(0, slash);
			GameObject root = Loop.roots.FirstOrDefault(r => !r.destroyed && r.name == rootName);
			if (root == null && !path.StartsWith("/") && slash < 0)
				return Loop.SceneObjects().FirstOrDefault(g => g.name == path);
			if (root == null || slash < 0) return root;
			Transform found = root.transform.Lookup(trimmed.Substring(slash + 1), false);
			return found == null ? null : found.gameObject;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Loop.TypeByName(className)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (c is MonoBehaviour mb && !isAsset && active && !Loop.building) Loop.Awake(mb);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			// When no component matches, a Renderer or MeshRenderer request adds a MeshRenderer,
			// and an Animation, ParticleEmitter or TextMesh request adds that type; the new
			// component is returned. Unity's GetComponent returns null here instead.
			Type art = Loop.ArtFor(type);
			return art == null ? null : AddComponent(art);
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? new object[0] : new[] { value == null || ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType) };
				received = true;
				object ret = m.Invoke(c, args);
				if (ret is System.Collections.IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToArray()) c.DestroyNow();
			transform.SetParentRaw(null);
			Loop.roots.Remove(this);
			base.DestroyNow();
		}

		// Instantiate: a deep copy of the hierarchy with its components, references inside remapped.
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, map);
			foreach (var pair in map)
				if (pair.Key is Component src) ((Component)pair.Value).CopyFrom(src, map);
			copy.name = original.name + "(Clone)";
			if (copy.active) Loop.AwakeAll(copy);
			return copy;
		}
		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			bool building = Loop.building;
			Loop.building = true;
			var go = new GameObject(src.name) { activeSelf = src.activeSelf };
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
				if (!c.destroyed && !(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in src.transform.children.ToArray())
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.SetParentRaw(go.transform);
			}
			Loop.building = building;
			return go;
		}
	}

	public class Component : Object
	{
		GameObject owner;
		internal void Attach(GameObject go) { owner = go; }
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Animation animation { get { return owner.animation; } }
		public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		internal override void DestroyNow()
		{
			owner.components.Remove(this);
			base.DestroyNow();
		}

		// Copies what Unity serializes: engine components override, scripts copy their serialized fields.
		internal virtual void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(this, Remap(f.GetValue(src), map));
		}
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			// Non-array values such as lists and instances of serializable classes are shared
			// between the original and the clone, as are the elements of cloned arrays; Unity's
			// serialization gives the clone its own copies.
			return value is Array arr ? arr.Clone() : value;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
		{
			var co = new Coroutine(routine);
			coroutines.Add(co);
			co.Step(this);
			return co;
		}
		public static void print(object message) { Debug.Log(message); }
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			enabled = ((Behaviour)src).enabled;
			base.CopyFrom(src, map);
		}
	}
}
