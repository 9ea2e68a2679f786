// Stands in for part of the Unity engine: message dispatch by name and the activation / destruction order.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> cache = new ConcurrentDictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int argc)
		{
			return cache.GetOrAdd((type, name, argc), k =>
			{
				for (Type t = k.Item1; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
					foreach (var m in t.GetMethods(All))
						if (m.Name == k.Item2 && m.GetParameters().Length == k.Item3 && !m.IsGenericMethodDefinition) return m;
				return null;
			});
		}

		internal static bool Has(MonoBehaviour mb, string name) => Find(mb.GetType(), name, 0) != null;

		internal static void Call(MonoBehaviour mb, string name, params object[] args)
		{
			var m = Find(mb.GetType(), name, args.Length);
			if (m == null) return;
			object r;
			try
			{
				r = m.Invoke(mb, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				PlayerLoop.Report(e.InnerException ?? e);
				return;
			}
			catch (ArgumentException e)
			{
				PlayerLoop.Report(e);
				return;
			}
			if (r is IEnumerator en && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(en);
		}
	}

	internal static class Activation
	{
		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Messages.Call(mb, "Awake");
			}
			if (!mb.destroyed && mb.enabledFlag && !mb.enableCalled && mb.gameObject.activeInHierarchy)
			{
				mb.enableCalled = true;
				Messages.Call(mb, "OnEnable");
			}
		}

		internal static void Activate(GameObject g)
		{
			if (g.destroyed || !g.activeInHierarchy) return;
			foreach (var c in g.components.ToArray())
			{
				if (c is MonoBehaviour mb) Wake(mb);
				if (c is Animator a) a.Enabled();
				if (!g.activeInHierarchy) return;
			}
			foreach (var ch in g.transform.children.ToArray())
			{
				if (!g.activeInHierarchy) return;
				Activate(ch.go);
			}
		}

		internal static void Deactivate(GameObject g)
		{
			foreach (var c in g.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					if (mb.enableCalled)
					{
						mb.enableCalled = false;
						Messages.Call(mb, "OnDisable");
					}
					mb.StopAllCoroutines();
				}
				else if (c is Animator a) a.Disabled();
			foreach (var ch in g.transform.children.ToArray())
				if (!ch.go.activeInHierarchy) Deactivate(ch.go);
		}

		internal static void DestroyTree(GameObject g)
		{
			if (g.destroyed) return;
			SendDestroy(g);
			var t = g.transform;
			t.parentT?.children.Remove(t);
			t.parentT = null;
			MarkDestroyed(g);
		}

		static void SendDestroy(GameObject g)
		{
			foreach (var c in g.components.ToArray())
				if (c is MonoBehaviour mb && mb.enableCalled)
				{
					mb.enableCalled = false;
					Messages.Call(mb, "OnDisable");
				}
			foreach (var c in g.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					mb.StopAllCoroutines();
					if (mb.awoken && !mb.destroyed) Messages.Call(mb, "OnDestroy");
				}
			foreach (var ch in g.transform.children.ToArray()) SendDestroy(ch.go);
		}

		internal static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			foreach (var c in g.components)
			{
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				c.destroyed = true;
				PlayerLoop.Forget(c);
			}
			PlayerLoop.Forget(g);
			foreach (var ch in g.transform.children.ToArray()) MarkDestroyed(ch.go);
		}

		internal static IEnumerable<Type> Required(Type type)
		{
			foreach (var a in type.GetCustomAttributes(true))
			{
				if (a.GetType().Name != "RequireComponent") continue;
				foreach (var f in a.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (f.FieldType == typeof(Type) && f.GetValue(a) is Type t && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) yield return t;
			}
		}
	}
}
