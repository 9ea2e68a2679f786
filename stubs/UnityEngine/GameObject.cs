// Stands in for part of the Unity engine: GameObject (components, active state, tag, layer, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool isAsset;
		internal bool dontDestroy;
		Transform tr;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false, false) { }

		public GameObject(string name, params Type[] components) : this(name, false, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (var t in components)
				if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		internal GameObject(string name, bool asset, bool rect)
		{
			objName = name ?? "";
			isAsset = asset;
			tr = rect ? new RectTransform() : new Transform();
			tr.go = this;
			components.Add(tr);
			if (!asset) PlayerLoop.objects.Add(this);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity throws when a tag that is not
		/// defined in the tag manager is set.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept here, whereas Unity logs an error for a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public bool CompareTag(string t) => tag == t;

		public bool activeSelf => activeSelfFlag;

		internal bool ActiveChain
		{
			get
			{
				for (Transform t = tr; !(t is null); t = t.parentT)
					if (!t.go.activeSelfFlag) return false;
				return true;
			}
		}

		internal bool InScene => !destroyed && !tr.root.go.isAsset;

		public bool activeInHierarchy => !destroyed && ActiveChain && InScene;

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			// Calling this on a destroyed object does nothing here, whereas Unity throws
			// MissingReferenceException.
			if (destroyed || activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			bool now = activeInHierarchy;
			if (!was && now) Activation.Activate(this);
			else if (was && !now) Activation.Deactivate(this);
		}

		internal void Replace(Transform old, Transform repl)
		{
			int i = components.IndexOf(old);
			components[i] = repl;
			tr = repl;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return tr;
			if (type == typeof(RectTransform)) return tr as RectTransform ?? RectTransform.Upgrade(tr);
			foreach (var req in Activation.Required(type))
				if (GetComponent(req) == null) AddComponent(req);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				PlayerLoop.behaviours.Add(mb);
				if (activeInHierarchy) Activation.Wake(mb);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T t && !c.destroyed) return t;
			return default;
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components)
				if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var all = new List<T>();
			Collect(this, includeInactive, all, true);
			return all.Count > 0 ? all[0] : default;
		}

		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var all = new List<T>();
			Collect(this, includeInactive, all, false);
			return all.ToArray();
		}

		static bool Collect<T>(GameObject g, bool includeInactive, List<T> into, bool first)
		{
			if (!includeInactive && !g.ActiveChain) return false;
			foreach (var c in g.components)
				if (c is T t && !c.destroyed)
				{
					into.Add(t);
					if (first) return true;
				}
			foreach (var ch in g.tr.children.ToArray())
				if (Collect(ch.go, includeInactive, into, first) && first) return true;
			return false;
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; !(t is null); t = t.parentT)
			{
				if (!t.go.ActiveChain) continue;
				var c = t.go.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		public static GameObject Find(string name) => PlayerLoop.Find(name, true);

		internal override void DestroyNow() => Activation.DestroyTree(this);
	}
}
