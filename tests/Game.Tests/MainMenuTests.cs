/*
 * Drives the booted game through main-menu flows by clicking named UI objects, then checks item
 * counts, PlayerPrefs and manager singletons. Restart stands in for closing and reopening the app:
 * after Quit it reads PlayerPrefs.json from the UNITY_PLAYERPREFS_DIR directory, resets the player
 * loop and game statics, writes every saved int, float and string back, and boots again. Tests use
 * it to check which state survives. PlayerPrefs set before Boot seed the starting state, as the
 * login and stamina tests do.
 */
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	/// <summary>
	/// Passes only when the click is handled and the player loop has recorded no exceptions; the
	/// failure message lists the recorded exceptions.
	/// </summary>
	static void Click(string name) => Assert.True(UnityPlayer.Run("click " + name) && PlayerLoop.Exceptions.Count == 0, "click " + name + ": " + string.Join("; ", PlayerLoop.Exceptions));

	static int Count(ItemIdEnum id) => Payment.Instance.GetItem(id).Count;

	static string Text(string name) => PlayerLoop.FindActive(name).GetComponent<Text>().text;

	/// <summary>Quits and starts the game again, keeping the saved PlayerPrefs.</summary>
	static void Restart()
	{
		PlayerLoop.Quit();
		var file = Path.Combine(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS_DIR"), "PlayerPrefs.json");
		// The file is parsed between Quit and Reset, so the restored values are whatever it held
		// at that point.
		var saved = JsonDocument.Parse(File.ReadAllText(file));
		PlayerLoop.Reset();
		ResetGameStatics();
		// GetProperty throws KeyNotFoundException if the "int", "float" or "string" section is
		// missing, so the file must have all three.
		foreach (var p in saved.RootElement.GetProperty("int").EnumerateObject()) PlayerPrefs.SetInt(p.Name, p.Value.GetInt32());
		foreach (var p in saved.RootElement.GetProperty("float").EnumerateObject()) PlayerPrefs.SetFloat(p.Name, p.Value.GetSingle());
		foreach (var p in saved.RootElement.GetProperty("string").EnumerateObject()) PlayerPrefs.SetString(p.Name, p.Value.GetString());
		// Boot runs only after the prefs are back, so startup loading sees the restored values.
		Boot();
	}

	[Fact]
	public void OnlineRewardPaysOnceADayAndProgressAndCountsComeBackAfterARestart()
	{
		Boot();
		Click("getRewards");
		// Claiming the online reward pays 200 coins and closes panelOnline.
		Assert.Equal(200, Count(ItemIdEnum.JinBi));
		Assert.Null(Panel("panelOnline"));
		// Run is used without Click's checks, so this step's outcome is not asserted; its effect
		// shows up after the restart as isPassStartCG being true.
		UnityPlayer.Run("click btnStart");
		Restart();
		Assert.Equal(200, Count(ItemIdEnum.JinBi));
		Assert.True(DataManager.Instance.isPassStartCG);
		Click("getRewards");
		// Two frames let the tip object appear before it is searched for.
		PlayerLoop.RunFrames(2);
		Assert.Equal(200, Count(ItemIdEnum.JinBi));
		Assert.Contains(DataManager.Instance.panelShowTips.GetComponentsInChildren<ShowWordTips>(), t => t.wordTip.text == "今日已领取");
	}

	[Fact]
	public void SaveKeepsEveryKindOfProgressAndLoadEnforcesTheDefaults()
	{
		Boot();
		var dm = DataManager.Instance;
		// Defaults on a fresh boot: player 0 is owned and no chapter is passed (-1).
		Assert.True(dm._savePlayers[0].isHave);
		Assert.Equal(-1, (int)dm.savePassChapterI);
		dm._savePlayers[2].level = 7;
		dm._savePlayers[2].saveWeapons[1].isHave = true;
		dm._savePlayers[2].saveSkills[3].skillLevel = 4;
		dm._savePets[1].petStageI = 3;
		dm._savePets[1].saveSkills[0].skillLevel = 9;
		dm._saveHallows[4].hallowLevel = 5;
		dm.chapterStars[6] = 3;
		dm.savePassChapterI = 6;
		dm.isVipby = true;
		// SetSaveData writes the changed fields to PlayerPrefs so Restart can carry them over.
		dm.SetSaveData();
		// These keys are overwritten with 0 after saving, yet the asserts at the end still expect
		// true, so loading must force player 0 and player 1's weapon 0 to be owned whatever is
		// stored.
		PlayerPrefs.SetInt("Player0IsHave", 0);
		PlayerPrefs.SetInt("Player1SaveWeaponI0IsHave", 0);
		Restart();
		dm = DataManager.Instance;
		Assert.Equal(7, (int)dm._savePlayers[2].level);
		Assert.True(dm._savePlayers[2].saveWeapons[1].isHave);
		Assert.Equal(4, (int)dm._savePlayers[2].saveSkills[3].skillLevel);
		// Pet skill levels are saved from the pet's stage.
		Assert.Equal(3, (int)dm._savePets[1].saveSkills[0].skillLevel);
		Assert.Equal(5, (int)dm._saveHallows[4].hallowLevel);
		Assert.Equal(3, dm.chapterStars[6]);
		Assert.Equal(6, (int)dm.savePassChapterI);
		Assert.True(dm.isVipby);
		Assert.True(dm._savePlayers[0].isHave);
		Assert.True(dm._savePlayers[1].saveWeapons[0].isHave);
	}

	[Fact]
	public void HubActivityShowsItsNoticeAndExitEndsThePlayer()
	{
		Boot();
		Click("btnActivity");
		Assert.Equal("活动暂未开启，敬请期待", Text("activityText"));
		bool exited = false;
		// The original exit hook is restored in finally so later tests get it back even if the
		// click assertion fails.
		var onExit = AndroidJavaClass.OnExit;
		AndroidJavaClass.OnExit = () => exited = true;
		try { Click("btnExit"); }
		finally { AndroidJavaClass.OnExit = onExit; }
		Assert.True(exited);
	}

	[Fact]
	public void SettingsTurnSoundOffAndOnAndSaveTheControlScheme()
	{
		Boot();
		var sound = SoundManager.self;
		Click("btnSetting");
		// The chained ?? is null only when none of the three panels exists.
		Assert.Null(Panel("btnHelp") ?? Panel("btnAbout") ?? Panel("btnMore"));
		// musicOn mutes everything: both audio sources drop to volume 0 and the musicOff toggle
		// appears; clicking musicOff brings the background volume back to 1.
		Click("musicOn");
		Assert.False(sound.beAllSoundPlay);
		Assert.Equal(0f, sound.bgAS.volume);
		Assert.Equal(0f, sound.effectAS.volume);
		Assert.NotNull(Panel("musicOff"));
		Click("musicOff");
		Assert.Equal(1f, sound.bgAS.volume);
		Click("togCross");
		Click("btnConfirm");
		Assert.Null(Panel("PanelGameSetting(Clone)"));
		// After togCross and confirm, "controlKind" holds EnumControllerType.Simple.
		Assert.Equal(EnumControllerType.Simple, PlayerPrefs.GetInt("controlKind"));
	}

	[Fact]
	public void SevenDayLoginGrantsOncePerDayAndItsCountersSurviveARestart()
	{
		Boot();
		Click("btnLogin");
		// First claim of the day: the button shows the unclaimed label, pays 1000 coins and leaves
		// the main panel open.
		Assert.Equal("领取", Text("btnReceiveText"));
		Click("btnRecieve");
		Assert.Equal(1000, Count(ItemIdEnum.JinBi));
		Assert.NotNull(Panel("PanelMain(Clone)"));
		Restart();
		Click("btnLogin");
		// After a same-day restart the label shows claimed, a second click pays nothing, "testA"
		// stays 1 and the login panel closes.
		Assert.Equal("已领取", Text("btnReceiveText"));
		Click("btnRecieve");
		Assert.Equal(1000, Count(ItemIdEnum.JinBi));
		Assert.Equal(1, PlayerPrefs.GetInt("testA"));
		Assert.Null(Panel("PanelSevenLogin(Clone)"));
	}

	[Fact]
	public void SevenDayLoginGivesTheNextDayOnANewDayAndRestartsAfterSeven()
	{
		// Seeding "testA" as 2 with yesterday as the last claim day makes today the next day: the
		// claim pays 2000 and saveGetLoginRewardNum becomes 3.
		PlayerPrefs.SetInt("testA", 2);
		PlayerPrefs.SetInt("saveGetLoginRewardDay", DateTime.Now.AddDays(-1).DayOfYear);
		Boot();
		Click("btnLogin");
		Click("btnRecieve");
		Assert.Equal(2000, Count(ItemIdEnum.JinBi));
		Assert.Equal(3, GameManager.Instance.saveGetLoginRewardNum);
		// With "testA" at 7 and a new day, reloading the login data starts the cycle over: "testA"
		// becomes 0 and curRewardDayNum 1.
		PlayerPrefs.SetInt("testA", 7);
		PlayerPrefs.SetInt("saveGetLoginRewardDay", DateTime.Now.AddDays(-1).DayOfYear);
		GameManager.Instance.getSevelLoginData();
		Assert.Equal(0, PlayerPrefs.GetInt("testA"));
		Assert.Equal(1, GameManager.Instance.curRewardDayNum);
	}

	[Fact]
	public void AchievementsListTheirCellsAndNoCellCanBeClaimed()
	{
		Boot();
		UnityPlayer.Run("click btnStart");
		UnityPlayer.Run("click btnAchievement");
		var cells = Panel("PanelAchieve(Clone)").GetComponentsInChildren<AchievementCell>();
		Assert.Equal(2, cells.Length);
		// The first cell shows 0 of 10 progress.
		Assert.Equal("0/10", cells[0].textBar.text);
		// The second cell has reached its goal, but the cell's Start clears canGet after SetDisplay.
		cells[1].btnReceive.GetComponent<EventTriggerListener>().OnPointerClick(null);
		Assert.Equal(0, Count(ItemIdEnum.JinBi));
	}

	[Fact]
	public void RedeemCodesShowTheirItemsOrTheInvalidCodeText()
	{
		Boot();
		Click("btnConvert");
		UnityPlayer.Run("type cdkeyInput WELCOME");
		Click("sure");
		var items = Panel("PanelGetNew(Clone)").GetComponentsInChildren<Item>();
		// The WELCOME code yields coins then diamonds, in that order, with 1000 coins in the first
		// item.
		Assert.Equal(new[] { ItemIdEnum.JinBi, ItemIdEnum.ZuanShi }, Array.ConvertAll(items, i => i.curitemType));
		Assert.Equal(1000, items[0].num);
		Click("confirm");
		Click("btnConvert");
		UnityPlayer.Run("type cdkeyInput WELCOME");
		Click("sure");
		// A used code shows the invalid-code text in activityText and opens no reward panel.
		Assert.Equal("兑换码无效", Text("activityText"));
		Assert.Null(Panel("PanelGetNew(Clone)"));
	}

	[Fact]
	public void BoxCodePanelPastesFromTheClipboardAndOffersTheBoxWhenNotInstalled()
	{
		Boot();
		SdkTest.Clipboard = "FRAGMENTS";
		Click("btnConvert4399");
		// paste copies the seeded clipboard text into cdkeyInput; submitting it yields two items.
		Click("paste");
		Assert.Equal("FRAGMENTS", PlayerLoop.FindActive("cdkeyInput").GetComponent<InputField>().text);
		Click("sure");
		Assert.Equal(2, Panel("PanelGetNew(Clone)").GetComponentsInChildren<Item>().Length);
		Click("confirm");
		Click("btnConvert4399");
		// With nothing installed, apkBtn opens a popup whose title is checked.
		Click("apkBtn");
		Assert.Equal("友情提醒", Panel("PanelTanChu(Clone)").GetComponent<PanelTanChu>().textTitle.text);
	}

	[Fact]
	public void StaminaRegeneratesOnePointPerIntervalKeepingTheRest()
	{
		int interval = 300;
		PlayerPrefs.SetInt("curEnargy", 27);
		PlayerPrefs.SetString("beEnaryTime", "1");
		// Worked example: starting 2.5 intervals (750 s) ago with 27 points gives two whole
		// intervals, so 29 points, and half an interval, about 150 s, left on the timer.
		PlayerPrefs.SetString("startEnargyTime", DateTime.Now.AddSeconds(-2.5 * interval).ToString());
		Boot();
		var energy = EnargyManager.self;
		Assert.Equal(interval, energy.REVECT_TIME);
		Assert.Equal(29, energy.CurEnargy);
		// The 5 s slack covers time passing between setting the start time and booting.
		Assert.InRange(energy.subTime, interval / 2 - 5, interval / 2);
		// Ten intervals back is more than enough to refill, so the count is expected to stop at
		// MAX_NUM.
		PlayerPrefs.SetString("startEnargyTime", DateTime.Now.AddSeconds(-10 * interval).ToString());
		EnargyManager.getEnargyData();
		PlayerLoop.Frame();
		Assert.Equal(energy.MAX_NUM, energy.CurEnargy);
	}

	/// <summary>Opens PanelTanChu's stamina page and buys there.</summary>
	static void BuyEnergy()
	{
		UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu);
		UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(3);
		// One frame lets the initialized page build before its buy button is clicked.
		PlayerLoop.Frame();
		Click("btnBuyEnergy");
	}

	[Fact]
	public void EnergyPurchaseTurnsHundredDiamondsIntoTwentyStaminaAndRefusesWhenShort()
	{
		Boot();
		Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 150);
		BuyEnergy();
		// Worked example: 150 diamonds minus the 100 price leaves 50, and stamina reads 50.
		Assert.Equal(50, Count(ItemIdEnum.ZuanShi));
		Assert.Equal(50, EnargyManager.self.CurEnargy);
		Click("btnCloseTip");
		BuyEnergy();
		// The second buy with only 50 diamonds changes nothing and shows the shortage title.
		Assert.Equal(50, Count(ItemIdEnum.ZuanShi));
		Assert.Equal(50, EnargyManager.self.CurEnargy);
		Assert.Equal("钻石不足", Panel("PanelTanChu(Clone)").GetComponent<PanelTanChu>().textTitle.text);
	}
}
