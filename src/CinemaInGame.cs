/*
 * Start and end hooks for an in-level cutscene: start stops level animators, disables the camera
 * rig and hides game UI; end reverses these and calls ChangePlayer(3).
 */
using UnityEngine;

public class CinemaInGame : MonoBehaviour, CinemaInterface
{
	public void StartAction()
	{
		LevelManger.Instance.SetStopAnimator(true);
		CameraManager.Instance.gameObject.SetActive(false);
		Singleton<UIManager>.mInstance.panelGame.HideAllUI(true);
	}

	public void EndAction()
	{
		Singleton<UIManager>.mInstance.panelGame.HideAllUI(false);
		// Re-enabling the rig reruns CameraManager.OnEnable, which resets its door limits and move
		// type.
		CameraManager.Instance.gameObject.SetActive(true);

		Singleton<UIManager>.mInstance.panelGame.ChangePlayer(3);
		LevelManger.Instance.SetStopAnimator(false);
	}
}
