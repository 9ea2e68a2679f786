/*
 * On start, shows the new transforms and hides the old ones when DataManager.isjsGiftShowNewImage
 * is set, and does the reverse otherwise; later changes to the flag are not reflected.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShowGiftNewImage : MonoBehaviour
{
    public Transform[] newUITfs;
    public Transform[] oldUITfs;

    void Start()
    {
        for(int i = 0;i<newUITfs.Length;i++)
        {
            newUITfs[i].gameObject.SetActive(DataManager.Instance.isjsGiftShowNewImage);
        }

        for(int i = 0;i<oldUITfs.Length;i++)
        {
            oldUITfs[i].gameObject.SetActive(!DataManager.Instance.isjsGiftShowNewImage);
        }
    }
}
