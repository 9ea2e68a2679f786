/*
 * A lazily created singleton that wraps payment and item SDK calls with ItemIdEnum parameters.
 * StartBuyItem buys one unit, reports success to the caller and then closes an open purchase
 * panel. The other members pass straight through to LPaymentConfigManager, LItemManager,
 * LSDKManager or LAldenia.
 */
using UnityEngine;
public class Payment{
	private static Payment mInstance = null;
	public static Payment Instance
	{
		get
		{
			if (mInstance == null) 
			{
				mInstance = new Payment();
			}
			return mInstance;
		}
	}
	//购买道具
	public void StartBuyItem(ItemIdEnum itemId, System.Action<PayResult, int, int> buyBack, bool checkMonth = true)
	{
		// The purchase is logged with reason LPR_BUY, count 1 and the current top page id.
		LPayment.Instance.StartBuyItem (
			(int)itemId, 1, delegate(PayResult payResult, int chargeId, int count) {
				// Non-success results are dropped, because buyBack runs only on
				// RESULT_CODE_SUCCESS.
				if(payResult.code == PayResultCode.RESULT_CODE_SUCCESS){
					if(buyBack != null){
						buyBack(payResult,chargeId,count);
					}
					// The second gift panel takes priority; the role buy panel is closed only when
					// no second gift panel is open.
					if(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelNewSecondGiftPanel)!=null){
						Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelNewSecondGiftPanel).GetComponent<PanelNewSecondGiftPanel>().ClosePanel();
					}
					else if(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelNewRoleBuyPanel)!=null){
						Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelNewRoleBuyPanel).GetComponent<PanelNewRoleBuyPanel>().ClosePanel();
					}

				}
				
			},
			LogData.Get(LPayReason.LPR_BUY,(int)itemId,1,LLogPageManager.Instance.TopPageId),false,checkMonth);
	}
	
	//获取购买某个物品数量的支付对象，如果没有打折返回对应的支付对象，如果有打折并且数量满足返回打折的支付对象。
	public LPayItem GetPayConfigItem(ItemIdEnum itemId, int count, DealPayReason reason = DealPayReason.Buy, bool forceMath = false){
		return LPaymentConfigManager.GetPayConfigItem ((int)itemId, count, reason, forceMath);
	}
	
	//获取自己物品列表信心
	public LItem GetItem(ItemIdEnum itemId){
		return LItemManager.Instance.GetItem ((int)itemId);
	}
	
	//用物品
	public bool UseItem(ItemIdEnum itemId, int num, ItemIdEnum itemIdEnum){
		// The use is logged against itemIdEnum with count 1 and page -1.
		return LItemManager.Instance.UseItem ((int)itemId, num, LogData.Get (LPayReason.LPR_USE, (int)itemIdEnum,1,-1));
	}
	
	//添加物品
	public void AddItem(ItemIdEnum itemId, int num){
		LItemManager.Instance.AddItem ((int)itemId, num);
	}

	//退出游戏
	public void ExitGame(){
		// Missing SDK pieces are only logged, and the ExitGame call below runs regardless.
		if (LSDKManager.Instance == null) {
			UnityEngine.Debug.Log ("LSDKManager.Instance == null");
		}
		if(LSDKManager.Instance.sdkInstance == null){
			UnityEngine.Debug.Log ("LSDKManager.Instance.sdkInstance == null");
		}
		LSDKManager.Instance.sdkInstance.ExitGame ();
	}

	public void GameArchive(){
		// Uploads the current item data string; the server reply is only logged.
		LAldenia.Instance.GameArchive (LItemManager.Instance.GetItemDataString (), delegate(bool result, string data) {
			UnityEngine.Debug.Log("服务器返回数据:" + data);
		});
	}
}
