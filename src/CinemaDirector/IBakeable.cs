using UnityEngine;

namespace CinemaDirector
{
	namespace Helpers
	{
		/// <summary>
		/// Interface exposing baking for capable classes.
		/// </summary>
		interface IBakeable
		{
			/// <summary>
			/// Bakes the implementing class.
			/// </summary>
			void Bake();
		}
	}
}
