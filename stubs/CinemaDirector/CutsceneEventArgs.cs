// Stand-in for CinemaDirector's CutsceneEventArgs (payload of src's CutsceneHandler).
using System;

namespace CinemaDirector
{
	public class CutsceneEventArgs : EventArgs
	{
	}
}
