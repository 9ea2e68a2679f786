/*
 * Keeps one set of 3D UI panels and their camera alive across scene loads. ChangeCamera switches
 * between three modes: everything hidden, the panel named Seven, or the dialog panel. The last
 * instance to wake becomes the static Instance.
 */
using UnityEngine;

/// <summary>
/// 3D画布管理
/// </summary>
public class Canvas3DManager : MonoBehaviour
{
	public static Canvas3DManager Instance;

	public Transform tf3DPanelSeven;
	public Transform tf3dPanelDialog;
	public Camera cameraSeven;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// 切换摄像机
	/// </summary>
	/// <param name="kind"></param>
	public void ChangeCamera(int kind)
	{
		// Any kind other than 0, 1 or 2 leaves every panel and the camera as they are.
		switch (kind)
		{
			case 0:
				tf3DPanelSeven.gameObject.SetActive(false);
				tf3dPanelDialog.gameObject.SetActive(false);
				cameraSeven.gameObject.SetActive(false);
				break;
			case 1:
				tf3DPanelSeven.gameObject.SetActive(true);
				tf3dPanelDialog.gameObject.SetActive(false);
				cameraSeven.gameObject.SetActive(true);
				// A higher camera depth renders later, so mode 1 puts this camera above mode 2's.
				cameraSeven.depth = 3;
				break;
			case 2:
				tf3dPanelDialog.gameObject.SetActive(true);
				tf3DPanelSeven.gameObject.SetActive(false);
				cameraSeven.gameObject.SetActive(true);
				cameraSeven.depth = 2;
				break;
		}
	}
}
