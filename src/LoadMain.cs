/*
 * On start, opens the loading panel and runs its StartLoadScene coroutine for the scene named UI,
 * hosted on this component.
 */
using UnityEngine;

/// <summary>
/// 进入的首次加载
/// </summary>
public class LoadMain : MonoBehaviour {

    void Start () {
		StartLoading();
	}

    /// <summary>
    /// 开始加载
    /// </summary>
    void StartLoading()
    {
        UIManager.mInstance.OpenUI(EnumUIType.PanelLoading);
        StartCoroutine(UIManager.mInstance.GetUIObject((EnumUIType.PanelLoading)).GetComponent<PanelLoading>().StartLoadScene("UI"));
    }
}
