/*
 * Declares the signature for cutscene event handlers, taking a sender and CutsceneEventArgs.
 */
using CinemaDirector;
using UnityEngine;

namespace CinemaDirector
{
	public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);
}
