/*
 * On enable shows the cutscene object, optional music and the start hook; on the cutscene's finish
 * event it destroys the object and runs the end hook of the CinemaInterface component on the same
 * object.
 */
using System;
using UnityEngine;

public class CinemaMgr : MonoBehaviour
{
	public CinemaDirector.Cutscene cutscene;
	public GameObject cgObj;
	public AudioClip bgAC = null;

	[NonSerialized]
	public bool isCinemaRunning = false;

	private CinemaInterface cinemaInterface;


	void OnEnable()
	{
		cinemaInterface = GetComponent<CinemaInterface>();

		if(cutscene != null)
		{
			cgObj.SetActive(true);

			if(bgAC)
				SoundManager.self.SetPlayBgAC(bgAC);

			cutscene.CutsceneFinished += CutsceneQueue_CutsceneFinished;

			isCinemaRunning = true;

			if (LevelManger.Instance) LevelManger.Instance.cinemaMgrPlaying = this;
			cinemaInterface.StartAction();
		}
		else
		{
			// With no cutscene the finish path runs at once, so EndAction fires during OnEnable.
			CutsceneQueue_CutsceneFinished(null, null);
		}
	}

	private void CutsceneQueue_CutsceneFinished(object sender, CinemaDirector.CutsceneEventArgs e)
	{
		if (cgObj)
			Destroy (cgObj);

		isCinemaRunning = false;

		if (LevelManger.Instance) LevelManger.Instance.cinemaMgrPlaying = null;
		cinemaInterface.EndAction();
	}

	public void QuitCG()
	{
		// Only a playing cutscene is skipped.
		if (cutscene != null && cutscene.State == CinemaDirector.Cutscene.CutsceneState.Playing)
			cutscene.Skip();
	}
}
