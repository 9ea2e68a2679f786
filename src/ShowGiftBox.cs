/*
 * Parses a gift-box configuration string into an int matrix: entries are split by commas and
 * numbers by underscores, so "1_2,3_4" becomes {{1,2},{3,4}}. beShowGiftBox answers false for
 * every path. openGiftBox opens the matching gift panel only while the related purchase or
 * ownership flag shows it is still unbought.
 */
using UnityEngine;

public class ShowGiftBox : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static ShowGiftBox self;
	bool hasShowGiftBox ;
	int[][] showGiftBoxData;

	void Awake(){
		self = this;
	}

	public void GetShowGiftBoxData(string data){
		// With commas present every entry is kept; an entry without an underscore is stored as
		// null, and hasShowGiftBox still becomes true.
		if (data.Contains(",")) {
			string[] str_data = data.Split(new char[]{','});
			showGiftBoxData = new int[str_data.Length][];
			for (int i = 0; i < str_data.Length; i++) {
				int[] arr_data = getData(str_data[i]);
				showGiftBoxData[i] = arr_data;
			}
			hasShowGiftBox = true;
		} else {
			// A single entry without an underscore leaves the stored data unchanged and clears
			// hasShowGiftBox.
			int[] arr_data = getData(data);
			if(arr_data == null){
				hasShowGiftBox = false;
				return;
			}
			showGiftBoxData = new int[1][];
			showGiftBoxData [0] = arr_data;
			hasShowGiftBox = true;
		}
		hasShowGiftBox = true;
	}

	//format 1_2   
	//			  item_data
	int[] getData(string str_data){
		// A string without an underscore, even a plain number like "5", yields null; int.Parse
		// throws on a non-numeric part such as "1_a".
		if (str_data.Contains("_")) {
			string[] str_strs = str_data.Split(new char[]{'_'});
			int[] int_data = new int[str_strs.Length];
			for (int i = 0; i < str_strs.Length; i++) {
				int_data[i] = int.Parse(str_strs[i]);
			}
			return int_data;
		}
		return null;
	}

	public bool beShowGiftBox(GiftBoxPathEnum pathenum){
		return false;
	}
	
	private void openGiftBox(GiftBoxEnum boxenum){
		switch(boxenum){
		case GiftBoxEnum.Gift_BaiYin:
			if(!DataManager.Instance.isVipby){
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
				Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(2);
			}
			break;
		case GiftBoxEnum.Gift_ZZ:
			if(!DataManager.Instance.isVipzz){
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
				Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(4);
			}
			break;
		case GiftBoxEnum.Gift_QCW:
			if(!DataManager.Instance.isBuyAllPet()){
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
				Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(3);
			}
			break;
		case GiftBoxEnum.Gift_QJS:
			if(!DataManager.Instance.isBuyQuanJueSeLiBao){
				// Shown only if the all-role pack is unbought and at least one of players 0, 2, 3
				// or 4 is unowned; player 1 is not checked.
				if(!DataManager.Instance._savePlayers[0].isHave || !DataManager.Instance._savePlayers[2].isHave || !DataManager.Instance._savePlayers[3].isHave || !DataManager.Instance._savePlayers[4].isHave){
					Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
					Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(5);
				}
			}
			break;
		case GiftBoxEnum.Gift_ShouChong:
			if(!DataManager.Instance.hasCharge){
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
				Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(1);
			}
			break;
		case GiftBoxEnum.Gift_OnePercent:
			if(!DataManager.Instance.isBuyOnePercent){
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
				Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(10);
			}
			break;
		case GiftBoxEnum.MonthlyPackage:
			if(LMonthGiftManager.GetHasMonthGift() && !LMonthGiftManager.GetIsMonthGiftHasBuy()){
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.MonthlyPackage);
			}
			break;
			case GiftBoxEnum.Gift_SaiLuo:
			// Unlike the other cases, no purchase flag is checked here; the panel shows while
			// player 1, hallow 4 or that player's weapon 1 is unowned.
			if(!DataManager.Instance._savePlayers[1].isHave || !DataManager.Instance._saveHallows[4].isHave || !DataManager.Instance._savePlayers[1].saveWeapons[1].isHave ){
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
				Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(12);
			}
			break;
		}
	} 
}
