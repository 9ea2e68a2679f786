using UnityEngine;

namespace CinemaDirector
{
	/// <summary>
	/// Defines a track that manages an Actor.
	/// </summary>
	public interface IActorTrack
	{
		/// <summary>
		/// Gets the transform of the actor being managed by the track.
		/// </summary>
		Transform Actor { get; }
	}
}
