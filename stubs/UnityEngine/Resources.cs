// Stands in for part of the Unity engine: Resources.Load (text files from Resources/, blank placeholders for other assets) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data = new byte[0];

		public TextAsset() { }

		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }

		internal TextAsset(string name, byte[] data)
		{
			objName = name;
			this.data = data;
		}

		public string text => Encoding.UTF8.GetString(data);

		public override string ToString() => text;
	}

	public static class Resources
	{
		static readonly string[] textExtensions = { "", ".txt", ".json", ".xml", ".bytes", ".csv" };
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<(string, Type), Type> gameTypes = new Dictionary<(string, Type), Type>();
		static readonly Assembly engine = typeof(Object).Assembly;

		public static Object Load(string path) => Load(path, typeof(Object));

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path)) return null;
			Type type = systemTypeInstance ?? typeof(Object);
			path = path.Replace('\\', '/').Trim('/');
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				var ta = LoadText(path);
				if (ta != null || type == typeof(TextAsset)) return ta;
			}
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				// Any path yields a GameObject, made on first request even with no file behind it,
				// where Unity's Resources.Load gives null for a missing asset.
				var go = Prefab(path);
				if (type == typeof(Object) || type == typeof(GameObject)) return go;
				var c = go.GetComponent(type);
				if (c is null && !type.IsAbstract)
				{
					// A prefab lacking the requested component gets one added here; Unity gives
					// null instead.
					c = go.AddComponent(type);
					if (!Placeholders.IsLibrary(type))
					{
						Placeholders.Fill(c);
						Placeholders.ApplySettings(c);
					}
				}
				return c;
			}
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			string key = type.FullName + ":" + path;
			if (!assets.TryGetValue(key, out var o) || o.destroyed)
			{
				o = (Object)Activator.CreateInstance(type, true);
				o.objName = LastSegment(path);
				assets[key] = o;
			}
			return o;
		}

		static string LastSegment(string path) => path.Substring(path.LastIndexOf('/') + 1);

		static TextAsset LoadText(string path)
		{
			string key = "text:" + path;
			if (assets.TryGetValue(key, out var o)) return (TextAsset)o;
			string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (var ext in textExtensions)
			{
				if (!File.Exists(basePath + ext)) continue;
				var ta = new TextAsset(LastSegment(path), File.ReadAllBytes(basePath + ext));
				assets[key] = ta;
				return ta;
			}
			return null;
		}

		static GameObject Prefab(string path)
		{
			string key = "prefab:" + path;
			if (assets.TryGetValue(key, out var o) && !o.destroyed) return (GameObject)o;
			string name = LastSegment(path);
			var go = new GameObject(name, true, true);
			assets[key] = go;
			Type t = GameComponentType(name);
			// A prefab whose component sits on a child has its layout in Settings/<its path>.json.
			bool layout = path != name && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", "Settings", path + ".json"));
			if (t != null && !layout)
			{
				var c = go.AddComponent(t);
				Placeholders.Fill(c);
				Placeholders.ApplySettings(c);
			}
			else Placeholders.ApplySettings(go.transform, go, layout ? path : name);
			return go;
		}

		internal static Type GameComponentType(string name) => GameType(name, typeof(MonoBehaviour));

		/// <summary>The game's class of that name deriving from baseType (a component, or a StateMachineBehaviour).</summary>
		internal static Type GameType(string name, Type baseType)
		{
			if (gameTypes.TryGetValue((name, baseType), out var found)) return found;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm == engine || asm.IsDynamic) continue;
				string an = asm.GetName().Name;
				if (an.StartsWith("System") || an.StartsWith("Microsoft") || an == "netstandard" || an == "mscorlib") continue;
				Type[] types;
				try { types = asm.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (var t in types)
					if (t != null && t.Name == name && baseType.IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition && !Placeholders.IsLibrary(t))
					{
						found = t;
						break;
					}
				if (found != null) break;
			}
			gameTypes[(name, baseType)] = found;
			return found;
		}

		internal static void Reset() => assets.Clear();
	}
}
