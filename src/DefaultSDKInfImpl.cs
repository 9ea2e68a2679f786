/// <summary>
/// Game-side LSDKInf callbacks. Item count changes are applied to DataManager and mirrored into
/// LItemManager unless the basic table is flagged as already updated. It also reports the current
/// or highest chapter, unlocks chapters and shows the reward panel, and relays item-change events
/// to a callback. ShowAlertTip and OnConfirmBuyCurrenty do nothing.
/// </summary>
public class DefaultSDKInfImpl : LSDKInf {
	private bool isGaming = false;
	private itemGet[] itemGetNews;

	#region LSDKInf implementation
	public bool ChangeItemCount(int itemId, int count, bool isBasicDataAlreadyChanged){
		
		UnityEngine.Debug.Log(isBasicDataAlreadyChanged);
		UnityEngine.Debug.Log(itemId);
		DataManager.Instance.ChangeItemCount(itemId,count);
		
		if (isBasicDataAlreadyChanged) {
			UnityEngine.Debug.LogError ("基础表已经处理完成了，不需要同步基础表");
			return true;
		}
		
		LItemManager.Instance.SynchronizeItem (itemId, count + 1, 1);
		return true;
	}	

	public int GetGameLevel(bool isMaxLevel){
		if (isMaxLevel) {
			return (int)DataManager.Instance.savePassChapterI;
		} else {
			// The selected chapter counts as current only while the game, failure or success panel
			// is open; otherwise -9999 is returned.
			if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null || Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure) != null || Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSuccess) != null) {
				return(int) DataManager.Instance.selectChapterI;
			}
			return -9999;
		}		
	}

	public void OpenLevel(int levelCount,LOpenLevelType type){
		itemGetNews = new itemGet[1] ;
		itemGetNews[0] = new itemGet();
		itemGetNews[0].itemEnum = ItemIdEnum.GuanKa;
		if (type == LOpenLevelType.LET_FIRST) {
			// Unlocking up to index ChapterMaxNum - 1 covers every chapter, and ChapterMaxNum is
			// reported as the new count.
			DataManager.Instance.AllUnLock(DataManager.Instance.ChapterMaxNum - 1);
			itemGetNews[0].cnt = DataManager.Instance.ChapterMaxNum;

		}else if (type == LOpenLevelType.LET_ADD) {
			DataManager.Instance.AllUnLock((int)DataManager.Instance.savePassChapterI + levelCount);
			// The count is savePassChapterI, read after the unlock, plus 2, capped at
			// ChapterMaxNum. For example, a reading of 3 with 10 chapters gives 5, and a reading
			// of 9 gives 10.
			itemGetNews[0].cnt = (((int)DataManager.Instance.savePassChapterI + 2) < DataManager.Instance.ChapterMaxNum) ? ((int)DataManager.Instance.savePassChapterI + 2) : DataManager.Instance.ChapterMaxNum;
		}else if (type == LOpenLevelType.LET_REWARD){
			// Unlocks up to levelCount - 2, clamped to 0, only when that lies beyond the passed
			// chapter. For example, levelCount 6 with 2 passed unlocks to 4, while 5 passed leaves
			// chapters unchanged.
			int tempLevelCount = levelCount - 2;
			if((int)DataManager.Instance.savePassChapterI < tempLevelCount){
				tempLevelCount = tempLevelCount >= 0?tempLevelCount:0;
				DataManager.Instance.AllUnLock(tempLevelCount);
			}
			itemGetNews[0].cnt = levelCount;
		}
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
		Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().InitGetNewObj(itemGetNews);
		DataManager.Instance.SetSaveData();// 给予物品和修改章节信息后需要存储
	}

	public void ShowAlertTip(string tip){

	}

	public void UpgradeItem(int itemId, int changeLevel, bool isBasicDataAlreadyChanged){
		if (isBasicDataAlreadyChanged) {
			UnityEngine.Debug.LogError ("基础表已经处理完成了，不需要同步基础表");
			return;
		}
		LItemManager.Instance.SynchronizeItem (itemId, 1, 1);
	}
	
	public string getPackageData(){
		return LItemManager.Instance.GetItemDataString ();
	}

	public void OnConfirmBuyCurrenty(int itemId, int count, int chargeId, float moeny, System.Action<bool> callback){
	}

	//	变化时的回调
	public void RegisterItemCountChanged(System.Action<int, int, LogData> callback){

		// The handler checks the callback for null and always passes null as the LogData argument.
		LGameEventDispatcher.addListener ("LItemCountChangeEvent", delegate(object sender, LGameEvent e) {
			LItemCountChangeEvent counte = (LItemCountChangeEvent)e;
			if (callback != null) {
				callback(counte.itemId, counte.nums, null);
			}
		});
	}

	public void OnGotServerItemReward(string serverData){
		UnityEngine.Debug.Log ("获取到服务器的奖励信息:" + serverData);
	}
	#endregion
}
