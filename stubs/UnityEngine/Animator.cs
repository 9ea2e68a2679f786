// Stand-in for UnityEngine.Animator: keeps its parameters and the state last played (no controller asset, so it runs no StateMachineBehaviour by itself).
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
		// Behaviours a test attaches, returned by GetBehaviours in this order; the test calls their OnState* itself.
		readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

		// Immutable, so that an Instantiate copy that shares it cannot change this animator's values.
		ImmutableDictionary<string, object> parameters = ImmutableDictionary<string, object>.Empty;
		string state = "";
		float stateBaseTime;
		float stateBaseClock;
		float playSpeed = 1f;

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
			foreach (StateMachineBehaviour b in behaviours)
				if (b is T t)
					found.Add(t);
			return found.ToArray();
		}

		// Test hook: attaches a new behaviour of type T, as a controller state would carry it.
		public T AddBehaviour<T>() where T : StateMachineBehaviour, new()
		{
			T b = ScriptableObject.CreateInstance<T>();
			behaviours.Add(b);
			return b;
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
