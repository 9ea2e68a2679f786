// Stands in for part of the Unity engine: PlayerPrefs, kept in a JSON file ($UNITY_PLAYERPREFS_DIR or ~/.local/share/unityplayer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static bool dirty;
		static bool hooked;

		internal static string FilePath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "unityplayer");
				return Path.Combine(dir, "PlayerPrefs.json");
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!hooked)
				{
					hooked = true;
					AppDomain.CurrentDomain.ProcessExit += (s, e) => Flush();
				}
				string path = FilePath;
				if (!File.Exists(path)) return values;
				try
				{
					using var doc = JsonDocument.Parse(File.ReadAllText(path));
					foreach (var kind in doc.RootElement.EnumerateObject())
						foreach (var p in kind.Value.EnumerateObject())
							values[p.Name] = kind.Name == "int" ? p.Value.GetInt32() : kind.Name == "float" ? p.Value.GetSingle() : (object)p.Value.GetString();
				}
				catch (Exception e)
				{
					Debug.LogError("PlayerPrefs file unreadable: " + e.Message);
				}
				return values;
			}
		}

		static void Set(string key, object v)
		{
			Values[key] = v;
			dirty = true;
		}

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");

		/// <summary>
		/// Unlike Unity's PlayerPrefs, this stub has no GetFloat or DeleteKey, and a key written
		/// with SetFloat gives the default through GetInt.
		/// </summary>
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static void DeleteAll()
		{
			Values.Clear();
			dirty = true;
		}

		public static void Save()
		{
			dirty = true;
			Flush();
		}

		internal static void Flush()
		{
			if (!dirty || values == null) return;
			dirty = false;
			var ints = new SortedDictionary<string, int>();
			var floats = new SortedDictionary<string, float>();
			var strings = new SortedDictionary<string, string>();
			foreach (var kv in values)
			{
				if (kv.Value is int i) ints[kv.Key] = i;
				else if (kv.Value is float f) floats[kv.Key] = f;
				else strings[kv.Key] = (string)kv.Value;
			}
			string path = FilePath;
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				string tmp = path + ".tmp";
				File.WriteAllText(tmp, JsonSerializer.Serialize(new Dictionary<string, object> { ["int"] = ints, ["float"] = floats, ["string"] = strings }, new JsonSerializerOptions { WriteIndented = true }));
				File.Move(tmp, path, true);
			}
			catch (Exception e)
			{
				Debug.LogError("PlayerPrefs not saved: " + e.Message);
			}
		}

		internal static void Reset()
		{
			values = new Dictionary<string, object>();
			dirty = false;
			try { File.Delete(FilePath); } catch (IOException) { }
			if (!hooked)
			{
				hooked = true;
				AppDomain.CurrentDomain.ProcessExit += (s, e) => Flush();
			}
		}
	}
}
