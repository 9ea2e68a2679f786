/*
 * Drives the game's shop, gift, VIP, month-package and video-ad flows through its UI and payment
 * singletons, then checks currency counts, ownership flags and saved PlayerPrefs. Most tests call
 * Boot, then open panels, click buttons or start charges, letting frames run after each step so
 * panels exist and their handlers have run. Whether payments and ads succeed is decided by the
 * SdkTest switches PaySucceeds and AdFinishes and by the static answer set on AndroidJavaClass.
 * Several tests end by asserting that PlayerLoop recorded no exceptions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// These properties read the item counts again on every access, so an assert always sees the
	/// balance left by the last action.
	/// </summary>
	static int Coins => Payment.Instance.GetItem(ItemIdEnum.JinBi).Count;
	static int Diamonds => Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count;
	static DataManager Data => DataManager.Instance;

	/// <summary>
	/// The panel is looked up only after two frames have run, so callers get it as it stands after
	/// its first frames.
	/// </summary>
	static GameObject Open(EnumUIType type)
	{
		UIManager.mInstance.OpenUI(type);
		PlayerLoop.RunFrames(2);
		return UIManager.mInstance.GetUIObject(type);
	}

	/// <summary>
	/// A false result from UnityPlayer.Click fails the test with the missing object's path, so a
	/// wrong path cannot pass silently as a no-op.
	/// </summary>
	static void Click(string name)
	{
		Assert.True(UnityPlayer.Click(name), "no " + name);
		PlayerLoop.RunFrames(2);
	}

	/// <summary>
	/// Makes the named Java class answer 1 to getBlack. The appoint-video test shows that the
	/// default class name and the alternative name control separate gates.
	/// </summary>
	static void OpenGates(string kdTool = "com.selrobex.KdTool") => AndroidJavaClass.SetStaticAnswer(kdTool, "getBlack", 1);

	/// <summary>Opens PanelGift on its VIP page (kind 6).</summary>
	static PanelGift OpenVipPage()
	{
		var gift = Open(EnumUIType.PanelGift).GetComponent<PanelGift>();
		// Init runs after the panel has opened, so kind 6 replaces whatever page opening it chose.
		gift.Init(6);
		return gift;
	}

	/// <summary>
	/// Passing true includes inactive Text objects, so a Contains check matches a tip even if it
	/// has already been hidden; the texts are joined with "|".
	/// </summary>
	static string Tips() => string.Join("|", Data.panelShowTips.GetComponentsInChildren<Text>(true).Select(t => t.text));

	// --- Shop ---

	[Fact]
	public void ShopTabsSwitchAndAClosedAdGateGrantsNothing()
	{
		Boot();
		var shop = Open(EnumUIType.PanelShop).GetComponent<PanelShop>();
		Click("btnMenu1");
		Assert.Equal(1, shop.currentIndex);
		Assert.True(shop.SellKind[1].activeSelf);
		Assert.False(shop.SellKind[0].activeSelf);
		Click("btnMenu0");
		// With the gate still closed, Single requires exactly one toast, and the coin count must
		// stay zero.
		Click("Gold20000/btnBuy");
		Assert.StartsWith("观看视频广告次数不足5次", AndroidJavaClass.Toasts.Single());
		Assert.Equal(0, Coins);
		Click("btnClose");
		Assert.Null(UIManager.mInstance.GetUIObject(EnumUIType.PanelShop));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void ShopItemsGrantTheirAmountsOnceTheGateIsOpen()
	{
		Boot();
		// The gate is opened before the shop, so every buy below goes through.
		OpenGates();
		Open(EnumUIType.PanelShop);
		Click("Gold65000/btnBuy");
		Assert.Equal(65000, Coins);
		Click("btnMenu1");
		Click("Diamond165/btnBuy");
		Click("VideoDiamond/btnBuy");
		// 165 comes from the Diamond165 item and 15 from the video diamond item; the video buy
		// also saves its daily counter as 1.
		Assert.Equal(165 + 15, Diamonds);
		Assert.Equal(1, PlayerPrefs.GetInt("curShopZuanShiVideoCnt"));
	}

	[Fact]
	public void ShopHidesWhatIsBoughtOrOwnedOrNotOnSale()
	{
		Boot();
		// The flags are set before the shop opens, because its filtering is only observed after
		// opening; heroes 0 to 4 are marked owned.
		Data.hasCharge = true;
		Data.isVipzz = true;
		for (int i = 0; i < 5; i++) Data._savePlayers[i].isHave = true;
		var shop = Open(EnumUIType.PanelShop).GetComponent<PanelShop>();
		Click("btnMenu2");
		var shown = shop.rectGrid[2].GetComponentsInChildren<ShopItem>().Select(s => s.itemId).ToList();
		// Equal compares the lists in order, so this also fixes the order in which the grid shows
		// its items.
		Assert.Equal(new[] { ItemIdEnum.ChongWuDaLiBao, ItemIdEnum.BaiYinVIP, ItemIdEnum.SaiLuoGift, ItemIdEnum.MonthForCM }, shown);
		// Viewing the all-heroes pack with every hero owned marks it bought, saved.
		Assert.Equal(1, PlayerPrefs.GetInt("isBuyQuanJueSeLiBao"));
	}

	// --- Gift packs and VIP ---

	[Fact]
	public void ShopGiftItemOpensPanelGiftAndReceiveGrantsOnce()
	{
		Boot();
		Open(EnumUIType.PanelShop);
		Click("btnMenu2");
		Click("BaiYinVIP/btnBuy");
		var gift = UIManager.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>();
		// Buying the silver VIP item does not grant anything by itself; it routes to PanelGift on
		// kind 2.
		Assert.Equal(2, gift.kind);
		Assert.True(gift.gObjGift[2].activeSelf);
		Assert.Equal("10元购买", gift.textButton[2].text);
		// The build's PanelGift hides itself as it opens.
		Assert.False(gift.gameObject.activeSelf);
		gift.OnClickReceive(2);
		Assert.Equal(100, Diamonds);
		Assert.True(Data._savePlayers[2].isHave);
		Assert.Equal(1, PlayerPrefs.GetInt("isVipby"));
		// A second receive leaves diamonds at 100, which proves the pack is granted only once.
		gift.OnClickReceive(2);
		Assert.Equal(100, Diamonds);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void GiftCloseRefusesTheChargeThatTookItOverAndGrantsNothing()
	{
		Boot();
		var gift = OpenVipPage();
		// A silver VIP charge while the VIP page is open takes that page over: closing it refuses
		// the charge instead of granting the page's month gifts.
		Payment.Instance.StartBuyItem(ItemIdEnum.BaiYinVIP, null);
		gift.OnClickClose();
		// Frames run after the close so that the panel's removal has taken effect before the
		// lookup.
		PlayerLoop.RunFrames(2);
		Assert.Null(UIManager.mInstance.GetUIObject(EnumUIType.PanelGift));
		Assert.Equal(0, PlayerPrefs.GetInt("isVipzz"));
		Assert.False(Data.isVipzz || Data.isVipby);
		Assert.Equal(0, Diamonds);
	}

	// --- 23, 25. SDK purchase prompts and goods delivery ---

	[Fact]
	public void RoleChargeOpensTheBuyPanelWhoseBuyPaysNothing()
	{
		Boot();
		bool called = false;
		// The callback only records that it was called. Without PaySucceeds, neither buy nor
		// cancel may invoke it.
		Payment.Instance.StartBuyItem(ItemIdEnum.SaiLuo, (r, c, n) => called = true);
		PlayerLoop.RunFrames(2);
		var panel = UIManager.mInstance.GetUIObject(EnumUIType.PanelNewRoleBuyPanel);
		Assert.Equal("领取赛罗", panel.GetComponent<PanelNewRoleBuyPanel>().textDescription.text);
		Click("PanelNewRoleBuyPanel(Clone)/btnBuy");
		Assert.False(called);
		Assert.False(Data._savePlayers[1].isHave);
		Assert.NotNull(UIManager.mInstance.GetUIObject(EnumUIType.PanelNewRoleBuyPanel));
		Click("PanelNewRoleBuyPanel(Clone)/btnCancel");
		Assert.Null(UIManager.mInstance.GetUIObject(EnumUIType.PanelNewRoleBuyPanel));
		Assert.False(called);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void PaidChargesDeliverGoodsThroughTheGame()
	{
		Boot();
		// Set before the charge starts, so the buy click completes the payment, calls back and
		// closes the panel.
		SdkTest.PaySucceeds = true;
		bool called = false;
		Payment.Instance.StartBuyItem(ItemIdEnum.SaiLuo, (r, c, n) => called = true);
		PlayerLoop.RunFrames(2);
		Click("PanelNewRoleBuyPanel(Clone)/btnBuy");
		Assert.True(called);
		Assert.True(Data._savePlayers[1].isHave);
		Assert.Null(UIManager.mInstance.GetUIObject(EnumUIType.PanelNewRoleBuyPanel));
		// A gift charge goes through PanelGift, whose receive answers the SDK.
		Payment.Instance.StartBuyItem(ItemIdEnum.BaiYinVIP, null);
		var gift = UIManager.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>();
		Assert.Equal(2, gift.kind);
		gift.OnClickReceive(2);
		// The VIP flag is checked only after frames have run following receive.
		PlayerLoop.RunFrames(2);
		Assert.True(Data.isVipby);
		Assert.True(Data._savePlayers[2].isHave);
		Assert.Equal(1, PlayerPrefs.GetInt("isVipby"));
	}

	[Fact]
	public void SecondGiftChargeOpensItsPanelAndBackCancels()
	{
		Boot();
		// This charge opens the second-gift panel, whose first title image must be the active one.
		Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, null);
		PlayerLoop.RunFrames(2);
		var panel = UIManager.mInstance.GetUIObject(EnumUIType.PanelNewSecondGiftPanel).GetComponent<PanelNewSecondGiftPanel>();
		Assert.True(panel.titleIma[0].activeSelf);
		Click("PanelNewSecondGiftPanel(Clone)/btnCancel");
		Assert.Null(UIManager.mInstance.GetUIObject(EnumUIType.PanelNewSecondGiftPanel));
	}

	[Fact]
	public void LittleChargeGiftOpensThroughThePayListenerAndItsCancelClosesIt()
	{
		Boot();
		// The panel shows a 0/5 counter, and cancelling it must grant nothing.
		SdkTest.ShowLittleChargeGift();
		PlayerLoop.RunFrames(2);
		var panel = UIManager.mInstance.GetUIObject(EnumUIType.PanelXiaoTanChuang);
		Assert.Equal("0/5 领取", panel.GetComponentInChildren<PanelXiaoTanChuang>().btnText.text);
		Click("PanelXiaoTanChuang(Clone)/panel/cancelBtn");
		Assert.Null(UIManager.mInstance.GetUIObject(EnumUIType.PanelXiaoTanChuang));
		Assert.Equal(0, Diamonds);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void SdkOpensLevelsAndReadsProgress()
	{
		Boot();
		// The SDK object is created directly. On a fresh save GetGameLevel(true) is -1 and
		// GetGameLevel(false) is -9999.
		var sdk = new DefaultSDKInfImpl();
		Assert.Equal(-1, sdk.GetGameLevel(true));
		Assert.Equal(-9999, sdk.GetGameLevel(false));
		// LET_ADD with 3 moves progress to 2, opens PanelGetNew and grants pet 0.
		sdk.OpenLevel(3, LOpenLevelType.LET_ADD);
		Assert.Equal(2, sdk.GetGameLevel(true));
		Assert.NotNull(UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew));
		Assert.True(Data._savePets[0].isHave);
		// LET_REWARD with 3 leaves progress at 2, while with 6 it raises progress to 4.
		sdk.OpenLevel(3, LOpenLevelType.LET_REWARD);
		Assert.Equal(2, sdk.GetGameLevel(true));
		sdk.OpenLevel(6, LOpenLevelType.LET_REWARD);
		Assert.Equal(4, sdk.GetGameLevel(true));
		// LET_FIRST with 0 saves the last chapter index, ChapterMaxNum - 1.
		sdk.OpenLevel(0, LOpenLevelType.LET_FIRST);
		Assert.Equal(Data.ChapterMaxNum - 1, PlayerPrefs.GetInt("savePassChapterI"));
	}

	// --- Month package ---

	[Fact]
	public void MonthPackageOpensFromTheHeroScreenAndItsBuyAnswersUnpaid()
	{
		Boot();
		Click("btnStart");
		Click("btnMonth");
		var month = UIManager.mInstance.GetUIObject(EnumUIType.MonthlyPackage).GetComponent<MonthlyPackage>();
		Assert.Equal("金币X68000", month.coinNum.text);
		Assert.Equal("30元/月", month.priceText.text);
		Assert.True(month.btnBuy.activeSelf);
		Assert.False(month.btnAlreadyGet.activeSelf);
		// With no successful payment, the buy click leaves both currencies at zero.
		Click("MonthlyPackage(Clone)/btnBuy");
		Assert.Equal(0, Diamonds);
		Assert.Equal(0, Coins);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void MonthGiftResultGrantsFirstDayThenOtherDayAmounts()
	{
		Boot();
		Open(EnumUIType.MonthlyPackage);
		// Stamina is recorded first because its starting value depends on Boot.
		int stamina = EnargyManager.self.CurEnargy;
		// A first-day result grants 100 diamonds, 10000 coins and 10 stamina, and closes the
		// panel.
		SdkTest.MonthGiftResult(true, true);
		PlayerLoop.RunFrames(2);
		Assert.Equal(100, Diamonds);
		Assert.Equal(10000, Coins);
		Assert.Equal(stamina + 10, EnargyManager.self.CurEnargy);
		Assert.Null(UIManager.mInstance.GetUIObject(EnumUIType.MonthlyPackage));
		// A later-day result adds 20 diamonds and 2000 coins, giving 120 and 12000.
		SdkTest.MonthGiftResult(true, false);
		PlayerLoop.RunFrames(2);
		Assert.Equal(120, Diamonds);
		Assert.Equal(12000, Coins);
		// A failed result grants nothing; reopening the package afterwards shows the already-got
		// button.
		SdkTest.MonthGiftResult(false, true);
		PlayerLoop.RunFrames(2);
		Assert.Equal(120, Diamonds);
		Click("btnStart");
		Click("btnMonth");
		Assert.True(UIManager.mInstance.GetUIObject(EnumUIType.MonthlyPackage).GetComponent<MonthlyPackage>().btnAlreadyGet.activeSelf);
	}

	[Fact]
	public void AMonthGiftOnSaleShowsInTheShopAndClosingTheVipPageGrantsTheVipGifts()
	{
		Boot();
		Open(EnumUIType.PanelShop);
		Click("btnMenu2");
		// Without a paid charge, this buy grants no diamonds.
		Click("MonthForCM/btnBuy");
		Assert.Equal(0, Diamonds);
		// The first close of the VIP page sets isVipzz and brings diamonds to 300. The second sets
		// isVipby and adds 100, giving 400.
		OpenVipPage().OnClickClose();
		Assert.True(Data.isVipzz);
		Assert.Equal(300, Diamonds);
		OpenVipPage().OnClickClose();
		Assert.True(Data.isVipby);
		Assert.Equal(400, Diamonds);
		SdkTest.PaySucceeds = true;
		// Once paid, the month item adds 100 more (500) and is no longer active anywhere.
		Click("MonthForCM/btnBuy");
		Assert.Equal(500, Diamonds);
		Assert.Null(PlayerLoop.FindActive("MonthForCM"));
	}

	// --- Video and screen ads ---

	[Fact]
	public void AppointVideoWithTheGateClosedShowsTheToastOnly()
	{
		Boot();
		Click("btnStart");
		// Only the toast appears; no diamonds are granted.
		Click("btnAppointVideo");
		Assert.Equal("暂无广告", AndroidJavaClass.Toasts.Single());
		Assert.Equal(0, Diamonds);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void VideoWithNoAdShowsTheTipAndCallsTheFailurePath()
	{
		Boot();
		bool ok = false, failed = false;
		// With no finished ad, only the failure callback runs and the expected tip appears.
		Data.OnVideoGiftPackgeClick(1, null, () => ok = true, () => failed = true);
		PlayerLoop.RunFrames(3);
		Assert.True(failed);
		Assert.False(ok);
		Assert.Contains("视频冷却中", Tips());
		SdkTest.AdFinishes = true;
		// If this call's failure callback ran, it would reset failed to false, so ok && failed
		// proves that only the success path ran.
		Data.OnVideoGiftPackgeClick(1, null, () => ok = true, () => failed = false);
		PlayerLoop.RunFrames(2);
		Assert.True(ok && failed);
	}

	[Fact]
	public void AppointVideoGrantsOnlyForAFinishedAdAndNotPastItsDailyCap()
	{
		Boot();
		Click("btnStart");
		// This opens the appoint-video gate under the alternative class name, and AdFinishes is
		// set again before each grant.
		OpenGates("com.kdivs.KdTool");
		SdkTest.AdFinishes = true;
		Click("btnAppointVideo");
		// Each finished ad grants 20 diamonds and raises the saved daily count.
		Assert.Equal(20, Diamonds);
		Assert.Equal(1, PlayerPrefs.GetInt("curAppointPanelShowCnt"));
		// A second grant while the popup still shows reuses it with only the new row.
		SdkTest.AdFinishes = true;
		Click("btnAppointVideo");
		Assert.Equal(40, Diamonds);
		Assert.Single(UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponentsInChildren<Item>());
		// Setting the count to the configured cap makes the next click grant nothing and show the
		// used-up tip.
		Data.curAppointPanelShowCnt = Data.appointVideoCntConfig;
		Click("btnAppointVideo");
		Assert.Equal(40, Diamonds);
		Assert.Contains("今日次数已用完", Tips());
		Data.curAppointPanelShowCnt = 0;
		// After the count is reset, the default gate is opened as well and the hero screen is
		// entered again, and the third grant brings diamonds to 60.
		OpenGates();
		SdkTest.AdFinishes = true;
		Click("btnStart");
		Click("btnAppointVideo");
		Assert.Equal(60, Diamonds);
	}

	[Fact]
	public void VideoCountersResetOnANewDayOnly()
	{
		// DayOfYear % 365 + 1 always differs from today: day 100 gives 101, 365 gives 1, and 366
		// gives 2.
		PlayerPrefs.SetInt("saveLastPayDayOfYear", System.DateTime.Now.DayOfYear % 365 + 1);
		PlayerPrefs.SetInt("curShopJinBiVideoCnt", 4);
		PlayerPrefs.SetInt("chapter2ReviveVideo", 0);
		Boot();
		// On a new day Boot clears the shop coin video count, raises revive count 2 from 0 to 1,
		// and saves today's day.
		Assert.Equal(0, Data.curShopJinBiVideoCnt);
		Assert.Equal(1, Data.chapterReviveVideoCnt[2]);
		Assert.Equal(System.DateTime.Now.DayOfYear, PlayerPrefs.GetInt("saveLastPayDayOfYear"));
		// The loop and the statics are reset so that the second Boot starts like a fresh launch
		// within the same test.
		PlayerLoop.Reset();
		ResetGameStatics();
		// With today saved, Boot keeps the stored count of 4.
		PlayerPrefs.SetInt("saveLastPayDayOfYear", System.DateTime.Now.DayOfYear);
		PlayerPrefs.SetInt("curShopJinBiVideoCnt", 4);
		Boot();
		Assert.Equal(4, Data.curShopJinBiVideoCnt);
	}
}
