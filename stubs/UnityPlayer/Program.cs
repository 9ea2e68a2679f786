// Stands in for the Unity player: loads the first scene, runs frames and takes typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class UnityPlayer
{
	public const string FirstScene = "Main";

	/// <summary>The scenes' root objects, as the game's scenes would hold them.</summary>
	public static void RegisterScenes()
	{
		PlayerLoop.RegisterScene(FirstScene, typeof(DontDestroy), typeof(UIStart), typeof(SoundManager), typeof(EnargyManager),
			typeof(Canvas3DManager), typeof(ImageManager), typeof(LoadMain));
		PlayerLoop.RegisterChildren(FirstScene, typeof(DontDestroy), typeof(InitSet), typeof(ShowGiftBox));
		PlayerLoop.RegisterScene("UI", typeof(GameManager), typeof(SelectManager), typeof(SelectGroundCamera));
		PlayerLoop.RegisterChildren("UI", typeof(GameManager), typeof(DataManager));
		PlayerLoop.RegisterScene("Data", typeof(PlayerManager));
		PlayerLoop.RegisterChildren("Data", typeof(PlayerManager), typeof(LevelManger));
		PlayerLoop.RegisterScene("Clear");
		// Any other name is a chapter scene: its ground and its enemy spawner (Settings/GroundBoard.json, EnemyCreat.json).
		PlayerLoop.RegisterScene("*", typeof(SceneManager), typeof(CameraManager), typeof(Player), typeof(StoryDialogMgr), typeof(GroundBoard), typeof(EnemyCreat));
	}

	/// <summary>Loads the first scene and runs frames until the main menu shows (at most a minute of game time).</summary>
	public static bool Boot()
	{
		RegisterScenes();
		PlayerLoop.LoadScene(FirstScene);
		for (int i = 0; i < 60 * 30 && !MainMenuShown(); i++) PlayerLoop.Frame();
		PlayerLoop.RunSeconds(5f);
		return MainMenuShown();
	}

	static bool MainMenuShown()
	{
		var open = OpenPanels().Select(PanelName).ToList();
		return open.Contains("PanelMain") && !open.Contains("PanelLoading");
	}

	/// <summary>`wait` keeps the wall clock's pace in the program; tests run frames unpaced.</summary>
	public static bool RealTime;

	public static int Main(string[] args)
	{
		RealTime = true;
		// The engine seeds Random from the clock at start; tests keep the fixed seed.
		UnityEngine.Random.seed = Environment.TickCount;
		AndroidJavaClass.OnExit = () => { PlayerLoop.Quit(); Environment.Exit(0); };
		PlayerLoop.OnFrame += PrintTips;
		Boot();
		if (!Console.IsInputRedirected) Console.WriteLine(Screen());
		bool any = false;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			any = true;
			if (!Run(line)) break;
		}
		if (!any && Console.IsInputRedirected) Console.WriteLine(Screen());
		PlayerLoop.Quit();
		return 0;
	}

	/// <summary>Runs one typed command; false after quit.</summary>
	public static bool Run(string line)
	{
		try { return Command(line); }
		catch (Exception e)
		{
			// As Unity's event system does, a handler's exception is logged and the player goes on.
			Debug.LogException(e.InnerException ?? e);
			return true;
		}
	}

	static bool Command(string line)
	{
		string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string cmd = parts[0].ToLowerInvariant();
		switch (cmd)
		{
			case "quit":
				return false;
			case "screen":
				Console.WriteLine(Screen());
				break;
			case "wait":
				float s;
				if (parts.Length < 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) s = 1f;
				var wallEnd = DateTime.UtcNow.AddSeconds(RealTime ? s : 0);
				for (int i = 0; i < (int)Math.Round(s / PlayerLoop.DeltaTime) && !PlayerLoop.QuitRequested; i++)
				{
					PlayerLoop.Frame();
					// Frames keep the wall clock's pace, as the engine's player does, so real-clock timers (stamina) run too.
					var due = wallEnd.AddSeconds(-(s - (i + 1) * PlayerLoop.DeltaTime)) - DateTime.UtcNow;
					if (RealTime && due > TimeSpan.Zero) System.Threading.Thread.Sleep(due);
				}
				break;
			case "click":
				if (parts.Length < 2) { Console.WriteLine("usage: click NAME"); break; }
				Console.WriteLine(Click(line.Substring(line.IndexOf(' ') + 1).Trim()) ? "clicked " + parts[1] : "no active object or handler named " + parts[1]);
				PlayerLoop.RunSeconds(1f);
				break;
			case "hold":
				// A held press: pointer down on the active object of that name, frames, pointer up.
				var pressed = parts.Length < 2 ? null : PlayerLoop.FindActive(parts[1]);
				if (pressed == null) { Console.WriteLine("usage: hold NAME SECONDS (an active object)"); break; }
				float held;
				if (parts.Length < 3 || !float.TryParse(parts[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out held)) held = 1f;
				var press = new PointerEventData(EventSystem.current) { position = Vector2.zero };
				foreach (var h in pressed.GetComponents<IPointerDownHandler>()) h.OnPointerDown(press);
				// As the event system does, the drag handler at or above the pressed object is told a drag may begin.
				(pressed.GetComponentInParent<IDragHandler>() as IInitializePotentialDragHandler)?.OnInitializePotentialDrag(press);
				PlayerLoop.RunSeconds(held);
				foreach (var h in pressed.GetComponents<IPointerUpHandler>()) h.OnPointerUp(press);
				Console.WriteLine("held " + parts[1]);
				PlayerLoop.RunSeconds(1f);
				break;
			case "copy":
				// Text the user copied elsewhere: the device clipboard the SDK reads.
				SdkTest.Clipboard = parts.Length < 2 ? "" : line.Substring(line.IndexOf(' ') + 1).Trim();
				break;
			case "type":
				if (parts.Length < 3) { Console.WriteLine("usage: type NAME TEXT"); break; }
				var go = PlayerLoop.FindActive(parts[1]);
				var input = go != null ? go.GetComponent<InputField>() : null;
				if (input == null) { Console.WriteLine("no active input field named " + parts[1]); break; }
				input.text = parts[2];
				PlayerLoop.Frame();
				break;
			default:
				Console.WriteLine("commands: click NAME, hold NAME SECONDS, wait SECONDS, type NAME TEXT, copy TEXT, screen, quit");
				break;
		}
		return true;
	}

	/// <summary>A click on the active object of that name, or an open panel's public handler of that name.</summary>
	public static bool Click(string name)
	{
		var go = PlayerLoop.FindActive(name);
		if (go != null)
		{
			var data = new PointerEventData(EventSystem.current) { position = Vector2.zero };
			foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
			foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
			foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
			return true;
		}
		foreach (var panel in OpenPanels())
			foreach (var mb in panel.GetComponents<MonoBehaviour>())
			{
				var m = mb.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
				if (m == null) continue;
				m.Invoke(mb, null);
				return true;
			}
		return false;
	}

	static readonly HashSet<string> panelNames = new HashSet<string>(Enum.GetNames(typeof(EnumUIType)));

	static string PanelName(GameObject g) => g.name.Replace("(Clone)", "").Trim();

	/// <summary>The open panels: active objects named after a UI page.</summary>
	public static List<GameObject> OpenPanels()
	{
		var list = new List<GameObject>();
		foreach (var root in PlayerLoop.Roots)
			foreach (var t in root.GetComponentsInChildren<Transform>())
				if (t.gameObject.activeInHierarchy && panelNames.Contains(PanelName(t.gameObject))) list.Add(t.gameObject);
		return list;
	}

	/// <summary>The open panels with the texts they show and the buttons that can be clicked.</summary>
	public static string Screen()
	{
		var sb = new StringBuilder("== screen ==\n");
		foreach (var panel in OpenPanels())
		{
			sb.Append('[').Append(PanelName(panel)).Append("]\n");
			foreach (var text in panel.GetComponentsInChildren<Text>())
				if (!string.IsNullOrEmpty(text.text)) sb.Append("  ").Append(text.name).Append(": ").Append(text.text.Replace("\n", " ")).Append('\n');
			var buttons = panel.GetComponentsInChildren<Button>().Select(b => b.name).Distinct().ToList();
			if (buttons.Count > 0) sb.Append("  buttons: ").Append(string.Join(", ", buttons)).Append('\n');
		}
		// The story dialog's current line, on the 3D canvas (Canvas3DManager) beside the UI pages.
		var dialog = PanelDialog.self;
		if (dialog != null && dialog.textDialog.gameObject.activeInHierarchy && dialog.textDialog.text.Length > 0) sb.Append("[dialog] ").Append(dialog.textDialog.text).Append('\n');
		// The floating word tips shown over every screen.
		foreach (var root in PlayerLoop.Roots)
			foreach (var tip in root.GetComponentsInChildren<ShowWordTips>())
				if (tip.wordTip != null && !string.IsNullOrEmpty(tip.wordTip.text)) sb.Append("[tip] ").Append(tip.wordTip.text).Append('\n');
		return sb.ToString();
	}

	static HashSet<string> tipsShown = new HashSet<string>();

	/// <summary>Prints a word tip (floating, or a panel's own textTips) as it shows: a short one (0.5 s) is gone before `screen` can look.</summary>
	static void PrintTips()
	{
		var now = new HashSet<string>();
		foreach (var root in PlayerLoop.Roots)
			foreach (var text in root.GetComponentsInChildren<Text>())
				if ((text.name == "textTips" || text.GetComponentInParent<ShowWordTips>() != null) && !string.IsNullOrEmpty(text.text)) now.Add(text.text);
		foreach (var tip in now)
			if (!tipsShown.Contains(tip)) Console.WriteLine("[tip] " + tip);
		tipsShown = now;
	}
}
