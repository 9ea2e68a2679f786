// Stand-in for CinemaDirector's Cutscene: plays by itself on Start for Duration seconds, then raises CutsceneFinished; Skip ends it at once.
using UnityEngine;

namespace CinemaDirector
{
	public class Cutscene : MonoBehaviour
	{
		public enum CutsceneState
		{
			Inactive,
			Playing
		}

		public float Duration = 1f;

		private float runningTime;
		private CutsceneState state = CutsceneState.Inactive;

		public event CutsceneHandler CutsceneFinished;

		public CutsceneState State
		{
			get { return state; }
		}

		/// <summary>
		/// This stub plays on Start by itself; in Cinema Director a cutscene waits for Play or a
		/// trigger.
		/// </summary>
		void Start()
		{
			Play();
		}

		void Update()
		{
			if (state != CutsceneState.Playing)
				return;
			runningTime += Time.deltaTime;
			if (runningTime >= Duration)
				Finish();
		}

		public void Play()
		{
			if (state == CutsceneState.Playing)
				return;
			runningTime = 0;
			state = CutsceneState.Playing;
		}

		public void Skip()
		{
			if (state == CutsceneState.Playing)
				Finish();
		}

		private void Finish()
		{
			runningTime = Duration;
			state = CutsceneState.Inactive;
			if (CutsceneFinished != null)
				CutsceneFinished(this, new CutsceneEventArgs());
		}
	}
}
