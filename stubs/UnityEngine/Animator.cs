// Stand-in for UnityEngine.Animator: keeps its parameters and the state last played (its first state again when its object is switched back on), and runs the StateMachineBehaviours of that state from a state→behaviour map that the settings of its object hold (there is no controller asset).
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace UnityEngine
{
	public enum AnimatorUpdateMode
	{
		Normal
	}

	public class Animator : Behaviour
	{
		// The controller's states with the behaviours each carries, "State:Class,Class", as the settings of the carrying object give them.
		string[] states = new string[0];

		internal static readonly List<Animator> all = new List<Animator>();

		// Per animator, apart from the fields Instantiate copies: each state's behaviour instances, the state entered last and its play.
		static readonly Dictionary<Animator, (Dictionary<string, StateMachineBehaviour[]> behaviours, string entered, int play)> running
			= new Dictionary<Animator, (Dictionary<string, StateMachineBehaviour[]>, string, int)>();

		public Animator() { all.Add(this); }

		// Immutable, so that an Instantiate copy that shares it cannot change this animator's values.
		ImmutableDictionary<string, object> parameters = ImmutableDictionary<string, object>.Empty;
		string state = "";
		float stateBaseTime;
		float stateBaseClock;
		float playSpeed = 1f;
		int plays;
		bool disabled;

		// Without clips every state is taken to last one second.
		const float StateLength = 1f;

		float Clock() { return Time.time; }

		float CurrentNormalizedTime() { return stateBaseTime + (Clock() - stateBaseClock) * playSpeed / StateLength; }

		void Rebase()
		{
			stateBaseTime = CurrentNormalizedTime();
			stateBaseClock = Clock();
		}

		public float speed
		{
			get { return playSpeed; }
			set { Rebase(); playSpeed = value; }
		}

		public AnimatorUpdateMode updateMode { get; set; }

		public void Play(string stateName)
		{
			Play(stateName, -1, float.NegativeInfinity);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			if (float.IsNegativeInfinity(normalizedTime))
			{
				if (stateName == state)
					return;
				normalizedTime = 0f;
			}
			state = stateName;
			plays++;
			stateBaseTime = normalizedTime;
			stateBaseClock = Clock();
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(state, CurrentNormalizedTime());
		}

		public void SetFloat(string name, float value) { parameters = parameters.SetItem(name, value); }
		public void SetInteger(string name, int value) { parameters = parameters.SetItem(name, value); }
		public void SetBool(string name, bool value) { parameters = parameters.SetItem(name, value); }

		public T[] GetBehaviours<T>() where T : StateMachineBehaviour
		{
			List<T> found = new List<T>();
			foreach (var list in Behaviours().Values)
				foreach (var b in list)
					if (b is T t)
						found.Add(t);
			return found.ToArray();
		}

		Dictionary<string, StateMachineBehaviour[]> Behaviours()
		{
			if (running.TryGetValue(this, out var r)) return r.behaviours;
			var map = new Dictionary<string, StateMachineBehaviour[]>();
			foreach (string entry in states)
			{
				string[] parts = entry.Split(':');
				map[parts[0]] = Array.ConvertAll(parts[1].Split(','), n => (StateMachineBehaviour)Activator.CreateInstance(Resources.GameType(n.Trim(), typeof(StateMachineBehaviour))));
			}
			running[this] = (map, null, 0);
			return map;
		}

		/// <summary>One animator update: on a newly played state the last one's behaviours exit and its own enter; otherwise they update.</summary>
		void Tick()
		{
			var map = Behaviours();
			var r = running[this];
			var info = GetCurrentAnimatorStateInfo(0);
			StateMachineBehaviour[] list;
			if (r.entered == state && r.play == plays)
			{
				if (map.TryGetValue(state, out list))
					foreach (var b in list) b.OnStateUpdate(this, info, 0);
				return;
			}
			running[this] = (map, state, plays);
			if (r.entered != null && map.TryGetValue(r.entered, out list))
				foreach (var b in list) b.OnStateExit(this, new AnimatorStateInfo(r.entered, 1f), 0);
			if (map.TryGetValue(state, out list))
				foreach (var b in list) b.OnStateEnter(this, info, 0);
		}

		/// <summary>An object switched off and on again starts over in the controller's first state, as an animator that does not keep its state does.</summary>
		internal void Disabled() { disabled = true; }

		internal void Enabled()
		{
			if (!disabled || states.Length == 0) return;
			disabled = false;
			Play(states[0].Split(':')[0], -1, 0f);
		}

		/// <summary>Updates every enabled animator of an active object, after the scripts' Update.</summary>
		internal static void UpdateAll()
		{
			all.RemoveAll(a => a.destroyed);
			foreach (var a in all.ToArray())
			{
				if (a.destroyed || !a.enabledFlag || a.states.Length == 0 || !a.gameObject.activeInHierarchy) continue;
				try { a.Tick(); }
				catch (Exception e) { PlayerLoop.Report(e); }
			}
		}

		internal static void Reset()
		{
			all.Clear();
			running.Clear();
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string stateName;
		readonly float time;

		internal AnimatorStateInfo(string name, float normalizedTime)
		{
			stateName = name;
			time = normalizedTime;
		}

		public float normalizedTime { get { return time; } }

		public bool IsName(string name)
		{
			return !string.IsNullOrEmpty(stateName) && (name == stateName || name == "Base Layer." + stateName);
		}
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}
}
