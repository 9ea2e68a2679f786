// Stands in for the company SDK: game events raised by the SDK and the listeners the game adds.
using System;
using System.Collections.Generic;

public class LGameEvent
{
}

public class LItemCountChangeEvent : LGameEvent
{
	public int itemId;
	// The change in count (new count - old count).
	public int nums;
}

public static class LGameEventDispatcher
{
	static readonly Dictionary<string, List<Action<object, LGameEvent>>> listeners = new Dictionary<string, List<Action<object, LGameEvent>>>();

	public static void addListener(string eventName, Action<object, LGameEvent> listener)
	{
		List<Action<object, LGameEvent>> list;
		if (!listeners.TryGetValue(eventName, out list))
		{
			list = new List<Action<object, LGameEvent>>();
			listeners[eventName] = list;
		}
		list.Add(listener);
	}

	internal static void dispatchEvent(string eventName, object sender, LGameEvent e)
	{
		List<Action<object, LGameEvent>> list;
		if (listeners.TryGetValue(eventName, out list))
		{
			foreach (Action<object, LGameEvent> listener in list.ToArray())
			{
				listener(sender, e);
			}
		}
	}

	internal static void Clear()
	{
		listeners.Clear();
	}
}
