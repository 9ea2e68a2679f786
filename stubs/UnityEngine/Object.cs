// Stands in for part of the Unity engine: UnityEngine.Object (Unity null semantics, Destroy, Instantiate).
using System;

namespace UnityEngine
{
	public class Object
	{
		internal string objName = "";
		internal bool destroyed;

		public string name
		{
			get { return this is Component c && !(c.go is null) ? c.go.objName : objName; }
			set
			{
				if (this is Component c && !(c.go is null)) c.go.objName = value ?? "";
				else objName = value ?? "";
			}
		}

		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => ReferenceEquals(this, other) || other is null && destroyed;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		internal static bool IsNull(Object o) => o is null || o.destroyed;

		public static implicit operator bool(Object o) => !IsNull(o);

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj) => Destroy(obj, 0f);

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			PlayerLoop.ScheduleDestroy(obj, t);
		}

		public static void DestroyObject(Object obj) => Destroy(obj, 0f);

		public static void DestroyObject(Object obj, float t) => Destroy(obj, t);

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			obj.DestroyNow();
		}

		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.go;
			if (IsNull(go)) return;
			// Here a child object marks its root to be kept, whereas Unity only logs a warning for
			// an object that is not a root or on one.
			go.transform.root.gameObject.dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type) => PlayerLoop.FindObjectOfType(type);

		public static T FindObjectOfType<T>() where T : Object => (T)PlayerLoop.FindObjectOfType(typeof(T));

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, default, default);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
			=> Cloner.Clone(original, null, true, position, rotation);

		public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, default, default);

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
			=> (T)Instantiate((Object)original, position, rotation);

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
	}
}
