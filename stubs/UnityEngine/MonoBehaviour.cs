// Stands in for part of the Unity engine: MonoBehaviour (coroutines started and stopped, Invoke, print).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (destroyed || go is null || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			c.Run();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (var c in coroutines.ToArray()) c.Stop();
		}

		public void Invoke(string methodName, float time) => PlayerLoop.AddInvoke(this, methodName, time);

		public static void print(object message) => Debug.Log(message);
	}
}
