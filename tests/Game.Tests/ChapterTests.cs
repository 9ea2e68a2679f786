/*
 * Drives the chapter-selection flow with clicks and frames. Each test may seed saved progress,
 * stars or stamina in PlayerPrefs, then walks from the main menu to the chapter list or to planet
 * 0's goal panel. It then checks stamina, currencies, saved keys, open pages and the loaded scene
 * name. In every test these PlayerPrefs writes come before the boot, and GameTest's constructor
 * resets the engine and the game's statics so each test starts from the same empty save. The local
 * Click runs a second of frames after each click so tweens, popups and scene loads settle before
 * the next step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChapterTests : GameTest
{
	static DataManager Data => DataManager.Instance;
	/// <summary>
	/// Stamina as the energy manager holds it; the asserts show a fresh save starting at 30.
	/// </summary>
	static int Stamina => EnargyManager.self.CurEnargy;
	static int Coins => Payment.Instance.GetItem(ItemIdEnum.JinBi).Count;
	static int Diamonds => Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count;
	/// <summary>
	/// The page's object, or null once it is closed, as the Assert.Null checks below expect.
	/// </summary>
	static GameObject Ui(EnumUIType type) => UIManager.mInstance.GetUIObject(type);

	static void Click(string name)
	{
		// UnityPlayer.Click tries an active object of that name first, then a public no-argument
		// method on an open panel; false from both fails the test with the name.
		Assert.True(UnityPlayer.Click(name), "no " + name);
		// One second of frames so the click's tweens, popups and loads finish before the next
		// assert.
		PlayerLoop.RunSeconds(1f);
	}

	/// <summary>A saved game: chapters 0..passed cleared, each with the stars given.</summary>
	static void Saved(int passed, params int[] stars)
	{
		// Index of the highest cleared chapter, so Saved(4) means chapters 0 to 4 are cleared.
		PlayerPrefs.SetInt("savePassChapterI", passed);
		// One star key per listed chapter, e.g. Saved(4, 3, 3, 3, 3, 2) gives planet 0's five
		// chapters 14 stars.
		for (int i = 0; i < stars.Length; i++) PlayerPrefs.SetInt("chapter" + i + "Stars", stars[i]);
	}

	/// <summary>From the start through the hero and pet screens (the pet start loads "Data") to the chapter list.</summary>
	static void ToChapterList()
	{
		Boot();
		// Three start presses: main menu, then hero screen, then pet screen.
		for (int i = 0; i < 3; i++) Click("btnStart");
		// The pet screen's start loads the Data scene, so a few more seconds are run before
		// checking.
		PlayerLoop.RunSeconds(5f);
		Assert.NotNull(Ui(EnumUIType.PanelSelectChapter));
		Assert.Equal("Data", PlayerLoop.SceneName);
	}

	/// <summary>The chapter list opens on the planet of the next chapter; a tap on planet 0 brings it to the front, a second opens it.</summary>
	static PanelChapterGoal ToPlanetZero()
	{
		ToChapterList();
		// The carousel may already face planet 0, and only then is the turning tap skipped.
		if (Data.curSelectPlane != 0) Click("btnStar0");
		Click("btnStar0");
		return Ui(EnumUIType.PanelChapterGoal).GetComponent<PanelChapterGoal>();
	}

	// --- Choose a planet and chapter, start a level ---

	[Fact]
	public void StartingTheFirstChapterSpendsStaminaAndRunsItsScene()
	{
		// On an empty save the goal panel preselects chapter 0.
		ToPlanetZero();
		Assert.Equal(0, Data.selectChapterI);
		Click("btnStart");
		PlayerLoop.RunSeconds(5f);
		// One start costs one stamina, 30 to 29, and the new value is written to the save at once.
		Assert.Equal(29, Stamina);
		Assert.Equal(29, PlayerPrefs.GetInt("curEnargy"));
		// Chapter index 0 loads the scene named Chapter1, so scene names count from one.
		Assert.Equal("Chapter1", PlayerLoop.SceneName);
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		Assert.NotNull(SceneManager.Instance);
		Assert.NotNull(Ui(EnumUIType.GamePanel));
		// The goal, loading and tutorial pages are all closed once the level runs.
		Assert.Null(Ui(EnumUIType.PanelChapterGoal));
		Assert.Null(Ui(EnumUIType.PanelLoading));
		Assert.Null(Ui(EnumUIType.PanelTutorial));
	}

	[Fact]
	public void ALockedPlanetShowsItsTipAfterTheCarouselTurns()
	{
		ToChapterList();
		var tips = Ui(EnumUIType.PanelTutorial).GetComponent<PanelTutorial>().tips;
		// Only the select-star tutorial tip is visible on a fresh save's chapter list.
		Assert.Equal(new[] { (int)TeachEnum.PanelSelectChapter_SelectStar }, Enumerable.Range(0, tips.Length).Where(i => tips[i].activeSelf));
		var panel = Ui(EnumUIType.PanelSelectChapter).GetComponent<PanelSelectChapter>();
		// The first tap only turns the carousel to planet 1.
		Click("btnStar1");
		Assert.Equal(1, Data.curSelectPlane);
		// Clicked without the helper's second of frames, so the short-lived tip is still visible.
		Assert.True(UnityPlayer.Click("btnStar1"));
		Assert.True(panel.tips.activeSelf);
		// The text is compared as the game shows it.
		Assert.Equal("尚未解锁", panel.textTips.text);
		// A second later the tip has hidden, no goal panel opened and the chosen planet is still
		// 0.
		PlayerLoop.RunSeconds(1f);
		Assert.False(panel.tips.activeSelf);
		Assert.Null(Ui(EnumUIType.PanelChapterGoal));
		Assert.Equal(0, Data.selectPlanetI);
	}

	[Fact]
	public void OnlyReachedChapterSlotsCanBeChosen()
	{
		// Chapter 0 cleared with two stars, so chapter 1 is the furthest reachable one.
		Saved(0, 2);
		ToPlanetZero();
		// The goal panel preselects the next uncleared chapter.
		Assert.Equal(1, Data.selectChapterI);
		// Slot 2 is past that reach, so the choice stays at 1; slot 0, already cleared, can be
		// chosen.
		Click("imgChapter2");
		Assert.Equal(1, Data.selectChapterI);
		Click("imgChapter0");
		Assert.Equal(0, Data.selectChapterI);
	}

	[Fact]
	public void AnUnderpoweredStartOpensTheLevelMaxSuggestionFirst()
	{
		// Chapters 0 to 4 cleared, so the next chapter, index 5, lies on planet 1.
		Saved(4);
		ToChapterList();
		// The list opens facing planet 1 already, so a single tap opens its goal panel.
		Click("btnStar1");
		var goal = Ui(EnumUIType.PanelChapterGoal).GetComponent<PanelChapterGoal>();
		Assert.Equal(5, Data.selectChapterI);
		Click("btnStart");
		// The start shows the level-max suggestion instead of starting: no stamina taken, still in
		// Data.
		Assert.True(goal.levelMaxTf.gameObject.activeSelf);
		Assert.Equal(30, Stamina);
		Assert.Equal("Data", PlayerLoop.SceneName);
		// Starting from the suggestion spends the stamina and loads Chapter6, index 5 plus one.
		Click("btnToStartGame");
		PlayerLoop.RunSeconds(5f);
		Assert.Equal(29, Stamina);
		Assert.Equal("Chapter6", PlayerLoop.SceneName);
	}

	[Fact]
	public void AStartWithoutStaminaOpensTheStaminaPopup()
	{
		// Stamina saved as 0 before the boot, so the game starts with none.
		PlayerPrefs.SetInt("curEnargy", 0);
		ToPlanetZero();
		Click("btnStart");
		var popup = Ui(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
		// Popup page 2 is the stamina popup; the goal page stays open and no stamina is spent.
		Assert.True(popup.gObjPopUp[2].activeSelf);
		Assert.NotNull(Ui(EnumUIType.PanelChapterGoal));
		Assert.Equal("Data", PlayerLoop.SceneName);
		Assert.Equal(0, Stamina);
	}

	// --- Planet star chest ---

	[Fact]
	public void AFullPlanetChestPaysOnceAndTheClaimIsSaved()
	{
		// All five planet-0 chapters at three stars: the 15 stars the chest needs.
		Saved(4, 3, 3, 3, 3, 3);
		ToPlanetZero();
		// The box opens the chest view and btnReceive claims it.
		Click("box");
		Click("btnReceive");
		// The claim pays 100 diamonds and 10000 coins and saves receive0Box as 1.
		Assert.Equal(100, Diamonds);
		Assert.Equal(10000, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("receive0Box"));
		Assert.NotNull(Ui(EnumUIType.PanelGetNew));
		// With that flag saved, a second claim adds nothing and throws nothing.
		Click("box");
		Click("btnReceive");
		Assert.Equal(100, Diamonds);
		Assert.Equal(10000, Coins);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AChestShortOfFifteenStarsRefuses()
	{
		// 14 stars, one short of the 15 the chest needs.
		Saved(4, 3, 3, 3, 3, 2);
		ToPlanetZero();
		Click("box");
		Click("btnReceive");
		// Both currencies start at 0, so a zero sum shows neither was paid.
		Assert.Equal(0, Diamonds + Coins);
		Assert.Equal(0, PlayerPrefs.GetInt("receive0Box"));
		Assert.Null(Ui(EnumUIType.PanelGetNew));
	}

	// --- Sweep ---

	[Fact]
	public void OneAndTenSweepsSpendStaminaAndAddTheDrops()
	{
		// Chapter 0 cleared with three stars, so it can be swept.
		Saved(4, 3);
		ToPlanetZero();
		Click("btnSweep");
		// Popup page 0 holds the one and ten sweep choices.
		Assert.True(Ui(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().gObjPopUp[0].activeSelf);
		Click("btnSweepOnce");
		// One sweep costs one stamina and drops 50 to 100 coins.
		Assert.Equal(29, Stamina);
		int once = Coins;
		Assert.InRange(once, 50, 100);
		// Closes the reward tip before the second sweep.
		Click("btnCloseTip");
		Click("btnSweep");
		Click("btnSweepTen");
		// Ten sweeps cost ten stamina, 29 to 19, and drop 500 to 1000 coins, ten times the single
		// range.
		Assert.Equal(19, Stamina);
		Assert.InRange(Coins - once, 500, 1000);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void SweepNeedsThreeStars()
	{
		// Chapter 0 cleared with only two stars.
		Saved(4, 2);
		var goal = ToPlanetZero();
		// Unwrapped click so the tip is read before it hides; no sweep popup opens.
		Assert.True(UnityPlayer.Click("btnSweep"));
		Assert.Equal("三星通关才能扫荡", goal.textTips.text);
		Assert.True(goal.gObjTips.activeSelf);
		Assert.Null(Ui(EnumUIType.PanelTanChu));
	}

	[Fact]
	public void ATenSweepShortOfStaminaOpensTheStaminaPopup()
	{
		Saved(4, 3);
		// Five stamina, fewer than the ten a ten-sweep needs.
		PlayerPrefs.SetInt("curEnargy", 5);
		ToPlanetZero();
		Click("btnSweep");
		Click("btnSweepTen");
		Assert.True(Ui(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().gObjPopUp[2].activeSelf);
		// Nothing is spent and no coins drop.
		Assert.Equal(5, Stamina);
		Assert.Equal(0, Coins);
	}

	// --- Boss challenge ---

	[Fact]
	public void BossChallengeListsTheBossesAndAPickLoadsThatLevelForFree()
	{
		ToChapterList();
		// The boss list replaces the chapter list.
		Click("btnBossChallenge");
		Assert.Null(Ui(EnumUIType.PanelSelectChapter));
		// Six boss buttons, btnBoss0 to btnBoss5.
		for (int i = 0; i < 6; i++) Assert.NotNull(Panel("btnBoss" + i));
		Click("btnBoss2");
		PlayerLoop.RunSeconds(5f);
		// Boss 2 loads Chapter15 and runs it without spending stamina.
		Assert.Equal("Chapter15", PlayerLoop.SceneName);
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		Assert.Equal(30, Stamina);
		// The selected chapter stays 0 and the boss page stays open.
		Assert.Equal(0, Data.selectChapterI);
		Assert.NotNull(Ui(EnumUIType.PanelBossChallenge));
	}

	// --- Paradise Lost ---

	[Fact]
	public void ParadiseLostCarouselMovesAndItsStartDoesNothing()
	{
		ToChapterList();
		Click("btnParadiseLost");
		var panel = Ui(EnumUIType.PanelParadiseLost).GetComponent<PanelParadiseLost>();
		// Card 0 starts at x -12.2 with scale 0.8, and the selection mark is on slot 2.
		Assert.Equal(-12.2f, panel.tfPetCard[0].position.x, 3);
		Assert.Equal(0.8f, panel.tfPetCard[0].localScale.x, 3);
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 5).Where(i => panel.goSelect[i].activeSelf));
		Click("btnNext");
		// Next moves card 0 to x 12.4 and card 3 to 0.1, and the mark to slot 3.
		Assert.Equal(12.4f, panel.tfPetCard[0].position.x, 3);
		Assert.Equal(0.1f, panel.tfPetCard[3].position.x, 3);
		Assert.Equal(new[] { 3 }, Enumerable.Range(0, 5).Where(i => panel.goSelect[i].activeSelf));
		// The start press leaves the page and the scene as they were.
		Click("btnStart");
		Assert.NotNull(Ui(EnumUIType.PanelParadiseLost));
		Assert.Equal("Data", PlayerLoop.SceneName);
		// Back returns to the chapter list.
		Click("btnBack");
		Assert.NotNull(Ui(EnumUIType.PanelSelectChapter));
	}
}
