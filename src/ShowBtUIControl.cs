/*
 * Chooses which of three transform groups to show. The month-gift group shows when a month gift
 * exists and is unbought, LPayment approves it for money, and isHideMonth is off. Otherwise the
 * Easy group shows when DataManager.ShowBtUI is on, or the Strict group when it is off. Refresh
 * runs on enable and whenever the DataManager month delegate selected by isUnregister and
 * isForGold fires. Each refresh first hides all three groups, so exactly one group is left active.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Spine.Unity;
using LSDK;
using LitJson;

public class ShowBtUIControl : MonoBehaviour
{
    public Transform[] StrictUITfs;
    public Transform[] EasyUITfs;
    public Transform[] Month_UITF;

    /// <summary>
    /// Amount passed to LPayment.IsNeedShowMonthGiftUI when deciding on the month-gift group.
    /// </summary>
    public float money = 0;

    bool isKuanSong = false;

    public bool isForBag;
    public bool isUnregister;

    /// <summary>
    /// The attribute ties this field's inspector visibility to isUnregister being true, the only
    /// case where OnEnable reads it.
    /// </summary>
    [VisibilityWithBool("isUnregister", true)]
    public bool isForGold;
    void OnEnable()
    {
        if (!isUnregister)
        {
            // The general delegate is used unless isUnregister is set, in which case isForGold
            // picks gold or diamond. OnDisable unsubscribes by the same flags, so they must not
            // change while the component is enabled.
            DataManager.Instance.monthDel += Refresh;
        }
        else if(isForGold)
        {
            DataManager.Instance.monthDelForGold += Refresh;
        }
        else
        {
            DataManager.Instance.monthDelForDiamond += Refresh;
        }
        Refresh();
    }

    void OnDisable()
    {
        if (!isUnregister)
        {
            DataManager.Instance.monthDel -= Refresh;
        }
        else if(isForGold)
        {
            DataManager.Instance.monthDelForGold -= Refresh;
        }
        else
        {
            DataManager.Instance.monthDelForDiamond -= Refresh;
        }
    }

    void HideTransform()
    {
        for (int i = 0; i < StrictUITfs.Length; i++)
        {
            // Null slots are skipped, so array entries may be left empty.
            if (StrictUITfs[i])
            {
                StrictUITfs[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < EasyUITfs.Length; i++)
        {
            if (EasyUITfs[i])
            {
                EasyUITfs[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < Month_UITF.Length; i++)
        {
            if (Month_UITF[i])
            {
                Month_UITF[i].gameObject.SetActive(false);
            }
        }
    }

    public void Refresh()
    {
        HideTransform();

        if (LMonthGiftManager.GetHasMonthGift() && !LMonthGiftManager.GetIsMonthGiftHasBuy() && LPayment.Instance.IsNeedShowMonthGiftUI(money)
            && !DataManager.Instance.isHideMonth)
        {
            for (int i = 0; i < Month_UITF.Length; i++)
            {
                if (Month_UITF[i])
                {
                    Month_UITF[i].gameObject.SetActive(true);
                }
            }
        }
        else
        {
            isKuanSong = DataManager.Instance.ShowBtUI;
            // For bag use, special users get the Strict group even when ShowBtUI is on.
            if (isForBag && isKuanSong && DataManager.Instance.IsSpecialUser)
            {
                isKuanSong = false;
            }

            if (isKuanSong == false)
            {
                for (int i = 0; i < StrictUITfs.Length; i++)
                {
                    if (StrictUITfs[i])
                    {
                        StrictUITfs[i].gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                for (int i = 0; i < EasyUITfs.Length; i++)
                {
                    if (EasyUITfs[i])
                    {
                        EasyUITfs[i].gameObject.SetActive(true);
                    }
                }
            }
        }



    }
}
