// Stand-in for CinemaDirector's ShotEventArgs (payload of src's Shot*EventHandler delegates).
using System;

namespace CinemaDirector
{
	public class ShotEventArgs : EventArgs
	{
	}
}
