namespace CinemaDirector
{
	/// <summary>
	/// Interface exposing an optimization process to items within the cutscene.
	/// </summary>
	interface IOptimizable
	{
		/// <summary>
		/// Sets whether the Optimize function can run. If false, attempts to call Optimize will be ignored.
		/// </summary>
		bool CanOptimize { get; set; }

		/// <summary>
		/// Optimizes the cutscene.
		/// </summary>
		void Optimize();
	}
}
