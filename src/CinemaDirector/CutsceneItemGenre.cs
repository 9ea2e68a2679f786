namespace CinemaDirector
{
	/// <summary>
	/// An enum defining differeint item genres.
	/// </summary> 
	public enum CutsceneItemGenre
	{
		/// <summary>
		/// Values are implicit. ActorItem is 0, and inserting a member shifts later values.
		/// </summary>
		ActorItem,
		AudioClipItem,
		CameraShot,
		CurveClipItem,
		GlobalItem,
		MecanimItem,
		MultiActorCurveClipItem,
		TransformItem,
		ComponentItem,
	}
}
