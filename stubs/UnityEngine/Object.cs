// Stands in for the Unity engine (UnityEngine.dll): Object with Unity's null rules,
// deferred Destroy and Instantiate. Written from the game's calls; runs headless.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal static readonly HashSet<Object> live = new HashSet<Object>();
		internal bool destroyed;
		string objName;

		public Object() { live.Add(this); }

		public virtual string name { get { return objName; } set { objName = value; } }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && IsNull(this)); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t)
		{
			if (IsNull(o)) return;
			Loop.destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}
		public static void DestroyImmediate(Object o) { DestroyImmediate(o, false); }
		public static void DestroyImmediate(Object o, bool allowDestroyingAssets)
		{
			if (!IsNull(o)) o.DestroyNow();
		}
		internal virtual void DestroyNow() { destroyed = true; live.Remove(this); }

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return GameObject.Clone(go);
			if (original is Component c) return GameObject.Clone(c.gameObject).GetComponent(c.GetType());
			// A plain Object is cloned shallowly, so reference fields stay shared with the
			// original; Unity's Instantiate gives the copy its own data.
			Object copy = (Object)original.MemberwiseClone();
			live.Add(copy);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			// Inactive GameObjects and their components are included here; Unity's
			// FindObjectsOfType skips inactive objects.
			foreach (Object o in live)
			{
				if (!type.IsInstanceOfType(o)) continue;
				GameObject go = o as GameObject ?? (o as Component)?.gameObject;
				if (go != null && !go.isAsset) found.Add(o);
			}
			return found.ToArray();
		}
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		// Unity copies serialized fields: public ones and [SerializeField] ones.
		internal static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
