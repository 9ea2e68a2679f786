namespace CinemaDirector
{
	/// <summary>
	/// Defines when in the cutscene it is valid for Mecanim transitions to take place.
	/// </summary>
	public enum PlaybackMode
	{
		/// <summary>
		/// Disabled is 0, so an unset mode is Disabled.
		/// </summary>
		Disabled,
		Runtime,
		EditMode,
		RuntimeAndEdit
	}

	/// <summary>
	/// Defines what kind of revert to perfom. Revert will return the the actor to the state when the mecanim track was first played, finalize will leave it at the final value.
	/// </summary>      
	public enum RevertMode
	{
		/// <summary>
		/// Revert is 0, the default when the mode is unset.
		/// </summary>
		Revert,
		Finalize
	}
}
