/*
 * Opens the skip panel when the cutscene starts and calls its PassCG when it ends.
 */
using UnityEngine;

public class CinemaStart : MonoBehaviour, CinemaInterface
{
	public void StartAction()
	{
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelPassCG);
	}

	public void EndAction()
	{
		Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelPassCG).GetComponent<PanelPassCG>().PassCG();
	}
}
