/*
 * Runs a locked-room enemy fight. When the player (or pet, in pet chapters) enters the trigger,
 * StartSpawnEnemy closes the doors and limits the camera to them. After FirstEnemyCreatTm, Update
 * calls createEnemyWithWaves every frame. WaitTime is one shared countdown: each time it expires,
 * CreatEnemy takes one step through EnemyWaves using CurWaveI and CurBiontCreatI, and an empty
 * enemy count in LevelManger cuts it short. A wave with bosses starts StartSetBoss, and while a
 * boss lives the waves loop back to that wave. When spawning is over and no enemies remain,
 * SetAttackUnLock reopens the room.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

/// <summary>
/// Spawn settings for one normal enemy. spawnPointType decides which position fields GetSpawnPoint
/// reads, and the whole object is passed to Enemy.SpawnInit.
/// </summary>
[Serializable]
public class EnemyClass
{
    public GameObject Obj;
    /// <summary>
    /// Seconds CreatEnemy waits after spawning this enemy before its next step, unless
    /// createEnemyWithWaves cuts the wait short.
    /// </summary>
    public float NextTime;
    public SpawnPointType spawnPointType;
    [VisibilityWithEnum("spawnPointType", true, (int)SpawnPointType.FlyShoot)]
    public bool isTeam;
    [VisibilityWithEnum("spawnPointType",true,(int)SpawnPointType.SpawnPoint,(int)SpawnPointType.WithPoint)]
    public Transform CreatPos;
   
    [VisibilityWithEnum("spawnPointType", true, (int)SpawnPointType.WithPoint, (int)SpawnPointType.WithPlayer)]
    public bool IsLeft;
    /// <summary>
    /// Multiplied by GetCameraView() to give a z offset from the base point. With 1, the enemy is
    /// placed one camera view away, toward lower z when IsLeft is set.
    /// </summary>
    [VisibilityWithEnum("spawnPointType", true, (int)SpawnPointType.WithPoint, (int)SpawnPointType.WithPlayer)]
    public float CreatPositionOfView = 1;
    
    /// <summary>
    /// A y of 100 or more makes GetSpawnPoint snap the camera-relative point onto ground or bridge
    /// with a raycast, so the default (100,100,0) lands on the floor. A lower y uses the point as
    /// is.
    /// </summary>
    [VisibilityWithEnum("spawnPointType", true, (int)SpawnPointType.FlyShoot)]
    public Vector3 spawnPoint = new Vector3(100,100,0);
    [VisibilityWithEnum("spawnPointType", true, (int)SpawnPointType.FlyShoot)]
    public Vector3 targetPoint = new Vector3(100, 100, 0);
    
    public int enemyLevel;
    public int enemyBuffLevel;
    
    [VisibilityWithEnum("spawnPointType", false, (int)SpawnPointType.FlyShoot)]
    public EnemyComeAnimation enemyCome;
    [VisibilityWithEnum("enemyCome", true, (int)EnemyComeAnimation.StanbyIdle)]
    public IdleType idleType;
    
    public bool isElite;

    [VisibilityWithBool("isElite", true)]
    public Vector3 eliteScale = Vector3.one;
    [VisibilityWithBool("isElite", true)]
    public float hpAdd = 1;
    [VisibilityWithBool("isElite", true)]
    public float attackAdd = 1;
    
    public bool isStartTeam;
    public bool isKeyEnemy;
}

public class EnemyCreat : MonoBehaviour
{
    public enum DoorEnum
    {
        Move,
        Light
    }

    [Serializable]
    public class CameraScene
    {
        public float deepth;
        public float heigh;
        public float wide;
        public float tm;
    }

    /// <summary>
    /// StartSetBoss spawns every entry in the array, but CreatEnemy reads firstWaveDelay and
    /// waveDelay only from the first entry.
    /// </summary>
    [Serializable]
    public class BossClass
    {
        public GameObject Obj;
        public bool isCreatWithPlayerPos;
        [VisibilityWithBool("isCreatWithPlayerPos", false)]
        public Transform CreatPos;

        [VisibilityWithBool("isCreatWithPlayerPos", true)]
        public bool IsLeft;
        [VisibilityWithBool("isCreatWithPlayerPos", true)]
        public float CreatPositionOfView = 1;

        public int enemyLevel;
        public int enemyBuffLevel;
        public EnemyComeAnimation enemyCome;
        public bool isKeyEnemy;

        [Tooltip("与boss同一波怪物的第一次生成时间")]
        public float firstWaveDelay = 5f;
        [Tooltip("与boss同一波怪物第一次生成之后的每波生成时间")]
        public float waveDelay = 10f;
    }

    [Serializable]
    public class Wave
    {
        public EnemyClass[] Enemys;
        public BossClass[] BossEnemys;
        /// <summary>
        /// The default equals MAX_WAIT_TIME, so in practice the wave starts only when
        /// createEnemyWithWaves zeroes WaitTime after the earlier enemies die.
        /// </summary>
        public float creatDelayTm = 1000000; //第一次生成此波怪物（Enemys）的时间
    }

    /// <summary>
    /// With Light, the doors are switched on when the fight starts and shattered (effect, sound,
    /// hidden) when it ends. Move slides them by DoorMoveLocalY instead.
    /// </summary>
    private DoorEnum _doorEnum = DoorEnum.Light;
    public bool isFlyShoot;
    /// <summary>
    /// DoorTFs[0] is the low-z (left) bound and DoorTFs[1] the high-z (right) bound. Spawn
    /// positions are kept between them, and the camera is limited to them during the fight.
    /// </summary>
    public Transform[] DoorTFs;
    float DoorMoveLocalY;
    float DoorMoveTime = 0.5f;

    public GameObject PoSui;
    public AudioClip PoSuiAC;
    public float FirstEnemyCreatTm;

    public Wave[] EnemyWaves;
    private Enemy LastBiontOfWave;

    private Enemy keyEnemy;
    private bool isSpawnOver;
    private bool isModeStart;
    private bool isModeOver;
    private bool isCreatBoss;
    private bool isCreatingBoss;
    /// <summary>
    /// MAX_WAIT_TIME here means wait until something else zeroes the timer.
    /// </summary>
    private float WaitTime;
    private const float MAX_WAIT_TIME = 1000000;
    private int CurWaveI; //当前波顺序
    private int CurBiontCreatI;
    /// <summary>
    /// After a boss appears, finished waves rewind to this index while any boss is alive.
    /// </summary>
    private int bossEnemyCreatLoopI; //第一个Boss所在的Wave
    private Vector3 creatPos;
    private Enemy boss;
    /// <summary>
    /// Cleared after a wave's last enemy spawns while a boss is active. This lets
    /// createEnemyWithWaves apply waveDelayTmWhenBossStay only once per cleared group.
    /// </summary>
    private bool isSetDelay;
    /// <summary>
    /// When set, the first CreatEnemy call counts the pre-placed enemies as one finished wave, and
    /// an empty enemy count can cut the first wait short.
    /// </summary>
    [NonSerialized] public bool isHaveSceneEnemy;

    private bool isFirstWave;
    private float waveDelayTmWhenBossStay;
    private bool isBossDeadBefore = false;

    /// <summary>
    /// Resets the wave cursor and loads the first wave's delay. With an empty array, the timer
    /// starts at MAX_WAIT_TIME.
    /// </summary>
    void OnEnable()
    {
        CurWaveI = 0;
        CurBiontCreatI = 0;
        isFirstWave = true;
        if (EnemyWaves.Length > 0)
            WaitTime = EnemyWaves[CurWaveI].creatDelayTm;
        else
            WaitTime = MAX_WAIT_TIME;
        isSetDelay = true;
    }

    /// <summary>
    /// Runs whenever WaitTime expires and does one step: start the current wave's bosses, spawn one
    /// enemy, advance to the next wave, or, after the last wave, park the timer and check whether
    /// spawning is over.
    /// </summary>
    private void CreatEnemy()
    {
        if (CurWaveI < EnemyWaves.Length)
        {
            if (isHaveSceneEnemy)
            {
                isHaveSceneEnemy = false;
                LevelManger.Instance.curKillEnemyWaveNum += 1;
                LevelManger.Instance.curShowKillEnemyWaveNum += 1;
            }

            isFirstWave = false;

            // StartSetBoss sets isCreatingBoss before its first yield, so this branch runs once.
            // CurBiontCreatI is not advanced, so the wave's normal enemies follow after
            // firstWaveDelay.
            if (EnemyWaves[CurWaveI].BossEnemys.Length > 0 && !isCreatingBoss)
            {
                StartCoroutine(StartSetBoss(EnemyWaves[CurWaveI].BossEnemys));
                bossEnemyCreatLoopI = CurWaveI; //赋值boss在复活时、回到第一个boss的所在的波。
                waveDelayTmWhenBossStay = EnemyWaves[CurWaveI].BossEnemys[0].waveDelay;
                WaitTime = EnemyWaves[CurWaveI].BossEnemys[0].firstWaveDelay;
            }
            else if (CurBiontCreatI < EnemyWaves[CurWaveI].Enemys.Length)
            {
                creatPos = GetSpawnPoint(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI]);
                Enemy en = ResourcePool.Instance
                    .Spawn(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].Obj, creatPos, Quaternion.identity)
                    .GetComponent<Enemy>();
                if (en != null)
                {
                    en.SpawnInit(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI]);
                }

                if (CurBiontCreatI <= EnemyWaves[CurWaveI].Enemys.Length)
                {
                    // The NextTime of the enemy just spawned sets the gap before the following
                    // step.
                    WaitTime = EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].NextTime;
                }


                //判断如果是怪物波数关卡，且LevelManger.Instance.curKillEnemyWaveNum
                //符合波数的话，就将LevelManger.Instance.isWaveCreate设置为true;
                if (DataManager.Instance.selectChapterI >= 0 &&
                    LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].chapterGoalType ==
                    ChapterGoalType.EnemyWaveMutiple &&
                    LevelManger.Instance.curKillEnemyWaveNum ==
                    LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].waveMutiple - 1 &&
                    CurBiontCreatI == 0)
                {
                    // Example: with waveMutiple 3, once two waves are counted, the first spawn of
                    // the next wave sets the flag, because CurBiontCreatI must be 0.
                    LevelManger.Instance.isWaveCreate = true;
                }


                CurBiontCreatI++;
                // With a boss active, the timer is parked once the wave's last enemy is out.
                // createEnemyWithWaves restarts it with waveDelay when all normal enemies are
                // dead.
                if (isCreatingBoss && CurBiontCreatI >= EnemyWaves[CurWaveI].Enemys.Length)
                {
                    //Boss出现后，创建的非wait的任何forloop都不能改变waitingTm，除非Boss死亡，因为逆天Boss挂了后、普通怪才会不受限制
                    isSetDelay = false;
                    WaitTime = MAX_WAIT_TIME;
                    LastBiontOfWave = en;
                }
            }
            else
            {
                #region 引导：生命值变少

                // Tutorial hint shown once, on a finished wave before any chapter has been passed.
                if (DataManager.Instance.isPassStartCG && DataManager.Instance.savePassChapterI < 0 &&
                    DataManager.Instance.isFirstHurt)
                {
                    DataManager.Instance.isFirstHurt = false;
                    UIManager.Instance.panelGame.SetSkill0Teach();
                }

                #endregion

                CurWaveI++;
                CurBiontCreatI = 0;

                // Past the last wave, WaitTime keeps its old value and the next call reaches the
                // all-waves-done branch.
                if (CurWaveI < EnemyWaves.Length)
                {
                    WaitTime = EnemyWaves[CurWaveI].creatDelayTm;
                }

                LevelManger.Instance.curKillEnemyWaveNum++;
                LevelManger.Instance.curShowKillEnemyWaveNum++;

                // While any boss lives, the cursor rewinds so the boss wave's normal enemies
                // repeat. The boss branch does not rerun, because isCreatingBoss stays true.
                if (isCreatingBoss && LevelManger.Instance.curAttackBossEnemyNum > 0)
                {
                    CurWaveI = bossEnemyCreatLoopI;
                }
            }
        }
        else
        {
            // An empty wave array counts one finished wave on each call that reaches here.
            if (EnemyWaves.Length <= 0)
            {
                LevelManger.Instance.curKillEnemyWaveNum += 1;
                LevelManger.Instance.curShowKillEnemyWaveNum += 1;
            }

            WaitTime = MAX_WAIT_TIME;
            if (LevelManger.Instance.curAttackNormalEnemyNum <= 0 &&
                LevelManger.Instance.curAttackBossEnemyNum <= 0)
            {
                // Spawning is marked over only when LevelManger reports no living normal or boss
                // enemies.
                isSpawnOver = true;
            }
        }
    }

    /// <summary>
    /// Warns the player, waits two seconds, then spawns each boss. boss ends up as the last one
    /// spawned, and Update shows its HP.
    /// </summary>
    IEnumerator StartSetBoss(BossClass[] BossEnemys)
    {
        UIManager.Instance.panelGame.BossAlarm();
        isCreatingBoss = true;
        yield return new WaitForSeconds(2f);

        for (int i = 0; i < BossEnemys.Length; i++)
        {
            // Player-relative bosses take layerXs[0] for x and are pushed one scaled camera view
            // along z; if that passes the door, they go to the player's other side. Example:
            // player z 10, view 8, factor 1, left door z 3: z 2 is past the door, so z becomes 18.
            if (BossEnemys[i].isCreatWithPlayerPos)
            {
                creatPos = Player.Instance.transform.position;
                creatPos.x = LevelManger.Instance.layerXs[0];
                if (BossEnemys[i].IsLeft)
                {
                    float posZ = creatPos.z - CameraManager.Instance.GetCameraView() * BossEnemys[i].CreatPositionOfView;
                    if (!isFlyShoot)
                    {
                        if (posZ <= DoorTFs[0].position.z)
                        {
                            posZ = creatPos.z + CameraManager.Instance.GetCameraView() *
                                BossEnemys[i].CreatPositionOfView;
                        }
                    }

                    creatPos.Set(creatPos.x, creatPos.y, posZ);
                    creatPos = getPosition(creatPos);
                }
                else
                {
                    float posZ = creatPos.z + CameraManager.Instance.GetCameraView() * BossEnemys[i].CreatPositionOfView;
                    if (!isFlyShoot)
                    {
                        if (posZ >= DoorTFs[1].position.z)
                        {
                            posZ = creatPos.z - CameraManager.Instance.GetCameraView() *
                                BossEnemys[i].CreatPositionOfView;
                        }
                    }

                    creatPos.Set(creatPos.x, creatPos.y, posZ);
                    creatPos = getPosition(creatPos);
                }
            }
            else
            {
                creatPos = BossEnemys[i].CreatPos.position;
            }

            boss = ResourcePool.Instance.Spawn(BossEnemys[i].Obj, creatPos, Quaternion.identity).GetComponent<Enemy>();
            if (boss != null)
            {
                // On failure or win the loop stops, but isCreatBoss is still set below.
                if (GameManager.Instance.gamestate == GameState.Failed || GameManager.Instance.gamestate == GameState.Win)
                {
                    break;
                }
                boss.gameObject.SetActive(true);
                EnemyClass enClass = new EnemyClass
                {
                    enemyLevel = BossEnemys[i].enemyLevel,
                    enemyBuffLevel = BossEnemys[i].enemyBuffLevel,
                    enemyCome = BossEnemys[i].enemyCome,
                    isKeyEnemy = BossEnemys[i].isKeyEnemy
                };
                boss.SpawnInit(enClass);
                // Only the first boss switches the background music.
                if (i == 0)
                {
                    SoundManager.self.SetPlayBgAC(SoundManager.self.bg_boss);
                }
            }
        }

        isCreatBoss = true;
    }

    /// <summary>
    /// Casts a ray from 50 units above the point, 100 long, on the ground layer, and returns the
    /// hit point. If nothing is hit, the point is returned unchanged.
    /// </summary>
    Vector3 getPosition(Vector3 Point)
    {
        RaycastHit hitInfo;
        if (Physics.Raycast(Point + Vector3.up * 50, -Vector3.up, out hitInfo, 100f, ConstData.GroundLayerMask))
        {
            return hitInfo.point;
        }

        return Point;
    }

    /// <summary>
    /// Once no normal enemies remain after the first wave, or with scene enemies, the timer is
    /// zeroed so the next step runs now. While a boss is active, it is set to waveDelay once
    /// instead. A dead key enemy also skips the wait.
    /// </summary>
    void createEnemyWithWaves()
    {
        if (LevelManger.Instance.curAttackNormalEnemyNum <= 0)
        {
            if (isHaveSceneEnemy || !isFirstWave)
            {
                if (!isCreatingBoss)
                {
                    WaitTime = 0;
                }
                else if (!isSetDelay)
                {
                    isSetDelay = true;
                    WaitTime = waveDelayTmWhenBossStay;
                }
            }
        }
        else if (LevelManger.Instance.keyEnemy != null && LevelManger.Instance.keyEnemy.isDead)
        {
            LevelManger.Instance.keyEnemy = null;
            WaitTime = 0;
        }

        WaitTime -= Time.deltaTime;

        if (WaitTime <= 0)
            CreatEnemy();
    }

    void Update()
    {
        if (isCreatBoss)
        {
            // The HP bar follows the tracked boss until its HP first reaches zero, and the
            // GamePanel is reopened if missing.
            if (GameManager.Instance.gamestate != GameState.Failed && GameManager.Instance.gamestate != GameState.Win &&
                boss != null && !isBossDeadBefore)
            {
                if (UIManager.Instance.GetUIObject(EnumUIType.GamePanel) == null)
                {
                    UIManager.Instance.OpenUI(EnumUIType.GamePanel);
                }
                UIManager.Instance.panelGame.UpdateMonsterHp(true, boss.curHp, boss.HP, boss.enemyType);
                if (boss.curHp <= 0)
                {
                    isBossDeadBefore = true;
                }
            }


            if (LevelManger.Instance.curAttackNormalEnemyNum <= 0 &&
                LevelManger.Instance.curAttackBossEnemyNum <= 0)
            {
                isSpawnOver = true;
            }
        }

        if (isModeStart && !isModeOver)
        {
            // Spawning pauses without counting down while the enemy cap is reached, a fatal skill
            // is in use, or the player is in a QTE.
            if (LevelManger.Instance.LevelEnemys.Count >= LevelManger.Instance.maxEnemyCount || LevelManger.Instance.isCurUseFatalSkill
            || Player.Instance.stateType == PlayerStateType.QTE)
                return;
            if (isSpawnOver || LevelManger.Instance.isGameOver || GameManager.Instance.gamestate == GameState.Win)
            {
                if (LevelManger.Instance.curAttackNormalEnemyNum <= 0 &&
                    LevelManger.Instance.curAttackBossEnemyNum <= 0)
                {
                    // If a boss coroutine has started, the room stays locked until it finishes
                    // spawning, so an empty room during the two-second alarm does not end the
                    // fight.
                    if (isCreatingBoss)
                    {
                        if (isCreatBoss)
                        {
                            SetAttackUnLock();
                            isModeOver = true;
                        }
                    }
                    else
                    {
                        SetAttackUnLock();
                        isModeOver = true;
                    }
                }
            }
            else
            {
                createEnemyWithWaves();
            }
        }
    }

    /// <summary>
    /// Ends the fight: opens or shatters the doors, restores door bounds and camera limits from
    /// CameraManager.OriDoorTFs, and leaves attack-room mode. Fly-shoot rooms skip all of it.
    /// </summary>
    void SetAttackUnLock()
    {
        if (isFlyShoot)
            return;
        for (int i = 0; i < DoorTFs.Length; i++)
        {
            if (_doorEnum == DoorEnum.Move)
            {
                    DoorTFs[i].DOLocalMoveY(DoorTFs[i].localPosition.y - DoorMoveLocalY, DoorMoveTime);
            }
            else
            {
                ResourcePool.Instance.Spawn(PoSui, DoorTFs[i].position, Quaternion.identity);
                SoundManager.self.SetEffectAC(PoSuiAC);
                DoorTFs[i].gameObject.SetActive(false);
            }
        }

        LevelManger.Instance.doorTFs = CameraManager.Instance.OriDoorTFs;
        CameraManager.Instance.SetMoveLimit(CameraManager.Instance.OriDoorTFs[0],
            CameraManager.Instance.OriDoorTFs[1]);
        LevelManger.Instance.isInAttackRoom = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (isModeStart)
            return;

        // Triggered by the player, or by the pet when the selected chapter has the player riding a
        // pet. Ignored once the fight has started.
        if (other.CompareTag(Tag.Player) ||
            (DataManager.Instance.selectChapterI >= 0 &&
             LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].bePlayerOnPet
             && other.CompareTag(Tag.Pet)))
        {
            StartSpawnEnemy();
        }
    }

    void StartSpawnEnemy()
    {
            // Spawning begins only after FirstEnemyCreatTm, while the doors, camera lock and
            // attack-room state below are set at once.
            Tool.SetCoroutine(this, () =>
            {
                LevelManger.Instance.curShowKillEnemyWaveNum += CurWaveI + 1;
                ShowEnemyWaves();
                isModeStart = true;
            }, FirstEnemyCreatTm);

        LevelManger.Instance.SortBoards();
        // Lane x positions come from the player's x on entry. layerXs[0] is later the x of
        // player-relative spawns.
        LevelManger.Instance.InitLayerX(Player.Instance.transform.position.x);
        LevelManger.Instance.isInAttackRoom = true;
        if (!isFlyShoot)
            LevelManger.Instance.doorTFs = DoorTFs;
        LastBiontOfWave = null;
        CameraManager.Instance.followType = CameraFollowType.LockScreen;
        if (!isFlyShoot)
            CameraManager.Instance.SetMoveLimit(DoorTFs[0], DoorTFs[1]);
        if (isFlyShoot)
            return;
        for (int i = 0; i < DoorTFs.Length; i++)
        {
            if (_doorEnum == DoorEnum.Move)
            {
                    DoorTFs[i].DOLocalMoveY(DoorTFs[i].localPosition.y + DoorMoveLocalY, DoorMoveTime);
            }
            else
            {
                DoorTFs[i].gameObject.SetActive(true);
            }
        }
    }

    void ShowEnemyWaves()
    {

    }

    /// <summary>
    /// Same downward ray as getPosition, but it also hits bridges. On a miss it keeps x and z and
    /// takes the player's current y.
    /// </summary>
    Vector3 GetFlyShootPos(Vector3 point)
    {
        RaycastHit hitInfo;
        if (Physics.Raycast(point + Vector3.up * 50, -Vector3.up, out hitInfo, 100f,
            ConstData.BridgeLayerMask | ConstData.GroundLayerMask))
        {
            return hitInfo.point;
        }

        return new Vector3(point.x, Player.Instance.curTransform.position.y, point.z);
    }

    /// <summary>
    /// Returns a fixed transform, a point or the player's z pushed by a camera view and kept inside
    /// the doors, or a camera-relative fly-shoot point. An unmatched type gives Vector3.zero.
    /// </summary>
    Vector3 GetSpawnPoint(EnemyClass enemyClass)
    {
        Vector3 creatPos = Vector3.zero;
        switch (enemyClass.spawnPointType)
        {
            case SpawnPointType.SpawnPoint:
                creatPos = enemyClass.CreatPos.position;
                break;
            case SpawnPointType.WithPoint:
                creatPos = GetPointWithScreen(enemyClass, enemyClass.CreatPos.position);
                break;
            case SpawnPointType.WithPlayer:
                creatPos = GetPointWithScreen(enemyClass,
                    new Vector3(LevelManger.Instance.layerXs[0], Player.Instance.curTransform.position.y,
                        Player.Instance.curTransform.position.z));
                break;
            case SpawnPointType.FlyShoot:
                Vector3 spPoint = CameraManager.Instance.GetTargetPos(Player.Instance.curTransform, enemyClass.spawnPoint);
                if (enemyClass.spawnPoint.y >= 100)
                {
                    creatPos = GetFlyShootPos(spPoint);
                }
                else
                {
                    creatPos = spPoint;
                }
                break;
        }
        return creatPos;
    }

    /// <summary>
    /// Unlike boss placement, this clamps to 3 units inside the door rather than flipping sides.
    /// Example: base z 10, view 8, factor 1, IsLeft, left door z 0: z 2 is within 3 of the door, so
    /// z becomes 3.
    /// </summary>
    Vector3 GetPointWithScreen(EnemyClass enemyClass, Vector3 creatPos)
    {
        if (enemyClass.IsLeft)
        {
            float posZ = creatPos.z - CameraManager.Instance.GetCameraView() * enemyClass.CreatPositionOfView;
            if (posZ <= DoorTFs[0].position.z + 3)
            {
                posZ = DoorTFs[0].position.z + 3;
            }

            creatPos.Set(creatPos.x, creatPos.y, posZ);
            creatPos = getPosition(creatPos);
        }
        else
        {
            float posZ = creatPos.z + CameraManager.Instance.GetCameraView() * enemyClass.CreatPositionOfView;
            if (posZ >= DoorTFs[1].position.z - 3)
            {
                posZ = DoorTFs[1].position.z - 3;
            }

            creatPos.Set(creatPos.x, creatPos.y, posZ);
            creatPos = getPosition(creatPos);
        }

        return creatPos;
    }

    /// <summary>
    /// Editor-only config check; the Conditional attribute removes its calls from other builds. It
    /// logs an error for WithPlayer enemies using DefaultIdle, and when scene enemies exist but the
    /// first wave's delay is below MAX_WAIT_TIME.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    void CheckEnemySet()
    {
        for (int i = 0; i < EnemyWaves.Length; i++)
        {
            for (int j = 0; j < EnemyWaves[i].Enemys.Length; j++)
            {
                if (EnemyWaves[i].Enemys[j].spawnPointType == SpawnPointType.WithPlayer &&
                    EnemyWaves[i].Enemys[j].enemyCome == EnemyComeAnimation.DefaultIdle)
                {
                    Debug.LogError(string.Format("屌丝，如果怪物的出场方式是DefaultIdle，那么它的出生点不能是isCreatWithPlayerPos。错误的是：{0},第{1}波的第{2}个怪物",
                        transform.parent.name,i,j));
                }
            }
        }

        if (isHaveSceneEnemy && EnemyWaves.Length>0 && EnemyWaves[0].creatDelayTm < MAX_WAIT_TIME)
        {
            Debug.LogError(string.Format("屌丝，如果有场景怪，那么第一波生成怪物的creatDelayTm最好是1000000，除非你希望场景怪未消灭完时就生成怪物。"));
        }
    }
}
