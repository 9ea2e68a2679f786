// Stand-in for DOTween's Tween: runs from start to end values over stand-in time (scaled or unscaled), with loops and OnComplete (the one ease that src names is Linear).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		private static readonly List<Tween> running = new List<Tween>();

		internal object target;
		internal float duration;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool isSpeedBased;
		internal bool isIndependentUpdate;
		internal TweenCallback onComplete;
		internal float length = -1;

		private bool active = true;
		private bool started;
		private float elapsed;
		private int completedLoops;

		protected Tween(object target, float duration)
		{
			this.target = target;
			this.duration = duration;
			running.Add(this);
			PlayerLoop.OnFrame -= Tick;
			PlayerLoop.OnFrame += Tick;
			PlayerLoop.OnReset -= running.Clear;
			PlayerLoop.OnReset += running.Clear;
		}

		internal abstract void Startup();

		internal abstract void Apply(float easedPosition);

		public void Kill(bool complete = false)
		{
			if (!active)
				return;
			if (complete)
			{
				Complete();
				return;
			}
			active = false;
		}

		internal static int KillTarget(object target, bool complete)
		{
			int count = 0;
			foreach (Tween t in running.ToArray())
			{
				if (t.active && ReferenceEquals(t.target, target))
				{
					t.Kill(complete);
					count++;
				}
			}
			return count;
		}

		private static void Tick()
		{
			Exception error = null;
			foreach (Tween t in running.ToArray())
			{
				if (!t.active)
					continue;
				if (t.target is UnityEngine.Object o && o == null)
				{
					t.active = false;
					continue;
				}
				try
				{
					t.Step(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
				}
				catch (Exception e)
				{
					t.active = false;
					error = error ?? e;
				}
			}
			running.RemoveAll(t => !t.active);
			if (error != null)
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
		}

		private void EnsureStarted()
		{
			if (started)
				return;
			started = true;
			Startup();
			// Only path tweens set length, so speed-based timing works only for them here; DOTween
			// turns any tween's speed into a duration from its start-to-end distance.
			if (isSpeedBased && length >= 0)
				duration = duration > 0 ? length / duration : 0;
		}

		private void Step(float dt)
		{
			EnsureStarted();
			elapsed += dt;
			if (duration <= 0)
			{
				Complete();
				return;
			}
			while (elapsed >= duration)
			{
				completedLoops++;
				if (loops >= 0 && completedLoops >= Math.Max(loops, 1))
				{
					Complete();
					return;
				}
				elapsed -= duration;
			}
			float t = elapsed / duration;
			if (loopType == LoopType.Yoyo && completedLoops % 2 == 1)
				t = 1 - t;
			Apply(t);
		}

		private void Complete()
		{
			EnsureStarted();
			active = false;
			bool backAtStart = loopType == LoopType.Yoyo && loops > 1 && loops % 2 == 0;
			Apply(backAtStart ? 0 : 1);
			if (onComplete != null)
				onComplete();
		}
	}
}
