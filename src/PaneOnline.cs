/*
 * A once-a-day reward popup. isCanGetRewards compares the current time with the stored
 * lastGetRewardTime, and assigning to it stores the current time. GetRewards grants 200 JinBi if
 * allowed and otherwise shows a tip. In both cases it then turns on mobile networking, schedules
 * InitOperator after a delay of 3, saves data and hides the popup. Back calls InitOperator
 * immediately and hides the popup.
 */
using UnityEngine;
using System;

public class PaneOnline : MonoBehaviour {

    public GameObject getRewards;

    public GameObject back;
   

    private bool isCanGetRewards
    {
        get
        {
            // With nothing stored, the default DateTime.MinValue makes this true. Otherwise it is
            // true for a later year or a later day of the year; for example, stored day 40 and
            // today day 41 gives true, while the same day gives false.
            return System.DateTime.Now.Year > DateTime.Parse(LPlayerUtils.GetString("lastGetRewardTime", DateTime.MinValue.ToString())).Year || System.DateTime.Now.DayOfYear > DateTime.Parse(LPlayerUtils.GetString("lastGetRewardTime", DateTime.MinValue.ToString())).DayOfYear;
        }
        set
        {

            // The assigned value is ignored; any assignment records the current time.
            LPlayerUtils.Save("lastGetRewardTime", System.DateTime.Now.ToString());
        }
    }

    void Awake()
    {
        EventTriggerListener.Get(getRewards).SetEventHandle(EnumTouchEventType.OnClick, GetRewards);

        EventTriggerListener.Get(back).SetEventHandle(EnumTouchEventType.OnClick, Back);
    }

    void GetRewards(GameObject _listener, object _args, params object[] _params)
    {
      
        if (isCanGetRewards)
        {
            // Writing the timestamp before granting makes a second tap on the same day fall into
            // the tip branch.
            isCanGetRewards = false;
            Payment.Instance.AddItem(ItemIdEnum.JinBi,200);
			
			
		}
		else
		{
			DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString("今日已领取"));
		}
			
			// Runs whether or not the reward was granted.
			LPayment.Instance.paySDK.SetMobileNet(true);
			Tool.SetCoroutine(DDOLSingleton<CoroutineController>.mInstance, () =>
			{
				LPayment.Instance.paySDK.InitOperator();
			}, 3);
			
			DataManager.Instance.SetSaveData();
		
        this.gameObject.SetActive(false);
    }

    void Back(GameObject _listener, object _args, params object[] _params)
    {
        LPayment.Instance.paySDK.InitOperator();
        this.gameObject.SetActive(false);
    }
}
