// Stand-in for UnityEngine.Events: UnityAction and UnityEvent, whose listeners really run on Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		// Persistent calls, as a prefab's inspector wiring holds them: a target and its public handler's name.
		internal readonly List<KeyValuePair<Object, string>> persistent = new List<KeyValuePair<Object, string>>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (var p in persistent.ToArray())
				if (p.Key) Call(p.Key, p.Value);
			foreach (UnityAction call in listeners.ToArray())
				call();
		}

		// "Handler" or, for a call with a static int argument, "Handler(2)".
		static void Call(Object target, string handler)
		{
			int i = handler.IndexOf('(');
			if (i < 0) { target.GetType().GetMethod(handler, System.Type.EmptyTypes).Invoke(target, null); return; }
			target.GetType().GetMethod(handler.Substring(0, i), new[] { typeof(int) })
				.Invoke(target, new object[] { int.Parse(handler.Substring(i + 1, handler.Length - i - 2)) });
		}
	}
}
