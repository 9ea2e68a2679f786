/*
 * Each test starts a chapter through StartLevel, which boots, loads Data, sets progress and the
 * chosen chapter on DataManager, calls loadGameLevel and waits for the HUD. Unless told otherwise
 * it also gets past the opening dialog and the control-scheme prompt. Tests then drive the level
 * with clicks, raw frames and direct writes to LevelManger, Player and DataManager fields, and
 * check game state, HUD objects, time scale, saved prefs and the scene loaded afterwards. The
 * setup callback runs after those fields are set and before the load, so pet and save changes are
 * in place when the level builds. The helper loops all stop at a frame or attempt bound, so a
 * level that stalls fails an assert instead of running on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>In-level jobs: the chapter scene's roots (ground, enemy spawner) come from the player stand-in; frames, clicks and the game's own animator states, hits and enemies do the rest.</summary>
public class LevelTests : GameTest
{
	static DataManager Data => DataManager.Instance;
	static LevelManger Level => LevelManger.Instance;
	static int Coins => Payment.Instance.GetItem(ItemIdEnum.JinBi).Count;
	static int Diamonds => Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count;
	static GamePanel Hud => UIManager.mInstance.panelGame;
	static GameObject Ui(EnumUIType type) => UIManager.mInstance.GetUIObject(type);
	static bool IsOpen(EnumUIType type) => Ui(type) != null && Ui(type).activeInHierarchy;

	/// <summary>Boots, loads "Data" (LevelManger) and starts the chapter through LevelManger.loadGameLevel, as PanelChapterGoal does.</summary>
	static void StartLevel(int chapter, int passed = -1, bool skipDialog = true, System.Action setup = null)
	{
		Boot();
		PlayerLoop.LoadScene("Data");
		// Two frames so Data's objects start before their fields are written.
		PlayerLoop.RunFrames(2);
		// Highest cleared chapter; tests of chapter N pass N-1 so that chapter is reachable, and
		// chapter 0 keeps -1.
		Data.savePassChapterI = passed;
		// The player has seen the opening, as a new game's first start does.
		Data.isPassStartCG = true;
		Data.selectChapterI = chapter;
		// Runs before the load so pet or save changes are in place when the level builds.
		setup?.Invoke();
		Level.loadGameLevel(chapter);
		// Up to 300 frames, ten seconds at the 30 frames per second the player's loop counts, for
		// the HUD to open.
		for (int i = 0; i < 300 && !IsOpen(EnumUIType.GamePanel); i++) PlayerLoop.Frame();
		PlayerLoop.RunFrames(2);
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		Assert.True(IsOpen(EnumUIType.GamePanel));
		// Levels that open with a story dialog or the control-scheme prompt are moved past them so
		// tests start in play.
		if (skipDialog && IsOpen(EnumUIType.PanelJuqing)) Click("btnSkip");
		if (IsOpen(EnumUIType.PanelChangeMode)) Click("btnSure");
	}

	/// <summary>Hits beyond the hero's HP until one is not dodged; the animator goes Dead2, then WillDead.</summary>
	void Die()
	{
		// A million damage per hit, retried up to 50 times because a hit can be dodged.
		for (int i = 0; i < 50 && Player.Instance.curHp > 0; i++) Player.Instance.ReceiveAttack(new AttackParam { damage = 1000000 });
		// 1.5 seconds for the death animation before the revive box shows.
		PlayerLoop.RunSeconds(1.5f);
		Assert.True(Hud.tfRevive.gameObject.activeSelf);
	}

	static void Click(string name)
	{
		Assert.True(UnityPlayer.Click(name), "no " + name);
		// Only two frames here, so time-bound asserts keep control of the clock.
		PlayerLoop.RunFrames(2);
	}

	/// <summary>Skill 0 until the goal's ten enemies have fallen.</summary>
	static void FightToTheGoal()
	{
		// Up to 30 casts, each followed by at most 150 frames (5 s), stopping as soon as ten kills
		// are counted.
		for (int i = 0; i < 30 && Level.curLevelEnemyKillCnt < 10; i++)
		{
			Click("btnSkill0");
			for (int f = 0; f < 150 && Level.curLevelEnemyKillCnt < 10; f++) PlayerLoop.Frame();
		}
	}

	/// <summary>Fights to the goal and runs until the success panel (after chapter 1's end dialog) has shown its rewards.</summary>
	static PanelSuccess Win()
	{
		FightToTheGoal();
		// Twenty seconds covers chapter 1's end dialog and the success panel's reward display.
		PlayerLoop.RunSeconds(20);
		Assert.Equal(GameState.Win, GameManager.Instance.gamestate);
		Assert.True(IsOpen(EnumUIType.PanelSuccess));
		return Ui(EnumUIType.PanelSuccess).GetComponent<PanelSuccess>();
	}

	/// <summary>Runs until the spawner has sent an enemy within reach of the hero.</summary>
	static Enemy NearEnemy()
	{
		// Up to 600 frames (20 s); First then throws if no enemy came within reach.
		for (int i = 0; i < 600 && !Level.LevelEnemys.Any(Near); i++) PlayerLoop.Frame();
		return Level.LevelEnemys.First(Near);
	}

	/// <summary>
	/// Only the z distance counts, within 2 units; x and y are not compared.
	/// </summary>
	static bool Near(Enemy e) => Mathf.Abs(e.transform.position.z - Player.Instance.transform.position.z) < 2f;

	// --- Play a level to a win ---

	[Fact]
	public void KillingTheGoalsEnemiesWinsSavesStarsAndProgressGrantsTheRewardsAndContinueReturnsToTheHeroes()
	{
		StartLevel(0);
		// Coins before the win, so the shown rewards can be added to it.
		int coins = Coins;
		NearEnemy();
		Click("btnSkill0");
		PlayerLoop.RunSeconds(1);
		// One cast near an enemy kills some but fewer than ten, so the level goes on.
		Assert.InRange(Level.curLevelEnemyKillCnt, 1, 9);
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		var success = Win();
		// A clean first clear gives 3 stars and saves chapter 0 as the highest cleared.
		Assert.Equal(3, Data.chapterStars[0]);
		Assert.Equal(3, PlayerPrefs.GetInt("chapter0Stars"));
		Assert.Equal(0, (int)Data.savePassChapterI);
		Assert.Equal(0, PlayerPrefs.GetInt("savePassChapterI"));
		var shown = success.Item.Where(i => i.gameObject.activeSelf).ToList();
		Assert.NotEmpty(shown);
		// Expected coins: start plus each shown coin item's count, e.g. 0 + 120 = 120 if one coin
		// item shows 120.
		int won = coins + shown.Where(i => i.curitemType == ItemIdEnum.JinBi).Sum(i => i.num);
		Assert.Equal(won, Coins);
		// The double award waits for a watched ad, which the ad stand-in never finishes.
		AndroidJavaClass.SetStaticAnswer("com.kdivs.KdTool", "getBlack", 1);
		Click("btnDoubleAward");
		// The coins stay at the won amount.
		Assert.Equal(won, Coins);
		Click("btnContinue");
		PlayerLoop.RunSeconds(6);
		// Continue goes through the Clear scene back to the hero screen within six seconds.
		Assert.Equal("Clear", PlayerLoop.SceneName);
		Assert.True(IsOpen(EnumUIType.PanelSelectAoteman));
		Assert.False(IsOpen(EnumUIType.PanelSuccess));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void ARepeatClearKeepsTheBetterStarsAndProgress()
	{
		StartLevel(0, passed: 3);
		// Chapter 0 already cleared with 3 stars and progress at 3.
		Data.chapterStars[0] = 3;
		Level.curReviveNum = 1;
		Win();
		// One revive lowers this clear to 2 stars, yet the saved 3 stars and the progress stay.
		Assert.Equal(2, Level.StarsAchieves);
		Assert.Equal(3, Data.chapterStars[0]);
		Assert.Equal(3, (int)Data.savePassChapterI);
	}

	[Fact]
	public void TheFirstClearOfChapterOneGrantsPetZero()
	{
		StartLevel(1, passed: 0);
		Assert.False((bool)Data._savePets[0].isHave);
		Win();
		Assert.True((bool)Data._savePets[0].isHave);
		Assert.Equal(1, PlayerPrefs.GetInt("SavePetI0IsHave"));
		Assert.Equal(1, PlayerPrefs.GetInt("SavePetI0Level"));
		// Clearing chapter 1 from progress 0 grants pet 0 at level 1, saves both, and moves
		// progress to 1.
		Assert.Equal(1, (int)Data.savePassChapterI);
	}

	[Fact]
	public void RunningOverTheTimeLimitFailsTheLevel()
	{
		StartLevel(0);
		// Adds a 2-second time-limit goal beside chapter 0's first goal.
		Level.levelInfors[0].levelGoals = new[] { Level.levelInfors[0].levelGoals[0], new LevelGoal { chapterGoalType = ChapterGoalType.TimeLimit, limitTm = 2 } };
		PlayerLoop.RunSeconds(1);
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		PlayerLoop.RunSeconds(2);
		// At 1 s the level still runs; by 3 s it has failed and the HUD is closed.
		Assert.Equal(GameState.Failed, GameManager.Instance.gamestate);
		Assert.True(IsOpen(EnumUIType.PanelFailure));
		Assert.False(IsOpen(EnumUIType.GamePanel));
	}

	[Fact]
	public void FallingBelowTheHpGoalFailsTheLevel()
	{
		StartLevel(0);
		// An HP goal of half the base HP.
		Level.levelInfors[0].levelGoals = new[] { Level.levelInfors[0].levelGoals[0], new LevelGoal { chapterGoalType = ChapterGoalType.HpHave, hpSurplus = 0.5f } };
		PlayerLoop.RunSeconds(1);
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		// 40% of base, below the 50% goal, fails the level within two frames.
		Player.Instance.curHp = Player.Instance.HpBase * 0.4f;
		PlayerLoop.RunFrames(2);
		Assert.Equal(GameState.Failed, GameManager.Instance.gamestate);
		Assert.True(IsOpen(EnumUIType.PanelFailure));
	}

	// --- Defeat, revive, get stronger ---

	[Fact]
	public void DeathOffersAFreeTutorialReviveThenChargesOneTwoThreeHundredDiamonds()
	{
		StartLevel(2, passed: 1);
		PlayerLoop.RunSeconds(2);
		// No revive box before any death.
		Assert.False(Hud.tfRevive.gameObject.activeSelf);
		Die();
		Assert.True(IsOpen(EnumUIType.PanelTutorial));
		// The first death opens the tutorial and offers a free revive.
		Assert.Equal("本次复活免费", Hud.textRevive.text);
		Click("btnRevive");
		// Using it clears isNoDead and its saved flag and costs no diamonds.
		Assert.False((bool)Data.isNoDead);
		Assert.Equal(0, PlayerPrefs.GetInt("isNoDead"));
		Assert.Equal(0, Diamonds);
		Assert.False(Hud.tfRevive.gameObject.activeSelf);
		PlayerLoop.RunSeconds(2);
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		// 350 diamonds: 100 then 200 pay the next two revives and leave 50.
		Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 350);
		foreach (int cost in new[] { 100, 200 })
		{
			Die();
			int before = Diamonds;
			Click("btnRevive");
			Assert.Equal(before - cost, Diamonds);
			PlayerLoop.RunSeconds(2);
		}
		Die();
		Click("btnRevive");
		// The third paid revive costs 300; with 50 left the shortage popup opens and the revive
		// box stays, after 3 revives.
		Assert.Equal(50, Diamonds);
		Assert.True(IsOpen(EnumUIType.PanelTanChu));
		Assert.True(Hud.tfRevive.gameObject.activeSelf);
		Assert.Equal(3, Level.curReviveNum);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AHeroWhoDoesNotFightHasThePetsTurnThenIsBeatenAndTheReviveCountdownsEndFailsTheLevelWithGetStrongerAndRepeat()
	{
		// Pet 0 owned and chosen before the level builds.
		StartLevel(2, passed: 1, setup: () => { Data._savePets[0].isHave = true; Data.curPetI = 0; });
		Player hero = Player.Instance;
		// Cleared here, and this death's revive text then shows the 100-diamond price.
		Data.isNoDead = false;
		bool petCame = false;
		// Up to 120 s of frames with no input while the enemies beat the hero; petCame notes
		// whether the pet took over at any frame.
		for (int i = 0; i < 120 * 30 && !Hud.tfRevive.gameObject.activeSelf; i++)
		{
			PlayerLoop.Frame();
			petCame |= Level.CurIsUsePet;
		}
		Assert.True(Hud.tfRevive.gameObject.activeSelf);
		Assert.True(petCame);
		// The same Player instance is back after the pet's turn.
		Assert.Same(hero, Player.Instance);
		Assert.True(Player.Instance.curHp <= 0);
		Assert.Equal("100钻石复活", Hud.textRevive.text);
		PlayerLoop.RunSeconds(5);
		// Five seconds into the revive countdown the HUD is still up; after eleven the level has
		// failed.
		Assert.True(IsOpen(EnumUIType.GamePanel));
		PlayerLoop.RunSeconds(6);
		Assert.Equal(GameState.Failed, GameManager.Instance.gamestate);
		Assert.True(IsOpen(EnumUIType.PanelFailure));
		Assert.False(IsOpen(EnumUIType.GamePanel));
		PlayerLoop.RunSeconds(1);
		Click("btnStregth");
		// Get-stronger opens the hero upgrade page and shrinks the failure page's scale to zero
		// rather than closing it.
		Assert.True(IsOpen(EnumUIType.PanelAotemanUpdate2));
		Assert.Equal(Vector3.zero, Ui(EnumUIType.PanelFailure).transform.localScale);
		Click("btnRepeat");
		PlayerLoop.RunSeconds(6);
		// Repeat goes through the Clear scene back to the hero screen.
		Assert.Equal("Clear", PlayerLoop.SceneName);
		Assert.True(IsOpen(EnumUIType.PanelSelectAoteman));
		Assert.False(IsOpen(EnumUIType.PanelFailure));
	}

	// --- Pause, quit, control pad ---

	[Fact]
	public void PauseStopsTimeContinueResumesAndQuittingReturnsToTheHeroes()
	{
		StartLevel(2, passed: 1);
		// Pet 2 chosen, to see that quitting resets the choice to 0.
		Data.curPetI = 2;
		PlayerLoop.RunSeconds(2);
		Player.Instance.stateType = PlayerStateType.Skill;
		Click("btnPause");
		// Pause is refused while the hero is in the skill state.
		Assert.False(Hud.tfPause.gameObject.activeSelf);
		Player.Instance.stateType = PlayerStateType.Move;
		Click("btnPause");
		Assert.True(Hud.tfPause.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		float used = Level.curLevelUsedTm;
		PlayerLoop.RunSeconds(1);
		// With time scale 0 the level's used time stays still for a second of frames.
		Assert.Equal(used, Level.curLevelUsedTm);
		Click("btnPauseContinue");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Hud.tfPause.gameObject.activeSelf);
		// The player loop's pause call opens the same pause box.
		PlayerLoop.Pause(true);
		Assert.True(Hud.tfPause.gameObject.activeSelf);
		Click("btnPauseExit");
		Assert.True(Hud.tfExit.gameObject.activeSelf);
		Click("btnExitSure");
		Assert.Equal(GameState.Failed, GameManager.Instance.gamestate);
		// Confirming the exit fails and ends the level and resets the chosen pet.
		Assert.True(Level.isGameOver);
		Assert.Equal(0, Data.curPetI);
		PlayerLoop.RunSeconds(6);
		// Time scale is back to 1 after leaving through Clear.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Clear", PlayerLoop.SceneName);
		Assert.True(IsOpen(EnumUIType.PanelSelectAoteman));
		Assert.False(IsOpen(EnumUIType.GamePanel));
	}

	[Fact]
	public void TheControlPadSwitchesAndTheChosenSchemeIsSaved()
	{
		StartLevel(2, passed: 1);
		Assert.Equal(1, Data.controlKind);
		Click("btnSwitchPad");
		// Scheme 1 by default; the switch sets 2 and shows pad 1 instead of pad 0.
		Assert.Equal(2, Data.controlKind);
		Assert.True(Hud.controlPad[1].activeSelf);
		Assert.False(Hud.controlPad[0].activeSelf);
		Click("btnPause");
		Click("btnCross");
		// From the pause box, btnCross saves scheme 2 and btnForward saves scheme 1.
		Assert.Equal(2, PlayerPrefs.GetInt("controlKind"));
		Click("btnForward");
		Assert.Equal(1, PlayerPrefs.GetInt("controlKind"));
	}

	[Fact]
	public void TheModeTriggerTogglesAttackAndFlyShootOnce()
	{
		StartLevel(2, passed: 1);
		PlayerLoop.RunSeconds(2);
		// A trigger built at the hero's position is entered in the next frames, switches the mode
		// to fly-shoot and hides itself.
		var trigger = new GameObject("ChangeGameMode");
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		trigger.AddComponent<ChangeGameMode>();
		trigger.transform.position = Player.Instance.transform.position;
		PlayerLoop.RunFrames(2);
		Assert.Equal(GameMode.FlyShoot, Level.curGameMode);
		Assert.False(trigger.activeSelf);
	}

	// --- Story dialogs ---

	[Fact]
	public void TheChapterStartDialogPausesShowsItsLinesNextEndsItAndTheControlSchemeChosenThenIsSaved()
	{
		// The dialog is left open to check it.
		StartLevel(0, skipDialog: false);
		Assert.True(IsOpen(EnumUIType.PanelJuqing));
		// Time stops while the dialog shows.
		Assert.Equal(0f, Time.timeScale);
		// 1.5 seconds for the first line to show.
		PlayerLoop.RunSeconds(1.5f);
		var dialog = PanelDialog.self;
		Assert.Equal("怪兽出现了，我们出发！", dialog.textDialog.text);
		Click("btnNext");
		PlayerLoop.RunFrames(2);
		// Next moves to the second line; the second Next ends the dialog and time runs again.
		Assert.Equal("来吧！", dialog.textDialog.text);
		Click("btnNext");
		PlayerLoop.RunFrames(2);
		Assert.False(IsOpen(EnumUIType.PanelJuqing));
		Assert.Equal(1f, Time.timeScale);
		// The control-scheme prompt follows, still on scheme 1.
		Assert.True(IsOpen(EnumUIType.PanelChangeMode));
		Assert.Equal(1, Data.controlKind);
		Click("togCross");
		Click("btnSure");
		Assert.False(IsOpen(EnumUIType.PanelChangeMode));
		// Picking the cross toggle and confirming saves scheme 2 and shows pad 1.
		Assert.Equal(2, PlayerPrefs.GetInt("controlKind"));
		Assert.True(Hud.controlPad[1].activeSelf);
		Assert.False(Hud.controlPad[0].activeSelf);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AChapterEndDialogComesBeforeTheSuccessPanelAndSkipEndsIt()
	{
		StartLevel(0);
		FightToTheGoal();
		PlayerLoop.RunSeconds(6);
		// Six seconds after the goal the end dialog shows and the success panel waits.
		Assert.True(IsOpen(EnumUIType.PanelJuqing));
		Assert.False(IsOpen(EnumUIType.PanelSuccess));
		Click("btnSkip");
		Assert.False(IsOpen(EnumUIType.PanelJuqing));
		// Skipping it opens the success panel with time running.
		Assert.True(IsOpen(EnumUIType.PanelSuccess));
		Assert.Equal(1f, Time.timeScale);
	}

	// --- Cutscenes ---

	[Fact]
	public void TheIntroCutscenePlaysAndItsSkipStartsTheLevel()
	{
		Boot();
		PlayerLoop.LoadScene("Data");
		PlayerLoop.RunFrames(2);
		// A chapter scene that holds an intro cutscene.
		PlayerLoop.RegisterScene("ChapterCG", typeof(SceneManager), typeof(CameraManager), typeof(Player), typeof(StoryDialogMgr), typeof(CinemaGameStart));
		// Chapter 3 now loads that scene.
		Level.levelInfors[3].chapterName = "ChapterCG";
		Data.savePassChapterI = 2;
		Data.selectChapterI = 3;
		Level.loadGameLevel(3);
		// Waits up to 300 frames for the skip-cutscene page.
		for (int i = 0; i < 300 && !IsOpen(EnumUIType.PanelPassCG); i++) PlayerLoop.Frame();
		PlayerLoop.RunFrames(2);
		var cinema = Level.cinemaMgrPlaying;
		Assert.True(cinema.isCinemaRunning);
		Assert.Equal(CinemaDirector.Cutscene.CutsceneState.Playing, cinema.cutscene.State);
		Assert.False(IsOpen(EnumUIType.GamePanel));
		Click("btnPassCG");
		// Skipping clears the level's playing cinema and stops it.
		Assert.Null(Level.cinemaMgrPlaying);
		Assert.False(cinema.isCinemaRunning);
		PlayerLoop.RunSeconds(1.5f);
		// 1.5 seconds later the HUD is up and the skip and loading pages are closed.
		Assert.True(IsOpen(EnumUIType.GamePanel));
		Assert.False(IsOpen(EnumUIType.PanelPassCG));
		Assert.False(IsOpen(EnumUIType.PanelLoading));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// --- Tutorial ---

	[Fact]
	public void TheFirstLevelTeachesThePadAndTheFatalSkillFingerAndSavesItsFlag()
	{
		StartLevel(0);
		PlayerLoop.RunSeconds(2);
		Assert.True(IsOpen(EnumUIType.PanelTutorial));
		var tips = Ui(EnumUIType.PanelTutorial).GetComponent<PanelTutorial>().tips;
		// Two seconds in, the tutorial shows the forward tip, not the attack tip.
		Assert.True(tips[(int)TeachEnum.GamePanel_Forward].activeSelf);
		Assert.False(tips[(int)TeachEnum.GamePanel_Attack].activeSelf);
		float z = Player.Instance.transform.position.z;
		// A half-second hold on move-right through the command path closes the tutorial and moves
		// the hero forward along z.
		Assert.True(UnityPlayer.Run("hold btnMoveRight 0.5"));
		Assert.False(IsOpen(EnumUIType.PanelTutorial));
		PlayerLoop.RunSeconds(1);
		Assert.True(Player.Instance.transform.position.z > z);
		Assert.False((bool)Data.isSetFatal);
		// A full gauge triggers the fatal-skill lesson: its flag is saved and a finger points at
		// the skill.
		Level.CurDodgeRate = Level.MaxDodgeNum;
		PlayerLoop.RunFrames(2);
		Assert.True((bool)Data.isSetFatal);
		Assert.Equal(1, PlayerPrefs.GetInt("isSetFatal"));
		Assert.True(Hud.tipInfoFatal.FingerParent.GetComponentInChildren<FingerTip>().gameObject.activeInHierarchy);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// --- Combat ---

	[Fact]
	public void SkillZerosHitLowersTheHpOfTheEnemiesInReachKillsAndCountsTowardTheGoals()
	{
		StartLevel(2, passed: 1);
		// Crit rate 0 so the outcome doesn't turn on random crits.
		Player.Instance.CritRate = 0;
		var near = NearEnemy();
		// Enemies within 5 along z, wider than Near's 2, are taken as the hit's reach.
		var inReach = Level.LevelEnemys.Where(e => Mathf.Abs(e.transform.position.z - Player.Instance.transform.position.z) < 5f).ToList();
		Click("btnSkill0");
		PlayerLoop.RunSeconds(0.5f);
		// Each enemy in reach lost HP; the dead count toward kills and their type, and the near
		// one leaves the level list.
		Assert.All(inReach, e => Assert.True(e.curHp < e.HP));
		int dead = inReach.Count(e => e.isDead);
		Assert.True(near.isDead);
		Assert.Equal(dead, Level.curLevelEnemyKillCnt);
		Assert.Equal(dead, Level.CurKillEnemyTypes[near.enemyType]);
		Assert.DoesNotContain(near, Level.LevelEnemys);
		// Each enemy hit adds one to the combo.
		Assert.Equal(inReach.Count, Level.curPlayerCombo);
		PlayerLoop.RunSeconds(2.5f);
		// After 2.5 idle seconds the combo resets while the max combo keeps the count.
		Assert.Equal(0, Level.curPlayerCombo);
		Assert.Equal(inReach.Count, Level.curPlayerMaxComboNum);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void ASkillKeepsItsCooldown()
	{
		StartLevel(2, passed: 1);
		PlayerLoop.RunSeconds(2);
		var anim = Player.Instance.animator;
		Click("btnSkill0");
		PlayerLoop.RunSeconds(0.1f);
		Assert.Equal(PlayerStateType.Skill, Player.Instance.stateType);
		// The cooldown shows 4 right after the cast.
		Assert.Equal("4", Hud.textSkillCD[0].text);
		PlayerLoop.RunSeconds(2);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Move"));
		Click("btnSkill0");
		PlayerLoop.RunSeconds(0.1f);
		// A second cast 2 s later is ignored and the animator stays in Move.
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Move"));
		PlayerLoop.RunSeconds(3);
		// After about 5 s the cooldown text empties and a cast plays Skill0 again.
		Assert.Equal("", Hud.textSkillCD[0].text);
		Click("btnSkill0");
		PlayerLoop.RunSeconds(0.1f);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Skill0"));
	}

	[Fact]
	public void TheFatalSkillNeedsAFullGaugeAndTheUpgradeOnTheDeathScreenPausesTheLevel()
	{
		StartLevel(2, passed: 1);
		PlayerLoop.RunSeconds(2);
		Click("gObjKO");
		// KO with an empty gauge uses no fatal skill.
		Assert.Equal(0, Level.curLevelUseFatalSkillCnt);
		// Skill casts fill the gauge, up to 30 casts of at most 150 frames each.
		for (int i = 0; i < 30 && Level.CurDodgeRate < Level.MaxDodgeNum; i++)
		{
			Click("btnSkill0");
			for (int f = 0; f < 150 && Level.CurDodgeRate < Level.MaxDodgeNum; f++) PlayerLoop.Frame();
		}
		PlayerLoop.RunSeconds(1);
		Click("gObjKO");
		// With a full gauge KO uses the fatal skill, empties the gauge and plays FatalSkill.
		Assert.Equal(1, Level.curLevelUseFatalSkillCnt);
		Assert.Equal(0f, Level.CurDodgeRate);
		Assert.True(Player.Instance.animator.GetCurrentAnimatorStateInfo(0).IsName("FatalSkill"));
		PlayerLoop.RunSeconds(3);
		Data.isNoDead = false;
		Die();
		// Death after the skill shows the upgrade button.
		Assert.True(Hud.objDeadUpgrade.activeSelf);
		Click("btnUpgrade");
		Assert.True(IsOpen(EnumUIType.PanelAotemanUpdate2));
		// The upgrade opens the hero upgrade page with time stopped.
		Assert.Equal(0f, Time.timeScale);
	}

	// --- QTE ---

	/// <summary>The boss starts its QTE: GamePanel shows the buttons with time paused.</summary>
	static void StartQte()
	{
		Player.Instance.SetQTEBoss(NearEnemy());
		// SetQte stops time at once; a second later GamePanel's static currentButton list holds
		// two buttons.
		Hud.SetQte(true);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Hud.btnQte.activeSelf);
		PlayerLoop.RunSeconds(1);
		Assert.Equal(2, GamePanel.currentButton.Count);
	}

	[Fact]
	public void HittingEveryQteButtonStartsTheMashPhase()
	{
		StartLevel(2, passed: 1);
		PlayerLoop.RunSeconds(2);
		StartQte();
		Click("btnQTE");
		// One hit of the two doesn't start the mash phase.
		Assert.False(Hud.beQTE);
		Click("btnQTE");
		Assert.True(GamePanel.currentButton.All(b => b.hadClick));
		PlayerLoop.RunSeconds(1);
		// A second after both are hit the mash begins, time runs and the button list is emptied.
		Assert.True(Hud.beQTE);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(QTEStateType.QTEStart, Player.Instance.CurQTEState);
		Assert.Empty(GamePanel.currentButton);
		var boss = Player.Instance.CurQTEs.CurQTEBoss;
		float hp = boss.curHp;
		// A tap on the sky during the mash hits the boss.
		Hud.OnClickSky(new UnityEngine.EventSystems.PointerEventData(null));
		Assert.True(boss.curHp < hp);
		PlayerLoop.RunSeconds(5);
		Assert.False(Hud.beQTE);
		// Within 5 s the mash ends in QTEEnd.
		Assert.Equal(QTEStateType.QTEEnd, Player.Instance.CurQTEState);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AnExpiredQteButtonFailsTheQte()
	{
		StartLevel(2, passed: 1);
		PlayerLoop.RunSeconds(2);
		StartQte();
		Click("btnQTE");
		// Leaving the second button for 2 s fails the QTE: the fail mark shows, time resumes and
		// the buttons hide.
		PlayerLoop.RunSeconds(2);
		Assert.True(Hud.qteFalseRect.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Hud.btnQte.activeSelf);
		Assert.False(Hud.beQTE);
	}

	[Fact]
	public void ThePetSwitchFollowsThePetsLevel()
	{
		StartLevel(2, passed: 1, setup: () =>
		{
			// Pet 1 at level 12, owned and chosen before the level builds.
			Data._savePets[1].isHave = true;
			Data._savePets[1].petLevel = 12;
			Data.curPetI = 1;
		});
		var hero = Player.Instance.gameObject;
		Assert.NotNull(Pet.Instance);
		// At pet level 12 the change-count image is ChangeTimes2.
		Assert.Equal("ChangeTimes2", Hud.imgChangeTimes[0].sprite.name);
		PlayerLoop.RunSeconds(2);
		Click("btnSmallPet");
		PlayerLoop.RunSeconds(0.5f);
		Assert.True(Level.CurIsUsePet);
		// The switch makes Player.Instance the pet, hides the hero and sets the first pet-time
		// fill to half.
		Assert.NotSame(hero, Player.Instance.gameObject);
		Assert.False(hero.activeSelf);
		Assert.Equal(0.5f, Hud.imgPetTimes[0].fillAmount);
		PlayerLoop.RunSeconds(14);
		Assert.True(Level.CurIsUsePet);
		PlayerLoop.RunSeconds(1.5f);
		// Still the pet at 14 s; by 15.5 s the hero is back as Player.Instance and active.
		Assert.False(Level.CurIsUsePet);
		Assert.Same(hero, Player.Instance.gameObject);
		Assert.True(hero.activeSelf);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// --- Vehicles ---

	[Fact]
	public void TheVehicleRunsAtTheCamerasSpeedAndTheBoardsHurtOrFail()
	{
		StartLevel(2, passed: 1);
		PlayerLoop.RunSeconds(2);
		// The vehicle under the hero's feet, where the hero's ground check finds it.
		var at = Player.Instance.transform.position;
		var vehicle = Object.Instantiate(Resources.Load<GameObject>("Vehicle/Vehicle"), new Vector3(at.x, at.y - 0.55f, at.z), Quaternion.identity).GetComponent<Vehicle>();
		// Vehicle.Instance is the vehicle just spawned.
		Assert.Same(vehicle, Vehicle.Instance);
		// A racing stretch: the hero checks for a vehicle in fly-shoot mode.
		Level.curGameMode = GameMode.FlyShoot;
		PlayerLoop.RunSeconds(1);
		// A second on, the vehicle has moved ahead along z.
		Assert.True(vehicle.transform.position.z > at.z);
		float fly = CameraManager.Instance.flyShootSpeed;
		vehicle.SetAddSpeed();
		Assert.Equal(fly * 1.5f, vehicle.speed);
		vehicle.SetReduceSpeed();
		// Each speed change is a multiple of the camera's fly-shoot speed, not of the current
		// speed: with 10, speed-up gives 15 and slow-down then 5.
		Assert.Equal(fly * 0.5f, vehicle.speed);

		var stop = new GameObject("board").AddComponent<BoardTriggle>();
		stop.isStopPlayer = true;
		stop.HpMutipleNum = 2.7f;
		stop.BlackHole = new GameObject("BlackHole");
		float hp = Player.Instance.curHp;
		// Send calls the board's trigger handler with the hero's controller as the collider.
		PlayerLoop.Send(stop.gameObject, "OnTriggerEnter", Player.Instance.GetComponent<CharacterController>());
		// With HP multiple 2.7 the hit costs exactly 2 HP.
		Assert.Equal(hp - 2, Player.Instance.curHp);
		PlayerLoop.RunSeconds(0.2f);
		// Put on the running vehicle 0.1 s after the hit.
		Assert.InRange(Player.Instance.transform.position.z, vehicle.transform.position.z - 0.5f, vehicle.transform.position.z);

		var wall = new GameObject("board").AddComponent<BoardTriggle>();
		PlayerLoop.Send(wall.gameObject, "OnTriggerEnter", Player.Instance.GetComponent<CharacterController>());
		// A plain board leaves the hero's game running.
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		PlayerLoop.Send(wall.gameObject, "OnTriggerEnter", vehicle.GetComponent<BoxCollider>());
		// The vehicle's collider entering it fails the level, and two frames later the failure
		// page is open.
		Assert.Equal(GameState.Failed, GameManager.Instance.gamestate);
		PlayerLoop.RunFrames(2);
		Assert.True(IsOpen(EnumUIType.PanelFailure));
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
