using System;
using UnityEngine;

namespace CinemaDirector
{
	/// <summary>
	/// Defines different track genres.
	/// </summary>
	public enum TimelineTrackGenre
	{
		GlobalTrack,
		ActorTrack,
		MultiActorTrack,
		CharacterTrack,
		ShotTrack
	}

	/// <summary>
	/// Defines different property types.
	/// </summary>
	public enum PropertyTypeInfo
	{
		/// <summary>
		/// Values don't follow declaration order: Color is 0 and None is 5.
		/// </summary>
		None = 5,
		Float = 2,
		Double = 1,
		Int = 3,
		Long = 4,
		Vector2 = 7,
		Vector3 = 8,
		Vector4 = 9,
		Quaternion = 6,
		Color = 0
	}
}
