// Stands in for part of the Unity engine: Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public class AsyncOperation
	{
		internal int framesLeft;
		internal bool done;
		internal Action completed;

		public bool isDone => done;
		public float progress => done ? 1f : framesLeft >= AsyncFrames ? 0f : 0.9f * (AsyncFrames - framesLeft) / AsyncFrames;

		/// <summary>
		/// Every operation here finishes after this fixed number of Tick calls, unlike Unity, where
		/// the time depends on the work being loaded.
		/// </summary>
		internal const int AsyncFrames = 3;

		internal void Tick()
		{
			if (done) return;
			if (framesLeft > 0) framesLeft--;
			if (framesLeft <= 0)
			{
				done = true;
				completed?.Invoke();
			}
		}
	}

	public sealed class Coroutine
	{
		enum Wait { None, NextFrame, Seconds, EndOfFrame, Child, Async }

		readonly MonoBehaviour owner;
		internal readonly IEnumerator Routine;
		internal bool done;
		Wait wait;
		int yieldFrame;
		float resumeAt;
		AsyncOperation async;
		readonly List<Coroutine> waiters = new List<Coroutine>();

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			Routine = routine;
			owner.coroutines.Add(this);
			PlayerLoop.coroutines.Add(this);
		}

		internal void Run()
		{
			if (done) return;
			wait = Wait.None;
			object y;
			try
			{
				if (!Routine.MoveNext()) { Finish(); return; }
				y = Routine.Current;
			}
			catch (Exception e)
			{
				PlayerLoop.Report(e);
				Finish();
				return;
			}
			if (done) return;
			yieldFrame = Time.frameCount;
			switch (y)
			{
				case WaitForSeconds ws:
					wait = Wait.Seconds;
					resumeAt = Time.time + ws.seconds;
					break;
				case WaitForEndOfFrame _:
					wait = Wait.EndOfFrame;
					break;
				case Coroutine c:
					WaitFor(c);
					break;
				case IEnumerator e:
					if (owner.destroyed || !owner.gameObject.activeInHierarchy) { Finish(); return; }
					var child = new Coroutine(owner, e);
					child.Run();
					WaitFor(child);
					break;
				case AsyncOperation op:
					wait = Wait.Async;
					async = op;
					break;
				default:
					wait = Wait.NextFrame;
					break;
			}
		}

		void WaitFor(Coroutine c)
		{
			if (c.done) { wait = Wait.NextFrame; return; }
			wait = Wait.Child;
			c.waiters.Add(this);
		}

		internal bool Ready(bool endOfFrame)
		{
			if (done) return false;
			if (endOfFrame) return wait == Wait.EndOfFrame;
			if (Time.frameCount <= yieldFrame) return false;
			switch (wait)
			{
				case Wait.NextFrame: return true;
				case Wait.Seconds: return Time.time >= resumeAt;
				case Wait.Async: return async.isDone;
				default: return false;
			}
		}

		void Finish()
		{
			if (done) return;
			done = true;
			owner.coroutines.Remove(this);
			PlayerLoop.coroutines.Remove(this);
			foreach (var w in waiters.ToArray())
				if (!w.done) w.Run();
			waiters.Clear();
		}

		internal void Stop()
		{
			if (done) return;
			done = true;
			owner.coroutines.Remove(this);
			PlayerLoop.coroutines.Remove(this);
			waiters.Clear();
		}
	}
}
