/*
 * Keeps a Text in step with the month-gift offer. It shows a localized purchase message and
 * toggles its own visibility under the same rule as BtnDsc. Awake caches the Text, the parent
 * button's title and the format pattern. OnEnable and OnDisable use the same three-delegate
 * subscription scheme as BtnDsc, keyed by isUnregister and isForGold.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthTextShow : MonoBehaviour {

    public float money;
    string title;

    string dscFormat = string.Empty;

    Text dscText;

    public bool isUnregister = false;

    [VisibilityWithBool("isUnregister", true)]
    public bool isForGold = false;

	// Use this for initialization
	void Awake()
    {
        dscText = GetComponent<Text>();
        // Requires a BtnDsc on this object or an ancestor; otherwise reading title throws.
        title = GetComponentInParent<BtnDsc>().title;
        dscFormat = LanguageManager.instance.GetString("购买{0}即可获赠{1}，费用{2}元每月，每天可领取大量道具奖励，点击确认立即购买");
	}

    void OnEnable()
    {
        if (!isUnregister)
        {
            DataManager.Instance.monthDel += Refresh;
        }
        else if (isForGold)
        {
            DataManager.Instance.monthDelForGold += Refresh;
        }
        else
        {
            DataManager.Instance.monthDelForDiamond += Refresh;
        }
        // Immediate refresh so the text and visibility are right on enable.
        Refresh();
    }

    void OnDisable()
    {
        if (!isUnregister)
        {
            DataManager.Instance.monthDel -= Refresh;
        }
        else if (isForGold)
        {
            DataManager.Instance.monthDelForGold -= Refresh;
        }
        else
        {
            DataManager.Instance.monthDelForDiamond -= Refresh;
        }
    }

    public void Refresh()
    {
        gameObject.SetActive(LMonthGiftManager.GetHasMonthGift() && !LMonthGiftManager.GetIsMonthGiftHasBuy() && LPayment.Instance.IsNeedShowMonthGiftUI(money) && !DataManager.Instance.isHideMonth);
        // Placeholders: {0} is InitSet's title, {1} is the parent button's title, {2} is InitSet's
        // money. The text is updated even when the line above has just deactivated the object.
        dscText.text = string.Format(dscFormat, InitSet.instance.title, title, InitSet.instance.money);
    }
}
