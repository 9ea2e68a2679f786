/*
 * Exercises the pet and weapon panels: buying with coins or diamonds, composing from fragments,
 * level and stage upgrades, one-key max buttons and shortage popups. Step clicks a button and then
 * runs one simulated second so the UI settles. Open boots, optionally owns pet 0 at a level, and
 * swaps the main panel for the panel under test. OpenGate makes getBlack on the named Android
 * class answer 1. Without it, the gated buttons only add toasts; with it, they apply max levels or
 * grant currency and retry the action.
 */
using UnityEngine;
using Xunit;

public class PetWeaponTests : GameTest
{
	static DataManager Data => DataManager.Instance;
	static int Count(ItemIdEnum id) => Payment.Instance.GetItem(id).Count;
	static void Add(ItemIdEnum id, int n) => Payment.Instance.AddItem(id, n);
	/// <summary>
	/// Only checks that something was clicked, not for exceptions, so tests that care assert
	/// PlayerLoop.Exceptions is empty themselves.
	/// </summary>
	static void Click(string name) => Assert.True(UnityPlayer.Click(name), "nothing to click: " + name);
	static void Step(string name) { Click(name); PlayerLoop.RunSeconds(1f); }
	static void OpenGate(string cls) => AndroidJavaClass.SetStaticAnswer(cls, "getBlack", 1);
	/// <summary>
	/// Null when no PanelTanChu is open, because of the null-conditional access.
	/// </summary>
	static string TanChuTitle => UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu)?.GetComponent<PanelTanChu>().textTitle.text;

	/// <summary>Boots, leaves the main menu and opens the panel; petLevel > 0 owns pet 0 at that level first.</summary>
	static void Open(EnumUIType panel, int petLevel = 0)
	{
		Boot();
		// Pet 0 is set up before the panel opens so the panel sees it when it is built.
		if (petLevel > 0)
		{
			Data._savePets[0].isHave = true;
			Data._savePets[0].petLevel = petLevel;
		}
		UIManager.mInstance.CloseUI(EnumUIType.PanelMain);
		UIManager.mInstance.OpenUI(panel);
		PlayerLoop.RunSeconds(1f);
	}

	[Fact]
	public void PetStartGoesOnWithPetZeroWhenTheBrowsedPetIsNotOwned()
	{
		Boot();
		Step("btnStart");
		Step("btnStart");
		Assert.NotNull(Panel("PanelSelectPet(Clone)"));
		// btnNext browses to pet 1, which a fresh boot does not own; starting anyway falls back to
		// pet 0 and still reaches chapter selection after five seconds.
		Step("btnNext");
		Assert.Equal(1, Data.curPetI);
		Step("btnStart");
		PlayerLoop.RunSeconds(5f);
		Assert.Equal(0, Data.curPetI);
		Assert.NotNull(Panel("PanelSelectChapter(Clone)"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void FragmentsComposeAPet()
	{
		Open(EnumUIType.PanelSelectPet);
		Add(ItemIdEnum.DianZiGeMoLaSuiPian, 20);
		// Composing uses all 20 fragments and saves ownership under "SavePetI0IsHave".
		Step("pieceCompose");
		Assert.True(Data._savePets[0].isHave);
		Assert.Equal(0, Count(ItemIdEnum.DianZiGeMoLaSuiPian));
		Assert.Equal(1, PlayerPrefs.GetInt("SavePetI0IsHave"));
	}

	[Fact]
	public void ADiamondPriceBuysAPetAndAShortfallAsksForDiamonds()
	{
		Open(EnumUIType.PanelSelectPet);
		Step("btnBuy");
		Assert.Equal("钻石不足", TanChuTitle);
		Assert.False(Data._savePets[0].isHave);
		Step("btnCloseTip");
		Add(ItemIdEnum.ZuanShi, 500);
		// 500 diamonds exactly covers the price: the pet is owned at level 1 and 0 diamonds are
		// left.
		Step("btnBuy");
		Assert.True(Data._savePets[0].isHave);
		Assert.Equal(1, (int)Data._savePets[0].petLevel);
		Assert.Equal(0, Count(ItemIdEnum.ZuanShi));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void PetLevelUpChargesCoinsAndACoinShortfallOpensTheCoinPopup()
	{
		Open(EnumUIType.PanelSelectPet, 1);
		// 80 coins exactly covers level 1 to 2, and the new level is saved to "SavePetI0Level".
		Add(ItemIdEnum.JinBi, 80);
		Step("btnLevelUp");
		Assert.Equal(2, (int)Data._savePets[0].petLevel);
		Assert.Equal(0, Count(ItemIdEnum.JinBi));
		Assert.Equal(2, PlayerPrefs.GetInt("SavePetI0Level"));
		// With 0 coins, btnLevelUp2 opens the coin shortage popup and the level stays 2.
		Step("btnLevelUp2");
		Assert.Equal("金币不足", TanChuTitle);
		Assert.Equal(2, (int)Data._savePets[0].petLevel);
		Step("btnCloseTip");
	}

	[Fact]
	public void AFragmentRowAdvancesThePetStage()
	{
		Open(EnumUIType.PanelSelectPet, 4);
		Add(ItemIdEnum.DianZiGeMoLaSuiPian, 5);
		// At level 4 the next level costs 5 fragments: level 5, stage 2, nothing left.
		Step("btnLevelUp");
		Assert.Equal(5, (int)Data._savePets[0].petLevel);
		Assert.Equal(2, (int)Data._savePets[0].petStageI);
		Assert.Equal(0, Count(ItemIdEnum.DianZiGeMoLaSuiPian));
	}

	[Fact]
	public void PetOneKeyMaxStaysBehindTheGate()
	{
		Open(EnumUIType.PanelSelectPet, 2);
		Step("btnLevel_Max");
		// Without the gate the button only adds a toast; with it pet 0 reaches level 20 and the
		// stage equals the stars of config row 20.
		Assert.Single(AndroidJavaClass.Toasts);
		Assert.Equal(2, (int)Data._savePets[0].petLevel);
		OpenGate("com.selrobex.KdTool");
		Step("btnLevel_Max");
		Assert.Equal(20, (int)Data._savePets[0].petLevel);
		Assert.Equal(ConfigData.Instance().petConfigData[0][20].stars, (int)Data._savePets[0].petStageI);
	}

	[Fact]
	public void WeaponsAreBoughtWithCoinsOrDiamondsAndOnlyOwnedOnesAreEquippedOnViewing()
	{
		Open(EnumUIType.PanelWeapon);
		Add(ItemIdEnum.JinBi, 1000);
		Add(ItemIdEnum.ZuanShi, 100);
		Step("btnWeapon2");
		// Viewing weapon 2, which is not owned, leaves weaponI at 0.
		Assert.Equal(0, (int)Data._savePlayers[0].weaponI);
		Step("btnBefore");
		// Weapon 1 costs all 1000 coins and is equipped at once, as "Player0WeaponI" shows.
		Step("btnBuy");
		Assert.True(Data._savePlayers[0].saveWeapons[1].isHave);
		Assert.Equal(0, Count(ItemIdEnum.JinBi));
		Assert.Equal(1, PlayerPrefs.GetInt("Player0WeaponI"));
		Step("btnAfter");
		// Weapon 2 costs the 100 diamonds; viewing owned weapon 1 afterwards equips it.
		Step("btnBuy");
		Assert.True(Data._savePlayers[0].saveWeapons[2].isHave);
		Assert.Equal(0, Count(ItemIdEnum.ZuanShi));
		Step("btnWeapon1");
		Assert.Equal(1, (int)Data._savePlayers[0].weaponI);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void WeaponUpgradeChargesCoinsAndWeaponZeroAdvancesAtLevelTen()
	{
		Open(EnumUIType.PanelWeapon);
		Add(ItemIdEnum.JinBi, 50);
		// Level 1 to 2 costs the 50 coins added.
		Step("btnLevelUp");
		Assert.Equal(2, (int)Data._savePlayers[0].saveWeapons[0].weaponLevel);
		Assert.Equal(0, Count(ItemIdEnum.JinBi));
		Data._savePlayers[0].saveWeapons[0].weaponLevel = 10;
		Add(ItemIdEnum.JinBi, 1000);
		// At level 10 an upgrade advances the stage to 2, resets the level to 1 and charges the
		// costCoin of config entry [0][1][10].
		Step("btnLevelUp");
		Assert.Equal(2, (int)Data._savePlayers[0].saveWeapons[0].weaponStageI);
		Assert.Equal(1, (int)Data._savePlayers[0].saveWeapons[0].weaponLevel);
		Assert.Equal(1000 - ConfigData.Instance().equipConfigData[0][1][10].costCoin, Count(ItemIdEnum.JinBi));
	}

	[Fact]
	public void WeaponOneKeyMaxStaysBehindTheGate()
	{
		Open(EnumUIType.PanelWeapon);
		Step("btn_ChaoJiJueXing");
		Assert.Single(AndroidJavaClass.Toasts);
		Assert.Equal(1, (int)Data._savePlayers[0].saveWeapons[0].weaponLevel);
		// This test opens the gate on a different class name than the others; with it, the weapon
		// jumps to stage 3, level 10.
		OpenGate("com.kdivs.KdTool");
		Step("btn_ChaoJiJueXing");
		Assert.Equal(3, (int)Data._savePlayers[0].saveWeapons[0].weaponStageI);
		Assert.Equal(10, (int)Data._savePlayers[0].saveWeapons[0].weaponLevel);
	}

	[Fact]
	public void ShortagePopupConfirmAndVideoStayBehindTheGate()
	{
		Open(EnumUIType.PanelWeapon);
		Step("btnLevelUp");
		Assert.Equal("金币不足", TanChuTitle);
		Step("btnConfirm");
		Step("btnWatchVideo");
		// Without the gate, confirm and video each add one toast and grant nothing.
		Assert.Equal(2, AndroidJavaClass.Toasts.Count);
		Assert.Equal(0, Count(ItemIdEnum.JinBi));
		Assert.Equal(1, (int)Data._savePlayers[0].saveWeapons[0].weaponLevel);
		Step("btnCloseTip");
	}

	[Fact]
	public void BehindTheGateTheCoinPopupGrantsAndRetriesTheUpgrade()
	{
		Open(EnumUIType.PanelWeapon);
		OpenGate("com.selrobex.KdTool");
		Step("btnLevelUp");
		Step("btnConfirm");
		Assert.Equal(2, (int)Data._savePlayers[0].saveWeapons[0].weaponLevel);
		// Worked example: confirm grants 65000 coins, the retried upgrade costs 50, leaving 64950,
		// and the popup closes.
		Assert.Equal(65000 - 50, Count(ItemIdEnum.JinBi));
		Assert.Null(UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu));
	}

	[Fact]
	public void BehindTheGateTheVideoGivesTwoThousandCoins()
	{
		Open(EnumUIType.PanelWeapon);
		OpenGate("com.selrobex.KdTool");
		Step("btnLevelUp");
		Step("btnWatchVideo");
		// The video grants 2000 coins but does not retry, so the level stays 1.
		Assert.Equal(2000, Count(ItemIdEnum.JinBi));
		Assert.Equal(1, (int)Data._savePlayers[0].saveWeapons[0].weaponLevel);
	}

	[Fact]
	public void BehindTheGateALargeDiamondShortfallGrantsSevenHundredFifteen()
	{
		Open(EnumUIType.PanelSelectPet);
		OpenGate("com.selrobex.KdTool");
		Step("btnBuy");
		Step("btnConfirm");
		Assert.True(Data._savePets[0].isHave);
		// Short the pet's 500 diamonds with none held, confirm grants 715 and buys, leaving 215.
		Assert.Equal(715 - 500, Count(ItemIdEnum.ZuanShi));
	}

	[Fact]
	public void BehindTheGateASmallDiamondShortfallGrantsOneHundredSixtyFive()
	{
		Open(EnumUIType.PanelWeapon);
		OpenGate("com.selrobex.KdTool");
		Add(ItemIdEnum.ZuanShi, 50);
		Step("btnBefore");
		// From weapon 0, btnBefore lands on weapon 2, so browsing wraps. Its 100-diamond price
		// exceeds the 50 held; confirm grants 165, leaving 115 after buying.
		Step("btnBuy");
		Step("btnConfirm");
		Assert.True(Data._savePlayers[0].saveWeapons[2].isHave);
		Assert.Equal(50 + 165 - 100, Count(ItemIdEnum.ZuanShi));
	}

	[Fact]
	public void FragmentShortfallExchangesCrystalOneForOne()
	{
		Open(EnumUIType.PanelSelectPet);
		OpenGate("com.selrobex.KdTool");
		Add(ItemIdEnum.DianZiGeMoLaSuiPian, 12);
		Add(ItemIdEnum.AoTeShuiJing, 10);
		Step("pieceCompose");
		Assert.Equal("碎片不足", TanChuTitle);
		Step("btnConfirm");
		// Worked example: 12 of 20 fragments leaves a shortfall of 8, paid with 8 crystals (10 to
		// 2); the pet composes and no fragments remain.
		Assert.Equal(2, Count(ItemIdEnum.AoTeShuiJing));
		Assert.True(Data._savePets[0].isHave);
		Assert.Equal(0, Count(ItemIdEnum.DianZiGeMoLaSuiPian));
	}

	[Fact]
	public void FragmentShortfallWithTooLittleCrystalOnlyInforms()
	{
		Open(EnumUIType.PanelSelectPet);
		OpenGate("com.selrobex.KdTool");
		Add(ItemIdEnum.AoTeShuiJing, 19);
		Step("pieceCompose");
		Step("btnConfirm");
		// A shortfall of 20 with 19 crystals exchanges nothing, composes nothing and closes the
		// popup.
		Assert.Equal(19, Count(ItemIdEnum.AoTeShuiJing));
		Assert.False(Data._savePets[0].isHave);
		Assert.Null(UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu));
	}

	[Fact]
	public void OwnedPetWithNoFragmentsIsOfferedTheOneKeyMax()
	{
		Open(EnumUIType.PanelSelectPet, 4);
		OpenGate("com.selrobex.KdTool");
		Step("btnLevelUp");
		Assert.Equal("碎片不足", TanChuTitle);
		Step("btnConfirm");
		// At level 4 with no fragments, confirm runs the one-key max instead; three more seconds
		// let it reach level 20.
		PlayerLoop.RunSeconds(3f);
		Assert.Equal(20, (int)Data._savePets[0].petLevel);
	}

	[Fact]
	public void GetStrongerPetPanelComposesWithTwentyFragments()
	{
		// Pet 0 is owned at level 20 first; composing then makes pet 1 from 20 of its own
		// fragments.
		Open(EnumUIType.PanelPetUpdate2, 20);
		Add(ItemIdEnum.ShengShouXiePaDunSuiPian, 20);
		Step("btnCompuse");
		Assert.True(Data._savePets[1].isHave);
		Assert.Equal(0, Count(ItemIdEnum.ShengShouXiePaDunSuiPian));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void DrawPanelTogglesItsRewardView()
	{
		Open(EnumUIType.PanelSelectPet);
		Step("btnDraw");
		var draw = UIManager.mInstance.GetUIObject(EnumUIType.PanelDraw).GetComponent<PanelDraw>();
		Step("btnDrawNormal");
		Assert.True(draw.tfReward.gameObject.activeSelf);
		Step("btnExit");
		// btnExit hides the reward view without closing the panel; btnClose removes the panel.
		Assert.False(draw.tfReward.gameObject.activeSelf);
		Step("btnClose");
		Assert.Null(UIManager.mInstance.GetUIObject(EnumUIType.PanelDraw));
	}
}
