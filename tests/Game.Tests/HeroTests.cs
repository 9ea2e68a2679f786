/*
 * Exercises the hero screen, reached by one start press from the main menu: browsing heroes,
 * level-ups and advances, shortage popups, buying heroes, skills and relics. OpenHeroes boots,
 * gives coins, diamonds, crystals and star dust through Payment, then opens the screen; tests also
 * write Hero(i).level directly to jump to rows with other costs. Gated actions depend on an
 * AndroidJavaClass static answer for getBlack and on SdkTest.PaySucceeds: with neither set they
 * show a toast, and billing leaves the hero unowned. Shortage checks compare popup titles through
 * the same language lookup the game's texts use.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroTests : GameTest
{
	static void Click(string name)
	{
		// False means neither an active object nor an open panel's public method has that name.
		Assert.True(UnityPlayer.Click(name), "nothing to click: " + name);
		// One second of frames so popups and tweens settle.
		PlayerLoop.RunSeconds(1f);
	}

	static int Count(ItemIdEnum id) => Payment.Instance.GetItem(id).Count;

	/// <summary>
	/// The live save record of hero i, read by the asserts and written to jump levels.
	/// </summary>
	static DataManager.SavePlayer Hero(int i) => DataManager.Instance._savePlayers[i];

	/// <summary>
	/// Title of the open shortage popup; with no such popup open, Panel returns null and the
	/// GetComponent call throws.
	/// </summary>
	static string TanChuTitle() => Panel("PanelTanChu(Clone)").GetComponent<PanelTanChu>().textTitle.text;

	/// <summary>
	/// Expected texts go through the language table, as the game's own texts do.
	/// </summary>
	static string Lang(string key) => LanguageManager.instance.GetString(key);

	/// <summary>Boots to the main menu and opens the hero screen with the given coins, diamonds, crystals and star dust.</summary>
	static void OpenHeroes(int coin = 0, int diamond = 0, int crystal = 0, int dust = 0)
	{
		Boot();
		// Items are added after the boot and before the hero screen opens.
		Payment.Instance.AddItem(ItemIdEnum.JinBi, coin);
		Payment.Instance.AddItem(ItemIdEnum.ZuanShi, diamond);
		Payment.Instance.AddItem(ItemIdEnum.AoTeShuiJing, crystal);
		Payment.Instance.AddItem(ItemIdEnum.XingZhiChen, dust);
		Click("btnStart");
		Assert.NotNull(Panel("PanelSelectAoteman(Clone)"));
	}

	[Fact]
	public void BrowsingToAnUnownedHeroAndStartingShowsTheTipThenAnOwnedOneOpensThePets()
	{
		OpenHeroes();
		Assert.NotNull(Panel("Top(Clone)"));
		// From hero 0, Before goes to hero 4; the two Nexts then go 4 to 0 to 1.
		Click("btnBefore");
		Assert.Equal(4, DataManager.Instance.curPlayerI);
		Click("btnNext");
		Click("btnNext");
		Assert.Equal(1, DataManager.Instance.curPlayerI);
		// An unowned hero shows its buy buttons, not the upgrade.
		Assert.False(UnityPlayer.Click("btnLevelUp"));
		Assert.NotNull(Panel("buyContent/btnBuy"));
		Click("btnStart");
		// Starting on unowned hero 1 shows the not-bought tip and resets the choice to hero 0,
		// still on the hero screen.
		Assert.Contains(DataManager.Instance.panelShowTips.GetComponentsInChildren<Text>(), t => t.text == Lang("当前角色尚未购买！"));
		Assert.Equal(0, DataManager.Instance.curPlayerI);
		Assert.NotNull(Panel("PanelSelectAoteman(Clone)"));
		// The second start, now on owned hero 0, moves on to the pet screen.
		Click("btnStart");
		Assert.NotNull(Panel("PanelSelectPet(Clone)"));
		Assert.Null(Panel("PanelSelectAoteman(Clone)"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void LevelUpChargesTheRowsCoinsRaisesTheLevelAndThePowerShownFollowsGetPower()
	{
		OpenHeroes(coin: 1000);
		// Hero 0's power before any level-up.
		int before = DataManager.fighterPower[0];
		Click("btnLevelUp");
		Assert.Equal(2, (int)Hero(0).level);
		// Row 1 costs 100 coins: 1000 to 900, level 1 to 2, saved under Player0Level.
		Assert.Equal(900, Count(ItemIdEnum.JinBi));
		Assert.Equal(2, PlayerPrefs.GetInt("Player0Level"));
		Click("btnLevelUp2");
		Assert.Equal(3, (int)Hero(0).level);
		// Row 2 costs 200 coins: 900 to 700.
		Assert.Equal(700, Count(ItemIdEnum.JinBi));
		// Two seconds for the shown power to update; it must equal the stored power.
		PlayerLoop.RunSeconds(2f);
		Assert.True(DataManager.fighterPower[0] > before);
		Assert.Equal(DataManager.fighterPower[0].ToString(), Panel("PanelSelectAoteman(Clone)").GetComponentInChildren<PanelAotemanUpdate>().textPower.text);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void ShortfallsOpenTheShortagePopupOfTheirKindAndChargeNothing()
	{
		OpenHeroes(coin: 100);
		// 100 coins pay row 1 and leave 0 for row 2.
		Click("btnLevelUp");
		Click("btnLevelUp2");    // row 2 costs 200 coins
		Assert.Equal(Lang("金币不足"), TanChuTitle());
		Assert.Equal(2, (int)Hero(0).level);
		Click("btnCloseTip");

		Hero(0).level = 10;    // row 10 costs diamonds
		Click("btnLevelUp2");
		Assert.Equal(Lang("钻石不足"), TanChuTitle());
		// The level stays after each refused upgrade.
		Assert.Equal(10, (int)Hero(0).level);
		Click("btnCloseTip");

		Hero(0).level = 4;     // row 4 is an advance, costing crystals
		// Two crystals, fewer than the advance needs.
		Payment.Instance.AddItem(ItemIdEnum.AoTeShuiJing, 2);
		Click("btnLevelUp2");
		Assert.Equal(Lang("奥特水晶不足"), TanChuTitle());
		Assert.Equal(4, (int)Hero(0).level);
		// A refused advance takes neither the crystals nor any coins.
		Assert.Equal(2, Count(ItemIdEnum.AoTeShuiJing));
		Assert.Equal(0, Count(ItemIdEnum.JinBi));
		Click("btnCloseTip");
	}

	[Fact]
	public void ACrystalShortfallPaidInDiamondsChargesOnlyTheMissingCrystals()
	{
		OpenHeroes(coin: 100, diamond: 1000, crystal: 2);
		Click("btnLevelUp");
		Hero(0).level = 4;       // row 4 is an advance costing 5 crystals
		Click("btnLevelUp2");
		Assert.Equal(Lang("奥特水晶不足"), TanChuTitle());
		// Opens the gate that lets the shortage be paid in diamonds.
		AndroidJavaClass.SetStaticAnswer("com.selrobex.KdTool", "getBlack", 1);
		Click("btnConfirm");
		Assert.Equal(5, (int)Hero(0).level);
		// The 3 missing crystals cost 50 diamonds each: 1000 - 150 = 850, and the 2 held crystals
		// are used too.
		Assert.Equal(1000 - 3 * 50, Count(ItemIdEnum.ZuanShi));
		Assert.Equal(0, Count(ItemIdEnum.AoTeShuiJing));
	}

	[Fact]
	public void DiamondRowsChargeDiamondsAndAnAdvanceRaisesTheStage()
	{
		// Enough diamonds for row 10 and the 5 crystals row 4's advance needs.
		OpenHeroes(coin: 100, diamond: 30, crystal: 5);
		Click("btnLevelUp");
		Hero(0).level = 10;
		Click("btnLevelUp2");
		Assert.Equal(11, (int)Hero(0).level);
		// Row 10 costs 10 diamonds: 30 to 20.
		Assert.Equal(20, Count(ItemIdEnum.ZuanShi));

		Hero(0).level = 4;
		int stage = Hero(0).stageI;
		Click("btnLevelUp2");
		Assert.Equal(5, (int)Hero(0).level);
		// The advance from row 4 raises level and stage by one, uses all 5 crystals and shows the
		// new-item page.
		Assert.Equal(stage + 1, (int)Hero(0).stageI);
		Assert.Equal(0, Count(ItemIdEnum.AoTeShuiJing));
		Assert.NotNull(Panel("PanelGetNew(Clone)"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void OneKeyMaxStaysBehindTheVideoGate()
	{
		OpenHeroes();
		Click("btnLevel_Max");
		// Without the gate answer the one-key max shows one toast and leaves the level at 1.
		Assert.Single(AndroidJavaClass.Toasts);
		Assert.Equal(1, (int)Hero(0).level);

		AndroidJavaClass.SetStaticAnswer("com.kdivs.KdTool", "getBlack", 1);
		Click("btnLevel_Max");
		Hero_Data row = ConfigData.Instance().roleConfigData[0][1];
		// With it, hero 0 jumps to the level limit in its row-1 config, takes the stage of that
		// limit's row and pays no coins.
		Assert.Equal(row.levelLimit, (int)Hero(0).level);
		Assert.Equal(ConfigData.Instance().roleConfigData[0][row.levelLimit].stars, (int)Hero(0).stageI);
		Assert.Equal(0, Count(ItemIdEnum.JinBi));
	}

	[Fact]
	public void ADiamondPricedHeroIsChargedAndBecomesOwned()
	{
		OpenHeroes(diamond: 500);
		Click("btnBefore");
		Click("btnBefore");    // hero 3 has a diamond price
		Click("btnBuy");
		Click("btnSure");
		Assert.True(Hero(3).isHave);
		// Hero 3 costs 300 diamonds: 500 to 200, saved as Player3IsHave 1.
		Assert.Equal(200, Count(ItemIdEnum.ZuanShi));
		Assert.Equal(1, PlayerPrefs.GetInt("Player3IsHave"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AnRmbPricedHeroGoesThroughPanelIsBuyToTheBillingAndStaysUnownedUnlessPaid()
	{
		OpenHeroes();
		Click("btnNext");
		Click("btnBuy");
		// Hero 1 is priced in money: the buy press gives one toast and no confirm page.
		Assert.Single(AndroidJavaClass.Toasts);
		Assert.Null(Panel("PanelIsBuy(Clone)"));

		Click("btnSkill");
		Click("btnLevelUp1");    // an unowned hero's skill offers the hero
		// An unowned hero's skill upgrade opens the purchase confirm page named after that hero.
		Assert.Equal(ConfigData.Instance().roleConfigData[1][1].name, Panel("PanelIsBuy(Clone)").GetComponent<PanelIsBuy>().textName.text);
		Click("btnSure");
		Click("btnBuy");
		// Confirming and buying with no successful payment leaves hero 1 unowned and unsaved.
		Assert.False(Hero(1).isHave);
		Assert.Equal(0, PlayerPrefs.GetInt("Player1IsHave"));

		SdkTest.PaySucceeds = true;
		Click("btnBuy");
		// Once payments succeed the same press makes it owned.
		Assert.True(Hero(1).isHave);
	}

	[Fact]
	public void SkillLevelUpChargesCoinsAndStarDust()
	{
		OpenHeroes(coin: 1000, dust: 10);
		Click("btnSkill");
		Assert.NotNull(Panel("PanelSkill(Clone)"));
		Click("btnLevelUp1");
		Assert.Equal(2, (int)Hero(0).saveSkills[0].skillLevel);
		// Skill 0 from level 1 to 2 costs 200 coins and 2 star dust: 1000 to 800 and 10 to 8.
		Assert.Equal(800, Count(ItemIdEnum.JinBi));
		Assert.Equal(8, Count(ItemIdEnum.XingZhiChen));
		// The skill level is saved under Player0SaveSkillI0Level.
		Assert.Equal(2, PlayerPrefs.GetInt("Player0SaveSkillI0Level"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TheSecondSkillNeedsHeroLevelThreeAndOpensTheHeroUpdatePanel()
	{
		OpenHeroes(coin: 1000, dust: 10);
		Click("btnSkill");
		Click("btnLevelUp2");
		// At hero level 1 the second skill can't be raised; the press opens the hero upgrade page
		// and the skill stays at 1.
		Assert.NotNull(Panel("PanelAotemanUpdate2(Clone)"));
		Assert.Equal(1, (int)Hero(0).saveSkills[1].skillLevel);
		Click("btnLevelUp");
		Click("btnLevelUp");
		// Two level-ups there, 100 then 200 coins, reach level 3.
		Assert.Equal(3, (int)Hero(0).level);
		Click("btnBack");
		Click("btnLevelUp2");
		// Back on the skill panel the same press now raises the second skill to 2.
		Assert.Equal(2, (int)Hero(0).saveSkills[1].skillLevel);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AStarDustShortfallPaysDiamondsInsteadOnceTheGateOpens()
	{
		OpenHeroes(coin: 1000, diamond: 100);
		Click("btnSkill");
		Click("btnLevelUp1");
		// No star dust, so the star-dust shortage popup opens.
		Assert.Equal(Lang("星之尘不足"), TanChuTitle());
		Click("btnConfirm");
		// Before the gate opens, confirming only toasts and the skill stays at 1.
		Assert.Single(AndroidJavaClass.Toasts);
		Assert.Equal(1, (int)Hero(0).saveSkills[0].skillLevel);

		AndroidJavaClass.SetStaticAnswer("com.selrobex.KdTool", "getBlack", 1);
		Click("btnConfirm");
		int cost = ConfigData.Instance().skillUpConfigData[0][1].costDiamond;
		Assert.Equal(2, (int)Hero(0).saveSkills[0].skillLevel);
		Assert.Equal(100 - cost, Count(ItemIdEnum.ZuanShi));
		// With the gate open the confirm charges the row's diamond price instead, and coins stay
		// at 1000.
		Assert.Equal(1000, Count(ItemIdEnum.JinBi));
	}

	[Fact]
	public void TheHolyPanelShowsTheRelicsAndAnOwnedRelicAddsToThePower()
	{
		OpenHeroes();
		Click("btnHoly");
		var holy = Panel("PanelHoly(Clone)").GetComponent<PanelHoly>();
		// The holy panel opens on relic 4.
		Assert.True(holy.holy[4].activeSelf);
		Click("btnLeft");
		Assert.True(holy.holy[3].activeSelf);
		Assert.True(holy.objLock.activeSelf);
		// Left moves to relic 3, locked; its attack bonus shows as a percent, e.g. a 0.05 bonus
		// would show as 5%.
		Assert.Equal((int)(ConfigData.Instance().hallowConfigData[3][1].atkAddPercent * 100) + "%", holy.prosperity.textProsperity[1].text);

		int before = DataManager.fighterPower[0];
		SdkTest.PaySucceeds = true;
		Payment.Instance.StartBuyItem(ItemIdEnum.HuoHuaLengJing, null);
		// Buying relic 3's item with payments succeeding marks it owned within three frames.
		PlayerLoop.RunFrames(3);
		Assert.True(DataManager.Instance._saveHallows[3].isHave);
		DataManager.Instance.GetPower();
		// After GetPower, hero 0's power counts the owned relic.
		Assert.True(DataManager.fighterPower[0] > before);
		Click("btnRight");
		Click("btnLeft");
		// After moving right and back the lock is hidden.
		Assert.False(holy.objLock.activeSelf);
		Click("btnExit");
		// Exit returns to the hero screen.
		Assert.NotNull(Panel("PanelSelectAoteman(Clone)"));
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
