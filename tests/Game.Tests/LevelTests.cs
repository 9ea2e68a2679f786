using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>In-level jobs: the chapter scene's roots come from the player stand-in; the test sends what the engine would (frames, animator states, hits).</summary>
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
		PlayerLoop.RunFrames(2);
		Data.savePassChapterI = passed;
		Data.selectChapterI = chapter;
		setup?.Invoke();
		Level.loadGameLevel(chapter);
		for (int i = 0; i < 300 && !IsOpen(EnumUIType.GamePanel); i++) PlayerLoop.Frame();
		PlayerLoop.RunFrames(2);
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		Assert.True(IsOpen(EnumUIType.GamePanel));
		Player.Instance.GetComponent<CharacterController>().isGrounded = true;
		if (skipDialog && IsOpen(EnumUIType.PanelJuqing)) Click("btnSkip");
		if (IsOpen(EnumUIType.PanelChangeMode)) Click("btnSure");
	}

	// The hero's animator controller: the behaviour each state carries (there is no controller asset).
	static readonly Dictionary<string, System.Type> heroStates = new Dictionary<string, System.Type>
	{
		["ComeIn"] = typeof(AnimatorPlayerComeIn), ["Move"] = typeof(AnimatorPlayerMove), ["Dead2"] = typeof(AnimatorPlayerDead),
		["WillDead"] = typeof(AnimatorPlayerWillDead), ["Relive"] = typeof(AnimatorPlayerRelive), ["Skill0"] = typeof(AnimatorPlayerSkill),
		["FatalSkill"] = typeof(AnimatorPlayerFatalSkill),
	};
	readonly Dictionary<Animator, (string state, StateMachineBehaviour b)> current = new Dictionary<Animator, (string, StateMachineBehaviour)>();

	/// <summary>Runs frames as the engine would, the hero's animator sending OnStateEnter on a new state and OnStateUpdate after.</summary>
	void Frames(float seconds)
	{
		for (float end = Time.unscaledTime + seconds - 0.01f; Time.unscaledTime < end;)
		{
			PlayerLoop.Frame();
			if (Player.Instance == null || !Player.Instance.gameObject.activeInHierarchy) continue;
			var anim = Player.Instance.animator;
			var info = anim.GetCurrentAnimatorStateInfo(0);
			var state = heroStates.Keys.FirstOrDefault(info.IsName);
			if (state == null) continue;
			if (current.TryGetValue(anim, out var cur) && cur.state == state) { cur.b.OnStateUpdate(anim, info, 0); continue; }
			cur.b?.OnStateExit(anim, info, 0);
			var b = (StateMachineBehaviour)System.Activator.CreateInstance(heroStates[state]);
			current[anim] = (state, b);
			b.OnStateEnter(anim, info, 0);
		}
	}

	/// <summary>Hits beyond the hero's HP until one is not dodged; the animator goes Dead2, then WillDead.</summary>
	void Die()
	{
		for (int i = 0; i < 50 && Player.Instance.curHp > 0; i++) Player.Instance.ReceiveAttack(new AttackParam { damage = 1000000 });
		Frames(1.5f);
		Assert.True(Hud.tfRevive.gameObject.activeSelf);
	}

	static void Click(string name)
	{
		Assert.True(UnityPlayer.Click(name), "no " + name);
		PlayerLoop.RunFrames(2);
	}

	/// <summary>An enemy prefab (its inspector values set here) spawned as EnemyCreat does.</summary>
	static Enemy SpawnEnemy(float hp)
	{
		var prefab = Resources.Load<GameObject>("Enemy/Enemy");
		prefab.GetComponent<Enemy>().HP = hp;
		prefab.GetComponent<Enemy>().enemyType = EnemyType.JieDun;
		var enemy = Object.Instantiate(prefab).GetComponent<Enemy>();
		enemy.SpawnInit(new EnemyClass());
		return enemy;
	}

	/// <summary>A hero's attack collider meeting the enemy, as the physics engine would report it.</summary>
	static void Hit(Enemy enemy, float damage)
	{
		var hit = new GameObject("hit");
		hit.SetActive(false);
		hit.AddComponent<AttackCollider>().damagePoint = new AnimaPoint { Value = damage, hurtType = HurtType.NormalHurt };
		hit.SetActive(true);
		PlayerLoop.Send(hit, "OnTriggerEnter", enemy.GetComponent<CharacterController>());
		Object.Destroy(hit);
	}

	static void Kill(int n)
	{
		for (int i = 0; i < n; i++) Hit(SpawnEnemy(50), 60);
	}

	/// <summary>Kills the goal's ten enemies and runs until the success panel (after chapter 1's end dialog) has shown its rewards.</summary>
	static PanelSuccess Win()
	{
		Kill(10);
		PlayerLoop.RunSeconds(20);
		Assert.Equal(GameState.Win, GameManager.Instance.gamestate);
		Assert.True(IsOpen(EnumUIType.PanelSuccess));
		return Ui(EnumUIType.PanelSuccess).GetComponent<PanelSuccess>();
	}

	// --- 12. Play a level to a win ---

	[Fact]
	public void KillingTheGoalsEnemiesWinsSavesStarsAndProgressGrantsTheRewardsAndContinueReturnsToTheHeroes()
	{
		StartLevel(0);
		int coins = Coins;
		Kill(9);
		PlayerLoop.RunSeconds(1);
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		var success = Win();
		Assert.Equal(3, Data.chapterStars[0]);
		Assert.Equal(3, PlayerPrefs.GetInt("chapter0Stars"));
		Assert.Equal(0, (int)Data.savePassChapterI);
		Assert.Equal(0, PlayerPrefs.GetInt("savePassChapterI"));
		var shown = success.Item.Where(i => i.gameObject.activeSelf).ToList();
		Assert.NotEmpty(shown);
		Assert.Equal(coins + shown.Where(i => i.curitemType == ItemIdEnum.JinBi).Sum(i => i.num), Coins);
		Click("btnContinue");
		PlayerLoop.RunSeconds(6);
		Assert.Equal("Clear", PlayerLoop.SceneName);
		Assert.True(IsOpen(EnumUIType.PanelSelectAoteman));
		Assert.False(IsOpen(EnumUIType.PanelSuccess));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void ARepeatClearKeepsTheBetterStarsAndProgress()
	{
		StartLevel(0, passed: 3);
		Data.chapterStars[0] = 3;
		Level.curReviveNum = 1;
		Win();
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
		Assert.Equal(1, (int)Data.savePassChapterI);
	}

	[Fact]
	public void RunningOverTheTimeLimitFailsTheLevel()
	{
		StartLevel(0);
		Level.levelInfors[0].levelGoals = new[] { Level.levelInfors[0].levelGoals[0], new LevelGoal { chapterGoalType = ChapterGoalType.TimeLimit, limitTm = 2 } };
		PlayerLoop.RunSeconds(1);
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		PlayerLoop.RunSeconds(2);
		Assert.Equal(GameState.Failed, GameManager.Instance.gamestate);
		Assert.True(IsOpen(EnumUIType.PanelFailure));
		Assert.False(IsOpen(EnumUIType.GamePanel));
	}

	[Fact]
	public void FallingBelowTheHpGoalFailsTheLevel()
	{
		StartLevel(0);
		Level.levelInfors[0].levelGoals = new[] { Level.levelInfors[0].levelGoals[0], new LevelGoal { chapterGoalType = ChapterGoalType.HpHave, hpSurplus = 0.5f } };
		PlayerLoop.RunSeconds(1);
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		Player.Instance.curHp = Player.Instance.HpBase * 0.4f;
		PlayerLoop.RunFrames(2);
		Assert.Equal(GameState.Failed, GameManager.Instance.gamestate);
		Assert.True(IsOpen(EnumUIType.PanelFailure));
	}

	// --- 13. Defeat, revive, get stronger ---

	[Fact]
	public void DeathOffersAFreeTutorialReviveThenChargesOneTwoThreeHundredDiamonds()
	{
		StartLevel(2, passed: 1);
		Frames(2);
		Assert.False(Hud.tfRevive.gameObject.activeSelf);
		Die();
		Assert.True(IsOpen(EnumUIType.PanelTutorial));
		Assert.Equal("本次复活免费", Hud.textRevive.text);
		Click("btnRevive");
		Assert.False((bool)Data.isNoDead);
		Assert.Equal(0, PlayerPrefs.GetInt("isNoDead"));
		Assert.Equal(0, Diamonds);
		Assert.False(Hud.tfRevive.gameObject.activeSelf);
		Frames(2);
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 350);
		foreach (int cost in new[] { 100, 200 })
		{
			Die();
			int before = Diamonds;
			Click("btnRevive");
			Assert.Equal(before - cost, Diamonds);
			Frames(2);
		}
		Die();
		Click("btnRevive");
		Assert.Equal(50, Diamonds);
		Assert.True(IsOpen(EnumUIType.PanelTanChu));
		Assert.True(Hud.tfRevive.gameObject.activeSelf);
		Assert.Equal(3, Level.curReviveNum);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TheReviveCountdownsEndFailsTheLevelAndTheFailurePanelOffersGetStrongerAndRepeat()
	{
		StartLevel(2, passed: 1);
		Data.isNoDead = false;
		Frames(2);
		Die();
		Assert.Equal("100钻石复活", Hud.textRevive.text);
		Frames(5);
		Assert.True(IsOpen(EnumUIType.GamePanel));
		Frames(6);
		Assert.Equal(GameState.Failed, GameManager.Instance.gamestate);
		Assert.True(IsOpen(EnumUIType.PanelFailure));
		Assert.False(IsOpen(EnumUIType.GamePanel));
		PlayerLoop.RunSeconds(1);
		Click("btnStregth");
		Assert.True(IsOpen(EnumUIType.PanelAotemanUpdate2));
		Assert.Equal(Vector3.zero, Ui(EnumUIType.PanelFailure).transform.localScale);
		Click("btnRepeat");
		PlayerLoop.RunSeconds(6);
		Assert.Equal("Clear", PlayerLoop.SceneName);
		Assert.True(IsOpen(EnumUIType.PanelSelectAoteman));
		Assert.False(IsOpen(EnumUIType.PanelFailure));
	}

	// --- 14. Pause, quit, control pad ---

	[Fact]
	public void PauseStopsTimeContinueResumesAndQuittingReturnsToTheHeroes()
	{
		StartLevel(2, passed: 1);
		Data.curPetI = 2;
		Frames(2);
		Player.Instance.stateType = PlayerStateType.Skill;
		Click("btnPause");
		Assert.False(Hud.tfPause.gameObject.activeSelf);
		Player.Instance.stateType = PlayerStateType.Move;
		Click("btnPause");
		Assert.True(Hud.tfPause.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		float used = Level.curLevelUsedTm;
		PlayerLoop.RunSeconds(1);
		Assert.Equal(used, Level.curLevelUsedTm);
		Click("btnPauseContinue");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Hud.tfPause.gameObject.activeSelf);
		PlayerLoop.Pause(true);
		Assert.True(Hud.tfPause.gameObject.activeSelf);
		Click("btnPauseExit");
		Assert.True(Hud.tfExit.gameObject.activeSelf);
		Click("btnExitSure");
		Assert.Equal(GameState.Failed, GameManager.Instance.gamestate);
		Assert.True(Level.isGameOver);
		Assert.Equal(0, Data.curPetI);
		PlayerLoop.RunSeconds(6);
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
		Assert.Equal(2, Data.controlKind);
		Assert.True(Hud.controlPad[1].activeSelf);
		Assert.False(Hud.controlPad[0].activeSelf);
		Click("btnPause");
		Click("btnCross");
		Assert.Equal(2, PlayerPrefs.GetInt("controlKind"));
		Click("btnForward");
		Assert.Equal(1, PlayerPrefs.GetInt("controlKind"));
	}

	[Fact]
	public void TheModeTriggerTogglesAttackAndFlyShootOnce()
	{
		StartLevel(2, passed: 1);
		Frames(2);
		var trigger = new GameObject("ChangeGameMode").AddComponent<ChangeGameMode>();
		PlayerLoop.Send(trigger.gameObject, "OnTriggerEnter", Player.Instance.GetComponent<CharacterController>());
		Assert.Equal(GameMode.FlyShoot, Level.curGameMode);
		Assert.False(trigger.gameObject.activeSelf);
	}

	// --- 32. Story dialogs ---

	[Fact]
	public void TheChapterStartDialogPausesShowsItsLinesNextEndsItAndTheControlSchemeChosenThenIsSaved()
	{
		StartLevel(0, skipDialog: false);
		Assert.True(IsOpen(EnumUIType.PanelJuqing));
		Assert.Equal(0f, Time.timeScale);
		PlayerLoop.RunSeconds(1.5f);
		var dialog = PanelDialog.self;
		Assert.Equal("怪兽出现了，我们出发！", dialog.textDialog.text);
		Click("btnNext");
		PlayerLoop.RunFrames(2);
		Assert.Equal("来吧！", dialog.textDialog.text);
		Click("btnNext");
		PlayerLoop.RunFrames(2);
		Assert.False(IsOpen(EnumUIType.PanelJuqing));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(IsOpen(EnumUIType.PanelChangeMode));
		Assert.Equal(1, Data.controlKind);
		Click("togCross");
		Click("btnSure");
		Assert.False(IsOpen(EnumUIType.PanelChangeMode));
		Assert.Equal(2, PlayerPrefs.GetInt("controlKind"));
		Assert.True(Hud.controlPad[1].activeSelf);
		Assert.False(Hud.controlPad[0].activeSelf);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AChapterEndDialogComesBeforeTheSuccessPanelAndSkipEndsIt()
	{
		StartLevel(0);
		Kill(10);
		PlayerLoop.RunSeconds(6);
		Assert.True(IsOpen(EnumUIType.PanelJuqing));
		Assert.False(IsOpen(EnumUIType.PanelSuccess));
		Click("btnSkip");
		Assert.False(IsOpen(EnumUIType.PanelJuqing));
		Assert.True(IsOpen(EnumUIType.PanelSuccess));
		Assert.Equal(1f, Time.timeScale);
	}

	// --- 33. Cutscenes ---

	[Fact]
	public void TheIntroCutscenePlaysAndItsSkipStartsTheLevel()
	{
		Boot();
		PlayerLoop.LoadScene("Data");
		PlayerLoop.RunFrames(2);
		// A chapter scene that holds an intro cutscene.
		PlayerLoop.RegisterScene("ChapterCG", typeof(SceneManager), typeof(CameraManager), typeof(Player), typeof(StoryDialogMgr), typeof(CinemaGameStart));
		Level.levelInfors[3].chapterName = "ChapterCG";
		Data.savePassChapterI = 2;
		Data.selectChapterI = 3;
		Level.loadGameLevel(3);
		for (int i = 0; i < 300 && !IsOpen(EnumUIType.PanelPassCG); i++) PlayerLoop.Frame();
		PlayerLoop.RunFrames(2);
		var cinema = Level.cinemaMgrPlaying;
		Assert.True(cinema.isCinemaRunning);
		Assert.Equal(CinemaDirector.Cutscene.CutsceneState.Playing, cinema.cutscene.State);
		Assert.False(IsOpen(EnumUIType.GamePanel));
		Click("btnPassCG");
		Assert.Null(Level.cinemaMgrPlaying);
		Assert.False(cinema.isCinemaRunning);
		PlayerLoop.RunSeconds(1.5f);
		Assert.True(IsOpen(EnumUIType.GamePanel));
		Assert.False(IsOpen(EnumUIType.PanelPassCG));
		Assert.False(IsOpen(EnumUIType.PanelLoading));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// --- 34. Tutorial ---

	[Fact]
	public void TheFirstLevelTeachesThePadAndTheFatalSkillFingerAndSavesItsFlag()
	{
		StartLevel(0);
		Frames(2);
		Assert.True(IsOpen(EnumUIType.PanelTutorial));
		var tips = Ui(EnumUIType.PanelTutorial).GetComponent<PanelTutorial>().tips;
		Assert.True(tips[(int)TeachEnum.GamePanel_Forward].activeSelf);
		Assert.False(tips[(int)TeachEnum.GamePanel_Attack].activeSelf);
		float z = Player.Instance.transform.position.z;
		Assert.True(UnityPlayer.Run("hold btnMoveRight 0.5"));
		Assert.False(IsOpen(EnumUIType.PanelTutorial));
		Frames(1);
		Assert.True(Player.Instance.transform.position.z > z);
		Assert.False((bool)Data.isSetFatal);
		Level.CurDodgeRate = Level.MaxDodgeNum;
		PlayerLoop.RunFrames(2);
		Assert.True((bool)Data.isSetFatal);
		Assert.Equal(1, PlayerPrefs.GetInt("isSetFatal"));
		Assert.True(Hud.tipInfoFatal.FingerParent.GetComponentInChildren<FingerTip>().gameObject.activeInHierarchy);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// --- 37. Combat ---

	[Fact]
	public void HitsThroughTheAttackColliderLowerHpKillAndCountTowardTheGoals()
	{
		StartLevel(2, passed: 1);
		Frames(2);
		Player.Instance.CritRate = 0;
		var enemy = SpawnEnemy(100);
		Assert.Contains(enemy, Level.LevelEnemys);
		Hit(enemy, 60);
		Assert.Equal(40, enemy.curHp);
		Assert.False(enemy.isDead);
		Hit(enemy, 60);
		Assert.Equal(0, enemy.curHp);
		Assert.True(enemy.isDead);
		Assert.Equal(1, Level.curLevelEnemyKillCnt);
		Assert.Equal(1, Level.CurKillEnemyTypes[EnemyType.JieDun]);
		Assert.Empty(Level.LevelEnemys);
		Assert.Equal(2, Level.curPlayerCombo);
		Assert.Equal(2, Level.curPlayerMaxComboNum);
		PlayerLoop.RunSeconds(2.5f);
		Assert.Equal(0, Level.curPlayerCombo);
		Assert.Equal(2, Level.curPlayerMaxComboNum);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void ASkillKeepsItsCooldown()
	{
		StartLevel(2, passed: 1);
		Frames(2);
		var anim = Player.Instance.animator;
		Click("btnSkill0");
		Frames(0.1f);
		Assert.Equal(PlayerStateType.Skill, Player.Instance.stateType);
		Assert.Equal("4", Hud.textSkillCD[0].text);
		Frames(2);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Move"));
		Click("btnSkill0");
		Frames(0.1f);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Move"));
		Frames(3);
		Assert.Equal("", Hud.textSkillCD[0].text);
		Click("btnSkill0");
		Frames(0.1f);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Skill0"));
	}

	[Fact]
	public void TheFatalSkillNeedsAFullGaugeAndTheUpgradeOnTheDeathScreenPausesTheLevel()
	{
		StartLevel(2, passed: 1);
		Frames(2);
		Click("gObjKO");
		Assert.Equal(0, Level.curLevelUseFatalSkillCnt);
		Level.CurDodgeRate = Level.MaxDodgeNum;
		Click("gObjKO");
		Assert.Equal(1, Level.curLevelUseFatalSkillCnt);
		Assert.Equal(0f, Level.CurDodgeRate);
		Assert.True(Player.Instance.animator.GetCurrentAnimatorStateInfo(0).IsName("FatalSkill"));
		Frames(3);
		Data.isNoDead = false;
		Die();
		Assert.True(Hud.objDeadUpgrade.activeSelf);
		Click("btnUpgrade");
		Assert.True(IsOpen(EnumUIType.PanelAotemanUpdate2));
		Assert.Equal(0f, Time.timeScale);
	}

	// --- 35. QTE ---

	/// <summary>The boss starts its QTE: GamePanel shows the buttons with time paused.</summary>
	static void StartQte()
	{
		Player.Instance.SetQTEBoss(SpawnEnemy(1000));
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
		Frames(2);
		StartQte();
		Click("btnQTE");
		Assert.False(Hud.beQTE);
		Click("btnQTE");
		Assert.True(GamePanel.currentButton.All(b => b.hadClick));
		PlayerLoop.RunSeconds(1);
		Assert.True(Hud.beQTE);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(QTEStateType.QTEStart, Player.Instance.CurQTEState);
		Assert.Empty(GamePanel.currentButton);
		var boss = Player.Instance.CurQTEs.CurQTEBoss;
		Hud.OnClickSky(new UnityEngine.EventSystems.PointerEventData(null));
		Assert.True(boss.curHp < 1000);
		PlayerLoop.RunSeconds(5);
		Assert.False(Hud.beQTE);
		Assert.Equal(QTEStateType.QTEEnd, Player.Instance.CurQTEState);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AnExpiredQteButtonFailsTheQte()
	{
		StartLevel(2, passed: 1);
		Frames(2);
		StartQte();
		Click("btnQTE");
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
			Data._savePets[1].isHave = true;
			Data._savePets[1].petLevel = 12;
			Data.curPetI = 1;
			// PlayerManager's prefabs: the pet that follows the hero, and the pet as a player.
			PlayerManager.Instance.FollowPets = new[] { new PlayerManager.FollowPet { followPet = Resources.Load<GameObject>("Pet/Pet"), petId = 1 } };
			PlayerManager.Instance.petPrefabs = new[] { null, Resources.Load<GameObject>("Pet/Player") };
		});
		var hero = Player.Instance.gameObject;
		Assert.NotNull(Pet.Instance);
		Assert.Equal("ChangeTimes2", Hud.imgChangeTimes[0].sprite.name);
		Frames(2);
		Click("btnSmallPet");
		Frames(0.5f);
		Assert.True(Level.CurIsUsePet);
		Assert.NotSame(hero, Player.Instance.gameObject);
		Assert.False(hero.activeSelf);
		Assert.Equal(0.5f, Hud.imgPetTimes[0].fillAmount);
		Frames(14);
		Assert.True(Level.CurIsUsePet);
		Frames(1.5f);
		Assert.False(Level.CurIsUsePet);
		Assert.Same(hero, Player.Instance.gameObject);
		Assert.True(hero.activeSelf);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// --- 38. Vehicles ---

	[Fact]
	public void TheVehicleRunsAtTheCamerasSpeedAndTheBoardsHurtOrFail()
	{
		StartLevel(2, passed: 1);
		Frames(2);
		var vehicle = Object.Instantiate(Resources.Load<GameObject>("Vehicle/Vehicle"), new Vector3(0, 0, 5), Quaternion.identity).GetComponent<Vehicle>();
		Assert.Same(vehicle, Vehicle.Instance);
		PlayerLoop.RunFrames(2);
		vehicle.SetCanMove();
		PlayerLoop.RunSeconds(1);
		Assert.True(vehicle.transform.position.z > 5);
		float fly = CameraManager.Instance.flyShootSpeed;
		vehicle.SetAddSpeed();
		Assert.Equal(fly * 1.5f, vehicle.speed);
		vehicle.SetReduceSpeed();
		Assert.Equal(fly * 0.5f, vehicle.speed);

		var stop = new GameObject("board").AddComponent<BoardTriggle>();
		stop.isStopPlayer = true;
		stop.HpMutipleNum = 2.7f;
		stop.BlackHole = new GameObject("BlackHole");
		float hp = Player.Instance.curHp;
		PlayerLoop.Send(stop.gameObject, "OnTriggerEnter", Player.Instance.GetComponent<CharacterController>());
		Assert.Equal(hp - 2, Player.Instance.curHp);
		PlayerLoop.RunSeconds(0.2f);
		// Put on the running vehicle 0.1 s after the hit.
		Assert.InRange(Player.Instance.transform.position.z, vehicle.transform.position.z - 0.5f, vehicle.transform.position.z);

		var wall = new GameObject("board").AddComponent<BoardTriggle>();
		PlayerLoop.Send(wall.gameObject, "OnTriggerEnter", Player.Instance.GetComponent<CharacterController>());
		Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
		PlayerLoop.Send(wall.gameObject, "OnTriggerEnter", vehicle.GetComponent<BoxCollider>());
		Assert.Equal(GameState.Failed, GameManager.Instance.gamestate);
		PlayerLoop.RunFrames(2);
		Assert.True(IsOpen(EnumUIType.PanelFailure));
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
