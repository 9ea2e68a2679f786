using UnityEngine;

namespace CinemaDirector
{
	namespace Helpers
	{
		/// <summary>
		/// Interface exposing reversion for capable classes.
		/// </summary>
		interface IRevertable
		{
			/// <summary>
			/// Gets the mode to follow when in editor and the playback has stopped.
			/// </summary>
			RevertMode EditorRevertMode { get; set; }

			/// <summary>
			/// Gets the mode to follow when in play and the playback has stopped.
			/// </summary>
			RevertMode RuntimeRevertMode { get; set; }

			/// <summary>
			/// Caches the current state so it can be reverted later.
			/// </summary>
			RevertInfo[] CacheState();
		}
	}
}
