using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就条目
/// </summary>
public class AchievementCell : MonoBehaviour
{

	//状态
	public Image imgStatusDim;
	public Image imgStatusGet;
	//条目编号
	public Item item;
	//名字
	public Text textName;
	//内容
	public Text textContent;
	//条
	public GameObject bar;
	//条图像
	public Image imgBar;
	//条值
	public Text textBar;
	//领取按钮
	public Button btnReceive;
	//对号
	public GameObject goTick;

	/// <summary>
	/// 领取物品类型
	/// </summary>
	private ItemType itemType;

	/// <summary>
	/// 值数量
	/// </summary>
	private int num;

	//是否可以领取
	private bool canGet;

	// Use this for initialization
	public void Start()
	{
		// canGet starts false and is only set true in SetDisplay when progress equals the goal, so
		// a reward cannot be claimed before SetDisplay runs.
		canGet = false;
		EventTriggerListener.Get(btnReceive.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
	}

	/// <summary>
	/// 按钮点击事件
	/// </summary>
	/// <param name="go"></param>
	/// <param name="_args"></param>
	/// <param name="_params"></param>
	private void OnButtonClick(GameObject go, object _args, params object[] _params)
	{
		if (go == btnReceive.gameObject) { OnClickReveive(); }
	}

	/// <summary>
	/// 领取事件
	/// </summary>
	public void OnClickReveive()
	{
		if (!canGet) { return; }
		// The reward goes out as the item of the stored itemType; canGet is cleared first, so a
		// second click does nothing.
		canGet = false;
		Payment.Instance.AddItem(DataManager.Instance.GetUseItemId(itemType), num);
		DataManager.Instance.SetSaveData();        
	}

	public void SetDisplay(bool isAchieve, bool isBar, int achieveNum, int goalNum, string name, string content, ItemType itemType, int rewardNum)
	{
		this.itemType = itemType;
		this.num = rewardNum;

		if (isAchieve)
		{
			imgStatusDim.gameObject.SetActive(false);
			imgStatusGet.gameObject.SetActive(true);
			btnReceive.gameObject.SetActive(false);
			goTick.SetActive(true);
		}
        else
        {
            // Only an exact match counts as reachable; progress above goalNum leaves canGet false.
            if (goalNum == achieveNum) { canGet = true; }
            imgStatusDim.gameObject.SetActive(true);
            imgStatusGet.gameObject.SetActive(false);
            btnReceive.gameObject.SetActive(true);
            goTick.SetActive(false);
        }
        textName.text = name;
        if (isBar)
        {
            bar.SetActive(true);
            imgBar.gameObject.SetActive(true);
            textBar.gameObject.SetActive(true);
            textContent.gameObject.SetActive(false);
            textBar.text = string.Format("{0}/{1}", achieveNum, goalNum);
            // goalNum must not be 0: with an int goal of 0 the float division gives infinity or
            // NaN. Example: 3 of 10 fills 0.3.
            imgBar.fillAmount = (achieveNum * 1.0f) / goalNum;
        }
        else
        {
            bar.SetActive(false);
            imgBar.gameObject.SetActive(false);
            textBar.gameObject.SetActive(false);
            textContent.gameObject.SetActive(true);
            textContent.text = content;
        }
    }
}
