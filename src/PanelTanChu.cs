/*
 * A pausing popup that offers to cover a shortfall of gold, diamonds, star dust, crystals or pet
 * fragments, and also shows energy refill status. A caller runs InitBuy, which picks the fourth
 * popup page and fills in the texts. It also stores one or both callbacks: `action` holds a grant
 * built by the panel, and `endAction` holds the caller's own callback. Button clicks then either
 * watch a video through GetVideoAward, which grants a fixed reward by `buyKind` and opens the
 * reward panel, or confirm through OnClickBuy, which runs the stored callbacks. Every close path
 * unpauses the game and closes the panel through UIManager.
 */
using UnityEngine;

public class PanelTanChu : MonoBehaviour {

    public GameObject[] gObjPopUp; // 和PanelTanChuKind 顺序一致

    public UnityEngine.UI.Button btnBack,btnBuyEnergy;
    public UnityEngine.UI.Text textEnergyTime;
    public UnityEngine.UI.Text textTitle,textContent;

    public UnityEngine.UI.Button btnBuyCoin;
    public UnityEngine.UI.Text textBtnBuy;
    public GameObject objAdd;
    public UnityEngine.UI.Button btnWatchVideo;


    public GameObject FreeGold;
    public GameObject FreeDiamond;
    public GameObject FreeFragment;

    private int pageKind;

    /// <summary>
    /// Also takes 1 (star dust upgrade), 4 (crystals), 5 (pet fragments) and 6 (notice page). It
    /// stays 0 until InitBuy runs, and at 0 neither the video nor the confirm path grants anything.
    /// </summary>
    private int buyKind; // 2为金币 3为钻石
    private ItemIdEnum ItemId;

    #region 界面加载
    private void Start()
    {
        // All four buttons share OnButtonClick, which tells them apart by comparing the clicked
        // GameObject.
        EventTriggerListener.Get(btnBuyEnergy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBuyCoin.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnWatchVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        textEnergyTime.text = EnargyManager.self.getSubTime();
        // The pause is set only here, once per Start. Every close path (OnClickBack,
        // GetVideoAward) clears it again.
        TimeScale.SetPause(true);

    }
    void OnEnable()
    {
        // Pushes a close callback onto UIManager's PanelAction list. OnDisable pops the last
        // entry, so the two calls must stay paired.
        Singleton<UIManager>.mInstance.PanelAction.Add(() =>
        {
            OnClickBack();
        });

        Debug.Log("====>PanelTanChu.OnEnable111==="+btnWatchVideo.gameObject.transform.parent.FindChild("btnConfirm/num").GetComponent<UnityEngine.UI.Text>().text);

        btnWatchVideo.gameObject.transform.parent.FindChild("btnConfirm/num").GetComponent<UnityEngine.UI.Text>().text = "";

        // Shows the stored video count, read with a default of 0, against a fixed 5 on the confirm
        // button's "num" child, e.g. "     2/5 领取".
        btnWatchVideo.gameObject.transform.parent.FindChild("btnConfirm/num").GetComponent<UnityEngine.UI.Text>().text ="     "+ PlayerPrefs.GetInt("zjzvideotiems",0) +"/5 领取";
        Debug.Log("====>PanelTanChu.OnEnable111==="+btnWatchVideo.gameObject.transform.FindChild("num (2)").GetComponent<UnityEngine.UI.Text>().text);
        Debug.Log("====>PanelTanChu.OnEnable222免费钻石==="+btnWatchVideo.gameObject.transform.FindChild("num (1)").GetComponent<UnityEngine.UI.Text>().text);
        Debug.Log("====>PanelTanChu.OnEnable333免费金币==="+btnWatchVideo.gameObject.transform.FindChild("num").GetComponent<UnityEngine.UI.Text>().text);
        Debug.Log("====>PanelTanChu.OnEnable444==="+btnWatchVideo.gameObject.transform.parent.FindChild("btnConfirm/num").GetComponent<UnityEngine.UI.Text>().text);
        Debug.Log("====>PanelTanChu.OnEnable555==="+btnWatchVideo.gameObject.transform.parent.FindChild("btnConfirm/15yuangoumai").GetComponent<UnityEngine.UI.Text>().text);
    }

    void OnDisable()
    {
        // Removes by position rather than by identity. It removes this panel's callback only if
        // nothing was pushed after OnEnable. The Count check keeps an empty list from throwing.
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }
    #endregion

    void Update()
    {
        // Refreshed every frame so the countdown text stays live while the game is paused.
        textEnergyTime.text = EnargyManager.self.getSubTime();
        if (EnargyManager.self.CurEnargy>=EnargyManager.self.MAX_NUM)
        {
            objAdd.SetActive(false);
        }
        else
        {
            objAdd.SetActive(true);
        }

        // Re-selects each frame which reward label under the video button is visible: "num" for
        // gold (2), "num (2)" for kind 6, and "num (1)" for every other kind, 5 included.
        if (buyKind==2)
        {
            //显示视频领取 金币
            btnWatchVideo.gameObject.transform.FindChild("num (2)").gameObject.active=false;
            btnWatchVideo.gameObject.transform.FindChild("num (1)").gameObject.active=false;
            btnWatchVideo.gameObject.transform.FindChild("num").gameObject.active=true;

        }
        else if (buyKind == 5)
        {
            //显示视频领取 10级碎片
            btnWatchVideo.gameObject.transform.FindChild("num (2)").gameObject.active=false;
            btnWatchVideo.gameObject.transform.FindChild("num (1)").gameObject.active=true;
            btnWatchVideo.gameObject.transform.FindChild("num").gameObject.active=false;
        }else if (buyKind == 6)
        {
            //显示视频领取 深夜浪漫
            btnWatchVideo.gameObject.transform.FindChild("num (2)").gameObject.active=true;
            btnWatchVideo.gameObject.transform.FindChild("num (1)").gameObject.active=false;
            btnWatchVideo.gameObject.transform.FindChild("num").gameObject.active=false;

        }
        else
        {
            //显示视频领取 钻石
            btnWatchVideo.gameObject.transform.FindChild("num (2)").gameObject.active=false;
            btnWatchVideo.gameObject.transform.FindChild("num (1)").gameObject.active=true;
            btnWatchVideo.gameObject.transform.FindChild("num").gameObject.active=false;
        }
    }

    #region 按钮操作
    void OnButtonClick(GameObject go,  object _args, params object[] _params)
    {
        if (go == btnBuyEnergy.gameObject)
        {
            OnClickBuyEnergy();
        }
        else if (go == btnBack.gameObject)
        {
            OnClickBack();
        }
        else if (go == btnBuyCoin.gameObject)
        {
            OnClickBuy();
        }else if (go == btnWatchVideo.gameObject)
        {
            OnClickWatchVideo();
        }
    }



    /// <summary>
    /// 看视频领取免费的
    /// </summary>
    void OnClickWatchVideo()
    {
        Debug.Log("====>PanelTanChu.OnClickWatchVideo===="+buyKind);

        try {
            // If the call throws, the catch swallows it and the reward path still runs. The early
            // return only happens when the call succeeds and returns 0.
            if (new AndroidJavaClass("com.selrobex.KdTool").CallStatic<int>("getBlack")==0)
            {
                new AndroidJavaClass("com.selrobex.KdTool").CallStatic("toast", "暂无广告");
                return;
            }
        } catch { }

        // Only kinds 1 to 6 lead to a reward. Any other value, including the 0 left when InitBuy
        // never ran, does nothing.
        switch (buyKind)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
                GetVideoAward();
                break;
        }
    }

    /// <summary>
    /// A one-element array that GetVideoAward fills and ShowAwardGet passes on to the reward panel.
    /// It is rebuilt on every video reward.
    /// </summary>
    itemGet[] itemGetNews;

    void GetVideoAward()
    {
        itemGetNews = new itemGet[1];
        for (int i = 0; i < 1; i++)
        {
            itemGetNews[i] = new itemGet();
        }

        switch(buyKind)
        {
            // Gold video reward: 2000 gold. The per-kind view counter is kept in DataManager and
            // also written to PlayerPrefs under the same key name.
            case 2:
                Payment.Instance.AddItem(ItemIdEnum.JinBi, 2000);

                itemGetNews[0].itemEnum = ItemIdEnum.JinBi;
                itemGetNews[0].cnt = 2000;


                DataManager.Instance.curJinBiTanChuangVideoShowCnt++;
                PlayerPrefs.SetInt("curJinBiTanChuangVideoShowCnt", DataManager.Instance.curJinBiTanChuangVideoShowCnt);

            break;
            case 1:
            case 3:
            case 4:
            // Kinds 1, 3, 4 and 6 all share the 15-diamond video reward.
            case 6:
                Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 15);

                itemGetNews[0].itemEnum = ItemIdEnum.ZuanShi;
                itemGetNews[0].cnt = 15;

                DataManager.Instance.curZuanShiTanChuangVideoShowCnt++;
                PlayerPrefs.SetInt("curZuanShiTanChuangVideoShowCnt", DataManager.Instance.curZuanShiTanChuangVideoShowCnt);

                break;
            case 5:
                // fragmentItemId was set by InitBuy's case 5. The reward is 3 of that fragment.
                Payment.Instance.AddItem(fragmentItemId, 3);

                itemGetNews[0].itemEnum = fragmentItemId;
                itemGetNews[0].cnt = 3;

               DataManager.Instance.curFragmentTanChuangVideoShowCnt++;
               PlayerPrefs.SetInt("curFragmentTanChuangVideoShowCnt", DataManager.Instance.curFragmentTanChuangVideoShowCnt);

                // 刷新当前
                if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectPet) != null)
                {
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectPet).GetComponent<PanelSelectPet>().UpdateDisplay();
                }
                if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelPetUpdate) != null)
                {
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelPetUpdate).GetComponent<PanelPetUpdate>().UpdateDisplay();
                }
                if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelPetUpdate2) != null)
                {
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelPetUpdate2).GetComponent<PanelPetUpdate2>().UpdateDisplay();
                }
                break;
        }
        //  弹出奖励
        TimeScale.SetPause(false);
        // The close happens before ShowAwardGet, so the reward panel opens after this one is gone.
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelTanChu);
        ShowAwardGet();

    }

    void ShowAwardGet()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
        // Relies on OpenUI having created the PanelGetNew object, because GetUIObject is
        // dereferenced without a null check.
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().InitGetNewObj(itemGetNews);
    }

    public void OnClickBuyEnergy()
    {
        // Costs a flat 100 diamonds for 20 energy. With fewer diamonds, this panel is
        // re-initialised as a diamond shortfall, and the same purchase is retried in the callback.
        if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count >= 100)
        {
            Payment.Instance.UseItem(ItemIdEnum.ZuanShi, 100, ItemIdEnum.TiLi);
            EnargyManager.self.AddEnargy(20);
            DataManager.Instance.SetSaveData();
            Tool.SetCoroutine(this, OnClickBack, 0.2f);
        }
        else
        {
            System.Action action = () => {
                // The shortfall is passed as num. For example, holding 30 diamonds gives num 70,
                // which is at most 165, so the confirm grants 165. The callback then sees 195 and
                // spends 100.
                InitBuy(3, 100 - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, () =>
                {
                    if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count >= 100)
                    {
                        Payment.Instance.UseItem(ItemIdEnum.ZuanShi, 100, ItemIdEnum.TiLi);
                        EnargyManager.self.AddEnargy(20);
                        DataManager.Instance.SetSaveData();
                        Tool.SetCoroutine(this, OnClickBack, 0.2f);
                    }
                });
            };
            action();
        }
    }

    /// <summary>
    /// `action` holds the grant that InitBuy builds, and `endAction` holds the caller's callback
    /// for kinds 1, 4 and 6. InitBuy resets both to null on every call.
    /// </summary>
    System.Action action = null,endAction=null;

    public void OnClickBuy()
    {
        try {
            if (new AndroidJavaClass("com.selrobex.KdTool").CallStatic<int>("getBlack")==0)
            {
                new AndroidJavaClass("com.selrobex.KdTool").CallStatic("toast", "观看视频广告次数不足5次,当前已观看"+PlayerPrefs.GetInt("zjzvideotiems",0)+"次,暂不可领取");
                return;
            }
        }
        catch { }

        // For kinds other than 2 and 3, the grant runs before the panel closes, and the caller's
        // callback runs after it. For kinds 1, 4 and 6, `action` is null, so only `endAction`
        // fires.
        if (buyKind != 2 && buyKind != 3)
        {
            if (action != null)
                action();
            OnClickBack();
            if (endAction != null)
                endAction();
            return;
        }

        // On this channel, or in the Windows editor with the channel flag on, gold and diamonds
        // are routed to the shop instead. Gold opens menu tab 0 and diamonds open tab 1.
        if (LChannelID.IsCU ||
            (Application.platform == RuntimePlatform.WindowsEditor && InitSet.instance.isCUChannel))
        {
            OnClickBack();
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelShop);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>().OnClickMenu(buyKind==2?0:1);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>().SetTime(true);
            return;
        }
        Debug.Log("====>PanelTanChu.OnClickBuy===");

            OnClickBack();
            // Runs the grant that InitBuy built for kind 2 or 3: 65000 gold, or 165 or 715
            // diamonds, each followed by the caller's callback.
            action();
    }

    /// <summary>
    /// The shared close path: it unpauses, plays the exit sound and asks UIManager to close this
    /// panel.
    /// </summary>
    public void OnClickBack()
    {
        TimeScale.SetPause(false);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelTanChu);
    }
    #endregion

    #region 初始化弹出框信息
    /// <summary>
    /// 初始化弹出框信息
    /// </summary>
    public void Init(int pageKind)
    {
        // pageKind is 1-based: 1 shows gObjPopUp[0]. A value of 0 or above the array length throws
        // before anything else is reset.
        this.pageKind = pageKind;

        foreach (GameObject go in gObjPopUp)
        {
            go.SetActive(false);
        }
        this.gObjPopUp[pageKind - 1].SetActive(true);

        // Resets the button label to the "/5" counter and hides the extra purchase object.
        // InitBuy's case 5 may then switch both to the level-max variant.
        textBtnBuy.text=PlayerPrefs.GetInt("zjzvideotiems",0)+"/5 领取";
        goumai15yuan.SetActive(false);
    }

    public GameObject goumai15yuan;

    /// <summary>
    /// 初始化购买弹窗
    /// </summary>
    /// <param name="buyKind">购买类型  2为金币 3为钻石</param>
    /// <param name="num">金币/钻石数量</param>
    /// <param name="action">确认按钮进行的事件</param>
    public void InitBuy(int buyKind, int num, System.Action action, params object[] _params)
    {
        // Every buy prompt uses the fourth popup page.
        Init(4);
        this.buyKind = buyKind;
        this.endAction = null;
        this.action = null;
        // All three free-reward objects are shown up front for every kind, so the later
        // SetActive(true) calls in the cases don't change what is shown.
        FreeGold.SetActive(true);
        FreeDiamond.SetActive(true);
        FreeFragment.SetActive(true);
       switch (buyKind)
       {
           case 1:// 界面升级
             textTitle.text = LanguageManager.instance.GetString("星之尘不足");
             textContent.text = string.Format(LanguageManager.instance.GetString("星之尘不足，是否花费<color='orange'>{0}</color>钻石升级？"), num);
               FreeDiamond.SetActive(true);
             this.endAction = action;
           break;
           case 2:// 商店界面跳转
               textTitle.text = LanguageManager.instance.GetString("金币不足");
               ItemId = ItemIdEnum.JinBi50000;
               FreeGold.SetActive(true);

               Payment.Instance.GetPayConfigItem(ItemId, 1, DealPayReason._10007, false);
               textContent.text = "金币不足，是否观看视频领取免费金币或者直接领取?";
               // Inside these lambdas, `action` is the method's parameter (the caller's callback),
               // not the field. The field is assigned the wrapper itself.
               this.action = () =>
               {
                    Payment.Instance.AddItem(ItemIdEnum.JinBi, 65000);
                    DataManager.Instance.SetSaveData();
                    if (action != null)
                        action();
               };
           break;
           case 3:// 商店界面跳转
               Debug.Log("====>PanelTanChu.InitBuy==="+num);
               textTitle.text = LanguageManager.instance.GetString("钻石不足");
               FreeDiamond.SetActive(true);
               // The threshold picks the grant size. A shortfall of up to 165 gets 165 diamonds,
               // and anything larger gets 715, e.g. num 200 → 715.
               if (num <= 165)
               {
                   ItemId = ItemIdEnum.ZuanShi288;
                   Payment.Instance.GetPayConfigItem(ItemId, 1, DealPayReason._10007, false);

                   textContent.text = "钻石不足，是否观看视频领取免费钻石或者直接领取钻石?";
                   this.action = () =>
                   {
                       Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 165);
                       DataManager.Instance.SetSaveData();
                       if (action != null)
                           action();
                   };
               }
               else
               {
                   ItemId = ItemIdEnum.ZuanShi888;
                   Payment.Instance.GetPayConfigItem(ItemId, 1, DealPayReason._10007, false);

                   textContent.text = "钻石不足，是否观看视频领取免费钻石或者直接领取钻石?";
                   Debug.Log("====>textContent==="+textContent.text);
                   this.action = () =>
                   {
                       Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 715);
                       DataManager.Instance.SetSaveData();
                       if (action != null)
                           action();
                   };
               }
               break;
           case 4:// 钻石购买奥特水晶
               textTitle.text = LanguageManager.instance.GetString("奥特水晶不足");
               // The text quotes 50 diamonds per crystal, e.g. num 3 → 150 diamonds for 3
               // crystals. The purchase itself is left to the caller's callback in endAction.
               textContent.text = string.Format(LanguageManager.instance.GetString("奥特水晶不足，是否花费<color='orange'>{0}</color>钻石购买<color='orange'>{1}</color>奥特水晶,你可以领取继续领取免费钻石或者直接获得该道具!"), num*50, num);

               FreeDiamond.SetActive(true);
               this.endAction = action;
               break;
           case 5:
               // Kind 5 needs a TempUse as the first extra argument. Without one, it logs and
               // returns, leaving buyKind at 5 with no action.
               if (_params.Length == 0 || !(_params[0] is TempUse))
               {
                   Debug.Log("参数错误");
                   return;
               }
               FreeFragment.SetActive(true);
               this.fragmentItemId = (_params[0] as TempUse).itemIdEnum;
               // With none of this fragment held and the selected pet already owned, the prompt
               // becomes a level-max offer. Its label counts against 10 instead of 5.
               if (Payment.Instance.GetItem(fragmentItemId).Count <= 0 && DataManager.Instance._savePets[(_params[0] as TempUse).curSelect].isHave)
               {
                   textTitle.text = LanguageManager.instance.GetString("碎片不足");
                   textContent.text = "碎片不足，是否领取一键满级?";
                   goumai15yuan.SetActive(true);
                   textBtnBuy.text=PlayerPrefs.GetInt("zjzvideotiems",0) + "/10 领取";

                   ItemId = ItemIdEnum.YiJianManJi;
                   // The level-max handler is reached through PanelPetUpdate2 after a failed game.
                   // Otherwise it goes through the pet panel nested in PanelSelectPet.
                   if (GameManager.Instance.gamestate == GameState.Failed)
                   {
                       this.action = () =>
                       {
                           Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelPetUpdate2)
                               .GetComponent<PanelPetUpdate2>()
                               .OnClickLevelMax();
                       };
                   }
                   else
                   {
                       this.action = () =>
                       {
                           Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectPet)
                               .GetComponent<PanelSelectPet>().panelPetUpdate
                               .OnClickLevelMax();
                       };
                   }
               }
               else
               {
                   // With fewer crystals than num, only an informational text is shown, and
                   // `action` stays null.
                   if (Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count < num)
                   {
                       textTitle.text = LanguageManager.instance.GetString("碎片不足");
                       textContent.text = "碎片不足,碎片可在关卡中获得,也可直接领取此宠物";

                       this.action = null;
                       textBtnBuy.text=PlayerPrefs.GetInt("zjzvideotiems",0)+"/5 领取";
                       return;
                   }

                   textTitle.text = LanguageManager.instance.GetString("碎片不足");
                   textContent.text = string.Format(LanguageManager.instance.GetString("碎片不足，是否花费<color='orange'>{0}</color>奥特水晶兑换<color='orange'>{1}</color>{2}？"), num, num, GetName(this.fragmentItemId));
                   this.action = () =>
                   {
                       // Exchanges num crystals for num fragments one to one, saves, then runs the
                       // caller's callback.
                       Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, num, fragmentItemId);
                       Payment.Instance.AddItem(this.fragmentItemId, num);
                       DataManager.Instance.SetSaveData();
                       if (action != null)
                           action();
                   };
               }
               break;
            //深夜浪漫
            case 6:
            FreeDiamond.SetActive(true);
            textTitle.text = LanguageManager.instance.GetString("友情提醒");
            textContent.text = LanguageManager.instance.GetString("检测到您未安装4399游戏盒，是否立即前往安装并获取4399专属礼包，海量奖励等你来拿！");
            // Kind 6 shows a notice and relabels the button. Confirming only runs the caller's
            // callback.
            endAction = action;
            this.textBtnBuy.text = LanguageManager.instance.GetString("确定");
            break;
        }

        // When the second popup is turned off, gold and diamond prompts aren't shown at all. The
        // panel closes at once and the grant runs directly.
        if (buyKind == 2 || buyKind == 3)
        {
            if (!DataManager.Instance.isShowSecondPopup)
            {
                CloseBuy();
                return;
            }
        }
    }

    void CloseBuy()
    {
        OnClickBack();
        Debug.Log("====>PanelTanChu.CloseBuy===");
        // Only reached for kinds 2 and 3, where InitBuy has always assigned `action` by this
        // point.
        action();
}
    /// <summary>
    /// Set only by InitBuy's case 5. GetVideoAward's case 5 and the exchange lambda read it later.
    /// </summary>
    ItemIdEnum fragmentItemId;
    string GetName(ItemIdEnum fragmentItemId)
    {
        string name = string.Empty;
        // Maps the four listed fragment ids to localized names. Any other id returns an empty
        // string, so the exchange text shows no name.
        switch (fragmentItemId)
        {
            case ItemIdEnum.DianZiGeMoLaSuiPian:
                name = LanguageManager.instance.GetString("电子哥莫拉碎片");
                break;
            case ItemIdEnum.ShengShouXiePaDunSuiPian:
                name = LanguageManager.instance.GetString("圣兽谢帕顿碎片");
                break;
            case ItemIdEnum.JiFengBaLaiLuSuiPian:
                name = LanguageManager.instance.GetString("海帕杰顿碎片");
                break;
            case ItemIdEnum.ShiZiXingJiaLuMuSuiPian:
                name = LanguageManager.instance.GetString("十字星伽鲁姆碎片");
                break;
        }
        return name;
    }
    #endregion
}
