// Stands in for part of the Unity engine: what the scene and prefab loader leaves in serialized fields, plus the settings files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Placeholders
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int MaxDepth = 7;
		static readonly Assembly engine = typeof(Object).Assembly;

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (f.IsPublic) return true;
			foreach (var a in f.GetCustomAttributes(true))
				if (a.GetType().Name == "SerializeField") return true;
			return false;
		}

		internal static bool IsPlainData(Type t)
			=> !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface
				&& !t.IsPrimitive && !t.IsEnum && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsArray
				&& !(t.Namespace != null && t.Namespace.StartsWith("System"));

		static readonly string[] libraryNamespaces = { "Spine", "CinemaDirector", "DG" };

		/// <summary>Engine and library components (not the game's own classes): a blank prefab gets a placeholder child for them.</summary>
		internal static bool IsLibrary(Type t)
		{
			if (t.Assembly == engine || t.Name == "SkeletonAnimation") return true;
			foreach (var ns in libraryNamespaces)
				if (t.Namespace != null && t.Namespace.StartsWith(ns)) return true;
			return false;
		}

		static bool IsRef(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);

		static object MakeChild(Type t, string name, GameObject owner, int depth)
		{
			if (t == typeof(GameObject) || IsLibrary(t)) return Blank(t, name, owner, depth);
			if (t.IsAbstract) return null;
			var c = Child(owner, name).AddComponent(t);
			Fill(c);
			ApplySettings(c);
			return c;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
					if (IsSerialized(f)) yield return f;
		}

		/// <summary>Fills a freshly created component's serialized fields as a blank prefab or scene would leave them.</summary>
		internal static void Fill(Component c) => FillFields(c, c.gameObject, 0);

		static void FillFields(object target, GameObject owner, int depth)
		{
			foreach (var f in SerializedFields(target.GetType()))
			{
				object v = f.GetValue(target);
				if (v is null)
				{
					object b = Blank(f.FieldType, f.Name, owner, depth);
					if (b != null) f.SetValue(target, b);
				}
				else if (depth < MaxDepth && !v.GetType().IsValueType && IsPlainData(v.GetType()))
					FillFields(v, owner, depth + 1);
			}
		}

		static object Blank(Type ft, string name, GameObject owner, int depth)
		{
			if (ft == typeof(string)) return "";
			if (ft.IsArray) return ft.GetArrayRank() == 1 ? Array.CreateInstance(ft.GetElementType(), 0) : null;
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
			// An unassigned GameObject field gets a new empty child named after the field, unlike
			// Unity, where an unassigned reference stays null.
			if (ft == typeof(GameObject)) return Child(owner, name);
			if (typeof(Component).IsAssignableFrom(ft))
			{
				// A field for a game-class component is filled with the first such component on
				// this object or its ancestors, else anywhere in the scene, where Unity would
				// leave it null; engine and library component fields instead get a new child
				// carrying one.
				if (!IsLibrary(ft)) return FindGameComponent(ft, owner);
				if (ft.IsAbstract) return null;
				var g = Child(owner, name);
				return ft == typeof(Transform) || ft == typeof(RectTransform) ? g.transform : g.AddComponent(ft);
			}
			if (typeof(Object).IsAssignableFrom(ft) || ft.IsInterface || ft.IsAbstract) return null;
			if (Cloner.IsUnityEvent(ft)) return Activator.CreateInstance(ft, true);
			if (depth < MaxDepth && !ft.IsValueType && IsPlainData(ft))
			{
				object o = Create(ft);
				FillFields(o, owner, depth + 1);
				return o;
			}
			return null;
		}

		static object Create(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		static GameObject Child(GameObject owner, string name)
		{
			var g = new GameObject(name, owner.isAsset, true);
			g.transform.parentT = owner.transform;
			owner.transform.children.Add(g.transform);
			return g;
		}

		static Component FindGameComponent(Type t, GameObject owner)
		{
			for (Transform p = owner.transform; !(p is null); p = p.parentT)
			{
				var c = p.go.GetComponent(t);
				if (!(c is null)) return c;
			}
			foreach (var g in PlayerLoop.Walk(true))
			{
				var c = g.GetComponent(t);
				if (!(c is null)) return c;
			}
			return null;
		}

		/// <summary>Applies Resources/Settings/&lt;ClassName&gt;.json to the component, if that file exists.</summary>
		internal static void ApplySettings(Component c) => ApplySettings(c, c.gameObject, c.GetType().Name);

		/// <summary>Applies Resources/Settings/&lt;name&gt;.json to the target, if that file exists.</summary>
		internal static void ApplySettings(object target, GameObject owner, string name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Settings", name + ".json");
			if (!File.Exists(path)) return;
			try
			{
				using var doc = JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
				ApplyJson(target, doc.RootElement, owner, 0);
			}
			catch (Exception e)
			{
				Debug.LogError("Settings " + path + ": " + e.Message);
			}
		}

		static void ApplyJson(object target, JsonElement obj, GameObject owner, int depth)
		{
			foreach (var p in obj.EnumerateObject())
			{
				if (p.Name == "$children" && target is Component owned)
				{
					foreach (var x in p.Value.EnumerateArray())
					{
						if (x.ValueKind != JsonValueKind.Object) { AddChild(owned.gameObject, x.GetString()); continue; }
						// {"path:Comp": {field: value}}: that child's own inspector values.
						foreach (var y in x.EnumerateObject()) AddChild(owned.gameObject, y.Name, y.Value);
					}
					continue;
				}
				if (p.Name == "$inactive" && target is Component hidden)
				{
					foreach (var x in p.Value.EnumerateArray()) { AddChild(hidden.gameObject, x.GetString()); hidden.transform.Find(x.GetString()).go.activeSelfFlag = false; }
					continue;
				}
				if (p.Name == "layer" && target is Component layered)
				{
					layered.gameObject.layer = (int)Number(p.Value);
					continue;
				}
				if (p.Name == "$onClick" && target is Component wired)
				{
					foreach (var x in p.Value.EnumerateObject()) AddClick(wired, x.Name, x.Value.GetString());
					continue;
				}
				if ((p.Name == "$onPointerDown" || p.Name == "$onPointerUp") && target is Component pressed)
				{
					foreach (var x in p.Value.EnumerateObject()) AddPress(pressed, x.Name, x.Value.GetString(), p.Name == "$onPointerDown");
					continue;
				}
				var f = FindField(target.GetType(), p.Name);
				if (f != null)
				{
					object before = f.GetValue(target);
					f.SetValue(target, FromJson(p.Value, f.FieldType, before, p.Name, owner, depth));
					DropBlank(before, f.GetValue(target), owner, p.Name);
					continue;
				}
				var pi = target.GetType().GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (pi != null && pi.CanWrite && pi.GetIndexParameters().Length == 0)
					pi.SetValue(target, FromJson(p.Value, pi.PropertyType, pi.CanRead ? pi.GetValue(target) : null, p.Name, owner, depth));
				else
					Debug.LogWarning("Settings: " + target.GetType().Name + " has no field " + p.Name);
			}
		}

		/// <summary>"$children" entries: "path/to/child" or "path/to/child:Image,Button" (component classes by name), or {"path:Comp": {values}}.</summary>
		static void AddChild(GameObject owner, string spec, JsonElement? values = null)
		{
			string[] parts = spec.Split(':');
			Transform t = owner.transform;
			foreach (var seg in parts[0].Split('/'))
			{
				if (seg.Length == 0) continue;
				t = t.Find(seg) ?? Child(t.go, seg).transform;
			}
			if (parts.Length < 2) return;
			foreach (var tn in parts[1].Split(','))
			{
				Type ct = EngineType(tn.Trim()) ?? Resources.GameComponentType(tn.Trim());
				if (ct == null) { Debug.LogWarning("Settings: no component class " + tn); continue; }
				var c = t.go.GetComponent(ct);
				if (c is null)
				{
					c = t.go.AddComponent(ct);
					if (!IsLibrary(ct)) { Fill(c); ApplySettings(c); }
				}
				if (values.HasValue) ApplyJson(c, values.Value, t.go, 0);
			}
		}

		/// <summary>The blank child Fill made for a field that the settings point elsewhere is no part of the prefab: it goes.</summary>
		static void DropBlank(object before, object now, GameObject owner, string name)
		{
			var g = before is GameObject bg ? bg : (before as Component)?.go;
			var n = now is GameObject ng ? ng : (now as Component)?.go;
			if (g is null || ReferenceEquals(g, n) || !ReferenceEquals(g.transform.parentT, owner.transform) || g.name != name || g.transform.children.Count > 0) return;
			Activation.DestroyTree(g);
		}

		/// <summary>"$onClick": {"path/to/button": "Handler"} or "Handler(2)" (an int argument): the button's persistent onClick call to the component's public handler.</summary>
		static void AddClick(Component target, string path, string handler)
		{
			AddChild(target.gameObject, path + ":Button");
			int arg = handler.IndexOf('(');
			if ((arg < 0 ? target.GetType().GetMethod(handler, Type.EmptyTypes) : target.GetType().GetMethod(handler.Substring(0, arg), new[] { typeof(int) })) == null) { Debug.LogWarning("Settings: " + target.GetType().Name + " has no handler " + handler); return; }
			target.transform.Find(path).GetComponent<UI.Button>().onClick.persistent.Add(new KeyValuePair<Object, string>(target, handler));
		}

		/// <summary>"$onPointerDown"/"$onPointerUp": {"path/to/object": "Handler"}: the object's EventTrigger call to the component's public handler on pointer down or up.</summary>
		static void AddPress(Component target, string path, string handler, bool down)
		{
			AddChild(target.gameObject, path + ":EventTrigger");
			if (target.GetType().GetMethod(handler, Type.EmptyTypes) == null) { Debug.LogWarning("Settings: " + target.GetType().Name + " has no handler " + handler); return; }
			var trigger = target.transform.Find(path).GetComponent<EventSystems.EventTrigger>();
			(down ? trigger.down : trigger.up).persistent.Add(new KeyValuePair<Object, string>(target, handler));
		}

		static Type EngineType(string name)
		{
			foreach (var t in engine.GetTypes())
				if (t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) return t;
			return null;
		}

		static FieldInfo FindField(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				var f = t.GetField(name, Fields);
				if (f != null && !f.IsStatic && !f.IsLiteral) return f;
			}
			return null;
		}

		static object FromJson(JsonElement e, Type ft, object existing, string name, GameObject owner, int depth)
		{
			if (e.ValueKind == JsonValueKind.Null) return ft.IsValueType ? Activator.CreateInstance(ft) : null;
			if (ft == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (ft == typeof(bool)) return e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False ? e.GetBoolean() : Number(e) != 0;
			if (ft.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(ft, e.GetString(), true) : Enum.ToObject(ft, (long)Number(e));
			if (ft.IsPrimitive || ft == typeof(decimal))
			{
				double d = Number(e);
				bool integral = ft != typeof(float) && ft != typeof(double) && ft != typeof(decimal);
				return Convert.ChangeType(integral ? (object)(long)Math.Round(d) : d, ft, CultureInfo.InvariantCulture);
			}
			bool isList = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
			if (ft.IsArray || isList)
			{
				Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
				var items = new List<object>();
				if (IsRef(et) && e.ValueKind == JsonValueKind.Number)
					for (int i = 0; i < (int)Number(e); i++) items.Add(MakeChild(et, name + i, owner, depth));
				else
					foreach (var x in e.EnumerateArray()) items.Add(FromJson(x, et, null, name + items.Count, owner, depth + 1));
				if (ft.IsArray)
				{
					var a = Array.CreateInstance(et, items.Count);
					for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
					return a;
				}
				var l = (IList)Activator.CreateInstance(ft);
				foreach (var it in items) l.Add(it);
				return l;
			}
			if (IsRef(ft))
			{
				string n = e.ValueKind == JsonValueKind.String ? e.GetString() : name;
				// "Resources/<path>": a prefab asset, as Resources.Load gives it.
				if (n.StartsWith("Resources/")) return Resources.Load(n.Substring("Resources/".Length), ft);
				var found = n == ".." ? owner.transform.parent : owner.transform.Find(n);
				object r = found is null ? null : ft == typeof(GameObject) ? found.go : (object)found.go.GetComponent(ft);
				if (r is null && e.ValueKind == JsonValueKind.String && !IsLibrary(ft) && PlayerLoop.Find(n, false)?.GetComponent(ft) is Component sc) return sc;
				r ??= MakeChild(ft, n, owner, depth);
				if (e.ValueKind == JsonValueKind.Object && r is Component rc) ApplyJson(rc, e, rc.gameObject, depth + 1);
				return r;
			}
			if (typeof(Object).IsAssignableFrom(ft))
				return e.ValueKind == JsonValueKind.String ? Resources.Load(e.GetString(), ft) : null;
			foreach (var m in ft.GetMethods(BindingFlags.Static | BindingFlags.Public))
			{
				if (m.Name != "op_Implicit" || m.ReturnType != ft) continue;
				Type pt = m.GetParameters()[0].ParameterType;
				if (pt.IsPrimitive || pt == typeof(string)) return m.Invoke(null, new[] { FromJson(e, pt, null, name, owner, depth) });
			}
			if (e.ValueKind == JsonValueKind.Object)
			{
				object o = existing;
				if (o is null)
				{
					o = Create(ft);
					if (IsPlainData(ft) && depth < MaxDepth) FillFields(o, owner, depth + 1);
				}
				ApplyJson(o, e, owner, depth + 1);
				return o;
			}
			throw new NotSupportedException("cannot map " + e.ValueKind + " onto " + ft.Name + " " + name);
		}

		static double Number(JsonElement e)
			=> e.ValueKind == JsonValueKind.String ? double.Parse(e.GetString(), CultureInfo.InvariantCulture) : e.GetDouble();
	}
}
