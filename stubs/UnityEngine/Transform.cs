// Stands in for part of the Unity engine: Transform (hierarchy, local and world placement).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 lpos;
		internal Quaternion lrot = Quaternion.identity;
		internal Vector3 lscale = Vector3.one;

		public Vector3 localPosition
		{
			get { return lpos; }
			set { lpos = value; }
		}

		public Quaternion localRotation
		{
			get { return lrot; }
			set { lrot = Quaternion.Normalize(value); }
		}

		public Vector3 localScale
		{
			get { return lscale; }
			set { lscale = value; }
		}

		public Vector3 position
		{
			get { return parentT is null ? lpos : parentT.TransformPoint(lpos); }
			set { lpos = parentT is null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT is null ? lrot : parentT.rotation * lrot; }
			set { localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return lrot.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale => parentT is null ? lscale : Vector3.Scale(parentT.lossyScale, lscale);

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = lrot * Vector3.Scale(lscale, p) + lpos;
			return parentT is null ? local : parentT.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!(parentT is null)) p = parentT.InverseTransformPoint(p);
			return Vector3.Scale(Inv(lscale), Quaternion.Inverse(lrot) * (p - lpos));
		}

		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		static Vector3 Inv(Vector3 s) => new Vector3(s.x == 0f ? 0f : 1f / s.x, s.y == 0f ? 0f : 1f / s.y, s.z == 0f ? 0f : 1f / s.z);

		public void Translate(Vector3 translation) => Translate(translation, Space.Self);

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = lrot * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void Rotate(Vector3 eulers) => localRotation = lrot * Quaternion.Euler(eulers);

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (!(t.parentT is null)) t = t.parentT;
				return t;
			}
		}

		public int childCount => children.Count;

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException, not Unity's
		/// UnityException.
		/// </summary>
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p is null && parentT is null) { return; }
			if (ReferenceEquals(p, parentT)) return;
			for (Transform t = p; !(t is null); t = t.parentT)
				if (ReferenceEquals(t, this)) return;
			Vector3 wp = position, ls = lossyScale;
			Quaternion wr = rotation;
			bool was = go.activeInHierarchy;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				lscale = p is null ? ls : Vector3.Scale(ls, Inv(p.lossyScale));
			}
			if (go.isAsset && (p is null || !p.root.go.isAsset)) Adopt(this);
			bool now = go.activeInHierarchy;
			if (!was && now) Activation.Activate(go);
			else if (was && !now) Activation.Deactivate(go);
		}

		static void Adopt(Transform t)
		{
			t.go.isAsset = false;
			PlayerLoop.objects.Add(t.go);
			foreach (var c in t.children) Adopt(c);
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform found = null;
				foreach (var c in t.children)
					if (c.go.objName == part && !c.destroyed) { found = c; break; }
				if (found is null) return null;
				t = found;
			}
			return t;
		}

		public Transform FindChild(string n) => Find(n);

		public int GetSiblingIndex() => parentT is null ? PlayerLoop.RootIndex(go) : parentT.children.IndexOf(this);

		public void SetSiblingIndex(int index)
		{
			// A root transform stays where it is here, while Unity also reorders root objects
			// within a scene.
			if (parentT is null) return;
			var list = parentT.children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}

		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
	}
}
