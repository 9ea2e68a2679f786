/*
 * Tracks one running level as a single shared instance: the enemies alive in it, kill, combo,
 * dodge, revive and time counters, and registered boards, colliders and buildings. Each frame,
 * Update checks the selected chapter's goals from levelInfors. Every satisfied goal lowers a
 * counter, and a breached goal sets the failed state and opens the failure panel. When all goals
 * are met, SetGameWin switches the state to Win, scores stars from levelStarsInfors and later
 * shows the success panel or an ending dialog. Level loads go through loadChapterScene, which
 * resets all counters with InitData before the scene loads and sets GameRun once it has finished.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Other code reaches this component through the static Instance. Enemies add and remove themselves
/// through AddEnemyInList and RemoveEnemyInList, and the broadcast methods fan one call out to
/// every listed enemy.
/// </summary>
public class LevelManger : MonoBehaviour
{
    /// <summary>
    /// Living enemies of the current level. AddEnemyInList and RemoveEnemyInList keep this list in
    /// step with the normal and boss counters, and AvoidEnemyOverlap reorders it by z.
    /// </summary>
    public List<Enemy> LevelEnemys;

    /// <summary>
    /// Assigned in Start, so any access before this component's Start runs sees null.
    /// </summary>
    public static LevelManger Instance;

    public LevelType levelType;

    private Transform groundPoint;
    private List<Transform> groundPointList;

    private Transform bossPoint;
    private List<Transform> bossPointList;

    private Transform skyPoint;
    private List<Transform> skyPointList;

    private Transform specialPoint;
    private List<Transform> specialPointList;
    public GameMode curGameMode;
    [Tooltip(("限制怪物数量上限"))]
    public int maxEnemyCount;
    /// <summary>
    /// Indexed by DataManager.Instance.selectChapterI. The goals here decide win and failure in
    /// Update, and they also give the chapter name used by loadGameLevel.
    /// </summary>
    public LevelInfor[] levelInfors;
    /// <summary>
    /// A separate goal set per chapter, read only by GetLevelStars after a win. Each goal met there
    /// adds one star.
    /// </summary>
    public LevelInfor[] levelStarsInfors;

    [System.NonSerialized]
    public Transform[] doorTFs;
    /// <summary>
    /// 当前已击杀的波数
    /// </summary>
    public int curKillEnemyWaveNum;

    public int curShowKillEnemyWaveNum;
    /// <summary>
    /// 当前进攻怪物数量
    /// </summary>
    public int curAttackNormalEnemyNum;
    /// <summary>
    /// 当前进攻BOSS数量
    /// </summary>
    public int curAttackBossEnemyNum;
    public bool isGameOver;
    public int curReviveNum;
    /// <summary>
    /// Grows by Time.deltaTime in every Update that passes the run-state checks. The TimeLimit goal
    /// compares it with limitTm, both for failure and for the star.
    /// </summary>
    public float curLevelUsedTm;
    public int curPlayerCombo;
    /// <summary>
    /// The combo window in seconds. SetAddCombo copies it into curPlayerComoIntervalTm on every
    /// hit.
    /// </summary>
    public float PlayerComoIntervalTm;
    /// <summary>
    /// Counts down in Update. When it crosses zero, the combo drops to 0; for example, with a
    /// window of 2, a hit at 0 s and one at 1.5 s give combo 2, and no further hit before 3.5 s
    /// resets it.
    /// </summary>
    public float curPlayerComoIntervalTm;
    /// <summary>
    /// The highest combo this level. It is never lowered before InitData, so the Combo goal keeps
    /// it after the live combo resets.
    /// </summary>
    public int curPlayerMaxComboNum;
    public int curLevelEnemyKillCnt;
    /// <summary>
    /// Reset to the goal count at the start of each Update check and lowered once per goal found
    /// satisfied. A value of 0 or less means every goal holds this frame.
    /// </summary>
    private int GoalAchieves;
    /// <summary>
    /// Recomputed from zero by GetLevelStars. It is only written to the saved chapter stars when
    /// higher than the stored value.
    /// </summary>
    public int StarsAchieves;
    /// <summary>
    /// Kill count per enemy type, filled by SetEnemyComboNum and read by CheckEnemyTypeKill.
    /// </summary>
    public Dictionary<EnemyType, int> CurKillEnemyTypes = new Dictionary<EnemyType, int>();
    private bool isKillEnemyTypesAll;
    /// <summary>
    /// Stops SetGameWin from scheduling the end-of-level panel twice in the same level.
    /// </summary>
    private bool hadOpenPanel;
    [System.NonSerialized]
    public int KOCounts;
    /// <summary>
    /// Upper cap for CurDodgeRate while it refills in Update.
    /// </summary>
    [System.NonSerialized]
    public float MaxDodgeNum = 100;
    /// <summary>
    /// Raised in steps of dodgeAddIntervalTmNum while isInAttackRoom is set, clamped to
    /// MaxDodgeNum. Zeroed in InitData.
    /// </summary>
    [System.NonSerialized]
    public float CurDodgeRate = 0;
    [System.NonSerialized]
    public bool IsRechiveGoal;
    [System.NonSerialized]
    public bool CurIsUsePet;
    [System.NonSerialized]
    public int curPetReviveCnt;
    [System.NonSerialized]
    public int curLevelUseFatalSkillCnt;
    [System.NonSerialized]
    public int curLevelDodgeAttackCnt;
    [System.NonSerialized]
    public bool HaveUsePetAttack;
    [System.NonSerialized]
    public bool isPetDead;
    [System.NonSerialized]
    public bool isInAttackRoom;
    /// <summary>
    /// 未命中时回能间隔
    /// </summary>
    public float dodgeAddIntervalTm;
    /// <summary>
    /// 未命中时回能数值
    /// </summary>
    public float dodgeAddIntervalTmNum;
    /// <summary>
    /// Countdown to the next dodge refill step. It keeps counting down even outside the attack
    /// room, so the first step after entering can come at once.
    /// </summary>
    float dodgeAddTm;
    public bool isCurUseFatalSkill;

    [System.NonSerialized]
    public List<DynamicBuilding> db = new List<DynamicBuilding>();
    public int nowLinkSceneI;
    /// <summary>
    /// 记录主角是否进场过
    /// </summary>
    [System.NonSerialized]
    public bool isPlayerCome;

    [System.NonSerialized]
    public SpaceShip spaceShip;

    [System.NonSerialized]
    public List<GroundBoard> groundBoards = new List<GroundBoard>();
    /// <summary>
    /// The x position of the centre lane and the two lanes beside it, set by InitLayerX.
    /// </summary>
    [System.NonSerialized]
    public float[] layerXs = new float[3];
    public float layerDistance=0.2f;
    [System.NonSerialized]
    public float GroundHighYPos;

    List<BlockCollider> blockColliders = new List<BlockCollider>();
    [System.NonSerialized]
    public Enemy keyEnemy;
    [System.NonSerialized]
    public SpiderMother spiderMother;

    [System.NonSerialized]
    public TentacleSpawnPos[] tentacleSpawnPos = new TentacleSpawnPos[2];
    [System.NonSerialized]
    public bool isUseAppointRole;
    public AppointRoleProperty AppointRolePropertys;
    public AttackPlane curAttackPlane;
    /// <summary>
    /// Set once SortBoards has run, and cleared by both load methods, so boards are sorted once per
    /// load.
    /// </summary>
    public bool isSort;

    [System.NonSerialized]
    public CinemaMgr cinemaMgrPlaying;
    /// <summary>
    /// Passed as the interrupt duration in SetStopAnimator, so the stop lasts far longer than a
    /// level normally runs.
    /// </summary>
    const float MAX_TM=100000;

    void Start()
    {
        // The list is created here rather than at declaration. InitData, called right after,
        // clears it along with every other counter.
        LevelEnemys = new List<Enemy>();
        Instance = this;
        InitData();
    }

    /// <summary>
    /// Puts every per-level counter, flag and reference back to its start value. loadChapterScene
    /// calls it before each scene load, so no kills, combos or goal flags carry over from the
    /// previous level.
    /// </summary>
    public void InitData()
    {
        curAttackNormalEnemyNum = 0;
        curAttackBossEnemyNum = 0;
        LevelEnemys.Clear();
        curKillEnemyWaveNum = 0;
        curShowKillEnemyWaveNum = 0;
        CurKillEnemyTypes.Clear();
        isGameOver = false;
        curReviveNum = 0;
        curLevelUsedTm = 0;
        curPlayerCombo=0;
        curPlayerMaxComboNum = 0;
        KOCounts = 0;
        hadOpenPanel = false;
        IsRechiveGoal = false;
        curLevelEnemyKillCnt = 0;
        CurIsUsePet = false;
        curPetReviveCnt = 0;
        curLevelUseFatalSkillCnt = 0;
        curLevelDodgeAttackCnt = 0;
        HaveUsePetAttack = false;
        CurDodgeRate = 0;
        isPetDead = false;
        isInAttackRoom = false;
        isCurUseFatalSkill = false;
        nowLinkSceneI = 0;
        isPlayerCome = false;
        spaceShip = null;
        keyEnemy = null;
        spiderMother = null;
        isUseAppointRole = false;
        curAttackPlane = AttackPlane.StaticPlane;
        cinemaMgrPlaying = null;
        isWaveCreate = false;
    }

    /// <summary>
    /// The gates make goal checks, the combo timer, the dodge refill and the level clock run only
    /// in GameRun, with a player present and a chapter selected. Once SetGameWin sets Win or a goal
    /// sets Failed, later frames stop here, so the win coroutine is not started again.
    /// </summary>
    private void Update()
    {
        if (GameManager.Instance.gamestate != GameState.GameRun)
        {
            return;
        }
        if (Player.Instance == null)
        {
            return;
        }
        if (DataManager.Instance.selectChapterI < 0)
        {
            return;
        }
        // Starts at the number of goals. Each case below lowers it when its goal currently holds,
        // so the whole check is rebuilt every frame from live values.
        GoalAchieves = levelInfors[DataManager.Instance.selectChapterI].levelGoals.Length;
        for (int i = 0; i < levelInfors[DataManager.Instance.selectChapterI].levelGoals.Length; i++)
        {
            switch (levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType)
            {
                // CheckEnemyTypeKill does the decrement itself when every listed type has reached
                // its kill amount.
                case ChapterGoalType.BossMutiple:
                    CheckEnemyTypeKill(levelInfors[DataManager.Instance.selectChapterI].levelGoals[i]);
                    break;
                case ChapterGoalType.EnemyMutiple:
                    CheckEnemyTypeKill(levelInfors[DataManager.Instance.selectChapterI].levelGoals[i]);
                    break;
                case ChapterGoalType.EnemyWaveMutiple:
                    // Needs an exact wave-count match, an empty enemy list and isWaveCreate, so
                    // the goal is not met before any wave has been spawned.
                    if (curKillEnemyWaveNum == levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple && LevelEnemys.Count <= 0&&isWaveCreate)
                    {
                        GoalAchieves--;
                    }
                    break;
                case ChapterGoalType.HpHave:
                    // While a pet is in use, the HP ratio is taken from SceneManager's current
                    // player rather than the main player. For example, curHp 60 of HpBase 100
                    // meets an hpSurplus of 0.5.
                    Player player1 = CurIsUsePet ? SceneManager.Instance.nowPlayer : Player.Instance;
                    if (player1.curHp / player1.HpBase >= levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus)
                    {
                        GoalAchieves--;
                    }
                    else
                    {
                        GameManager.Instance.gamestate = GameState.Failed;
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
                    }
                    break;
                case ChapterGoalType.NoDead:
                    // A death counts as failure only while no pet is in use.
                    if (Player.Instance && Player.Instance.isDead && !CurIsUsePet)
                    {
                        GameManager.Instance.gamestate = GameState.Failed;
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
                    }
                    else
                    {
                        GoalAchieves--;
                    }
                    break;
                case ChapterGoalType.Revive:
                    // The goal holds while revives stay under the limit. It fails only when the
                    // revive count equals the limit and the player is dead again; in any other
                    // case the goal neither counts nor fails.
                    if (curReviveNum < levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount)
                    {
                        GoalAchieves--;
                    }
                    else if (curReviveNum == levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount && Player.Instance && Player.Instance.isDead)
                    {
                        GameManager.Instance.gamestate = GameState.Failed;
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
                    }
                    break;
                case ChapterGoalType.TimeLimit:
                    // Exceeding the limit fails the level, closes the game panel and tells every
                    // enemy through NoticeEnemy(true).
                    if (curLevelUsedTm > levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm)
                    {
                        GameManager.Instance.gamestate = GameState.Failed;
                        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
                        NoticeEnemy(true);
                    }
                    else
                    {
                        GoalAchieves--;
                    }
                    break;
                case ChapterGoalType.Combo:
                    if (curPlayerMaxComboNum >= levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount)
                    {
                        GoalAchieves--;
                    }
                    break;
                case ChapterGoalType.Rechive:
                    if (IsRechiveGoal)
                    {
                        GoalAchieves--;
                    }
                    break;
                case ChapterGoalType.EnemyKillCnt:
                    if (curLevelEnemyKillCnt >= levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt)
                    {
                        GoalAchieves--;
                    }
                    break;
                case ChapterGoalType.PetNoDead:
                    // A dead player while a pet is in use fails the level. Otherwise this goal
                    // never lowers GoalAchieves.
                    if (CurIsUsePet && Player.Instance && Player.Instance.isDead)
                    {
                        GameManager.Instance.gamestate = GameState.Failed;
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
                    }
                    break;
                case ChapterGoalType.HaveUseFatalSkill:
                    if (curLevelUseFatalSkillCnt >= levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].fatalSkillUseCnt)
                    {
                        GoalAchieves--;
                    }
                    break;
                case ChapterGoalType.DodgeAttackCnt:
                    if (curLevelDodgeAttackCnt >= levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].DodgeAttackCnt)
                    {
                        GoalAchieves--;
                    }
                    break;
                case ChapterGoalType.HaveUsePetAttack:
                    if (HaveUsePetAttack)
                    {
                        GoalAchieves--;
                    }
                    break;
                case ChapterGoalType.UsePetToGoal:
                    if (CurIsUsePet)
                    {
                        GoalAchieves--;
                    }
                    break;
                case ChapterGoalType.Guard:
                    // A dead spaceship fails the level. Once enough waves are killed, the goal
                    // counts and the spaceship is told it has won.
                    if (spaceShip != null && spaceShip.isDead)
                    {
                        GameManager.Instance.gamestate = GameState.Failed;
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
                        NoticeEnemy(true);
                    }
                    else if (curKillEnemyWaveNum >= levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple)
                    {
                        GoalAchieves--;
                        spaceShip.SetWin();
                    }
                    break;
                default:
                    break;
            }
        }
        // Winning also needs the player on the ground and outside a QTE. The win coroutine waits
        // until both are true, even after all goals are met.
        if (GoalAchieves <= 0 && GameManager.Instance.gamestate != GameState.Failed && Player.Instance.isGround && 
            Player.Instance.stateType!=PlayerStateType.QTE)
        {
            StartCoroutine(SetGameWin());
        }
        // Runs the overlap correction only on every 20th frame.
        if (Time.frameCount % 20 == 0)
        {
            AvoidEnemyOverlap();
        }
        if (curPlayerComoIntervalTm > 0)
        {
            curPlayerComoIntervalTm -= Time.deltaTime;
            if (curPlayerComoIntervalTm <= 0)
            {
                curPlayerCombo = 0;
                curPlayerComoIntervalTm = 0;
                Combo.self.SetConboNum(curPlayerCombo);
            }
        }
        // While in the attack room, adds dodgeAddIntervalTmNum every dodgeAddIntervalTm seconds.
        // For example, an interval of 1 and a step of 10 bring CurDodgeRate from 0 to the cap of
        // 100 in about 10 seconds.
        if (isInAttackRoom && dodgeAddTm <= 0)
        {
            CurDodgeRate += dodgeAddIntervalTmNum;
            if (CurDodgeRate >= MaxDodgeNum)
            {
                CurDodgeRate = MaxDodgeNum;
            }
            dodgeAddTm = dodgeAddIntervalTm;
        } 
        else if(dodgeAddTm>0)
        {
            dodgeAddTm -= Time.deltaTime;
        }
        curLevelUsedTm += Time.deltaTime;
    }

    /// <summary>
    /// Sets Win at once, so Update stops checking goals. It then waits 0 seconds if any of the
    /// chapter's goals is a Rechive goal, or 3 seconds if none is, and optionally moves the camera
    /// close to a look target in the meantime.
    /// </summary>
    IEnumerator SetGameWin()
    {
        float tm = GetGoalHaveRechive() ? 0 : 3;
        GameManager.Instance.gamestate = GameState.Win;
        if (levelInfors[DataManager.Instance.selectChapterI].isHaveCameraProperty)
        {
            CameraManager.Instance.SetCameraNear(levelInfors[DataManager.Instance.selectChapterI].cameraProperty, GetCameraLookTarget());
        }
        yield return new WaitForSeconds(tm);
        // Any state change during the wait, such as a failure, skips the stars and the panel.
        if (GameManager.Instance.gamestate == GameState.Win)
        {
            GetLevelStars();
            // Stars are saved only when they beat the stored best for this chapter.
            if (StarsAchieves > DataManager.Instance.chapterStars[DataManager.Instance.selectChapterI])
            {
                DataManager.Instance.chapterStars[DataManager.Instance.selectChapterI] = StarsAchieves;
            }
            if (!hadOpenPanel && Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null)
            {
                Singleton<UIManager>.mInstance.panelGame.WinTips();
                Player.Instance.ChangeRotation(true);
                // The callback is passed to Tool.SetCoroutine with a 2-second value. It checks
                // again that the game panel still exists, then opens the chapter-end dialog if one
                // is configured, or otherwise the success panel with the background music stopped.
                Tool.SetCoroutine(this, () => {
                    if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null)
                    {
                        if (Player.Instance!=null)
                        {
                            Player.Instance.ChangeRotation(true);
                        }                        
                        if (StoryDialogMgr.self.beShowDialog(DataManager.Instance.selectChapterI, DialogPath.Path_ChapterEnd) !=null)
                        {
                            Canvas3DManager.Instance.ChangeCamera(2);
                            PanelDialog.self.Init(DataManager.Instance.selectChapterI, DialogPath.Path_ChapterEnd);
                            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
                        }
                        else
                        {
                            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSuccess);
                            SoundManager.self.SetPlayBgAC(false);
                        }
                    }
                }, 2f, false);
                hadOpenPanel = true;
            }
           
        }
    }

    /// <summary>
    /// Picks the first boss in LevelEnemys if there is one. Otherwise it picks the nearest enemy
    /// within 90 degrees of the player's forward direction, and falls back to the player's own
    /// transform when no enemy qualifies.
    /// </summary>
    Transform GetCameraLookTarget()
    {
        // Starts at int.MaxValue so the first enemy in front of the player always becomes the
        // candidate.
        float dis=int.MaxValue;
        Enemy target=null;
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            if (Instance.LevelEnemys[i].roleBaseType == RoleBaseType.Boss)
            {
                target = Instance.LevelEnemys[i];
                break;
            }
            float curDis = Vector3.Distance(Player.Instance.curTransform.position, Instance.LevelEnemys[i].curTransform.position);
            if (Mathf.Abs(curDis)<dis && Vector3.Angle(Player.Instance.curTransform.forward, Instance.LevelEnemys[i].curTransform.position - Player.Instance.curTransform.position)<90)
            {
                target = Instance.LevelEnemys[i];
                dis = curDis;
            }
        }
        return target == null ? Player.Instance.curTransform : target.curTransform;
    }

    /// <summary>
    /// Scores the star goals from zero, one star per satisfied goal. Several cases judge
    /// differently from Update: NoDead requires no revives at all, and PetNoDead requires no pet
    /// revives.
    /// </summary>
    void GetLevelStars()
    {
        StarsAchieves = 0;
        for (int i = 0; i < levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals.Length; i++)
        {
            switch (levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType)
            {
                case ChapterGoalType.BossMutiple:
                    // This call also lowers GoalAchieves through CheckEnemyTypeKill, but the state
                    // is already Win when this runs.
                    if (CheckEnemyTypeKill(levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]))
                    { StarsAchieves ++; }
                    break;
                case ChapterGoalType.EnemyMutiple:
                    if (CheckEnemyTypeKill(levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]))
                    { StarsAchieves ++; }
                    break;
                case ChapterGoalType.EnemyWaveMutiple:
                    if (curKillEnemyWaveNum >= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple)
                    { StarsAchieves ++; }
                    break;
                case ChapterGoalType.HpHave:
                    Player player = CurIsUsePet ? SceneManager.Instance.nowPlayer : Player.Instance;
                    if (player.curHp /player.HpBase >= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus)
                    { StarsAchieves ++; }
                    break;
                case ChapterGoalType.NoDead:
                    if (curReviveNum <= 0)
                    { StarsAchieves ++; }
                    break;
                case ChapterGoalType.Revive:
                    if (curReviveNum < levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount)
                    { StarsAchieves ++; }
                    break;
                case ChapterGoalType.TimeLimit:
                    if (curLevelUsedTm <= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm)
                    { StarsAchieves ++; }
                    break;
                case ChapterGoalType.Combo:
                    if (curPlayerMaxComboNum >= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount)
                    { StarsAchieves ++; }
                    break;
                case ChapterGoalType.Rechive:
                    if (IsRechiveGoal)
                    { StarsAchieves ++; }
                    break;
                case ChapterGoalType.EnemyKillCnt:
                    if (curLevelEnemyKillCnt >= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt)
                    { StarsAchieves ++; }
                    break;
                case ChapterGoalType.PetNoDead:
                    if (curPetReviveCnt <= 0)
                    { StarsAchieves++; }
                    break;
                case ChapterGoalType.HaveUseFatalSkill:
                    if (curLevelUseFatalSkillCnt >= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].fatalSkillUseCnt)
                    { StarsAchieves ++; }
                    break;
                case ChapterGoalType.DodgeAttackCnt:
                    if (curLevelDodgeAttackCnt >= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].DodgeAttackCnt)
                    { StarsAchieves ++; }
                    break;
                case ChapterGoalType.HaveUsePetAttack:
                    if (HaveUsePetAttack)
                    { StarsAchieves ++; }
                    break;
                case ChapterGoalType.UsePetToGoal:
                    if (CurIsUsePet)
                    { StarsAchieves ++; }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Called once per hit. It raises the live combo, updates the level maximum and the saved
    /// all-time maximum, and restarts the combo window.
    /// </summary>
    public void SetAddCombo()
    {
        curPlayerCombo ++;
        if (curPlayerMaxComboNum<curPlayerCombo)
        {
            curPlayerMaxComboNum = curPlayerCombo;
        }
        if (DataManager.Instance.maxCombo<curPlayerCombo)
        {
            // The saved record is stored as an ObscuredInt, so the plain int is converted on
            // assignment.
            DataManager.Instance.maxCombo = (ObscuredInt)curPlayerCombo;
        }
        curPlayerComoIntervalTm = PlayerComoIntervalTm;
        Combo.self.SetConboNum(curPlayerCombo);
    }

    /// <summary>
    /// Returns true only when every enemyGoal entry's type has a kill count at least equal to its
    /// enemyMount. A missing type counts as zero, and an empty enemyGoal array returns true. For
    /// example, a goal of 3 kills of one type with 2 recorded returns false.
    /// </summary>
    public bool CheckEnemyTypeKill(LevelGoal levelGoals)
    {
        isKillEnemyTypesAll = true;
        for (int i = 0; i < levelGoals.enemyGoal.Length; i++)
        {
            if (!CurKillEnemyTypes.ContainsKey(levelGoals.enemyGoal[i].enmeyType) || CurKillEnemyTypes[levelGoals.enemyGoal[i].enmeyType]<levelGoals.enemyGoal[i].enemyMount)
            {
                isKillEnemyTypesAll = false;
            }
        }
        if (isKillEnemyTypesAll)
        {
            GoalAchieves--;
        }
        return isKillEnemyTypesAll;
    }

    /// <summary>
    /// Despite the name, this records a kill: it raises the per-type count used by
    /// CheckEnemyTypeKill and the total kill count used by the EnemyKillCnt goal.
    /// </summary>
    public void SetEnemyComboNum(EnemyType enemyType)
    {
        if (!CurKillEnemyTypes.ContainsKey(enemyType))
        {
            CurKillEnemyTypes.Add(enemyType,1);
        }
        else
        {
            CurKillEnemyTypes[enemyType]++;
        }
        curLevelEnemyKillCnt++;
    }

    /// <summary>
    /// Ignores an enemy already listed, so the boss and normal counters are raised once per enemy.
    /// </summary>
    public void AddEnemyInList(Enemy enemy)
    {
        if (LevelEnemys.Contains(enemy))
        {
            return;
        }
        if (enemy.roleBaseType==RoleBaseType.Boss)
        {
            curAttackBossEnemyNum++;
        }
        else
        {
            curAttackNormalEnemyNum++;
        }
        LevelEnemys.Add(enemy);
    }

    /// <summary>
    /// Lowers a counter only for an enemy that is actually listed, which keeps the counters from
    /// going below the list's contents.
    /// </summary>
    public void RemoveEnemyInList(Enemy enemy)
    {
        if (!LevelEnemys.Contains(enemy))
            return;
        if (enemy.roleBaseType == RoleBaseType.Boss)
        {
            curAttackBossEnemyNum--;
        }
        else
        {
            curAttackNormalEnemyNum--;
        }
        LevelEnemys.Remove(enemy);
    }

    /// <summary>
    /// Returns the first enemy of the given type that reports it can take commands, or null if none
    /// does.
    /// </summary>
    public Enemy FindEnemyWithType(EnemyType enemyType)
    {
        Enemy enemy = null;
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            if (LevelEnemys[i].enemyType!=enemyType)
            {
                continue;
            }
            if (LevelEnemys[i].GetIsCanBeCommand())
            {
                enemy = LevelEnemys[i];
                break;
            }
        }
        return enemy;
    }

    /// <summary>
    /// NoticeEnemy and the broadcasts below it forward one call to each enemy in LevelEnemys in
    /// list order.
    /// </summary>
    public void NoticeEnemy(bool isDead)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            LevelEnemys[i].SetProvokeWhenDead(isDead); 
        }   
    }
    public void NoticeEnemyBite(bool isBite)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            LevelEnemys[i].SetAwayWhenBite(isBite);
        }
    }
    public void SetEnemyIgnoreCd(bool isIgnore)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            LevelEnemys[i].SetIgnoreCd(isIgnore);
        }
    }

    public void SetEnemyFear()
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            LevelEnemys[i].SetEnemyFear();
        }
    }

    public void SetEnemyProvocative()
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            LevelEnemys[i].SetEnemyProvocative();
        }
    }

    public void SetEnemyBlock(bool isBlock)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            LevelEnemys[i].SetBlock(isBlock);
        }
    }

    /// <summary>
    /// Sorts the enemies by z, then checks disjoint pairs (0,1), (2,3) and so on. When both enemies
    /// in a pair accept correction and are closer than 0.4 in z, the first is sent back for 0.3
    /// seconds. For example, z values 1.0 and 1.3 differ by 0.3, so the enemy at 1.0 backs off.
    /// Neighbours across pairs, such as 1 and 2, are not compared.
    /// </summary>
    public void AvoidEnemyOverlap()
    {
        if (LevelEnemys.Count>0)
        {
            LevelEnemys.Sort((a, b) => { return a.curTransform.position.z.CompareTo(b.curTransform.position.z); });
            for (int i = 0; i < LevelEnemys.Count; i += 2)
            {
                if (i + 1 < LevelEnemys.Count && LevelEnemys[i].GetIsCanBeCorrect() && LevelEnemys[i + 1].GetIsCanBeCorrect())
                {
                    if (Mathf.Abs(LevelEnemys[i].curTransform.position.z - LevelEnemys[i + 1].curTransform.position.z)<0.4f)
                    {
                        LevelEnemys[i].backTime = 0.3f;
                        LevelEnemys[i].ChangeStateOut(Enemy.StateType.Back);
                    }
                }
            }
        }
    }

    public static void SavePlayerData(string data)
    {
    }

    /// <summary>
    /// Unlike loadGameLevel, this clears only the boards and the sort flag, not blockColliders,
    /// before loading by name.
    /// </summary>
    public void LoadGameLevelByName(string levelName)
    {
        groundBoards.Clear();
        isSort = false;
        StartCoroutine(goIntoLevelByName(levelName));
    }

    IEnumerator goIntoLevelByName(string chapterName)
    {
        yield return StartCoroutine(loadChapterScene(chapterName));
    }
    /// <summary>
    /// 场景传送接口
    /// </summary>
    public void loadGameLevel(int levelid)
    {
        groundBoards.Clear();
        isSort = false;
        blockColliders.Clear();
        StartCoroutine(goIntoLevel(levelid));
    }
    /// <summary>
    /// Turns the chapter index into a scene name through levelInfors, so the index must be in range
    /// for that array.
    /// </summary>
    IEnumerator goIntoLevel(int levelid)
    {
        string chapterName = levelInfors[levelid].chapterName;
        yield return StartCoroutine(loadChapterScene(chapterName));
    }

    /// <summary>
    /// The loading panel is opened first because its PanelLoading component drives the scene load.
    /// Counters are reset before loading, and GameRun is set only after the load coroutine
    /// finishes, so Update does not check goals during the load.
    /// </summary>
    IEnumerator loadChapterScene(string levelstr)
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        System.GC.Collect();
        InitData();
        var asynOp = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().
            StartLoadScene(levelstr);
        yield return StartCoroutine(asynOp);
        GameManager.Instance.gamestate = GameState.GameRun;
        if (SceneManager.Instance!=null)
        {
            SceneManager.Instance.GameStart();
        }
    }

    /// <summary>
    /// Maps each listed enemy type to a localized display name through LanguageManager. Some boss
    /// variants share a key with their normal type, and any unlisted type gives an empty string.
    /// </summary>
    public string EnemyName(EnemyType enemyType)
    {
        switch (enemyType)
        {
            case EnemyType.ChuShou:
                return LanguageManager.instance.GetString("古敦");
            case EnemyType.JieDun:
                return LanguageManager.instance.GetString("杰顿");
            case EnemyType.AlaDuoSi:
                return LanguageManager.instance.GetString("阿拉多斯");
            case EnemyType.YangQ:
                return LanguageManager.instance.GetString("奇兽");
            case EnemyType.FlyEnemy:
                return LanguageManager.instance.GetString("宇宙化猫");
            case EnemyType.LandCloseEnemy:
                return LanguageManager.instance.GetString("格鲁格来姆");
            case EnemyType.GeLuGeLaiMu:
                return LanguageManager.instance.GetString("变异格鲁格来姆");
            case EnemyType.Spider:
                return LanguageManager.instance.GetString("寄生兽");
            case EnemyType.SmallSpider:
                return LanguageManager.instance.GetString("自爆兽");
            case EnemyType.GaiOuZhaKe:
                return LanguageManager.instance.GetString("盖欧扎克");
            case EnemyType.GeErZan:
                return LanguageManager.instance.GetString("哥尔赞");
            case EnemyType.GuiLianGui:
                return LanguageManager.instance.GetString("鬼恋鬼");
            case EnemyType.HuoShanBird:
                return LanguageManager.instance.GetString("火山怪鸟");
            case EnemyType.BeiLiYa:
                return LanguageManager.instance.GetString("贝利亚");
            case EnemyType.QiJieLa:
                return LanguageManager.instance.GetString("齐杰拉");
            case EnemyType.DiSiMeng:
                return LanguageManager.instance.GetString("迪斯蒙");
            case EnemyType.BaErTang:
                return LanguageManager.instance.GetString("巴尔坦星人");
            case EnemyType.ZhuMu:
                return LanguageManager.instance.GetString("寄生兽母皇");
            case EnemyType.SmallChuShou:
                return LanguageManager.instance.GetString("齐杰拉幼崽");
            case EnemyType.GeErZanBoss:
                return LanguageManager.instance.GetString("哥尔赞");
            case EnemyType.LandCloseEnemyBoss:
                return LanguageManager.instance.GetString("格鲁格来姆");
            case EnemyType.GuiLianGuiBoss:
                return LanguageManager.instance.GetString("鬼恋鬼");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Iterates over a copy, so the loop stays valid if an enemy leaves LevelEnemys while handling
    /// its hit. Bosses are skipped.
    /// </summary>
    public void BossKillAllEnemy()
    {
        List<Enemy> _enemys = new List<Enemy>(LevelEnemys);
        for (int i = 0; i < _enemys.Count; i++)
        {
            if (_enemys[i].roleBaseType != RoleBaseType.Boss)
            {
                AttackParam attackParam = new AttackParam();
                attackParam.damage = 100001;
                attackParam.hurtType = HurtType.RotHurt;
                _enemys[i].ReceiveAttack(attackParam);
            }
        }
        _enemys.Clear();
    }

    /// <summary>
    /// Buildings are registered once each. DestoryBuilding then destroys them all and empties the
    /// list.
    /// </summary>
    public void RegisterTodb(DynamicBuilding buildingForBoss)
    {
        if (!db.Contains(buildingForBoss))
        {
            db.Add(buildingForBoss);
        }
    }

    public void DestoryBuilding()
    {
        for (int i = 0; i < db.Count; i++)
        {
            db[i].DestoryBuilding();
        }
        db.Clear();
    }

    /// <summary>
    /// Marks that the player has entered, then points every current enemy at the player.
    /// </summary>
    public void LookAllEnemy()
    {
        if (!isPlayerCome)
        {
            isPlayerCome = true;
        }
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            LevelEnemys[i].SetTarget(Player.Instance);
        }
    }

    public void SetCameraSpeedAdd()
    {
    }

    public void AddToBoards(GroundBoard board)
    {
        if (groundBoards.Contains(board))
        {
            return;
        }
        groundBoards.Add(board);
    }

    /// <summary>
    /// Orders the boards by z and stores each board's position in that order as its index, so index
    /// 0 is the board with the lowest z.
    /// </summary>
    public void SortBoards()
    {
        if (isSort)
        {
            return;
        }
        isSort = true;
        groundBoards.Sort((left,right)=> { return left.transform.position.z.CompareTo(right.transform.position.z); });
        for (int i = 0; i < groundBoards.Count; i++)
        {
            groundBoards[i].index = i;
        }
    }

    /// <summary>
    /// Builds three lanes around x, with the given value in slot 0. For example, x = 5 with
    /// layerDistance 0.2 gives 5, 4.8 and 5.2.
    /// </summary>
    public void InitLayerX(float x)
    {
        layerXs[0] = x;
        layerXs[1] = x - layerDistance;
        layerXs[2] = x + layerDistance;
    }

    public void AddToColliders(BlockCollider blockCollider)
    {
        if (blockColliders.Contains(blockCollider))
        {
            return;
        }
        blockColliders.Add(blockCollider);
    }

    public void RemoveCollider(BlockCollider blockCollider)
    {
        if (!blockColliders.Contains(blockCollider))
        {
            return;
        }
        blockColliders.Remove(blockCollider);
    }

    public void SetBlock(bool isBlock)
    {
        for (int i = 0; i < blockColliders.Count; i++)
        {
            blockColliders[i].SetBlock(isBlock);
        }
    }

    /// <summary>
    /// Stores the position in the two-slot array at its own index. An index outside 0 and 1 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void AddTentacleSpawnPos(TentacleSpawnPos spawnPos)
    {
        tentacleSpawnPos[spawnPos.index] = spawnPos;
    }


    public void SetStopAnimator(bool isStop)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            LevelEnemys[i].SetInterrupt(MAX_TM, isStop);
        }
    }


    /// <summary>
    /// Shows or hides every enemy's body except the boss of the player's current QTE.
    /// </summary>
    public void SetEnemysVisible(bool isShow)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            if (LevelEnemys[i] != Player.Instance.CurQTEs.CurQTEBoss)
            {
                LevelEnemys[i].SetBody(isShow);
            }
        }
    }

    /// <summary>
    /// True when no listed enemy has HP above zero, which includes an empty list.
    /// </summary>
    public bool GetThelevelLastSpecialEnemy()
    {
        bool _result = true;
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            if (LevelEnemys[i].curHp > 0)
            {
                _result = false;
                break;
            }
        }
        return _result;
    }

    /// <summary>
    /// Set by spawning code outside this class and cleared in InitData. The EnemyWaveMutiple goal
    /// needs it, so an empty enemy list before any wave does not count.
    /// </summary>
    [System.NonSerialized]
    public bool isWaveCreate;

    /// <summary>
    /// True if any of the selected chapter's goals is a Rechive goal. SetGameWin uses this to skip
    /// its 3-second delay.
    /// </summary>
    bool GetGoalHaveRechive()
    {
        bool isHave = false;
        for (int i = 0; i < levelInfors[DataManager.Instance.selectChapterI].levelGoals.Length; i++)
        {
            if (levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType == ChapterGoalType.Rechive)
            {
                isHave = true;
                break;
            }
        }
        return isHave;
    }

    /// <summary>
    /// Chooses the upgrade panel to show after death, in priority order: hero level below the
    /// configured limit, then pets, weapons and skills. If none of these checks applies, it falls
    /// back to the hero upgrade panel.
    /// </summary>
    public void DeadPanelOpen()
    {
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level <
            ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelAotemanUpdate2);
        }
        else if (IsPetSelect())
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelPetUpdate2);
        }
        else if (IsWeaponSelect())
        {
            SelectManager.self.cameraTf.gameObject.SetActive(true);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelWeapon);
        }
        else if (IsSkillSelect())
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSkill);
        }
        else
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelAotemanUpdate2);
        }
        return;

    }

    /// <summary>
    /// True if any pet is not owned or is below level 20.
    /// </summary>
    bool IsPetSelect()
    {
        for (int i = 0; i < DataManager.Instance._savePets.Length; i++)
        {
            if (DataManager.Instance._savePets[i].isHave==false || DataManager.Instance._savePets[i].petLevel<20)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True if any weapon of the current hero is not owned or is below level 10.
    /// </summary>
    bool IsWeaponSelect()
    {
        for (int i = 0; i < DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons.Length; i++)
        {
            if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[i].isHave == false ||
                DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[i].weaponLevel < 10)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True if any hallow is not owned or is below the levelLimit in its config entry at index 1.
    /// </summary>
    bool IsHolySelect()
    {
        for (int i = 0; i < DataManager.Instance._saveHallows.Length; i++)
        {
            if (!DataManager.Instance._saveHallows[i].isHave ||
                (int)DataManager.Instance._saveHallows[i].hallowLevel < ConfigData.Instance().hallowConfigData[i][1].levelLimit)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks only the current hero's first two skills against the levelLimit at config index 1 of
    /// each skill's damage entry.
    /// </summary>
    bool IsSkillSelect()
    {
        for (int i = 0; i < 2; i++)
        {
            if ((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveSkills[i].skillLevel < 
                ConfigData.Instance().skillDamageConfigData[DataManager.Instance.GetSkillDamageId(DataManager.Instance.curPlayerI, i)][1].levelLimit)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the highest index of an owned pet, or 0 when none is owned.
    /// </summary>
    public int SelectLastPet()
    {
        for (int i = DataManager.Instance._savePets.Length-1; i >= 0; i--)
        {
            if (DataManager.Instance._savePets[i].isHave)
            {
                return i;
            }
        }
        return 0;
    }
}
