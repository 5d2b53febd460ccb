// Stands in for the Unity engine: Transform with hierarchy, Find along '/' paths (placeholders
// for what isn't there), local and world position, scale, Euler angles, Rotate and Translate.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parentT; }
			// Only the world position is kept when the parent changes; Unity also keeps the world
			// rotation and scale.
			set { Vector3 world = position; SetParentRaw(value); position = world; }
		}
		internal void SetParentRaw(Transform p)
		{
			if (parentT != null) parentT.children.Remove(this);
			else Loop.roots.Remove(gameObject);
			parentT = p;
			if (p != null) { p.children.Add(this); gameObject.isAsset = p.gameObject.isAsset; }
			else if (!gameObject.destroyed) Loop.roots.Add(gameObject);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>
		/// A missing part of the path is created as a blank child GameObject and then followed,
		/// where Unity's Transform.Find returns null.
		/// </summary>
		public Transform Find(string path) { return Lookup(path, true); }
		// Along the path; what isn't there is made as a blank placeholder, or not found.
		internal Transform Lookup(string path, bool make)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = t.children.Find(c => !c.destroyed && c.name == part);
				if (next == null)
				{
					if (!make) return null;
					var go = new GameObject(part);
					go.transform.SetParentRaw(t);
					next = go.transform;
				}
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray()) c.parent = null;
		}

		// World space: parent * translate * rotate (Z, X, Y as Unity) * scale.
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + Rotation(localEulerAngles, Vector3.Scale(localScale, p));
			return parentT == null ? local : parentT.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentT == null ? p : parentT.InverseTransformPoint(p);
			Vector3 r = InverseRotation(localEulerAngles, inParent - localPosition);
			return new Vector3(Div(r.x, localScale.x), Div(r.y, localScale.y), Div(r.z, localScale.z));
		}
		public Vector3 TransformDirection(Vector3 d)
		{
			Vector3 r = Rotation(localEulerAngles, d);
			return parentT == null ? r : parentT.TransformDirection(r);
		}
		static float Div(float a, float b) { return Mathf.Abs(b) < 1e-6f ? 0f : a / b; }

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		/// <summary>
		/// The angles are only added, so 350 plus 20 reads back as 370; Unity stores a rotation and
		/// reports Euler angles between 0 and 360.
		/// </summary>
		public void Rotate(float x, float y, float z) { localEulerAngles += new Vector3(x, y, z); }
		public void Rotate(Vector3 euler) { localEulerAngles += euler; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space space)
		{
			position = position + (space == Space.Self ? TransformDirection(v) : v);
		}

		static Vector3 Rotation(Vector3 e, Vector3 v)
		{
			v = RotZ(v, e.z);
			v = RotX(v, e.x);
			return RotY(v, e.y);
		}
		static Vector3 InverseRotation(Vector3 e, Vector3 v)
		{
			v = RotY(v, -e.y);
			v = RotX(v, -e.x);
			return RotZ(v, -e.z);
		}
		static Vector3 RotZ(Vector3 v, float deg)
		{
			if (deg == 0f) return v;
			float r = deg * Mathf.Deg2Rad, c = Mathf.Cos(r), s = Mathf.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
		static Vector3 RotX(Vector3 v, float deg)
		{
			if (deg == 0f) return v;
			float r = deg * Mathf.Deg2Rad, c = Mathf.Cos(r), s = Mathf.Sin(r);
			return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
		}
		static Vector3 RotY(Vector3 v, float deg)
		{
			if (deg == 0f) return v;
			float r = deg * Mathf.Deg2Rad, c = Mathf.Cos(r), s = Mathf.Sin(r);
			return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			var t = (Transform)src;
			localPosition = t.localPosition;
			localScale = t.localScale;
			localEulerAngles = t.localEulerAngles;
		}
	}
}
