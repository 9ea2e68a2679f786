using UnityEngine;
using System.Collections.Generic;

namespace CinemaDirector
{
	/// <summary>
	/// Defines a track that manages multiple Actors.
	/// </summary>
	public interface IMultiActorTrack
	{
		/// <summary>
		/// Gets the Actors being affected by the MultiActorCurveClipTrack in question.
		/// </summary>
		List<Transform> Actors { get; }
	}
}
