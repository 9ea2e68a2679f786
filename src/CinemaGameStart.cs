/*
 * Start and end hooks for the opening cutscene: start opens the skip panel, and one second after
 * the end the camera rig, player and game panel come up and the skip and loading panels close.
 */
using UnityEngine;

public class CinemaGameStart : MonoBehaviour, CinemaInterface
{
	public GameObject cameraManager;

	public void StartAction()
	{
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelPassCG);
	}

	public void EndAction()
	{
		Tool.SetCoroutine(this, delegate
		{
			cameraManager.gameObject.SetActive(true);

			SceneManager.Instance.InitPlayer();
			Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GamePanel);

			if(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelPassCG))
			{
				Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelPassCG);
			}

			Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
		}, 1f);

	}
}
