// Stands in for part of the Unity engine: MonoBehaviour (coroutines, Invoke, print).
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

		public void StopCoroutine(Coroutine routine) => routine?.Stop();

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var c in coroutines.ToArray())
				if (c.Routine == routine) c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (var c in coroutines.ToArray()) c.Stop();
		}

		public void Invoke(string methodName, float time) => PlayerLoop.AddInvoke(this, methodName, time, -1f);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => PlayerLoop.AddInvoke(this, methodName, time, repeatRate);

		public void CancelInvoke() => PlayerLoop.CancelInvoke(this, null);

		public void CancelInvoke(string methodName) => PlayerLoop.CancelInvoke(this, methodName);

		public bool IsInvoking(string methodName) => PlayerLoop.IsInvoking(this, methodName);

		public static void print(object message) => Debug.Log(message);
	}
}
