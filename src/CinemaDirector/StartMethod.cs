namespace CinemaDirector
{
	/// <summary>
	/// Defines how a specific cutscene source should play, when first activated.
	/// </summary>
	public enum StartMethod
	{
		/// <summary>
		/// The cutscene source will play normally.
		/// </summary>
		OnStart,

		/// <summary>
		/// The cutscene source will only play when triggered (ie, CutsceneItemsource.Play())
		/// </summary>
		OnTrigger,

		/// <summary>
		/// The cutscene source must be played manually, and ignores calls for playback. Used for internally controlling cutscene components.
		/// </summary>
		None
	}
}
