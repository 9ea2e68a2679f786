// Stands in for part of the Unity engine: the player loop, driven by the player stand-in and the tests (host API).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>
		/// Every frame advances time by this fixed step, unlike Unity, where frame time varies with
		/// the real frame rate.
		/// </summary>
		public const float DeltaTime = 1f / 30f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]>();
		static readonly Dictionary<string, List<(Type parent, Type child)>> sceneChildren = new Dictionary<string, List<(Type, Type)>>();

		/// <summary>Raised once a frame after coroutines and before LateUpdate (DOTween ticks here).</summary>
		public static event Action OnFrame;

		/// <summary>Raised by Reset after the engine state is cleared.</summary>
		public static event Action OnReset;

		/// <summary>Exceptions thrown by game code inside messages and coroutines (logged and swallowed, as Unity does).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static string SceneName { get; private set; }
		public static bool QuitRequested { get; private set; }

		public static void Reset()
		{
			foreach (var g in Roots) Activation.DestroyTree(g);
			foreach (var g in objects.ToArray()) Activation.MarkDestroyed(g);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			loads.Clear();
			SceneName = null;
			QuitRequested = false;
			Time.Reset();
			Random.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			Animator.Reset();
			Physics.Reset();
			OnReset?.Invoke();
			Exceptions.Clear();
		}

		/// <summary>The roots of a scene, one per type; "*" registers the roots of every scene not registered by name.</summary>
		public static void RegisterScene(string sceneName, params Type[] rootComponents)
		{
			scenes[sceneName] = rootComponents;
			sceneChildren.Remove(sceneName);
		}

		/// <summary>Child objects (one per type, named after it) created under the scene's root of type parentRoot.</summary>
		public static void RegisterChildren(string sceneName, Type parentRoot, params Type[] childComponents)
		{
			if (!sceneChildren.TryGetValue(sceneName, out var list)) sceneChildren[sceneName] = list = new List<(Type, Type)>();
			foreach (var t in childComponents) list.Add((parentRoot, t));
		}

		public static void LoadScene(string name)
		{
			string key = scenes.ContainsKey(name) ? name : "*";
			if (!scenes.TryGetValue(key, out var types))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
				return;
			}
			// The new scene is built and activated within this call, unlike Unity's LoadScene,
			// which finishes loading in the next frame.
			foreach (var g in Roots)
				if (!g.dontDestroy) Activation.DestroyTree(g);
			SceneName = name;
			var roots = new List<GameObject>();
			var comps = new List<Component>();
			foreach (var t in types)
			{
				var g = new GameObject(t.Name, false, true) { activeSelfFlag = false };
				roots.Add(g);
				comps.Add(g.AddComponent(t));
			}
			if (sceneChildren.TryGetValue(key, out var children))
				foreach (var (parent, t) in children)
				{
					int i = Array.IndexOf(types, parent);
					if (i < 0) throw new ArgumentException(parent.Name + " is not a root of scene " + name);
					var g = new GameObject(t.Name, false, true);
					g.transform.parentT = roots[i].transform;
					roots[i].transform.children.Add(g.transform);
					comps.Add(g.AddComponent(t));
				}
			foreach (var c in comps) Placeholders.Fill(c);
			foreach (var c in comps) Placeholders.ApplySettings(c);
			foreach (var g in roots) g.activeSelfFlag = true;
			foreach (var g in roots) Activation.Activate(g);
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			var op = new AsyncOperation { framesLeft = AsyncOperation.AsyncFrames };
			op.completed = () => LoadScene(name);
			loads.Add(op);
			return op;
		}

		public static void Frame()
		{
			Time.Advance(DeltaTime);
			for (int pass = 0; pass < 8; pass++)
			{
				bool any = false;
				foreach (var mb in behaviours.ToArray())
					if (!mb.started && mb.awoken && Live(mb))
					{
						mb.started = true;
						any = true;
						Messages.Call(mb, "Start");
					}
				if (!any) break;
			}
			// FixedUpdate runs exactly once per frame, unlike Unity, which runs it zero or more
			// times a frame on its own fixed timestep.
			Send("FixedUpdate");
			Physics.Contacts();
			Send("Update");
			foreach (var c in coroutines.ToArray())
				if (c.Ready(false)) c.Run();
			Animator.UpdateAll();
			RunInvokes();
			foreach (var op in loads.ToArray())
			{
				op.Tick();
				if (op.isDone) loads.Remove(op);
			}
			try { OnFrame?.Invoke(); }
			catch (Exception e) { Report(e); }
			Send("LateUpdate");
			foreach (var c in coroutines.ToArray())
				if (c.Ready(true)) c.Run();
			foreach (var d in destroys.ToArray())
				if (d.at <= Time.time)
				{
					destroys.Remove(d);
					if (!d.obj.destroyed) d.obj.DestroyNow();
				}
			PlayerPrefs.Flush();
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		public static void RunSeconds(float unscaledSeconds)
		{
			float end = Time.unscaledTime + unscaledSeconds - DeltaTime * 0.5f;
			while (Time.unscaledTime < end && !QuitRequested) Frame();
		}

		public static IReadOnlyList<GameObject> Roots
		{
			get
			{
				var list = new List<GameObject>();
				foreach (var g in objects)
					if (!g.destroyed && g.transform.parentT is null && !g.isAsset) list.Add(g);
				return list;
			}
		}

		public static GameObject FindActive(string name) => Find(name, true);

		public static void Quit()
		{
			QuitRequested = true;
			SendAll("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void Pause(bool paused) => SendAll("OnApplicationPause", paused);

		static void SendAll(string message, params object[] args)
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Messages.Call(mb, message, args);
		}

		/// <summary>Sends a message (for example OnTriggerEnter with a Collider) to every MonoBehaviour on the object.</summary>
		public static void Send(GameObject target, string message, params object[] args)
		{
			if (!target) return;
			foreach (var c in target.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Messages.Call(mb, message, args);
		}

		static void Send(string message, params object[] args)
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.started && Live(mb)) Messages.Call(mb, message, args);
		}

		static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabledFlag && mb.gameObject.activeInHierarchy;

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		internal static void Forget(Object o)
		{
			if (o is GameObject g) objects.Remove(g);
			else if (o is MonoBehaviour mb) behaviours.Remove(mb);
		}

		internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.time + Math.Max(0f, t)));

		internal static void AddInvoke(MonoBehaviour mb, string method, float time) => invokes.Add((mb, method, Time.time + time));

		static void RunInvokes()
		{
			foreach (var inv in invokes.ToArray())
			{
				if (inv.at > Time.time || !invokes.Contains(inv)) continue;
				invokes.Remove(inv);
				if (inv.mb.destroyed) continue;
				Messages.Call(inv.mb, inv.method);
			}
		}

		internal static IEnumerable<GameObject> Walk(bool includeInactive)
		{
			var stack = new Stack<GameObject>();
			var roots = Roots;
			for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
			while (stack.Count > 0)
			{
				var g = stack.Pop();
				if (g.destroyed || !includeInactive && !g.activeSelfFlag) continue;
				yield return g;
				var ch = g.transform.children;
				for (int i = ch.Count - 1; i >= 0; i--) stack.Push(ch[i].go);
			}
		}

		internal static GameObject Find(string name, bool activeOnly)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (name.Contains('/'))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				foreach (var r in Roots)
				{
					if (r.objName != first) continue;
					var t = slash < 0 ? r.transform : r.transform.Find(path.Substring(slash + 1));
					if (!(t is null) && (!activeOnly || t.go.activeInHierarchy)) return t.go;
				}
				if (name.StartsWith("/")) return null;
				foreach (var g in Walk(!activeOnly))
				{
					var t = g.transform.Find(name);
					if (!(t is null) && (!activeOnly || t.go.activeInHierarchy)) return t.go;
				}
				return null;
			}
			foreach (var g in Walk(!activeOnly))
				if (g.objName == name) return g;
			return null;
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (var g in Walk(false))
				foreach (var c in g.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			if (type == typeof(GameObject)) foreach (var g in Walk(false)) return g;
			return null;
		}

		internal static int RootIndex(GameObject g)
		{
			var roots = Roots;
			for (int i = 0; i < roots.Count; i++)
				if (ReferenceEquals(roots[i], g)) return i;
			return 0;
		}
	}
}
