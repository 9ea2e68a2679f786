/*
 * Drives the pet selection screen. The selected pet index lives in DataManager.Instance.curPetI
 * and is moved by swipe callbacks registered on slideEventTrigger; after each move the panel
 * refreshes the grade sprite, the preview dots, the buy and level-up controls and an animated
 * combat power readout. UpdateDisplay loads the selected pet's config row into petData, and
 * PieceCompose and PetLevelUp read their costs from it, so UpdateDisplay must run after any change
 * to curPetI or pet level. Buying, fragment synthesis and level-ups spend items through Payment,
 * change the saved pet entries and save with SetSaveData; when funds are short they open a top-up
 * dialog that retries on success. SelectManager.self.isUpdate tracks whether the upgrade sub-panel
 * is open, and several handlers branch on it.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using DG.Tweening;
using UnityEngine.UI;
public class PanelSelectPet : MonoBehaviour
{
	int petNum;//宠物的个数
	public GameObject power;//战力显示
	/// <summary>
	/// For every dot here and in points2, child 1 is the selected look and child 0 the unselected
	/// look; UpdateDisplay reaches these arrays with indexes taken modulo 4.
	/// </summary>
	public GameObject[] points;//界面下方宠物的预览点
	public GameObject[] points2;//副本中使用的宠物的预览点
	public SlideEventTrigger slideEventTrigger;
	public Button pieceCompose;//碎片合成按钮
	public Text[] textNowFragment;//宠物碎片数显示
	public Text[] textFragmentNum;//宠物碎片数显示
	public GameObject gObjCoin;//查看上一次的金币数显示
	public GameObject gObjFragment;//查看上一次的碎片数显示
	public GameObject gObjDiamond;//查看上一次的钻石数显示

	public Text textCoin;//查看上一次的金币数显示
	public Text textFragment;//查看上一次的碎片数显示
	public Text textDiamond;//查看上一次的钻石数显示

	public Text textHaveFragment;//宠物进阶界面现有宠物碎片数显示
	public Text textLevelUp;//升级显示的文字
	public Button btnBuy;//购买宠物按钮
	public Button btnLevelUp;//升级按钮
	public Button btnIsMax;//已到最大等级显示的seir
	public Button btnLevelUp2;//升级按钮二
	public Button btnLevelMax;//最大等级按钮
	public Button btnLevel_Max;//最大等级按钮
	public Image imgGrade;//品阶显示
	public Image[] imgName;//宠物名称图片显示
	public Text[] textLevel;//宠物等级显示
	public Image[] imgFightNum;//战力显示


	public GameObject[] weapon;
	public GameObject[] holy;
	public Sprite[] spriteNum;//战力字体
	public Text textTitle;//更新宠物按钮
	/// <summary>
	/// Camera positions passed to SelectManager.PetUpdateCamera: Goal when entering the upgrade
	/// view, Ori when returning from it, Role when going back to character selection.
	/// </summary>
	public Vector3 Oriv3MoveCamera;
	public Vector3 Goalv3MoveCamera;
	public Vector3 Rolev3MoveCamera;
	public GameObject self;//内容父物体
	public PanelPetUpdate panelPetUpdate;//宠物界面
	public Sprite[] spSort;//品阶图片源
	public Text textRmb;
	public Text textDiamondBuy;
	public Transform rmbBuyTf;
	public Transform diamondBuyTf;
	public Transform ygObj;
	public Transform ksObj;
	public Text ksRMBText;
	/// <summary>
	/// Config row for the current pet at its current level, reloaded by every UpdateDisplay call;
	/// cost checks in PetLevelUp and PieceCompose read it without reloading.
	/// </summary>
	Pet_Data petData;

	/// <summary>
	/// Passed to PanelTanChu to describe the fragment item and pet for a top-up; a new instance is
	/// created in every OnEnable.
	/// </summary>
	TempUse curTempUse;
	public Text unlockConditon;//解锁条件文本
	public Text textUnlock;//解锁按钮的文本
	/// <summary>
	/// Unscaled time of the last accepted swipe; any swipe within 0.7 s of it is ignored, so a
	/// burst of swipes moves the selection only once.
	/// </summary>
	float clickGapTime = 0;//按钮连击时间

	//-----------------------战力效果显示

	int powerNum;
	/// <summary>
	/// powerNum is the target power for the current pet, while powerNumNow is the value currently
	/// drawn, which ChangingPower steps toward powerNum frame by frame.
	/// </summary>
	int powerNumNow;
	int powerBefore;
	/// <summary>
	/// Arrow objects shown while the power readout animates up or down, and hidden 0.3 s after it
	/// settles.
	/// </summary>
	public GameObject objUpPower;
	public GameObject objDownPower;

	/// <summary>
	/// Restores the pet from the last visit, then, in three-pet mode, scans indexes from the end
	/// down to 1 (index 0 is never checked); if any of them is unowned, the selection becomes pet
	/// 1, not the unowned index. With five pets and only pet 3 unowned, curPetI ends as 1.
	/// </summary>
	void OnEnable()
	{
		curTempUse = new TempUse ();
		DataManager.Instance.curPetI = DataManager.Instance.lastSelectPet;
		if(DataManager.Instance.isThreePetChoose)
		{         
			//如果已拥有,就切换为没有拥有的
			for(int i=DataManager.Instance._savePets.Length-1;i>0;i--)
			{
				if(DataManager.Instance._savePets[i].isHave==false)
				{
					DataManager.Instance.curPetI=1;
					break;
				}
			}
		}
		// In Unity this runs before Start on the first enable, so Start calls UpdateDisplay again
		// after registering the swipe callbacks.
		UpdateDisplay();//更新内容显示
		SelectGroundCamera.Instance.myTF.localPosition = Vector3.zero;
		SelectGroundCamera.Instance.myTF.eulerAngles = Vector3.zero;


		//如果第一关开始宠物是有的
		if (DataManager.Instance.savePassChapterI == 1&&DataManager.Instance._savePets[0].isHave==false) 
		{
			DataManager.Instance._savePets [0].isHave = true;
			DataManager.Instance._savePets [0].petLevel = 1;
		}

		// Pushes a back handler that OnDisable pops from the end of the list, so the pair relies
		// on this entry still being last when the panel is disabled.
		UIManager.Instance.PanelAction.Add (()=>
			{
				OnClickBack ();
			});

		//请求显示目前的宝箱
		ShowGiftBox.self.beShowGiftBox (GiftBoxPathEnum.Path_PetChose);
	}

	void OnDisable()
	{

		// The count check keeps RemoveAt from throwing when the list is already empty.
		if (UIManager.Instance.PanelAction.Count >= 1)
		{
			UIManager.Instance.PanelAction.RemoveAt (UIManager.Instance.PanelAction.Count - 1);
		}
		// Stored so the next OnEnable reopens on the same pet.
		DataManager.Instance.lastSelectPet = DataManager.Instance.curPetI;//给宠物选择一个初始帧

	}


	/// <summary>
	/// Sets powerNum, powerNumNow and powerBefore to the same computed power, so the first readout
	/// is drawn directly with no count-up animation.
	/// </summary>
	void Start()
	{
		petNum = DataManager.Instance._savePets.Length;
		slideEventTrigger.setMoveAction (OnClickBefore, OnClickNext, OnClickPoint);//注册滑动触发器的滑动事件
		UpdateDisplay();//更新内容显示
		DataManager.Instance.GetPower();
		powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
		powerNumNow = powerNum;
		powerBefore = powerNum;
		UpdatePower();
		SelectManager.self.StartPet ();
		// Grade sprite: pet 0 uses spSort[0], pet 1 uses spSort[1], pets 2 to 4 use spSort[2]; any
		// other index leaves the sprite unchanged. The same mapping appears in both swipe
		// handlers.
		switch (DataManager.Instance.curPetI) {
		case 0:
			imgGrade.sprite = spSort [0];
			break;
		case 1:
			imgGrade.sprite = spSort [1];
			break;
		case 2:
		case 3:
		case 4:
			imgGrade.sprite = spSort [2];
			break;
		}
	}

	//滑动触发器点击事件
	public void OnClickPoint() 
	{
		SelectManager.self.PetClickAni ();

	}

	//滑动触发器前滑方法
	public void OnClickBefore()
	{
		// Debounce: a swipe arriving less than 0.7 s after the last accepted one returns before
		// any state changes.
		if (Time.unscaledTime < clickGapTime + 0.7f)
		{
			return;
		}
		clickGapTime = Time.unscaledTime;
		// Switches the current pet's dots to the unselected look before the index moves; the new
		// pet's dots are switched on after the index update below.
		points [DataManager.Instance.curPetI].transform.GetChild (0).gameObject.SetActive (true);
		points [DataManager.Instance.curPetI].transform.GetChild (1).gameObject.SetActive (false);
		points2 [DataManager.Instance.curPetI].transform.GetChild (0).gameObject.SetActive (true);
		points2 [DataManager.Instance.curPetI].transform.GetChild (1).gameObject.SetActive (false);
		// Steps back one pet, wrapping from 0 to the last index of SelectManager.self.pet, whereas
		// OnClickNext wraps using the length of _savePets.
		if (DataManager.Instance.curPetI >= 1)
		{
			DataManager.Instance.curPetI  -= 1;
		}
		else
		{
			DataManager.Instance.curPetI  = (SelectManager.self.pet.Length - 1);
		}
		// When Version.IsApply2 is set, index 4 is skipped going backward: wrapping from 0 onto 4
		// lands on 3 instead.
		if(Singleton<Version>.mInstance.IsApply2)
		{
			if(DataManager.Instance.curPetI==4)
			{
				DataManager.Instance.curPetI-=1;
			}
		}
		points [DataManager.Instance.curPetI].transform.GetChild (0).gameObject.SetActive (false);
		points [DataManager.Instance.curPetI].transform.GetChild (1).gameObject.SetActive (true);
		points2 [DataManager.Instance.curPetI].transform.GetChild (0).gameObject.SetActive (false);
		points2 [DataManager.Instance.curPetI].transform.GetChild (1).gameObject.SetActive (true);
		// The first argument is false for a backward move and true in OnClickNext; the second is
		// true only outside the upgrade view.
		SelectManager.self.movePet (false, !SelectManager.self.isUpdate);//滑动移动展示的宠物
		switch (DataManager.Instance.curPetI) {
		case 0:
			imgGrade.sprite = spSort [0];
			break;
		case 1:
			imgGrade.sprite = spSort [1];
			break;
		case 2:
		case 3:
		case 4:
			imgGrade.sprite = spSort [2];
			break;
		}
		UpdateDisplay();//更新内容显示
		// The voice clip array is indexed by pet, so ef_Pet must have an entry for every reachable
		// curPetI.
		SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_Pet[DataManager.Instance.curPetI]);//播放切换宠物语音
		// Recomputes the power for the new pet and animates the readout toward it; the upgrade
		// panel's own readout is refreshed only while it is open.
		SwitchPower();
		//修改宠物升级界面。
		if(SelectManager.self.isUpdate)
		{
			panelPetUpdate.SwitchPower ();
		}

	}

	//滑动触发器后滑方法
	public void OnClickNext()
	{
		if (Time.unscaledTime < clickGapTime + 0.7f)
		{
			return;
		}
		clickGapTime = Time.unscaledTime;


		points [DataManager.Instance.curPetI].transform.GetChild (0).gameObject.SetActive (true);
		points [DataManager.Instance.curPetI].transform.GetChild (1).gameObject.SetActive (false);
		points2 [DataManager.Instance.curPetI].transform.GetChild (0).gameObject.SetActive (true);
		points2 [DataManager.Instance.curPetI].transform.GetChild (1).gameObject.SetActive (false);

		if (DataManager.Instance.curPetI < (DataManager.Instance._savePets.Length - 1))
		{
			DataManager.Instance.curPetI = DataManager.Instance.curPetI + 1;
		}
		else
		{
			DataManager.Instance.curPetI = 0;
		}
		// With IsApply2, landing on 4 wraps straight to 0, so stepping forward from pet 3 goes to
		// pet 0.
		if(Singleton<Version>.mInstance.IsApply2)
		{
			if(DataManager.Instance.curPetI==4)
			{
				DataManager.Instance.curPetI=0;
			}
		}
		points [DataManager.Instance.curPetI].transform.GetChild (0).gameObject.SetActive (false);
		points [DataManager.Instance.curPetI].transform.GetChild (1).gameObject.SetActive (true);

		points2 [DataManager.Instance.curPetI].transform.GetChild (0).gameObject.SetActive (false);
		points2 [DataManager.Instance.curPetI].transform.GetChild (1).gameObject.SetActive (true);

		SelectManager.self.movePet (true, !SelectManager.self.isUpdate);//滑动移动展示的宠物
		switch (DataManager.Instance.curPetI) {
		case 0:
			imgGrade.sprite = spSort [0];
			break;
		case 1:
			imgGrade.sprite = spSort [1];
			break;
		case 2:
		case 3:
		case 4:
			imgGrade.sprite = spSort [2];
			break;
		}
		UpdateDisplay();//更新内容显示
		SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_Pet[DataManager.Instance.curPetI]);//播放切换宠物语音
		SwitchPower();
		//修改宠物升级界面。
		if(SelectManager.self.isUpdate)
		{
			panelPetUpdate.SwitchPower ();
		}
	}

	//返回键
	public void OnClickBack()
	{

		SoundManager.self.SetEffectAC(SoundManager.self.exit);
		if (!SelectManager.self.isUpdate)
		{
			SelectManager.self.PetUpdateCamera (Rolev3MoveCamera, false);
			UIManager.Instance.CloseUI (EnumUIType.PanelSelectPet);
			UIManager.Instance.OpenUI (EnumUIType.PanelSelectAoteman);
		}
		else
		{
			SelectManager.self.isUpdate = false;
			if (UIManager.Instance.GetUIObject (EnumUIType.PanelFailure) != null)
			{
				SelectManager.self.Close ();
				UIManager.Instance.CloseUI (EnumUIType.PanelSelectPet);
				UIManager.Instance.GetUIObject (EnumUIType.PanelFailure).transform.localScale = new Vector3 (1f, 1f, 1f);
			}
			else
			{
				panelPetUpdate.gameObject.SetActive (false);
				StartCoroutine (StartCoutine2 ());
				textTitle.text = LanguageManager.instance.GetString ("选择宠物");
				SelectManager.self.PetUpdateCamera (Oriv3MoveCamera, false);
				SelectManager.self.retunPet ();
				UpdateDisplay ();//更新内容显示
				SwitchPower ();
			}
		}
	}

	//武器按钮点击事件
	public void OnClickWeapon()
	{
		// Logs the page event, then closes this panel, opens the weapon panel, hides the stage
		// object and closes the pet model.
		Logment.Instance.SetPageLog (false,"宠物界面","武器按钮",UIManager.Instance.beforePanelName);
		SoundManager.self.SetEffectAC(SoundManager.self.exit);
		UIManager.Instance.CloseUI (EnumUIType.PanelSelectPet);
		UIManager.Instance.OpenUI (EnumUIType.PanelWeapon);
		SelectManager.self.tai.SetActive (false);
		SelectManager.self.StopAllCoroutines ();//防止发生切换缓存的bug
		SelectManager.self.ClosePet ();
	}

	//开始游戏
	public void OnClickStart()
	{
		Debug.Log("====>PanelSelectPet.OnClickStart==");
		SoundManager.self.SetEffectAC (SoundManager.self.N_Start);
		if ( (DataManager.Instance._savePets [DataManager.Instance.curPetI].isHave == false&&DataManager.Instance.curPetI!=0))
		{
			if (DataManager.Instance.isThreePetChoose)
			{

				// The purchase panel is opened first so that GetUIObject on the next line can find
				// it.
				UIManager.Instance.OpenUI (EnumUIType.PanelIsBuy);
				PanelIsBuy panelIsBuy = UIManager.Instance.GetUIObject (EnumUIType.PanelIsBuy).GetComponent <PanelIsBuy>();
				System.Action action = delegate {
					UpdateDisplay();
					SelectManager.self.UpdateWeapon ();
				};
				panelIsBuy.SetBuy (2, DataManager.Instance.curPetI, action, true, PanelType.PanelSelectPet);
			}
			else
			{
				//强制显示的是宠物0
				DataManager.Instance.curPetI = 0;
				if (PlayerManager.Instance)
				{
					OpenChapterPage();
				}
				else
				{
					StartCoroutine(LoadData());
				}


			}

		}
		else
		{
			//进入游戏的选关卡界面
			if (PlayerManager.Instance)
			{
				OpenChapterPage();
			}
			else
			{
				StartCoroutine (LoadData());
			}
		}
	}

	/// <summary>
	/// Opens the loading panel, forces a collection, and waits until PanelLoading's scene-load
	/// coroutine for "Data" finishes; only then does it open the chapter page and close the loading
	/// panel if it still exists.
	/// </summary>
	IEnumerator LoadData()
	{
		UIManager.Instance.OpenUI(EnumUIType.PanelLoading);
		System.GC.Collect();
		Coroutine co = StartCoroutine(UIManager.Instance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Data"));
		yield return co;
		OpenChapterPage();
		if (UIManager.Instance.GetUIObject(EnumUIType.PanelLoading))
		{
			UIManager.Instance.CloseUI(EnumUIType.PanelLoading);
		}
	}

	//显示神器和武器
	public void InitWeaponHoly(int kind,int index)
	{
		AllTrue (weapon,false);
		AllTrue (holy,false);
		switch (kind)
		{
		case 1:
			DisplayWeapon (index);
			break;
		case 2:
			DisplayHoly (index);
			break;
		}
	}
	//展示武器
	void DisplayWeapon(int index)
	{
		// Each player owns three consecutive weapon slots; player 2 with index 1 shows weapon[7].
		weapon [DataManager.Instance.curPlayerI * 3 + index].SetActive (true);
	}
	//展示神器
	void DisplayHoly(int index)
	{
		holy [index].SetActive (true);
	}
	//【同一数组只能显示一个】
	void OnlyOne(GameObject[] obj,bool isOneTrue,int index)
	{
		for (int i = 0; i < obj.Length; i++) 
		{
			obj [i].SetActive (!isOneTrue);
		}
		obj [index].SetActive (isOneTrue);

	}
	// 一起显示或者一起隐藏一个数组中的所有元素
	void AllTrue (GameObject[] obj,bool isAllTrue)
	{
		for (int i = 0; i < obj.Length; i++) 
		{
			obj [i].SetActive (isAllTrue);
		}	
	}

	//展示武器和神器状态
	void DisplayWeaponHoly() {
		if (DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [2].isHave == false) //没有3武器，一定是没4武器的
		{
			InitWeaponHoly (1, 2);
		}
		else if (DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [1].isHave == false) //没有3武器
		{
			InitWeaponHoly (1, 1);
		}
		else if (DataManager.Instance._saveHallows [4].isHave == false) //有3武器，没有4武器
		{
			InitWeaponHoly (2, 4);
		}
		else if (DataManager.Instance._saveHallows [3].isHave == false) //有4武器，没有3武器
		{
			InitWeaponHoly (2, 3);
		}
		else if (DataManager.Instance._saveHallows [2].isHave == false)
		{
			InitWeaponHoly (2, 2);
		}
		else if (DataManager.Instance._saveHallows [1].isHave == false)
		{
			InitWeaponHoly (2, 1);
		}
		else if (DataManager.Instance._saveHallows [0].isHave == false)
		{
			InitWeaponHoly (2, 0);
		}
		else
		{
			InitWeaponHoly (1, (int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].weaponI);
		}





	}




	//打开选上次关卡还是下一关界面
	void OpenChapterPage()
	{
		    UIManager.Instance.CloseUI (EnumUIType.PanelSelectPet);
			if (DataManager.Instance.hadPassChapter)
			{
				if (DataManager.Instance.selectChapterI % 5 != 4)
				{
					UIManager.Instance.OpenUI (EnumUIType.PanelSelectChapter);
					UIManager.Instance.OpenUI(EnumUIType.PanelChapterGoal);
				}
				else
				{
					DataManager.Instance.curSelectPlane = (DataManager.Instance.savePassChapterI + 1) / 5 < 6 ? (DataManager.Instance.savePassChapterI + 1) / 5 : 5;
					DataManager.Instance.selectChapterI = (int)DataManager.Instance.savePassChapterI < DataManager.Instance.ChapterMaxNum ? (int)DataManager.Instance.savePassChapterI + 1 : DataManager.Instance.ChapterMaxNum;
					UIManager.Instance.OpenUI (EnumUIType.PanelSelectChapter);//打开关卡显示界面
				}
			}
            else
            {
				DataManager.Instance.curSelectPlane = (DataManager.Instance.savePassChapterI + 1) / 5 < 6 ? (DataManager.Instance.savePassChapterI + 1) / 5 : 5;
				DataManager.Instance.selectChapterI = (int)DataManager.Instance.savePassChapterI < DataManager.Instance.ChapterMaxNum ? (int)DataManager.Instance.savePassChapterI + 1 : DataManager.Instance.ChapterMaxNum;
				UIManager.Instance.OpenUI (EnumUIType.PanelSelectChapter);//打开关卡显示界面
			}
			// The pet models are closed on every path after the chapter panels have been opened.
			SelectManager.self.Close ();//关闭选宠物界面的宠物模型
	}

	//点击升级按钮
	public void OnClickLevelUp()
	{
		SoundManager.self.SetEffectAC(SoundManager.self.level);
		PetLevelUp (1);
		if(!SelectManager.self.isUpdate)
		{
			SelectManager.self.PetUpdateCamera (Goalv3MoveCamera, true);
			self.gameObject.SetActive (false);
			textTitle.text = LanguageManager.instance.GetString ("宠物升级");
			StartCoroutine (StartCoutine ());
		}
		SelectManager.self.CloseRole ();
		Logment.Instance.SetPageLog (false,"宠物界面","升级按钮",UIManager.Instance.beforePanelName);
	}
	/// <summary>
	/// 最大等级按钮
	/// </summary>
	public void OnClickLevelMax() 
	{
		try
		{
			AndroidJavaObject ExampleJavaClass = new AndroidJavaClass("com.selrobex.KdTool"); 
			if (ExampleJavaClass.CallStatic<int>("getBlack") == 0)
			{
				ExampleJavaClass.CallStatic("toast","观看视频广告次数不足5次,当前已观看"+PlayerPrefs.GetInt("zjzvideotimes")+"次,暂不可领取");
				return;
			}
		}
		catch{}
		// Below the level limit, the level jumps straight to levelLimit without spending anything,
		// and the stage is read from the config row of the new level, because petLevel is already
		// updated on the line before.
		if ((int)DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel < ConfigData.Instance ().petConfigData [DataManager.Instance.curPetI] [(int)DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel].levelLimit) 
		{
			Debug.Log ("====>PanelSelectPet.OnClickLevelMax===");
			SoundManager.self.SetEffectAC (SoundManager.self.upgrade);
			DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel = ConfigData.Instance ().petConfigData [DataManager.Instance.curPetI] [(int)DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel].levelLimit;
			DataManager.Instance._savePets [DataManager.Instance.curPetI].petStageI = ConfigData.Instance ().petConfigData [DataManager.Instance.curPetI] [(int)DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel].stars;
			DataManager.Instance.SetSaveData ();
			DataManager.Instance.GetPower();
			UIManager.Instance.OpenUI (EnumUIType.PanelGetNew);
			// The display is refreshed only through the PanelGetNew callback, not immediately.
			UIManager.Instance.GetUIObject (EnumUIType.PanelGetNew).GetComponent <PanelGetNew> ().Init (2, () => {
				UpdateDisplay();
			});
		}
	}
	//点击升级动画
	IEnumerator StartCoutine()
	{
		btnLevelUp2.gameObject.SetActive (false);
		btnLevelMax.gameObject.SetActive (false);
		panelPetUpdate.gameObject.SetActive (true);
		SelectManager.self.isUpdate = true;
		if (DataManager.Instance._savePets [DataManager.Instance.curPetI].isHave && 
			(int)DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel != ConfigData.Instance ().petConfigData [DataManager.Instance.curPetI] [(int)DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel].levelLimit) 
		{
			yield return new WaitForSeconds (0.1f);
			btnLevelUp2.gameObject.SetActive (true);
			yield return new WaitForSeconds (0.2f);
			btnLevelMax.gameObject.SetActive (true);
		}

	}

	//点击返回动画
	IEnumerator StartCoutine2()
	{
		yield return new WaitForSeconds (0.5f);
		self.gameObject.SetActive (true);
		UpdateDisplay ();
	}


	//点击碎片合成按钮
	public void OnClickPieceCompose()
	{
		PieceCompose (1);
	}


	/// <summary>
	/// i is the number of top-up prompts still allowed. With enough fragments it marks the pet
	/// owned, spends creatCostFragment, saves and refreshes. Otherwise, while i &gt; 0, it opens a
	/// type-5 top-up for the shortfall, for example 18 when 30 are needed and 12 are held. The
	/// retry action decrements the captured i, so the retry runs with 0 and returns silently if
	/// fragments are still short.
	/// </summary>
	void PieceCompose(int i)
	{
		SoundManager.self.SetEffectAC (SoundManager.self.exit);
		System.Action action = delegate {i--; PieceCompose(i);};
		if (Payment.Instance.GetItem (DataManager.Instance.GetFragmentId (DataManager.Instance.curPetI)).Count >= petData.creatCostFragment) 
		{
			DataManager.Instance._savePets [DataManager.Instance.curPetI].isHave = true;
			Payment.Instance.UseItem (DataManager.Instance.GetFragmentId (DataManager.Instance.curPetI), petData.creatCostFragment,DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI));
			DataManager.Instance.SetSaveData ();
			UpdateDisplay ();
			SwitchPower ();
		}
		//碎片不足
		else 
		{
            if(i==0)
            {
				return;
            }
			UIManager.Instance.OpenUI (EnumUIType.PanelTanChu);
			PanelTanChu panelTanChu = UIManager.Instance.GetUIObject (EnumUIType.PanelTanChu).GetComponent <PanelTanChu>();
			curTempUse.itemIdEnum = DataManager.Instance.GetFragmentId (DataManager.Instance.curPetI);
			curTempUse.curSelect = DataManager.Instance.curPetI;
			panelTanChu.InitBuy (5, petData.creatCostFragment - Payment.Instance.GetItem (DataManager.Instance.GetFragmentId (DataManager.Instance.curPetI)).Count,action,curTempUse);
		}
	}

	//购买按钮
	public void OnClickBuy()
	{
		Debug.Log("====>PanelSelectPet.OnClickBuy==");
		if (Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI), 1, DealPayReason.MonetaryChange, false).priceInRMB > 0)
		{
			try
			{
				AndroidJavaObject ExampleJavaClass = new AndroidJavaClass("com.selrobex.KdTool"); 
				if (ExampleJavaClass.CallStatic<int>("getBlack") == 0)
				{
					ExampleJavaClass.CallStatic("toast","观看视频广告次数不足5次,当前已观看"+PlayerPrefs.GetInt("zjzvideotimes")+"次,暂不可领取");
					return;
				}
			}
			catch{}
		}


		SoundManager.self.SetEffectAC (SoundManager.self.exit);
		// Default completion action: it refreshes the upgrade panel when that view is open,
		// otherwise this panel.
		System.Action refreshPanel = delegate { 
			if (SelectManager.self.isUpdate)//如果是在升级界面
			{
				panelPetUpdate.UpdateDisplay ();
				panelPetUpdate.SwitchPower ();
			}
			else 
			{
				UpdateDisplay();
				SwitchPower();
			} 
		};
		// A condition-unlock is available once unlockLevel is at most savePassChapterI + 1; with
		// unlockLevel 10 and 9 chapters passed, 10 <= 10 allows it.
		if(DataManager.Instance.GetPetConditionUnlock(DataManager.Instance.curPetI)!=null && DataManager.Instance.GetPetConditionUnlock(DataManager.Instance.curPetI).unlockLevel<= DataManager.Instance.savePassChapterI + 1)
		{

			int cost = DataManager.Instance.GetPetConditionUnlock (DataManager.Instance.curPetI).unlockDiamondNum;
			// Delegate + invokes the left operand first, so the diamond spend, ownership, level 1,
			// save and reward panel all happen before the refresh.
			refreshPanel = new System.Action (() => 
				{
					Payment.Instance.UseItem (ItemIdEnum.ZuanShi, cost, DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI));
					DataManager.Instance._savePets [DataManager.Instance.curPetI].isHave = true;
					DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel = 1;
					DataManager.Instance.SetSaveData ();
					UIManager.Instance.OpenUI (EnumUIType.PanelGetNew);
					UIManager.Instance.GetUIObject (EnumUIType.PanelGetNew).GetComponent <PanelGetNew> ().Init (2, null, (int)PayType.diamond, DataManager.Instance.curPetI);
				}) + refreshPanel;

			// With too few diamonds, a type-3 top-up is opened for the difference and the combined
			// action runs after it; otherwise the combined action runs at once.
			if (cost > Payment.Instance.GetItem (ItemIdEnum.ZuanShi).Count) 
			{
				UIManager.Instance.OpenUI (EnumUIType.PanelTanChu);
				UIManager.Instance.GetUIObject (EnumUIType.PanelTanChu).GetComponent <PanelTanChu>().InitBuy (3, cost - Payment.Instance.GetItem (ItemIdEnum.ZuanShi).Count,refreshPanel);
			} 
			else 
			{
				refreshPanel();
			}

		}
		else 
		{
			// Without a reachable condition-unlock, the configured price decides: a real-money
			// price opens the purchase confirmation, and a diamond price follows the same spend,
			// top-up and refresh path as above. A price of zero in both does nothing.
			LPayItem payItem=Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI), 1, DealPayReason.MonetaryChange,false);
			if(payItem.priceInRMB>0)	//真钱购买
			{
				UIManager.Instance.OpenUI (EnumUIType.PanelIsBuy);
				UIManager.Instance.GetUIObject (EnumUIType.PanelIsBuy).GetComponent <PanelIsBuy>().SetBuy(2, DataManager.Instance.curPetI,refreshPanel, false,PanelType.PanelSelectPet);
			}
			else if(payItem.priceInDiamond>0)	//钻石购买
			{
				int cost = payItem.priceInDiamond;
				refreshPanel = new System.Action (() => 
					{
						Payment.Instance.UseItem (ItemIdEnum.ZuanShi, cost, DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI));
						DataManager.Instance._savePets [DataManager.Instance.curPetI].isHave = true;
						DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel = 1;
						DataManager.Instance.SetSaveData ();
						UIManager.Instance.OpenUI (EnumUIType.PanelGetNew);
						UIManager.Instance.GetUIObject (EnumUIType.PanelGetNew).GetComponent <PanelGetNew> ().Init (2, null, (int)PayType.diamond, DataManager.Instance.curPetI);
					}) + refreshPanel;

				if (cost > Payment.Instance.GetItem (ItemIdEnum.ZuanShi).Count) 
				{
					UIManager.Instance.OpenUI (EnumUIType.PanelTanChu);
					UIManager.Instance.GetUIObject (EnumUIType.PanelTanChu).GetComponent <PanelTanChu>().InitBuy (3, cost - Payment.Instance.GetItem (ItemIdEnum.ZuanShi).Count,refreshPanel);
				} 
				else 
				{
					refreshPanel();
				}
			}
		}


		Logment.Instance.SetPageLog (false,"宠物界面","购买按钮",UIManager.Instance.beforePanelName);

	}

	/// <summary>
	/// Calls a static method on an Android Java class; any failure only logs a message.
	/// </summary>
	public void OnclickVip()
	{
		Debug.Log ("====>PanelSelectPet.OnclickVip");
		try
		{
			AndroidJavaObject ajc = new AndroidJavaClass("com.ralvelio.MotoHillBikeRacing.AddMoreGame");
			ajc.CallStatic("JumpLeisureSubject");
		}
		catch{
			Debug.Log("====> MenuController.Start===没找到JumpLeisureSubject");
		}
	}

	//点击抽卡界面
	public void OnclickDraw()
	{
		SoundManager.self.SetEffectAC (SoundManager.self.exit);
		UIManager.Instance.OpenUI (EnumUIType.PanelDraw);
	}

	//成就界面打开按钮
	public void OnClickAchievement()
	{
		UIManager.Instance.OpenUI (EnumUIType.PanelAchieve);
	}

	//宠物技能打开按钮
	public void OnClickSkill()
	{
		Logment.Instance.SetPageLog (false,"宠物界面","技能按钮",UIManager.Instance.beforePanelName);
		SoundManager.self.SetEffectAC (SoundManager.self.exit);
		UIManager.Instance.CloseUI (EnumUIType.PanelSelectPet);
		UIManager.Instance.OpenUI (EnumUIType.PanelSkill);
		// Sets SelectManager's page to 2 before closing its models, the same way OnclickHoly does.
		SelectManager.self.nowPage = 2;
		SelectManager.self.Close ();//执行SelectManager的装备的关闭方法
	}

	//神器按钮
	public void OnclickHoly()
	{
		Logment.Instance.SetPageLog (false,"宠物界面","神器按钮",UIManager.Instance.beforePanelName);
		SoundManager.self.SetEffectAC (SoundManager.self.exit);
		UIManager.Instance.CloseUI (EnumUIType.PanelSelectPet);
		UIManager.Instance.OpenUI (EnumUIType.PanelHoly);
		SelectManager.self.nowPage = 2;
		SelectManager.self.Close ();//执行SelectManager的装备的关闭方法
	}


	//切换战力
	public void SwitchPower()
	{
		powerNumNow = powerNum;
		powerBefore = powerNum;
		if (DataManager.Instance._savePets [DataManager.Instance.curPetI].isHave)
		{
			DataManager.Instance.GetPower ();
			powerNum = DataManager.fighterPower [DataManager.Instance.curPlayerI];
		}
		else
		{
			DataManager.Instance._savePets [DataManager.Instance.curPetI].isHave = true;
			DataManager.Instance.GetPower ();
			powerNum = DataManager.fighterPower [DataManager.Instance.curPlayerI];
			DataManager.Instance._savePets [DataManager.Instance.curPetI].isHave = false;
		}

		if (powerNum != powerNumNow)
		{
			StartCoroutine (ChangingPower ());
		}
	}
	/// <summary>
	/// Shows the up or down arrow by the sign of the change, then steps the readout over about 0.7
	/// s of frames at the current frame time.
	/// </summary>
	IEnumerator ChangingPower()
	{
		if (powerNum > powerNumNow)
		{
			objUpPower.SetActive (true);
			objDownPower.SetActive (false);
		}
		else if(powerNum < powerNumNow)
		{
			objUpPower.SetActive (false);
			objDownPower.SetActive (true);
		}


		// For example, a change of 700 at 0.02 s per frame gives 0.7 / 0.02 = 35 frames and a step
		// of 20; steps between -2 and 2 are raised to 3 or -3 so small changes still finish
		// quickly.
		int changingValue = (int)((powerNum - powerNumNow)/(0.7f/Time.deltaTime)); 
		if (changingValue <=2 && changingValue >= -2)
		{
			changingValue = powerNum - powerNumNow > 0 ? 3 : -3;
		}




		while (powerNumNow != powerNum)
		{
			// A negative product means the next step would pass the target; with 5 remaining and a
			// step of 20, 5 * (5 - 20) < 0, so the last step is 5 and the loop ends exactly on
			// powerNum.
			if ((powerNum - powerNumNow) * (powerNum - (changingValue + powerNumNow)) < 0)
			{
				changingValue = powerNum - powerNumNow;
			}
			powerNumNow = powerNumNow + changingValue;
			UpdatePower ();
			yield return null;
		}

		yield return new WaitForSeconds (0.3f);
		objUpPower.SetActive (false);
		objDownPower.SetActive (false);
	}

	/// <summary>
	/// Clamps the value to 0..999999, hides all six digit images, then shows one image per decimal
	/// digit, with image 0 holding the least significant digit; 4096 shows images 0 to 3 as 6, 9, 0
	/// and 4.
	/// </summary>
	void UpdatePower()
	{
		if (powerNumNow >= 999999)
		{
			powerNumNow = 999999;
		}
		else if (powerNumNow < 0)
		{
			powerNumNow = 0;
		}
		for (int i = 0; i < 6; i++)
		{
			imgFightNum [i].gameObject.SetActive (false);
		}
		for (int i=0;i<(int)Mathf.Log10(powerNumNow)+1;i++)
		{
			imgFightNum [i].gameObject.SetActive (true);
			imgFightNum [i].overrideSprite = spriteNum [(powerNumNow / (int)Mathf.Pow (10, i)) % 10];
		}


	}

	//更新宠物选取界面内容显示
	public void UpdateDisplay()
	{
		petData = ConfigData.Instance ().petConfigData [DataManager.Instance.curPetI] [(int)DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel];
		if (DataManager.Instance._savePets [DataManager.Instance.curPetI].isHave) 
		{
			pieceCompose.gameObject.SetActive (false);//碎片合成
			btnBuy.gameObject.SetActive (false);//购买按钮未激活
			unlockConditon.gameObject.SetActive (false);//解锁条件不显示	
			if ((int)DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel < ConfigData.Instance ().petConfigData [DataManager.Instance.curPetI] [(int)DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel].levelLimit) 
			{
				btnLevel_Max.gameObject.SetActive (true);//升级按钮激活
				btnLevelUp.gameObject.SetActive (true);//升级按钮激活
				btnIsMax.gameObject.SetActive (false);
				//界面切换为未满级
				if (petData.costFragment > 0)
				{
					gObjCoin.SetActive (false);
					gObjFragment.SetActive (true);
					gObjDiamond.SetActive (false);
					textLevelUp.text = LanguageManager.instance.GetString ("进 阶");
					textHaveFragment.text = Payment.Instance.GetItem (DataManager.Instance.GetFragmentId (DataManager.Instance.curPetI)).Count.ToString ();
					textFragment.text = "/" + petData.costFragment;
				}
				else
				{
					textLevelUp.text = LanguageManager.instance.GetString ("升 级");
					if (petData.costDiamond > 0)
					{
						gObjCoin.SetActive (false);
						gObjFragment.SetActive (false);
						gObjDiamond.SetActive (true);
						textDiamond.text = petData.costDiamond.ToString ();
					}
					else
					{
						gObjCoin.SetActive (true);
						gObjFragment.SetActive (false);
						gObjDiamond.SetActive (false);
						textCoin.text = petData.costCoin.ToString ();
					}
				}
			}
			else
			{
				btnLevel_Max.gameObject.SetActive (false);//最大升级按钮隐藏
				btnLevelUp.gameObject.SetActive (false);//升级按钮不激活
				btnIsMax.gameObject.SetActive (true);
			}
		} 
		else
		{
			pieceCompose.gameObject.SetActive (true);//碎片合成
			btnBuy.gameObject.SetActive (true);
			btnLevel_Max.gameObject.SetActive (false);//升级按钮不激活
			btnLevelUp.gameObject.SetActive (false);//升级按钮不激活
			btnIsMax.gameObject.SetActive (false);
			// A reachable condition-unlock shows the diamond unlock price; the price block that
			// follows sets the same objects and textUnlock again, so its values are the ones left
			// on screen.
			if (DataManager.Instance.GetPetConditionUnlock (DataManager.Instance.curPetI) != null)
			{
				if (DataManager.Instance.GetPetConditionUnlock (DataManager.Instance.curPetI).unlockLevel > DataManager.Instance.savePassChapterI + 1) 
				{
					unlockConditon.gameObject.SetActive (true);//解锁条件显示
					unlockConditon.text = string.Format (LanguageManager.instance.GetString ("通过第{0}关,即可解锁"), DataManager.Instance.GetPetConditionUnlock (DataManager.Instance.curPetI).unlockLevel);
				}
				else
				{
					unlockConditon.gameObject.SetActive (false);
					ygObj.gameObject.SetActive(true);
					ksObj.gameObject.SetActive(false);
					rmbBuyTf.gameObject.SetActive(false);
					diamondBuyTf.gameObject.SetActive(true);
					textDiamondBuy.text = string.Format ("{0}", DataManager.Instance.GetPetConditionUnlock (DataManager.Instance.curPetI).unlockDiamondNum);
					textUnlock.text = LanguageManager.instance.GetString ("解 锁");
				}
			}
			else
			{
				unlockConditon.gameObject.SetActive (false);
			}
			for (int i = 0; i < textFragmentNum.Length; i++)
			{
				textFragmentNum [i].text = string.Format ("/{0}", petData.creatCostFragment);
			}
			for (int i = 0; i < textNowFragment.Length; i++)
			{
				textNowFragment [i].text = Payment.Instance.GetItem (DataManager.Instance.GetFragmentId (DataManager.Instance.curPetI)).Count.ToString ();
			}
			// A real-money price switches between two button layouts by ShowBtUI; a diamond price
			// shows the diamond cost.
			LPayItem payItem=Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI), 1, DealPayReason.MonetaryChange,false);
			if(payItem.priceInRMB>0)	//真钱购买
			{
				ygObj.gameObject.SetActive(!DataManager.Instance.ShowBtUI);
				ksObj.gameObject.SetActive(DataManager.Instance.ShowBtUI);
				rmbBuyTf.gameObject.SetActive(true);
				diamondBuyTf.gameObject.SetActive(false);
				textRmb.text = string.Format (LanguageManager.instance.GetString ("{0}元"), payItem.priceInRMB);
				ksRMBText.text = string.Format (LanguageManager.instance.GetString ("{0}元"), payItem.priceInRMB);
			}
			else if(payItem.priceInDiamond>0)	//钻石购买
			{
				ygObj.gameObject.SetActive(true);
				ksObj.gameObject.SetActive(false);
				rmbBuyTf.gameObject.SetActive(false);
				diamondBuyTf.gameObject.SetActive(true);
				textDiamondBuy.text = string.Format ("{0}", payItem.priceInDiamond);
			}
			else
			{
				UnityEngine.Debug.LogError("需要添加免费或者金币购买宠物相关按钮的价格显示");
			}
			textUnlock.text = LanguageManager.instance.GetString ("购 买");

		}
		foreach (Image go in imgName)
		{
			go.gameObject.SetActive (false);
		}
		imgName [DataManager.Instance.curPetI].gameObject.SetActive (true);
		foreach (Text text in textLevel)
		{
			text.text = string.Format (LanguageManager.instance.GetString("等级")+":{0}", DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel);
		}
		//更新宠物选择器上的预览点
		points [DataManager.Instance.curPetI].transform.GetChild (1).gameObject.SetActive (true);
		points [(DataManager.Instance.curPetI + 1) % 4].transform.GetChild (1).gameObject.SetActive (false);
		points [(DataManager.Instance.curPetI + 2) % 4].transform.GetChild (1).gameObject.SetActive (false);
		points [(DataManager.Instance.curPetI + 3) % 4].transform.GetChild (1).gameObject.SetActive (false);
		//--
		points2 [DataManager.Instance.curPetI].transform.GetChild (1).gameObject.SetActive (true);
		points2 [(DataManager.Instance.curPetI + 1) % 4].transform.GetChild (1).gameObject.SetActive (false);
		points2 [(DataManager.Instance.curPetI + 2) % 4].transform.GetChild (1).gameObject.SetActive (false);
		points2 [(DataManager.Instance.curPetI + 3) % 4].transform.GetChild (1).gameObject.SetActive (false);
		// Keeps the upgrade panel in step whenever it is visible.
		if (panelPetUpdate.gameObject.activeInHierarchy)
		{
			panelPetUpdate.UpdateDisplay ();
		}
		Debug.Log ("====>PanelSelectPet.UpdateDisplay111==="+transform.FindChild ("Self/MiddleDown/upgrade/btn_ChaoJiJueXing/num (1)").gameObject.GetComponent <Text> ().text);
		// Looks up children by hierarchy path, so renaming any of them in the scene will make
		// FindChild return null here. Both cost icons are moved to world x = 5 while keeping their
		// y.
		base.transform.FindChild ("Self/MiddleDown/btn_buy/Cost/diamond").transform.position = new Vector3 (5f, base.transform.FindChild ("Self/MiddleDown/btn_buy/Cost/diamond").transform.position.y, 0f);
		Debug.Log ("====>PanelSelectPet.UpdateDisplay222==="+transform.FindChild ("Self/MiddleDown/upgrade/btn_ChaoJiJueXing/num").gameObject.GetComponent <Text> ().text);
		// These labels show a PlayerPrefs count followed by "/5", and the other button label is
		// set to a fixed string.
		transform.FindChild ("Self/MiddleDown/btn_buy/Cost/RMB/num").gameObject.GetComponent <Text> ().text = "     "+PlayerPrefs.GetInt ("zjzvideotiems")+"/5 领取";
		base.transform.FindChild ("Self/MiddleDown/btn_buy/Cost/RMB").transform.position = new Vector3 (5f, base.transform.FindChild ("Self/MiddleDown/btn_buy/Cost/RMB").transform.position.y, 0f);
		transform.FindChild ("Self/MiddleDown/upgrade/btn_ChaoJiJueXing/num (1)").gameObject.GetComponent <Text> ().text = "     "+PlayerPrefs.GetInt ("zjzvideotiems")+"/5 领取";
		transform.FindChild ("Self/MiddleDown/upgrade/btn_ChaoJiJueXing/num").gameObject.GetComponent <Text> ().text = "一键满级";
	}


	/// <summary>
	/// i is the number of top-up prompts allowed. Below the level limit it checks coins, then
	/// diamonds, then fragments against petData; the first shortfall opens a top-up (types 2, 3, 5)
	/// whose action calls PetLevelUp(i - 1), or returns silently when i is 0. If all are affordable
	/// it spends all three costs and raises the level.
	/// </summary>
	public void PetLevelUp(int i)
	{
		ItemIdEnum itemIdEnum = DataManager.Instance.GetPetItemId (DataManager.Instance.curPetI);
		System.Action action = delegate {
			PetLevelUp(i-1);
		};
		if ((int)DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel < ConfigData.Instance ().petConfigData [DataManager.Instance.curPetI] [(int)DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel].levelLimit)
		{ 
			if (petData.costCoin > Payment.Instance.GetItem (ItemIdEnum.JinBi).Count)
			{
				if (i == 0)
				{
					return;
				}
				UIManager.Instance.OpenUI (EnumUIType.PanelTanChu);
				UIManager.Instance.GetUIObject (EnumUIType.PanelTanChu).GetComponent <PanelTanChu>().InitBuy (2, petData.costCoin - Payment.Instance.GetItem (ItemIdEnum.JinBi).Count, action);
			}
			else if (petData.costDiamond > Payment.Instance.GetItem (ItemIdEnum.ZuanShi).Count)  
			{
				if (i == 0)
				{
					return;
				}
				UIManager.Instance.OpenUI (EnumUIType.PanelTanChu);
				UIManager.Instance.GetUIObject (EnumUIType.PanelTanChu).GetComponent <PanelTanChu>().InitBuy (3, petData.costDiamond - Payment.Instance.GetItem (ItemIdEnum.ZuanShi).Count,action);
			}
			else if(petData.costFragment > Payment.Instance.GetItem (DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI)).Count)
			{
                if(i==0)
                {
					return;
                }
				UIManager.Instance.OpenUI (EnumUIType.PanelTanChu);
				PanelTanChu panelTanChu = UIManager.Instance.GetUIObject (EnumUIType.PanelTanChu).GetComponent <PanelTanChu>();
				curTempUse.itemIdEnum = DataManager.Instance.GetFragmentId (DataManager.Instance.curPetI);
				curTempUse.curSelect = DataManager.Instance.curPetI;
				panelTanChu.InitBuy (5, petData.costFragment - Payment.Instance.GetItem (DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI)).Count,action,curTempUse);
			}
			else
			{
				// A row with a fragment cost also raises the stage and shows the reward panel,
				// refreshing only when it closes; otherwise the refresh happens at once. In both
				// cases the upgrade panel's power is refreshed 1.5 s later if that view is still
				// open.
				if (petData.costFragment > 0) //界面需要进行进阶处理
				{
        			//播放动画,并进阶,升级，消费货币
					DataManager.Instance._savePets [DataManager.Instance.curPetI].petStageI++;
					DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel++;
					Payment.Instance.UseItem (ItemIdEnum.JinBi, petData.costCoin,itemIdEnum);
					Payment.Instance.UseItem (ItemIdEnum.ZuanShi, petData.costDiamond,itemIdEnum);
					Payment.Instance.UseItem (DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI), petData.costFragment,itemIdEnum);
					UIManager.Instance.OpenUI (EnumUIType.PanelGetNew);
					UIManager.Instance.GetUIObject (EnumUIType.PanelGetNew).GetComponent <PanelGetNew> ().Init (2, () => {
						UpdateDisplay ();
						SwitchPower ();
						if (SelectManager.self.isUpdate)//如果是在升级界面
						{
							panelPetUpdate.UpdateDisplay ();
							Tool.SetCoroutine (this,()=> {if (SelectManager.self.isUpdate)panelPetUpdate.SwitchPower ();},1.5f);
						}
					});
				}
				else
				{
					Payment.Instance.UseItem (ItemIdEnum.JinBi, petData.costCoin,itemIdEnum);
					Payment.Instance.UseItem (ItemIdEnum.ZuanShi, petData.costDiamond,itemIdEnum);
					Payment.Instance.UseItem (DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI), petData.costFragment,itemIdEnum);
					DataManager.Instance._savePets [DataManager.Instance.curPetI].petLevel++;
					UIStart.instance.WaitTips(btnLevelUp.transform,0);
					UpdateDisplay ();
					SwitchPower ();
					if (SelectManager.self.isUpdate)//如果是在升级界面
					{
						panelPetUpdate.UpdateDisplay ();
						Tool.SetCoroutine (this, () => {
							if (SelectManager.self.isUpdate)
							{
								panelPetUpdate.SwitchPower ();
							}
						}, 1.5f);
					}
				}
			}

			// Saves whenever the pet is below its limit, including when a top-up dialog was opened
			// and nothing was spent.
			DataManager.Instance.SetSaveData ();
		}

	}

	/// <summary>
	/// 预约游戏领金币按钮
	/// </summary>
	public void onClickAppoint()
	{
		Debug.Log ("====>PanelSelectPet.onClickAppoint");
		try
		{
			AndroidJavaObject ExampleJavaClass = new AndroidJavaClass("com.selrobex.KdTool"); 
			if (ExampleJavaClass.CallStatic<int>("getBlack") == 0)
			{
				ExampleJavaClass.CallStatic("toast","暂无广告");
				return;
			}
		}
		catch{}
		if (DataManager.Instance.curAppointPanelShowCnt >= DataManager.Instance.appointVideoCntConfig )
		{
			DataManager.Instance.panelShowTips.ShowWordTips (LanguageManager.instance.GetString ("DayCntNotEnough"));
			return;
		}

		DataManager.Instance.OnVideoGiftPackgeClick
		(
			-2,transform,
			DataManager.Instance.AppointVideoGetAward,null);
	}
}
