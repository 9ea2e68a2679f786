// Stands in for part of the Unity engine: Instantiate's copy of a hierarchy and its components' fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal sealed class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		readonly Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);

		internal static Object Clone(Object original, Transform parent, bool place, Vector3 pos, Quaternion rot)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var cl = new Cloner();
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null)
			{
				var o = (Object)Activator.CreateInstance(original.GetType(), true);
				cl.map[original] = o;
				cl.CopyFields(original, o, typeof(Object));
				o.objName = original.objName + "(Clone)";
				return o;
			}
			var root = cl.CloneGo(src);
			root.objName = src.objName + "(Clone)";
			foreach (var kv in new List<KeyValuePair<object, object>>(cl.map))
				if (kv.Key is Component c && !(c is Transform)) cl.CopyComponent(c, (Component)kv.Value);
			var t = root.transform;
			if (!(parent is null))
			{
				t.parentT = parent;
				parent.children.Add(t);
			}
			else if (!(src.transform.parentT is null))
			{
				t.lpos = src.transform.position;
				t.lrot = src.transform.rotation;
				t.lscale = src.transform.lossyScale;
			}
			if (place)
			{
				t.position = pos;
				t.rotation = rot;
			}
			root.activeSelfFlag = src.activeSelfFlag;
			Activation.Activate(root);
			return (Object)cl.map[original];
		}

		GameObject CloneGo(GameObject src)
		{
			var st = src.transform;
			var g = new GameObject(src.objName, false, st is RectTransform) { tag = src.tag, layer = src.layer };
			map[src] = g;
			map[st] = g.transform;
			var t = g.transform;
			t.lpos = st.lpos;
			t.lrot = st.lrot;
			t.lscale = st.lscale;
			if (st is RectTransform) CopyFields(st, t, typeof(Transform));
			g.activeSelfFlag = false;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = g;
				g.components.Add(nc);
				if (nc is MonoBehaviour mb) PlayerLoop.behaviours.Add(mb);
				map[c] = nc;
			}
			foreach (var ch in st.children.ToArray())
			{
				if (ch.go.destroyed) continue;
				var cg = CloneGo(ch.go);
				cg.activeSelfFlag = ch.go.activeSelfFlag;
				cg.transform.parentT = t;
				t.children.Add(cg.transform);
			}
			return g;
		}

		void CopyComponent(Component src, Component dst)
		{
			if (src is Behaviour b) ((Behaviour)dst).enabledFlag = b.enabledFlag;
			Type stop = src is MonoBehaviour ? typeof(MonoBehaviour) : src is Behaviour ? typeof(Behaviour) : typeof(Component);
			CopyFields(src, dst, stop);
		}

		void CopyFields(object src, object dst, Type stop)
		{
			bool engineType = src.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = src.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
				{
					if (f.IsLiteral) continue;
					bool serialized = engineType || Placeholders.IsSerialized(f);
					if (!serialized)
					{
						object own = f.GetValue(dst);
						// A field that Placeholders.IsSerialized rejects keeps the clone's own
						// value only when that value is a non-null object other than an Object or
						// string. A value-type field takes the source's value, whereas Unity
						// leaves non-serialized fields at what the new instance's constructor set.
						if (!(own is null) && !(own is Object) && !(own is string) && !own.GetType().IsValueType) continue;
					}
					f.SetValue(dst, Copy(f.GetValue(src), serialized, 0));
				}
		}

		internal static bool IsUnityEvent(Type t)
		{
			for (; t != null; t = t.BaseType)
				if (t.Namespace == "UnityEngine.Events") return true;
			return false;
		}

		object Copy(object v, bool deep, int depth)
		{
			if (v is null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is string || v is Delegate) return v;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum) return v;
			if (IsUnityEvent(t))
			{
				var ne = Activator.CreateInstance(t, true);
				if (v is Events.UnityEvent ue)
					foreach (var p in ue.persistent) ((Events.UnityEvent)ne).persistent.Add(new KeyValuePair<Object, string>((Object)Copy(p.Key, false, depth), p.Value));
				return ne;
			}
			if (!deep || depth > 7) return v;
			if (map.TryGetValue(v, out var done)) return done;
			if (v is IDictionary d && t.GetConstructor(Type.EmptyTypes) != null)
			{
				var nd = (IDictionary)Activator.CreateInstance(t);
				map[v] = nd;
				foreach (DictionaryEntry de in d) nd[de.Key] = Copy(de.Value, false, depth + 1);
				return nd;
			}
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), true, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (var e in (IList)v) nl.Add(Copy(e, true, depth + 1));
				return nl;
			}
			if (!Placeholders.IsPlainData(t)) return v;
			object n = t.IsValueType ? v : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType) map[v] = n;
			for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
				foreach (var f in bt.GetFields(Fields))
					if (!f.IsLiteral) f.SetValue(n, Copy(f.GetValue(v), Placeholders.IsSerialized(f), depth + 1));
			return n;
		}
	}
}
