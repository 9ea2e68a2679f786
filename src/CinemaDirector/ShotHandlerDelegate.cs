namespace CinemaDirector
{
	/// <summary>
	/// A delegate for use in dispatching shots begin events.
	/// </summary>
	public delegate void ShotBeginsEventHandler(object sender, ShotEventArgs e);

	/// <summary>
	/// A delegate for use in dispatching shots ended events.
	/// </summary>
	public delegate void ShotEndsEventHandler(object sender, ShotEventArgs e);
}
