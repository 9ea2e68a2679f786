// Stand-in for UnityEngine.AndroidJavaObject / AndroidJavaClass: there is no Android runtime; only the game's KdTool classes answer (getBlack 0, toast prints, exit ends the player), any other call throws.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		static readonly Dictionary<string, object> answers = new Dictionary<string, object>();

		// Texts shown by toast, in order (tests read them).
		public static readonly List<string> Toasts = new List<string>();

		// What "exit" does; the player stand-in or a test may replace it.
		public static Action OnExit = () => Environment.Exit(0);

		protected readonly string className;

		static AndroidJavaObject() { PlayerLoop.OnReset += ResetStatic; }

		protected AndroidJavaObject(string className)
		{
			this.className = className;
		}

		static bool IsKdTool(string name) { return name == "com.kdivs.KdTool" || name == "com.selrobex.KdTool"; }

		// Tests only: the answer a static Java method gives from now on (e.g. getBlack 1 opens the ad-watch gate).
		public static void SetStaticAnswer(string className, string methodName, object value)
		{
			answers[className + "." + methodName] = value;
		}

		// Back to the stand-in's own answers (getBlack 0) and no toasts; PlayerLoop.Reset calls it.
		static void ResetStatic()
		{
			answers.Clear();
			Toasts.Clear();
		}

		public void CallStatic(string methodName, params object[] args)
		{
			object answer;
			if (answers.TryGetValue(className + "." + methodName, out answer))
				return;
			if (IsKdTool(className) && methodName == "toast")
			{
				string text = args.Length > 0 ? Convert.ToString(args[0]) : "";
				Toasts.Add(text);
				Console.WriteLine("[toast] " + text);
				return;
			}
			if (IsKdTool(className) && methodName == "exit")
			{
				OnExit();
				return;
			}
			throw NoSuch(methodName);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			object answer;
			if (answers.TryGetValue(className + "." + methodName, out answer))
				return (ReturnType)Convert.ChangeType(answer, typeof(ReturnType));
			if (IsKdTool(className) && methodName == "getBlack")
				return (ReturnType)Convert.ChangeType(0, typeof(ReturnType));
			throw NoSuch(methodName);
		}

		Exception NoSuch(string methodName)
		{
			return new InvalidOperationException("java.lang.NoSuchMethodError: no Android runtime for " + className + "." + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
