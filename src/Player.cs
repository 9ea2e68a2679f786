using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩家(游戏角色)
/// </summary>
public class Player : RoleBase
{
    //是否为专属精灵
    public bool BeSpecialPlayerOnPet = false;

    #region 公共属性
    /// <summary>
    /// Inspector hint from VisibilityWithBool: roleType shows when BeSpecialPlayerOnPet is false
    /// and petType when it is true; ReadData picks between the same two values as its config row,
    /// but keyed on LevelManger.CurIsUsePet.
    /// </summary>
    [VisibilityWithBool("BeSpecialPlayerOnPet", false)]
    public RolesId roleType;
    [VisibilityWithBool("BeSpecialPlayerOnPet", true)]
    public PetType petType;
    /// <summary>
    /// Identity and equipment indices, filled by SetInit from the appointed role, the current pet
    /// or the current hero's save; ReadData and SetWeaponDataAdd use them as indices into the
    /// config tables.
    /// </summary>
    int RoleID = 0;
    int roleStageI = 0;
    /// <summary>
    /// Config row used by ReadData: the roleType value for a hero, or the petType value in pet
    /// mode.
    /// </summary>
    int roleAiID = 0;
    int weaponID = 0;
    /// <summary>
    /// Single equip-table index built by SetWeaponDataAdd from the hero and weapon indices.
    /// </summary>
    int weaponAiID = 0;
    int weaponLv = 0;
    int weaponStageI = 0;

    //当前受击动作序号
    private int curHurtI;

    private GameObject MyHPTF;

    //角色碰撞体
    [System.NonSerialized]
    public Transform pathTF = null;

    //脚下位置
    public Transform groundPoint;
    //手部位置
    public Transform HandPoint;

    //宠物TF
    public Transform PetTF;

    //赢了_角色相机
    public Transform WinCameraTF;

    //如果赢，并且移动的化相机就会跟随
    public Transform ComeInCameraTF;

    //冰冻身体碎片
    public Transform[] IceBody;

    //抛物线TF
    public Transform ParabolaMoveTF;

    //需要隐藏的特效
    public Transform[] NeedHideEffect;

    [System.NonSerialized]
    public Tween moveTween;

    //冰冻震动效果
    public Animator IceShakeAnimator;

    //角色技能
    public ShootSkills shootSkills;

    //爬墙属性（有两个，不同高度可以选择高低爬墙）
    public ClimbWallProperty[] ClimbWallPropertys;

    //角色的正常状态(闲置,移动,跳高,后跳,攻击)
    public MoveState CurMoveState;
    //角色的特殊状态(冰冻)
    public SpecialType curSpecialType;

    //玩家移动模式
    public PlayerMoveMode moveMode; //普通的来回移动

    //角色必杀攻击
    public SpecialAttack curSpecialAttack;

    //角色格挡成功后必杀技
    public KOSkill[] KOSkills;

    //角色现在的必杀技方式
    [System.NonSerialized]
    public KOSkill curKOSkill;

    //角色推动的箱子
    public SokobanBox SokobanBox;

    //抓取时玩家怪的位置
    [System.NonSerialized]
    public Organ organTf;

    //普通的连续攻击打断时间
    public float AttackBreakTime;

    //移动速度
    [System.NonSerialized]
    public float moveSpeed;

    //当前连续跳起攻击的等待时间
    [System.NonSerialized]
    public float curJumpAtkTime = 0f;


    //走路速度
    public float walkSpeed;

    /// <summary>
    /// Ground combo window: SetAttack and nextAttack set it to AttackBreakTime and Timetick lowers
    /// it each frame; while it is above zero, a new attack from Move continues the chain instead of
    /// restarting at Attack0.
    /// </summary>
    private float curatkTime = 0f;

    //当前速度里程(前进方向的(z)速度)
    public float curSpeedZ = 0f;

    //移动技能时的速度
    public float moveSkillSpeed;

    //当前角色离箱子之间距离
    private float distanceBetweenBoxAndPlayer;

    //宠物技能的CD
    public float petSkillCD;

    //特殊状态-持续时间
    public float curSpecialStateContinueTm = 0f;

    //玩家所受重力
    public float curGravity;

    /// <summary>
    /// Vertical speed at the end of the current frame; Move computes it from curSpeedY and
    /// curGravity and copies it back into curSpeedY after moving.
    /// </summary>
    private float nextSpeedY;
    //阻力
    private float curDrag;

    //控制器
    private CharacterController moveControl;

    //自身引用
    public static Player Instance;
    #endregion

    #region 状态
    #region 动作
    //角色的状态(站立,移动,跳高,后跳,攻击)
    public PlayerStateType stateType;

    //跳跃的计数
    public int jumpCount;

    //是否会进行下一级跳跃
    [HideInInspector]
    public bool AfterJumpAttack = false;

    //是否会进行下一级跳跃
    [System.NonSerialized]
    public bool isNextJump = false;

    //判断是否第一次进入
    [System.NonSerialized]
    public bool IsInit = false;
    #endregion

    #region 出生动作
    //角色是否面向右边
    [System.NonSerialized]
    public bool isLookRight;

    //是否在跑
    public bool isRun;

    public bool isWalk;
    //在不在地面
    public bool isGround;

    //玩家死亡
    public bool BeDeadByHp = false;

    //移动的标志（有怪从出生点走出来时标志false；当需要让玩家进行移动参观时标志false）
    private bool beMove;

    //玩家是否跳到了天上(首次起跳和二段跳)
    public bool isHaveUpSky = false;

    //抓住的怪物
    public Enemy catchEnemy;

    //抓住飞机_雷电特效
    public Transform[] catchLightingTfs;

    //玩家处在的飞行载具
    [System.NonSerialized]
    public Vehicle vehicle;

    //飞行射击载具移动速度
    [System.NonSerialized]
    public float flyShootSpeed;

    //是否在桥上
    public bool isOnBridge = false;
    #endregion
    #endregion

    #region QTE
    public QTESkills qteSkills;
    #endregion

    #region 特殊攻击
    public BeBittenStep CurBittenStep;
    public AudioClip[] HurtAudioClips;
    public AudioClip ReviveAudioClip;
    public GameObject ReviveEffectObj;
    public AudioClip ComeStartAudioClip;
    public AudioClip WinAudioClip;
    /// <summary>
    /// Played by SetSpecialAttack when a freeze starts; removeIceAudioClip is played by
    /// InitSpecialAttack when it ends.
    /// </summary>
    public AudioClip beIceAudioClip;
    public AudioClip removeIceAudioClip;
    #endregion

    #region 受击动作
    //触发闪避攻击视为成功攻击
    public int DodgeAddAttackCnt;
    //连续攻击计数
    private int curAttackCnt = 0;

    //触发闪避攻击视为成功攻击
    public float attackDodgeAddNum = 0;

    //受击达到此伤害后会被击飞
    public int FlyHurtForce;
    //受击达到此伤害后会滚动
    public int FlyRollHurtForce;
    #endregion

    #region 服务器数据
    //角色暴击率
    [System.NonSerialized]
    public float CritRate;

    //角色暴击伤害
    [System.NonSerialized]
    public float CritDamage;

    private float MpBase;

    private float MpCoefficient;
    #endregion

    #region 宠物技能命令
    //宠物技能特效
    [VisibilityWithEnum("petType", true, new int[] { 2 })]
    public NormalSkill specialSkill;
    public NormalSkill CominSkill;
    //踢门
    public NormalSkill OpenDoorSkill;
    #endregion

    #region 临时移动/用于移动
    /// <summary>
    /// Displacement over the last frame, written by UpdatePos and returned by getMoveV3; it is
    /// distance per frame, not per second.
    /// </summary>
    private Vector3 curMoveV3;

    /// <summary>
    /// Position sampled at the previous UpdatePos call; the next call subtracts it from the current
    /// position.
    /// </summary>
    private Vector3 lastPositionV3;
    #endregion

    #region 连跳和跳跃动作的各种时间
    //玩家一段跳往后的动作
    public float curSpeedY;
    #endregion

    private int checkGroundI = 0;

    //设置伽玛骑士一进场后的位置信息
    [System.NonSerialized]
    public Vector3 SpecialTypeOriPos = Vector3.zero;

    /// <summary>
    /// Reset to false whenever a Bind special attack starts in SetSpecialAttack.
    /// </summary>
    public bool isPlayerDivorce = false;

    //螳螂递盾牌
    [System.NonSerialized]
    public Transform gijiela;

    //判断是否在板子上
    private RaycastHit hitinfo;

    //判断是否在飞机上
    public bool isOnVehicle = false;

    //判断是否拿到了宠物技能
    [System.NonSerialized]
    public bool willDoSkill = false;

    //玩家跳跃的时间（为了让闪避技能的保护时间足够）
    [HideInInspector]
    public float backjumptime;

    //是否受到反击
    public bool BeBackAttack;
    //冲刺攻击的时间
    public float RushAttackTime;

    //玩家后跳动作
    public NormalSkill playerBackJump;

    //玩家冲刺动作
    public NormalSkill playerRushAttack;

    //吸附技能
    [VisibilityWithEnum("roleType", true, new int[] { 0 })]
    public AdsorbSkill adsorbSkillObj;

    //玩家的二段跳
    public NormalSkill[] playerJumpUp;

    //玩家后跳的变量
    public bool willBeBackJump = false;

    private Vector3 constSpeed;

    /// <summary>
    /// Extra forward speed that Move adds only while the player is airborne or rising; at zero,
    /// jumps carry no extra drift.
    /// </summary>
    [HideInInspector]
    public float jumpMoveZ = 0;
    //玩家第一次跳起时，在空气中飞行的时间
    public float jump1FlyTm;

    //玩家向下移动曲线
    public AnimationCurve gravityCureDown;
    //玩家向上移动曲线
    [HideInInspector]
    public AnimationCurve gravityCureUp;

    #region 常规攻击
    /// <summary>
    /// Queued follow-up for the air combo; SetAttack sets it only while another JumpAttack step
    /// exists (CurJumpAttack + 1 &lt; Jumpattacks.Length).
    /// </summary>
    [System.NonSerialized]
    public bool willJumpAttack = false;

    /// <summary>
    /// Set when attack is pressed during an Attack; nextAttack clears it once the queued count
    /// willAttackI no longer exceeds the step just started.
    /// </summary>
    public bool willAttack = false;

    /// <summary>
    /// Number of buffered attack presses, capped by SetAttack at attacks.Length - 1 and reset to 0
    /// by any SetAnimation call that leaves the Attack state.
    /// </summary>
    public int willAttackI = 0;

    /// <summary>
    /// Turn requested for the next combo step: SetMove records it during Attack or Skill, and
    /// nextAttack applies it.
    /// </summary>
    public bool BeChangeAttackDir = false;

    /// <summary>
    /// Direction for that turn: true faces +z, false faces -z.
    /// </summary>
    public bool ChangeAttackRight;

    /// <summary>
    /// Set by SetMove when a direction key is pressed in the Skill state, where horizontal speed is
    /// held at zero.
    /// </summary>
    [System.NonSerialized]
    public bool isSkillEnter = false;
    #endregion

    /// <summary>
    /// Last direction passed to SetMove (negative means -z); getIsJumpFront reads it.
    /// </summary>
    private float MovekeyDir = 0;
    /// <summary>
    /// Held-direction flags from SetMoveControlDir; SetJump uses them to allow a jump out of an
    /// Attack and to queue a second back jump.
    /// </summary>
    [System.NonSerialized]
    public bool bePointMoveRight = false;
    [System.NonSerialized]
    public bool bePointMoveLeft = false;

    //阻力
    public float drag;

    /// <summary>
    /// Knockback speed along z set by AddForce; DoForceMove decays it by curDrag, while
    /// ConstSpeedMove applies it without decay.
    /// </summary>
    private float curForceZ = 0;

    #region 角色数值(无服务器数据)
    //角色攻击力
    [System.NonSerialized]
    public float AttackBase;

    //角色血量
    [System.NonSerialized]
    public float HpBase;
    #endregion

    #region 角色处决技能
    #region 角色闪避(无服务器数据)
    //角色的闪避率
    //多段伤害攻击方式，只要开始下个动作，均可以视为被攻击
    //闪避条件：没有从当前动作开始时间开始，指定时间内不要与敌人产生前方碰撞(碰到说明角色左右被怪困住)碰撞==无法闪避
    private float DodgeRate;

    /// <summary>
    /// Chance from the role config that CheckUseFatalOnRate opens the finisher window; it is
    /// compared as KillRate * 100 against a roll of 1 to 99.
    /// </summary>
    private float KillRate;

    //角色闪避成功后的奖励
    private float DodgeBonus;

    //是否直接发动了闪避技能(终结技)
    private bool useFatalOnRate;

    //当使用直接的闪避技能后，是否达到了该显示终结技能的时间
    private float curFatalOnRateShowTime = 0;

    //满足闪避值要求后，随机出现使用技能条件后，技能可以保持时间
    [VisibilityWithBool("BeSpecialPlayerOnPet", false)]
    public float FatalOnRateShowTime;

    //使用终结技的条件，敌人血量达到一定比例后，可以在满足条件条件的情况下出现直接闪避技能
    [VisibilityWithBool("BeSpecialPlayerOnPet", false)]
    [Range(0f, 1f)]
    public float UseFatalOnEnemyHpRate;
    #endregion
    #endregion

    #region debuff计算
    //特定范围内获取敌人引用
    private RaycastHit Hit1;

    //记录当前是否有攻击Player的Debuff(无服务器数据)
    public Dictionary<AttackBuff, RoleBaseDebuff> CurPlayerDeBuff = new Dictionary<AttackBuff, RoleBaseDebuff>();

    //RoleBaseDebuff内存优化变量
    private RoleBaseDebuff curPlayerDebuff = new RoleBaseDebuff();

    //为了优化player计算后怪计算的问题设置的一个中间引用变量(用于灼烧和中毒的计算)
    List<RoleBaseDebuff> listDebuff = new List<RoleBaseDebuff>();

    /// <summary>
    /// Parent that a pooled debuff effect had when spawned; this one field is shared by all debuff
    /// kinds, and SetHideBuff uses it to hand effects back.
    /// </summary>
    private Transform DebuffParentTF = null;

    //用于播放Debuff品质的引用
    private GameObject debuffObj;

    //当前怪物身上的debuff参数
    private DataManager.BuffEffect[] thisDebuffEffects;
    #endregion

    #region QTE(无服务器数据)
    /// <summary>
    /// Every QTE method here goes through CurQTEs.CurQTEBoss, which SetQTEBoss assigns.
    /// </summary>
    [VisibilityWithBool("BeSpecialPlayerOnPet", false)]
    public QTE CurQTEs;
    //是否开始QTE
    private bool BeStartQTE = false;
    //qte循环的参数
    [System.NonSerialized]
    public int CurQTERun;
    /// <summary>
    /// Picks the QTE clip in SetAnimation: QTEStart, QTEEnd, or QTERun followed by CurQTERun.
    /// </summary>
    [System.NonSerialized]
    public QTEStateType CurQTEState;

    [System.NonSerialized]
    public bool isSetQteUp;

    /// <summary>
    /// Playback multiplier for QTE mashing; SetQTEAniSpeed keeps it at 1 or higher, and SetQTEStart
    /// and SpawnTimeReduce reset it to 1.
    /// </summary>
    [System.NonSerialized]
    public float specialAnimatorSpeed;
    //预判计算伤害
    private float curDamageTM = 0;
    //攻击伤害
    public AnimaPoint qteDamage;
    //QTE相机动画
    public QTECamera qteCameraAnimator = null;
    /// <summary>
    /// Starting saves the pre-QTE position and rotation (QteMove restores them later), clears
    /// knockback and vertical speed, freezes the main camera and switches the music. Ending plays
    /// qteEnd on qteCamera's Animator and releases the boss. Both paths set CurQTEState before
    /// SetAnimation(QTE), because that call chooses the clip from it.
    /// </summary>
    public void SetQTEStart(bool beStart)
    {
        BeStartQTE = beStart;

        if (BeStartQTE)
        {
            CurQTEState = QTEStateType.QTEStart;
            GetQTEBoss();
            isSetQteUp = false;
            pointBeforeQte = curTransform.position;
            rotationBeforeQte = curTransform.rotation;
            // AddForce(Vector3.zero) clears curForceZ and curSpeedY together, so speed from a jump
            // or knockback does not carry into the QTE.
            AddForce(Vector3.zero); //减小远程跳击时的问题
            CameraManager.Instance.SetStopCamera(true);
            SoundManager.self.SetPlayBgAC(SoundManager.self.bg_Qte);
        }
        else
        {
            CurQTEState = QTEStateType.QTEEnd;
            qteCamera.GetComponent<Animator>().Play("qteEnd", -1, 0);

            if (CurQTEs.CurQTEBoss)
            {
                CurQTEs.CurQTEBoss.SetQte(false);
            }
        }

        specialAnimatorSpeed = 1;
        SetAnimation(PlayerStateType.QTE);
    }

    /// <summary>
    /// 快速点击时更改QTE动画的值
    /// </summary>
    /// <param name="addSpeed"></param>
    /// <param name="isAdd"></param>
    public void SetQTEAniSpeed(float addSpeed, bool isAdd)
    {

        // Adds when isAdd is true, otherwise replaces; for example 1.0 plus 0.3 gives 1.3, while
        // setting 0.5 is raised back to the floor of 1.
        if (isAdd)
        {
            specialAnimatorSpeed += addSpeed;
        }
        else
        {
            specialAnimatorSpeed = addSpeed;
        }

        if (specialAnimatorSpeed < 1)
        {
            specialAnimatorSpeed = 1;
        }
        // The boss receives the raw arguments, not the clamped value, so the floor of 1 applied
        // here does not reach it.
        if (CurQTEs.CurQTEBoss)
        {
            CurQTEs.CurQTEBoss.SetAnimatorSpeedAdd(addSpeed, isAdd);
        }
    }

    /// <summary>
    /// Only while a QTE is started and in its run phase, curDamageTM counts up and wraps to 0
    /// whenever it passes CurQTEs.DamageIntervalTime; with 0.5 it wraps on the first frame past
    /// half a second.
    /// </summary>
    private void UpdateQTE()
    {
        if (!BeStartQTE)
        {
            return;
        }

        if (BeQTERun())
        {

            curDamageTM += Time.deltaTime;

            if (curDamageTM > CurQTEs.DamageIntervalTime)
            {
                curDamageTM = 0;
            }
        }
    }
    /// <summary>
    /// 玩家QTE攻击
    /// </summary>
    public void SetAttackQTEBoss()
    {
        // One crit roll is made and used both to scale the damage and to set the crit flag, so the
        // damage number and the crit mark agree.
        if (CurQTEs.CurQTEBoss)
        {
            AttackParam ap = new AttackParam();
            ap.setBound(qteDamage.isBound);
            ap.SetForce(Vector3.zero);
            //确定是否暴击已经暴击系数
            bool isCritical = GetDamageIsCritical();
            ap.setAttackBuff(qteDamage.attackbuff);
            ap.SetHurtType(qteDamage.hurtType);
            // GetDamage gives AttackBase * AttackArgument + Value, increased by CritDamage times
            // itself on a crit.
            ap.SetDamage(GetDamage(qteDamage.AttackArgument, qteDamage.Value, isCritical));
            ap.SetCrit(isCritical);
            ap.SetHurtEffectType(qteDamage.hurtEffectType);
            ap.SetHurtEffectI(qteDamage.hurtEffectI);
            ap.SetIsSkill(qteDamage.isSkill); //是否为技能攻击
            ap.isPercentDamage = qteDamage.isPercentDamage; //扣敌人生命值百分比
            ap.percentDamage = qteDamage.percentDamage;
            CurQTEs.CurQTEBoss.ReceiveAttack(ap);
            if (qteDamage.hitAC != null)
            {
                SoundManager.self.SetEffectAC(qteDamage.hitAC);
            }
            // Camera shake runs only when a QTE camera animator is assigned.
            if (qteCameraAnimator != null)
            {
                qteCameraAnimator.Shake();
            }
        }
    }

    //当前怪物是否在执行Qte
    public bool BeQTERun()
    {
        // Only QTERun counts as running; QTEStart and QTEEnd return false.
        return CurQTEState == QTEStateType.QTERun ? true : false;
    }


    //设置当前怪物的QTE状态为开启
    private void GetQTEBoss()
    {
        // Needs CurQTEs.CurQTEBoss to have been set through SetQTEBoss before the QTE starts.
        CurQTEs.CurQTEBoss.SetQte(true);
    }

    public void SetQTEBoss(Enemy boss)
    {
        CurQTEs.CurQTEBoss = boss;
    }
    #endregion

    #region 束缚参数
    /// <summary>
    /// Binding: SetBind(true, t) starts a timer that UpdateBindTime advances each frame, and the
    /// bind ends on its own once curBindTm passes bindTM.
    /// </summary>
    public bool BeBinded = false;
    public GameObject BindObjEffect;
    private float bindTM;
    private float curBindTm;

    /// <summary>
    /// Start resets the timer, plays BindStart and shows the effect. End chooses death when curHp
    /// is at or below zero and a light hurt reaction otherwise, and hides the effect in both cases.
    /// For example, SetBind(true, 2) ends on the first frame after 2 seconds of accumulated
    /// deltaTime.
    /// </summary>
    public void SetBind(bool bestart, float bindTm)
    {
        if (bestart)
        {
            BeBinded = true;
            curBindTm = 0;
            this.bindTM = bindTm;
            SetAnimation(PlayerStateType.Bind);
            if (BindObjEffect)
            {
                BindObjEffect.SetActive(true);
            }
        }
        else
        {
            BeBinded = false;

            if (curHp <= 0)
            {
                SetDead(true);
            }
            else
            {
                // Only the hurt type is set here; curHurtI keeps its last value, so the Hurt clip
                // index comes from the previous hit.
                CurHurtType = HurtType.NormalHurt;
                SetAnimation(PlayerStateType.Hurt);
            }

            if (BindObjEffect)
            {
                BindObjEffect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 持续时间
    /// </summary>
    private void UpdateBindTime()
    {
        if (!BeBinded)
        {
            return;
        }

        curBindTm += Time.deltaTime;
        if (curBindTm > bindTM)
        {
            SetBind(false, 0);
        }
    }
    #endregion

    #region 特殊状态
    /// <summary>
    /// Animation freeze: SetInterrupt disables the Animator and records the start time, and
    /// UpdateInterruptTM re-enables it once Time.time passes start plus duration.
    /// </summary>
    public bool BeInterruptTime = false;
    private float InterruptTime;
    private float curInterruptTm;

    /// <summary>
    /// 设置动画中断
    /// </summary>
    public override void SetInterrupt(float interruptTm, bool isStart)
    {
        if (isStart)
        {
            curInterruptTm = Time.time;
            InterruptTime = interruptTm;
            animator.enabled = false;
            BeInterruptTime = true;
        }
        else
        {
            animator.enabled = true;
            BeInterruptTime = false;
        }
    }

    /// <summary>
    /// 中断时间结束后恢复动画
    /// </summary>
    private void UpdateInterruptTM()
    {
        // For example, started at 10.0 with 0.3, the animator resumes on the first frame where
        // Time.time is above 10.3; the comparison runs every frame whether or not a freeze is
        // active.
        if (Time.time > curInterruptTm + InterruptTime)
        {
            SetInterrupt(0, false);
        }
    }
    #endregion

    #region QTE移动
    /// <summary>
    /// QTE presentation settings: qteCamera is switched off by SetQteMove on the return, qteHeight
    /// is how far QteMove lifts the player, and qteDownHeight is how far above the saved pre-QTE
    /// point the player comes back.
    /// </summary>
    public Camera qteCamera;
    public Image whiteLine;
    public float qteHeight = 1000;
    public float qteDownHeight = 5;

    /// <summary>
    /// Moves both the player and the boss; the camera freeze and qteCamera are released only on the
    /// way down.
    /// </summary>
    public void SetQteMove(bool isMoveToSky)
    {
        if (!isMoveToSky)
        {
            CameraManager.Instance.SetStopCamera(isMoveToSky);

            if (qteCamera)
            {
                qteCamera.gameObject.SetActive(isMoveToSky);
            }
        }

        QteMove(isMoveToSky);
        CurQTEs.CurQTEBoss.QteMove(isMoveToSky);
    }

    /// <summary>
    /// Going up lifts the player by qteHeight, turns off gravity and horizontal speed, and faces
    /// +z. Coming down restores the position saved by SetQTEStart plus qteDownHeight and the saved
    /// rotation, then clears the saved point. With the defaults, a player at y 2 goes to y 1002 and
    /// comes back at y 7.
    /// </summary>
    public override void QteMove(bool isMoveToSky)
    {
        if (isMoveToSky)
        {
            Vector3 point = curTransform.position;
            point.y = point.y + qteHeight;
            isGravity = false;
            curSpeedZ = 0;
            this.curTransform.position = point;
            curTransform.rotation = Quaternion.LookRotation(Vector3.forward);
            Debug.Log("PLAYER位置：" + curTransform.position);
        }
        else
        {
            curTransform.position = pointBeforeQte + new Vector3(0, qteDownHeight, 0);
            curTransform.rotation = rotationBeforeQte;
            isGravity = true;
            pointBeforeQte = Vector3.zero;
        }
    }
    /// <summary>
    /// 设置boss出现的位置
    /// </summary>    
    public void SetBossPos()
    {
        // Faces the player toward +z before the boss places itself.
        curTransform.rotation = Quaternion.LookRotation(Vector3.forward);
        CurQTEs.CurQTEBoss.SetBossPos();
    }

    /// <summary>
    /// Disables the speed-line Animator and re-enables it 0.8 seconds later through
    /// Tool.SetCoroutine.
    /// </summary>
    public void QteSpeedLine()
    {
        whiteLine.GetComponent<Animator>().enabled = false;
        Tool.SetCoroutine(this, delegate ()
        {
            whiteLine.GetComponent<Animator>().enabled = true;
        }, 0.8f, true);
    }
    #endregion
    #region 检测玩家受击状态
    /// <summary>
    /// 当前动画是否为角色状态
    /// </summary>
    /// <returns></returns>
    public override bool isNameWithCurStateStype()
    {
        // Checks that the animator's current clip matches stateType for the two states whose clip
        // name carries an index: Attack must be on Attack plus CurAttack, and QTE on the clip for
        // CurQTEState. Every other state counts as matching.
        switch (stateType)
        {
            case PlayerStateType.Attack:
                if (!animaInfo.IsName("Attack" + Instance.CurAttack))
                {
                    return false;
                }
                break;
            case PlayerStateType.QTE:
                if (CurQTEState == QTEStateType.QTEStart && !animaInfo.IsName("QTEStart"))
                {
                    return false;
                }
                else if (CurQTEState == QTEStateType.QTEEnd && !animaInfo.IsName("QTEEnd"))
                {
                    return false;
                }
                else if (CurQTEState == QTEStateType.QTERun && !animaInfo.IsName("QTERun" + Instance.CurQTERun))
                {
                    return false;
                }
                break;
            default:

                break;
        }
        return true;
    }
    #endregion

    #region 处理动态建筑物
    //动态建筑物
    [System.NonSerialized]
    public List<DynamicBuilding> dynamicBuildings = new List<DynamicBuilding>();
    #endregion

    #region 通用方法

    /// <summary>
    /// Caches the transform, controller and animator and publishes this object as Instance. The
    /// controller's center, height and radius are scaled by localScale.x so that the ground rays
    /// and coin spawn height use world sizes; for example, radius 0.5 at scale 2 gives 1.
    /// </summary>
    private void Awake()
    {
        curTransform = transform;
        Instance = this;

        if (moveControl == null)
        {
            moveControl = GetComponent<CharacterController>();
        }

        animator = GetComponentInChildren<Animator>();

        characterControllerCenter = moveControl.center * curTransform.localScale.x;
        characterControllerHeight = moveControl.height * curTransform.localScale.x;
        characterControllerRadius = moveControl.radius * curTransform.localScale.x;

        // Looks up the QTE hit sound once from its type, so SetAttackQTEBoss can play it without a
        // lookup.
        qteDamage.hitAC = DataManager.Instance.GetHitAc(qteDamage.hitACType);
        isLookRight = true;
        curGravity = gravity;
        curDrag = drag;
        // Original model rotation, kept for SetGoldDiaJiaMirror to mirror from.
        oriLocalEulerAngles = animator.transform.localEulerAngles;
    }

    public int GetRoleID()
    {
        return RoleID;
    }

    // Use this for initialization
    private void Start()
    {
        //消除在编辑器中调整的影像
        SetBody(false);
        // Order matters here: the flags are set before SetInit reads save and config data, and
        // SetInit must finish before SetAnimation(ComeIn) so that stats and facing exist when the
        // entry clip starts.
        isGround = false;
        isGravity = true;
        beMove = true;
        // The level's game mode is reset to Attack here, so FlyShoot is entered only when
        // something else changes it later.
        LevelManger.Instance.curGameMode = GameMode.Attack;  //LevelManger中存储，游戏进入的界面
        moveMode = PlayerMoveMode.RunMode;
        isOnBridge = false;
        IsInit = true;
        SetInit();
        SetAnimation(PlayerStateType.ComeIn);

    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Per-frame order: animaInfo is read first because Move, SetMove, SetJump and the hurt checks
    /// all test it; movement and the grounded test follow, then the work for the current mode.
    /// </summary>
    void Update()
    {
        // Pressing L applies a fixed 50-point NormalHurt hit through ReceiveAttack, so it goes
        // through the same immunity, dodge and shield rules as an enemy hit.
        if (Input.GetKeyDown(KeyCode.L))
        {
            AttackParam apup = new AttackParam();
            apup.SetDamage(50);
            apup.SetHurtType(HurtType.NormalHurt);
            ReceiveAttack(apup);
        }

        animaInfo = animator.GetCurrentAnimatorStateInfo(0);
        Move();
        isOnGround();

        if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)  //射击模式
        {
            // During the SetDeliver drop this returns early, which also skips the defeat check at
            // the end of Update.
            if (!isCanFlyMove)
            {
                return;
            }
            if (Input.GetKey(KeyCode.P))
            {
                Shoot();
            }
            //检测载具
            CheckVehicle();
            //桥
            CheckOnBridge();

            // With a vehicle, SetFlyShootSpeed first adjusts the vehicle's speed from the arrow
            // keys and the player then takes that speed; without one, the camera's flyShootSpeed
            // is used.
            if (vehicle)
            {
                SetFlyShootSpeed();
                flyShootSpeed = vehicle.speed;
            }
            else
            {
                flyShootSpeed = CameraManager.Instance.flyShootSpeed;
            }

            // Once a vehicle exists, the player is fixed to it when on it, when it is about to
            // die, or when grounded off a bridge.
            if (vehicle && (isOnVehicle || vehicle.isWillDead || (isGround && (!isOnBridge))))
            {
                curTransform.position = vehicle.thisTF.position;
            }
            else
            {
                // Off the vehicle, the player is carried forward along z at the chosen speed by
                // the controller, so collisions still apply.
                moveControl.Move(new Vector3(0, 0, flyShootSpeed * Time.deltaTime));
            }
        }
        else
        {
            // Normal-mode order: input, floor and box probes, timers, screen and door clamps,
            // debuff ticks, displacement sample, QTE, bind, low-health swap, mash counters,
            // animation freeze and shadow.
            getKey();

            checkBoard();
            Timetick();
            CheckLockScene();
            setCheckCurDebuff();
            UpdatePos();
            UpdateQTE();
            UpdateBindTime();
            SetCheckChangePlayer();
            CheckCorrespondingClickNum();
            UpdateInterruptTM();
            SetShadow(groundPoint.position);
        }

        // Defeat is set on every frame where health is at or below zero, except in pet mode.
        if (curHp <= 0 && !LevelManger.Instance.CurIsUsePet)
        {
            GameManager.Instance.gamestate = GameState.Failed;
        }
    }

    public void Shoot()
    {
        // Maps the current state to its shooting variant; states that are not listed, such as
        // RunShoot itself, ignore the shot.
        if (stateType == PlayerStateType.Jump)
        {
            SetAnimation(PlayerStateType.JumpShoot);
        }
        else if (stateType == PlayerStateType.Stand)
        {
            SetAnimation(PlayerStateType.Shoot);
        }
        else if (stateType == PlayerStateType.RaceRun)
        {
            SetAnimation(PlayerStateType.RunShoot);
        }
        else if (stateType == PlayerStateType.Down)
        {
            SetAnimation(PlayerStateType.DownShoot);
        }
    }



    /// <summary>
    /// 计算当前飞机真实的移动速度
    /// </summary>
    private void SetFlyShootSpeed()
    {
        // Once the vehicle has lost control, the arrow keys and speed changes are skipped for the
        // frame.
        if (vehicle.isDiscontrol)
        {
            return;
        }
        //竞速射击挂点移动
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            // Arrow keys only record a direction; with no key pressed, the previous direction
            // stays in effect.
            SetRaceModeDir(false, false, false);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            SetRaceModeDir(false, false, true);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            SetRaceModeDir(false, true, false);
        }

        // While riding and not in the no-enter state, facing left slows the vehicle unless it is
        // blocked on the left, and facing right speeds it up unless it is blocked on the right;
        // each case clears the opposite block flag. Any other case gets normal speed. DownArrow
        // stores isRight as false, so it takes the slow-down path.
        if (!isRaceModeNoEnter && isOnVehicle)
        {
            if (!isRaceModeRight)
            {
                if (!vehicle.isColliderLeft)
                {
                    vehicle.isColliderRight = false;
                    vehicle.SetReduceSpeed();
                }
            }
            else
            {
                if (!vehicle.isColliderRight)
                {
                    vehicle.isColliderLeft = false;
                    vehicle.SetAddSpeed();
                }
            }
        }
        else
        {
            vehicle.SetNormalSpeed();
        }
    }

    /// <summary>
    /// Cleared for one second by SetDeliver; while it is false, the fly-shoot part of Update does
    /// nothing.
    /// </summary>
    private bool isCanFlyMove = true;
    /// <summary>
    /// Coroutine that drops the player onto the vehicle. The model is hidden by scaling it to zero,
    /// the player is placed 3 units above the vehicle and flyShootSpeed units further along z, and
    /// gravity and fly movement pause for 1 second before the model comes back in RaceRun. It needs
    /// vehicle to be set.
    /// </summary>
    public IEnumerator SetDeliver()
    {
        Vector3 bilaoOriLocalS = animator.transform.localScale;
        animator.transform.localScale = Vector3.zero;

        curTransform.position = new Vector3(curTransform.position.x, vehicle.thisTF.position.y + 3, curTransform.position.z + flyShootSpeed);
        isGravity = false;
        isCanFlyMove = false;
        yield return new WaitForSeconds(1f);
        animator.transform.localScale = bilaoOriLocalS;
        isGravity = true;
        isCanFlyMove = true;
        SetAnimation(PlayerStateType.RaceRun);
    }
    #endregion

    /// <summary>
    /// 设置记录坐标和速度的函数
    /// </summary>
    void UpdatePos()
    {
        // Runs after Move and CheckLockScene in the same frame, so the sample includes this
        // frame's controller movement and any clamp applied to it.
        curMoveV3 = curTransform.position - lastPositionV3;
        lastPositionV3 = curTransform.position;
    }

    /// <summary>
    /// 供其他角色获取当前角色的速度
    /// </summary>
    public Vector3 getMoveV3()
    {
        return curMoveV3;
    }

    #region 时间函数

    /// <summary>
    /// 时间函数
    /// </summary>
    public void Timetick()
    {
        // These timers have no floor and go negative; callers test them with > 0, so -3 behaves
        // like 0.
        curatkTime -= Time.deltaTime;
        backjumptime -= Time.deltaTime;
        curJumpAtkTime -= Time.deltaTime;
    }
    #endregion

    /// <summary>
    /// Write-only setter; reads go through the curSpeedZ field.
    /// </summary>
    public float CurSpeedZ
    {
        set
        {
            curSpeedZ = value;
        }
    }

    /// <summary>
    /// 获取当前的Y的速度
    /// </summary>
    public float CurSpeedY
    {
        // Read-only view of the vertical speed that Move integrates.
        get
        {
            return curSpeedY;
        }
    }

    /// <summary>
    /// 获取键盘输入
    /// </summary>
    private void getKey()
    {
        // Keyboard input only acts while the game is in GameRun.
        if (GameManager.Instance.gamestate != GameState.GameRun) { return; }

        if (Input.GetKeyDown(KeyCode.J))
        {
            SetAttack();
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {
            SetSkill(0);
        }

        // D takes priority over A when both are held; each held key sets the speed through SetMove
        // and feeds the double-tap rush detector through SetMoveControlDir.
        if (Input.GetKey(KeyCode.D))
        {
            SetMove(1);
            SetMoveControlDir(true, false);
        }
        else if (Input.GetKey(KeyCode.A))
        {
            SetMove(-1);
            SetMoveControlDir(false, true);
        }

        if (Input.GetKeyDown(KeyCode.W))
        {
            SetJump();
        }

        // The win pose triggers on key release, not on press.
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            SetAnimation(PlayerStateType.Win);
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            SetAttackQTEBoss();
        }
    }

    /// <summary>
    /// 更新角色的走路
    /// </summary>
    private void Move()
    {
        float moveMoment;
        // The horizontal step is speed times frame time; it is zeroed while movement is disabled
        // or under any special hold other than a wind pull.
        float moveDis = curSpeedZ * Time.deltaTime;
        if (!beMove || (curSpecialType != SpecialType.None && curSpecialType != SpecialType.Attract))
        {
            moveDis = 0;
        }

        if (moveDis != 0 && CurPlayerDeBuff.ContainsKey(AttackBuff.AttackSlowDown))
        {
            // The slow debuff scales the step by (1 - SlowDownSpeedValue); for example, 0.3 leaves
            // 70% of the distance.
            moveDis *= (1 - CurPlayerDeBuff[AttackBuff.AttackSlowDown].SlowDownSpeedValue);
        }

        // This term is added after the zeroing and the slow debuff, so the part scaled by
        // attractSpeedRate still moves the player while normal movement is blocked.
        moveDis += moveSpeed * attractSpeedRate * Time.deltaTime;

        //如果在空中才计算
        if ((!isGround) || curSpeedY > 0)
        {
            // With gravity off, as during the QTE lift, no vertical step is taken.
            if (isGravity)
            {
                // Gravity is integrated with the trapezoid rule: curSpeedY 10, curGravity 30 and
                // deltaTime 0.02 give nextSpeedY 9.4 and a rise of (9.4 + 10) / 2 * 0.02 = 0.194.
                nextSpeedY = curSpeedY - curGravity * Time.deltaTime;

                // Both directions are capped at ConstData.RoleMaxSpeeY, and the sign is kept.
                if (Mathf.Abs(nextSpeedY) > ConstData.RoleMaxSpeeY)
                {
                    if (nextSpeedY > 0)
                    {
                        nextSpeedY = ConstData.RoleMaxSpeeY;
                    }
                    else
                    {
                        nextSpeedY = -ConstData.RoleMaxSpeeY;
                    }
                }

                moveMoment = (nextSpeedY + curSpeedY) * 0.5f * Time.deltaTime;
            }
            else
            {
                moveMoment = 0;
            }

            // Airborne steps also include the jump drift jumpMoveZ.
            moveDis += jumpMoveZ * Time.deltaTime;
            moveControl.Move(new Vector3(0, moveMoment, moveDis));
            curSpeedY = nextSpeedY;
        }
        else
        {
            // On the ground, leftover downward speed is cleared so the next jump starts from zero.
            if (curSpeedY < 0) { curSpeedY = 0; }
            moveControl.Move(new Vector3(0, 0, moveDis));
        }

        // While pushing a box that does not need climbing, the box follows the player's x and
        // stays at the z offset that SetToSokoban recorded.
        if (SokobanBox != null && !SokobanBox.isNeedClimb && stateType == PlayerStateType.Sokoban)
        {
            SokobanBox.curTransform.position = new Vector3(curTransform.position.x, SokobanBox.curTransform.position.y, curTransform.position.z + distanceBetweenBoxAndPlayer);
        }
    }

    public void attackMove(float speed)
    {
        if (!beMove || curSpecialType != SpecialType.None) { return; }

        if (speed != 0 && CurPlayerDeBuff.ContainsKey(AttackBuff.AttackSlowDown))
        {
            speed *= (1 - CurPlayerDeBuff[AttackBuff.AttackSlowDown].SlowDownSpeedValue);
        }
    }

    /// <summary>
    /// 检测玩家是否在地面
    /// </summary>
    void isOnGround()
    {
        // Starts from CharacterController.isGrounded, then tries up to three short rays, each 0.15
        // units down: from the foot point, and from points one controller radius ahead and behind
        // in z. A hit on the ground, default, board, vehicle or shield layers counts as grounded,
        // so standing on a ledge edge still registers.
        isGround = moveControl.isGrounded;

        if (Physics.Raycast(groundPoint.position, Vector3.down, 0.15f, (int)ConstData.GroundLayerMask | (int)ConstData.DefaultLayerMask | (int)ConstData.BoardLayerMask | (int)ConstData.VehicleLayerMask | (int)ConstData.ShieldLayerMask))
        {
            isGround = true;
            return;
        }
        else
        {
            Vector3 checkGroundPointPos = groundPoint.position;
            checkGroundPointPos = new Vector3(checkGroundPointPos.x, groundPoint.position.y, groundPoint.position.z + characterControllerRadius);
            if (Physics.Raycast(checkGroundPointPos, Vector3.down, 0.15f, (int)ConstData.GroundLayerMask | (int)ConstData.DefaultLayerMask | (int)ConstData.BoardLayerMask | (int)ConstData.VehicleLayerMask | (int)ConstData.ShieldLayerMask))
            {
                isGround = true;
                return;
            }
            else
            {
                checkGroundPointPos = groundPoint.position;
                checkGroundPointPos = new Vector3(checkGroundPointPos.x, groundPoint.position.y, groundPoint.position.z - characterControllerRadius);
                if (Physics.Raycast(checkGroundPointPos, Vector3.down, 0.15f, (int)ConstData.GroundLayerMask | (int)ConstData.DefaultLayerMask | (int)ConstData.BoardLayerMask | (int)ConstData.VehicleLayerMask | (int)ConstData.ShieldLayerMask))
                {
                    isGround = true;
                    return;
                }
            }
        }
    }



    #region 动画部分
    /// <summary>
    /// 直接动作动作状态
    /// </summary>
    /// <param name="anima"></param>
    public void PlayAnimation(string anima)
    {
        // Plays from normalized time 0 on the default layer, without the CheckCanChageState gate
        // and without changing stateType.
        animator.Play(anima, -1, 0);
    }

    /// <summary>
    /// 设置动画
    /// </summary>
    /// <param name="type"></param>
    public void SetAnimation(string s, PlayerStateType Type)
    {
        // Overload that drives the Animator through an integer parameter named s instead of
        // playing a clip directly; it applies the same transition gate and combo reset as
        // SetAnimation(type).
        if (!CheckCanChageState(Type))
        {
            return;
        }

        stateType = Type;
        if (stateType == PlayerStateType.Move)
        {
            // Entering Move this way zeroes the WalkSpeed blend.
            animator.SetFloat("WalkSpeed", 0);
        }
        if (stateType != PlayerStateType.Attack)
        {
            willAttackI = 0;
            BeChangeAttackDir = false;
        }

        animator.SetInteger(s, (int)Type);
    }

    /// <summary>
    /// 下一段攻击(普通攻击:Trigger)
    /// </summary>
    public void nextAttack()
    {
        // Advances the ground combo, but only from Move or Attack. For example, with three attacks
        // and CurAttack 2, the increment reaches 3 and wraps both CurAttack and willAttackI to 0.
        if (stateType != PlayerStateType.Move && stateType != PlayerStateType.Attack)
        {
            return;
        }
        CurAttack++;
        if (CurAttack >= attacks.Length)
        {
            willAttackI = 0;
            CurAttack = 0;
        }
        curatkTime = AttackBreakTime;
        // willAttack stays set only while queued presses still exceed the step that has just
        // started.
        if (willAttackI <= CurAttack)
        {
            willAttack = false;
        }
        animator.SetInteger("NormalAttackI", CurAttack);
        SetAnimation("StateI", PlayerStateType.Attack);
        // Applies a turn that SetMove requested during the previous step, and flips the model's x
        // scale only when it disagrees with the new facing.
        if (BeChangeAttackDir)
        {
            if (ChangeAttackRight)
            {
                curTransform.rotation = Quaternion.LookRotation(Vector3.forward);
                if (animator.transform.localScale.x < 0)
                {
                    animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
                }

                isLookRight = true;
                SetGoldDiaJiaMirror();
            }
            else
            {
                curTransform.rotation = Quaternion.LookRotation(-Vector3.forward);
                if (animator.transform.localScale.x > 0)
                {
                    animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
                }

                isLookRight = false;
                SetGoldDiaJiaMirror();
            }
        }
    }
    #endregion

    #region 角色受伤
    /// <summary>
    /// 当前状态是否可以受到攻击
    /// </summary>
    private bool CheckCanReceiveAttack()
    {
        // Immune states: finishing moves, wake-up, win, revive, entry, death, QTE, skills, jump
        // attacks and back jumps, plus the BindDrop and BindOver clips.
        if (stateType == PlayerStateType.FatalSkill || stateType == PlayerStateType.WakeUp
            || stateType == PlayerStateType.Win || stateType == PlayerStateType.Relive
            || stateType == PlayerStateType.ComeIn || stateType == PlayerStateType.Dead || beDead()
            || stateType == PlayerStateType.QTE || stateType == PlayerStateType.Skill
            || stateType == PlayerStateType.JumpAttack || stateType == PlayerStateType.BackJump
            || animaInfo.IsName("BindDrop") || animaInfo.IsName("BindOver"))
        {
            return false;
        }

        if (stateType == PlayerStateType.ClimbWall)
        {
            return false;
        }

        if (stateType == PlayerStateType.Adsorption)
        {
            return false;
        }

        // Pet mode and the invincibility flag both block all damage.
        if (LevelManger.Instance.CurIsUsePet || isInvincible)
        {
            return false; //宠物无敌
        }

        if (animaInfo.IsName("BindDivorce"))
        {
            return false; //不可被打断（GiJiLa进来时）
        }

        // In the first chapter (savePassChapterI below 1), damage stops once health is at 80% of
        // max or lower; with HP 1000, hits are ignored at 800 and below. Hits are also ignored
        // when the current hero is not owned or the game is already lost.
        if ((DataManager.Instance.savePassChapterI < 1 && curHp <= 0.8f * HP) || (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave || GameManager.Instance.gamestate == GameState.Failed))
        {
            return false; //一关引导时，小于0.8血量不会造成伤害
        }
        return true;
    }
    /// <summary>
    /// 收到伤害后降血，（敌人可能有别的攻击属性例如减速）
    /// </summary>
    /// <param name="attackParam"></param>
    public override void ReceiveAttack(AttackParam attackParam, SpecialAttack specialAttack = null)
    {
        if (!CheckCanReceiveAttack())
        {
            return;
        }

        //确定角色是否触发了闪避技能
        if (BeDodgeAttack())
        {
            // A successful dodge roll cancels only plain hits and shows the Miss popup; special
            // attacks such as ice or stun carry on even when the roll succeeds.
            if (specialAttack == null || specialAttack.type == SpecialType.None)
            {
                DataManager.Instance.UIPool.SetSpawn(DataManager.Instance.TipsPrefab, this.transform.position + UIStart.instance.transform.position, Quaternion.identity).GetComponent<Miss>().SetInit();
                return;
            }
        }

        // A pet shield takes the whole hit. If its life goes negative, the overflow comes out of
        // health: shield life 30 and damage 50 leave -20, so curHp drops by 20. During BindStart,
        // health is not reduced.
        if (petShield != null)
        {
            //降血
            petShield.curLife -= attackParam.damage;

            petShield.SetPlayHitAc(false);

            //自定盾血量为0消失
            if (petShield.curLife <= 0)
            {
                if (curSpecialType != SpecialType.BindStart)
                {
                    curHp = curHp + petShield.curLife;
                }
                petShield.SetPlayHitAc(true);
                petShield.gameObject.SetActive(false);
            }
        }
        else
        {
            if (curSpecialType != SpecialType.BindStart)
            {
                curHp -= attackParam.damage;
            }
        }

        // Racing levels cancel knockback, so no hurt push happens there.
        if (DataManager.Instance.selectChapterI >= 0 && LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].IsRacingMode)
        {
            attackParam.force = Vector3.zero;
        }
        DataManager.Instance.UIPool.SetSpawn(DataManager.Instance.getHurtPrefab, this.transform.position + UIStart.instance.transform.position, Quaternion.identity).GetComponent<GetHurt>().SetImaNum((int)attackParam.damage);

        // Zero health kills at once, except while being bitten or bound; a bind decides death when
        // it ends (see SetBind).
        if (curHp <= 0)
        {
            if (curSpecialType != SpecialType.BeBitten && curSpecialType != SpecialType.Bind)
            {
                SetDead(true);
            }
        }
        else
        {
            // While controlled, only health changes; no debuff or reaction is applied.
            if (stateType == PlayerStateType.Controlled)  //假如角色正在劫持状态就退出
            {
                return;
            }

            //buff设置，播放对应的伤害
            if (attackParam.attackbuff != AttackBuff.AttackBuffNull && attackParam.buffLevel != 0)
            {
                // A debuff applies only when the attack carries one at a non-zero level.
                setDebuff(attackParam.buffLevel, attackParam.attackbuff);
            }

            if (CheckStateCanBeChange(attackParam, specialAttack))
            {
                // Any current special hold other than BindStart is removed first, which also
                // returns to Move, before the new reaction is chosen.
                if (curSpecialType != SpecialType.None && curSpecialType != SpecialType.BindStart)
                {
                    RemoveSpecialAttack();
                }

                // Special attacks are ignored in pet mode and fall through to the normal hurt
                // reaction.
                if (specialAttack != null && specialAttack.type != SpecialType.None && !LevelManger.Instance.CurIsUsePet)
                {
                    SetSpecialAttack(specialAttack);
                }
                else
                {
                    // Knockback along z picks the hurt clip: below FlyHurtForce plays Hurt1, below
                    // FlyRollHurtForce plays Hurt2, and anything else plays Hurt3. With thresholds
                    // 5 and 10, a force.z of -7 gives curHurtI 1.
                    if (Mathf.Abs(attackParam.force.z) < FlyHurtForce)
                    {
                        curHurtI = 0;
                    }
                    else if (Mathf.Abs(attackParam.force.z) < FlyRollHurtForce)
                    {
                        curHurtI = 1;
                    }
                    else
                    {
                        curHurtI = 2;
                    }

                    // A hurt reaction needs non-zero z force, and curHurtI must be set first
                    // because CheckCanBeHurt reads it.
                    if (CheckCanBeHurt() && Mathf.Abs(attackParam.force.z) > 0f)
                    {
                        Instance.jumpCount = 0;
                        // Medium and heavy hits also reset the air and ground combos and any
                        // pending back-jump attack.
                        if (curHurtI == 1 || curHurtI == 2)
                        {
                            Instance.jumpCount = 0;
                            Instance.CurJumpAttack = 0;
                            BeBackAttack = false;
                            CurAttack = 0;
                        }

                        // From Move, the hurt is entered through the HurtI and StateI animator
                        // parameters instead of by playing the clip directly.
                        if (stateType == PlayerStateType.Move)
                        {
                            animator.SetInteger("HurtI", curHurtI);
                            SetAnimation("StateI", PlayerStateType.Hurt);
                        }
                        else
                        {
                            SetAnimation(PlayerStateType.Hurt);
                        }

                        // The hit's force becomes the knockback speed and the vertical speed.
                        AddForce(attackParam.force);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 当前状态是否可以被切换
    /// </summary>
    /// <param name="?"></param>
    /// <returns></returns>
    private bool CheckStateCanBeChange(AttackParam ap, SpecialAttack type)
    {
        // Decides whether a hit may replace a current special hold. Ice, bite and bind never can.
        // Stun can only when the damage reaches FlyRollHurtForce. A wind pull can except in its
        // WindMiddle phase. BindStart can only when the new attack is itself a Bind.
        switch (curSpecialType)
        {
            case SpecialType.Ice:
                return false;
            case SpecialType.BeBitten:
                return false;
            case SpecialType.Stun:
                if (ap.damage < FlyRollHurtForce)
                {
                    return false;
                }
                return true;
            case SpecialType.Bind:
                return false;
            case SpecialType.Attract:
                if (stateType == PlayerStateType.WindAttract && animaInfo.IsName("WindMiddle"))
                {
                    return false;
                }
                return true;
            case SpecialType.BindStart:
                if (type != null && type.type == SpecialType.Bind)
                {
                    return true;
                }
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// 判断当前状态是否能显示伤害动作
    /// </summary>
    /// <returns></returns>
    private bool CheckCanBeHurt()
    {
        // A shield or a rush attack suppresses hurt clips. Otherwise a light hit cannot restart
        // while any Hurt plays, and a medium or heavy hit only refuses to restart its own clip.
        if (petShield != null)
        {
            return false;
        }

        if (stateType == PlayerStateType.RushAttack)
        {
            return false;
        }

        switch (curHurtI)
        {
            case 0:
                if (stateType == PlayerStateType.Hurt)
                {
                    return false;
                }
                break;
            case 1:
                if (stateType == PlayerStateType.Hurt && animaInfo.IsName("Hurt2"))
                {
                    return false;
                }
                break;
            case 2:
                if (stateType == PlayerStateType.Hurt && animaInfo.IsName("Hurt3"))
                {
                    return false;
                }
                break;
            default:
                break;
        }
        return true;
    }

    /// <summary>
    /// 设置特殊攻击卡住动作
    /// </summary>
    private void SetSpecialAttack(SpecialAttack specialAttack)
    {
        // The attack is stored first, so SetCorrespondingState and GetSpeedAdd read its continueTm
        // and click tiers.
        curSpecialAttack = specialAttack;
        switch (curSpecialAttack.type)
        {
            case SpecialType.Ice:
                // The freeze is skipped for the hero at index 1: the attack is stored, but
                // curSpecialType stays as it was.
                if (DataManager.Instance.curPlayerI == 1)
                {
                    return;
                }

                // Freezing shows the ice pieces, doubles drag and gravity, stops the body
                // animator, lets enemies ignore their cooldowns and shows the struggle prompt; the
                // shake animator starts at speed 0 and is sped up by mashing.
                for (int i = 0; i < IceBody.Length; i++)
                {
                    IceBody[i].gameObject.SetActive(true);
                }
                curDrag = 2 * drag;
                curGravity = 2 * gravity;
                animator.speed = 0;
                LevelManger.Instance.SetEnemyIgnoreCd(true);
                curSpecialType = SpecialType.Ice;
                IceShakeAnimator.enabled = true;
                IceShakeAnimator.speed = 0;
                curSpecialStateContinueTm = specialAttack.continueTm;


                SoundManager.self.SetEffectAC(beIceAudioClip);
                //3D UI激活
                Singleton<UIManager>.mInstance.panelGame.SetStruggleTip(true);
                break;

            case SpecialType.Stun:
                curSpecialType = SpecialType.Stun;
                SetAnimation(PlayerStateType.Stun);
                curSpecialStateContinueTm = specialAttack.continueTm;
                Instance.jumpCount = 0;
                break;
            // A bind keeps the current animation; only the effect, the timer and the click counter
            // change.
            case SpecialType.Bind:
                curSpecialType = SpecialType.Bind;
                if (BindObjEffect)
                {
                    BindObjEffect.SetActive(true);
                }
                curSpecialStateContinueTm = specialAttack.continueTm;
                CurMaxClickNum = 0;
                isPlayerDivorce = false;
                break;
            case SpecialType.BeBitten:
                curSpecialType = SpecialType.BeBitten;
                SetAnimation(PlayerStateType.BeBitten);
                curSpecialStateContinueTm = specialAttack.continueTm;
                // Turns toward the biter: right when the biter's z is greater than the player's.
                ChangeRotation(curSpecialAttack.specialObj.transform.position.z > curTransform.position.z);
                CurMaxClickNum = 0;
                Instance.jumpCount = 0;
                break;
            case SpecialType.Attract:
                curSpecialType = SpecialType.Attract;
                SetAnimation(PlayerStateType.WindAttract);
                curSpecialStateContinueTm = specialAttack.continueTm;
                Instance.jumpCount = 0;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Clears the hold and then asks for Move, which still goes through the CheckCanChageState
    /// gate.
    /// </summary>
    public void RemoveSpecialAttack()
    {
        InitSpecialAttack();
        SetAnimation(PlayerStateType.Move);
    }

    public void InitSpecialAttack()
    {
        // Undoes what SetSpecialAttack changed for the current type, then always clears the type,
        // the timer and the click count. Ending a wind pull puts the player at the pulling
        // object's position.
        switch (curSpecialType)
        {
            case SpecialType.Ice:
                for (int i = 0; i < IceBody.Length; i++)
                {
                    IceBody[i].gameObject.SetActive(false);
                }
                curDrag = drag;
                curGravity = gravity;
                animator.speed = 1;
                LevelManger.Instance.SetEnemyIgnoreCd(false);
                IceShakeAnimator.enabled = false;
                IceShakeAnimator.speed = 0;
                SoundManager.self.SetEffectAC(removeIceAudioClip);
                Singleton<UIManager>.mInstance.panelGame.SetStruggleTip(false);
                jumpCount = 0;
                break;
            case SpecialType.Stun:
                break;
            case SpecialType.Bind:
                if (BindObjEffect)
                {
                    BindObjEffect.SetActive(false);
                }
                ChangeRotation(true);
                break;
            case SpecialType.Attract:
                CameraManager.Instance.SetStopCamera(false);
                ChangeRotation(true);
                curTransform.position = curSpecialAttack.specialObj.transform.position;
                break;

            default: break;
        }
        curSpecialType = SpecialType.None;
        curSpecialStateContinueTm = 0;
        CurMaxClickNum = 0;
    }

    /// <summary>
    /// Stores the grabbing transform. For a parabola it also saves the current position in
    /// SpecialTypeOriPos, which SetDead and SetPlayerGiJiLaDivorce later return to, and shows
    /// ParabolaMoveTF.
    /// </summary>
    public void SetPlayerMoveToMonsterMouth(bool isParabola, Transform speacialObj)
    {
        gijiela = speacialObj;
        if (isParabola)
        {
            this.SpecialTypeOriPos = curTransform.position;
            ParabolaMoveTF.gameObject.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// 监测玩家的脚下地板
    /// </summary>
    private void checkBoard()
    {
        // 监测额外的判断条件
        if (isGround && Physics.Raycast(groundPoint.position, Vector3.down, out hitinfo, 0.8f, (int)ConstData.GroundLayerMask))
        {
            // GroundBoard is looked up only when the collider under the feet changes, so
            // GetComponent is not repeated every frame; curGroundBoard is null when that ground
            // has no GroundBoard.
            if (curGroundBoard == null || curGroundBoard.gameObject != hitinfo.collider.gameObject)
            {
                curGroundBoard = hitinfo.collider.gameObject.GetComponent<GroundBoard>();
            }
        }

        // The forward box probe runs every normal-mode frame after the floor check.
        SetSokoban();
    }

    /// <summary>
    /// 检测角色是否在飞机的上面,是的话飞机产生速度交互
    /// </summary>
    private void CheckVehicle()
    {
        // 监测额外的判断条件
        if (Physics.Raycast(groundPoint.position, Vector3.down, out hitinfo, 0.15f, (int)ConstData.VehicleLayerMask))
        {
            // On first contact with the vehicle layer, the player adopts Vehicle.Instance, lets it
            // move and aligns with its z. Later frames only refresh isOnVehicle, and vehicle stays
            // set after the player leaves it.
            isOnVehicle = true;

            if (vehicle == null)
            {
                vehicle = Vehicle.Instance;
                vehicle.SetCanMove();
                Vector3 vehiclePos = curTransform.position;
                vehiclePos.z = vehicle.transform.position.z;
                curTransform.position = vehiclePos;
            }
        }
        else
        {
            isOnVehicle = false;
        }
    }

    /// <summary>
    /// 检测是否在桥上
    /// </summary>
    private void CheckOnBridge()
    {
        // 监测额外的判断条件
        if (Physics.Raycast(groundPoint.position, Vector3.down, out hitinfo, 0.15f, (int)ConstData.BridgeLayerMask))
        {
            // Refreshed each fly-shoot frame from a 0.15 unit ray on the bridge layer; Update uses
            // it to decide whether a grounded player is pinned to the vehicle.
            isOnBridge = true;
        }
        else
        {
            isOnBridge = false;
        }
    }

    #region 事件监听(触发条件)
    /// <summary>
    /// 技能动作
    /// </summary>
    /// <param name="skill"></param>
    public bool SetSkill(int skill)
    {
        // Skills are blocked when the player is dead, under a special hold, unable to move, or
        // after a win.
        if (beDead() || curSpecialType != SpecialType.None || !beMove || GameManager.Instance.gamestate == GameState.Win)
        {
            return false;
        }

        //增加跳跃中到的时候按Y可以使用技能及攻击的效果
        if (stateType == PlayerStateType.Move || stateType == PlayerStateType.Jump || stateType == PlayerStateType.Attack
            || stateType == PlayerStateType.Hurt || skill > 2)
        {
            // An index above 2 is accepted from any state that passes the guard; indices 0 to 2
            // only from Move, Jump, Attack or Hurt. The jump count is reset.
            CurSkill = getPetSkillId(skill);
            jumpCount = 0;
            // Skills flagged isSetPetSkillWhenStart start the pet's skill instead of playing the
            // Skill clip here.
            if (skills[CurSkill].isSetPetSkillWhenStart)
            {
                Pet.Instance.SetSkillStart();
            }
            else
            {
                SetAnimation(PlayerStateType.Skill);
            }
            return true;
        }
        return false;
    }

    public void SetPetSkill()
    {
        // Enters Skill and, unless the skill waits for a pet Q start, asks PlayerManager to run
        // the matching pet skill with its index and direction.
        SetAnimation(PlayerStateType.Skill);

        if (!skills[CurSkill].isPetQStart)
        {
            PlayerManager.Instance.SetWithPetSkill(skills[CurSkill].petSkillIndex, skills[CurSkill].petDir, skills[CurSkill].isPetQStart);
        }
    }

    private int getPetSkillId(int id)
    {

        // Only id 2 is remapped: the first skill from index 2 onward that starts with a pet and
        // belongs to the current pet (curPetI as PetType) is used. For example, with pet 1 and
        // only skill 4 matching, 4 is returned; otherwise the id is kept.
        if (id == 2)
        {
            for (int i = id; i < skills.Length; i++)
            {
                if (skills[i].isSetPetSkillWhenStart && skills[i].petType == (PetType)DataManager.Instance.curPetI)
                {
                    return i;
                }
            }
        }

        return id;
    }

    /// <summary>
    /// 绝技发动
    /// </summary>
    public void SetFatalSkill()
    {
        if (beDead() || curSpecialType != SpecialType.None || !beMove || GameManager.Instance.gamestate == GameState.Win)
        {
            return;
        }

        // Allowed from Move, Jump or ComeIn. It spends the whole dodge gauge and the random
        // finisher chance, and counts the use on the level.
        if (stateType == PlayerStateType.Move || stateType == PlayerStateType.Jump || stateType == PlayerStateType.ComeIn)
        {
            //重置
            LevelManger.Instance.CurDodgeRate = 0;
            useFatalOnRate = false;
            jumpCount = 0;
            SetAnimation(PlayerStateType.FatalSkill);
            LevelManger.Instance.KOCounts++;
            LevelManger.Instance.curLevelUseFatalSkillCnt++;
            //成功释放闪避技能_终结
            LevelManger.Instance.isCurUseFatalSkill = true;
        }
    }

    /// <summary>
    /// 跳跃事件
    /// </summary>
    public void SetJump()
    {
        if (beDead() || curSpecialType != SpecialType.None || !beMove)
        {
            return;
        }

        // Attack is a jump state only while a direction is held; otherwise jump during Attack
        // becomes the back jump below.
        if (stateType == PlayerStateType.Move || stateType == PlayerStateType.Stand || stateType == PlayerStateType.RaceRun
                || stateType == PlayerStateType.Jump || stateType == PlayerStateType.Shoot || stateType == PlayerStateType.RunShoot
                || (stateType == PlayerStateType.Attack && (bePointMoveRight || bePointMoveLeft)) || stateType == PlayerStateType.Sokoban)
        {
            //重置跳跃计数器
            if (jumpCount < 2)
            {
                // Two jumps at most. The first needs the ground, and jumpCount goes from 0 to 1
                // before SetAnimation(Jump), so the Jump case plays JumpUp1 rather than JumpFly0.
                AfterJumpAttack = false;
                if (jumpCount < 1)
                {
                    if (isGround)
                    {
                        jumpCount++;
                        SetAnimation(PlayerStateType.Jump);
                    }
                }
                else
                {
                    // The second jump is only queued, through isNextJump, from JumpUp1, or from
                    // JumpFly0 when the player is high enough for an air attack.
                    if (animaInfo.IsName("JumpUp1") || (animaInfo.IsName("JumpFly0") && IsCanJumpAttack()))
                    {
                        isNextJump = true;
                    }
                }

                // A jump at count 1 re-tests every tracked enemy's dodge radius.
                if (jumpCount == 1)
                {
                    SetDodgeAction(true);
                }

                // Jumping always lets go of a pushed box.
                SetRemoveSokobanBox();
            }
        }
        else if (stateType == PlayerStateType.Attack)
        {
            // Jump during a stationary attack cancels the combo into a back jump, which also
            // starts the dodge check.
            CurAttack = 0;
            SetAnimation(PlayerStateType.BackJump);
            SetDodgeAction(true);
        }
        else if (stateType == PlayerStateType.BackJump)
        {
            // During a back jump, holding the direction opposite the facing queues another back
            // jump instead of the back attack.
            if ((bePointMoveLeft && transform.forward.z > 0) || ((bePointMoveRight && transform.forward.z < 0)))
            {
                //后跳盘跳下一个动作
                willBeBackJump = true;
                BeBackAttack = false;
            }
        }
    }

    /// <summary>
    /// 攻击事件
    /// </summary>
    public void SetAttack()
    {
        if (beDead() || !beMove)
        {
            return;
        }

        if (curSpecialType != SpecialType.None)
        {
            return;
        }

        // Ground attacks start only while the Move clip is actually playing, not during a
        // transition.
        if (stateType == PlayerStateType.Move && animaInfo.IsName("Move") )
        {
            // RushAttackTime above zero turns the press into a rush attack; it is then set to -1
            // to use it up.
            if (RushAttackTime > 0)
            {
                //切换到冲刺攻击
                SetAnimation(PlayerStateType.RushAttack);
                RushAttackTime = -1;
            }
            else
            {
                // Combo chaining: inside the curatkTime window the next step is used if one
                // exists, otherwise the chain restarts. With three attacks, a press at step 1
                // inside the window gives step 2, and a press at step 2 wraps to 0.
                if (curatkTime > 0 && CurAttack + 1 < attacks.Length)
                {
                    CurAttack++;
                    curatkTime = AttackBreakTime;
                }
                else
                {
                    CurAttack = 0;
                    curatkTime = AttackBreakTime;
                }

                animator.SetInteger("NormalAttackI", CurAttack);
                SetAnimation("StateI", PlayerStateType.Attack);
            }
        }
        else if (stateType == PlayerStateType.Attack)
        {
            // Presses during an attack are buffered for nextAttack.
            willAttack = true;
            willAttackI++;
            if (willAttackI >= attacks.Length)
            {
                willAttackI = attacks.Length - 1;
            }
        }
        else if (stateType == PlayerStateType.Jump)
        {
            //判断一下跳击时的动作，使用左右键就可以改变bool值，发动的动作都是一样的
            if (IsCanJumpAttack())
            {
                // The air combo works the same way with curJumpAtkTime and Jumpattacks, and it
                // requires enough height above the ground (IsCanJumpAttack).
                if (curJumpAtkTime > 0 && CurJumpAttack + 1 < Jumpattacks.Length)
                {
                    CurJumpAttack++;
                }
                else
                {
                    CurJumpAttack = 0;
                }

                curJumpAtkTime = AttackBreakTime;
                SetAnimation(PlayerStateType.JumpAttack);
            }
        }
        else if (stateType == PlayerStateType.JumpAttack)
        {
            if (CurJumpAttack + 1 < Jumpattacks.Length)
            {
                willJumpAttack = true;
            }
            else
            {
                willJumpAttack = false;
            }
        }
        else if (stateType == PlayerStateType.BackJump)
        {
            // Attack during a back jump chooses the back attack and cancels a queued second back
            // jump.
            BeBackAttack = true;
            willBeBackJump = false;
        }
    }

    /// <summary>
    /// 玩家移动的事件
    /// </summary>
    /// <param name="dir"></param>
    public void SetMove(float dir)
    {
        // MovekeyDir is stored before any guard, so getIsJumpFront sees the latest key even when
        // movement is blocked.
        MovekeyDir = dir;
        if (beDead() || ((curSpecialType != SpecialType.None && curSpecialType != SpecialType.Attract) || !beMove))
        {
            curSpeedZ = 0;
            return;
        }

        // During Attack or Skill the key does not move the player; it only records a requested
        // turn for the next combo step.
        if (stateType == PlayerStateType.Attack || stateType == PlayerStateType.Skill)
        {
            if ((dir < 0 && curTransform.forward.z > 0))
            {
                BeChangeAttackDir = true;
                ChangeAttackRight = false;
            }
            else if (dir > 0 && curTransform.forward.z < 0)
            {
                BeChangeAttackDir = true;
                ChangeAttackRight = true;
            }
            else
            {
                BeChangeAttackDir = false;
                ChangeAttackRight = false;
            }

            if (stateType == PlayerStateType.Skill)
            {
                curSpeedZ = 0;
                isSkillEnter = true;
            }
        }
        else if (stateType == PlayerStateType.JumpAttack && CurJumpAttack < Jumpattacks.Length - 1)
        {
            // During an air combo with steps left, the key turns the player at once and stops
            // horizontal speed.
            if (dir < 0)
            {
                curTransform.rotation = Quaternion.LookRotation(-Vector3.forward);

                if (animator.transform.localScale.x > 0)
                {
                    animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
                }

                isLookRight = false;
                SetGoldDiaJiaMirror();
            }
            else
            {
                curTransform.rotation = Quaternion.LookRotation(Vector3.forward);

                if (animator.transform.localScale.x < 0)
                {
                    animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
                }

                isLookRight = true;
                SetGoldDiaJiaMirror();
            }

            curSpeedZ = 0;
        }
        else if (!LevelManger.Instance.CurIsUsePet && animaInfo.IsName("Skill" + CurSkill + "Middle") && skills[CurSkill].MidSkill.isCanMove)
        {
            // In the middle part of a skill that allows movement, the player moves at
            // moveSkillSpeed in the key direction without turning.
            if (dir < 0)
            {
                curSpeedZ = -moveSkillSpeed;
            }
            else
            {
                curSpeedZ = moveSkillSpeed;
            }
        }
        else if ((stateType == PlayerStateType.Move && animaInfo.IsName("Move")) ||
            (stateType == PlayerStateType.RunShoot || stateType == PlayerStateType.ShowTime ||
             ((stateType == PlayerStateType.Jump) && (jumpCount != 2 && !isGround) || (stateType == PlayerStateType.JumpShoot) ||
              (stateType == PlayerStateType.WindAttract && !animaInfo.IsName("WindMiddle"))
             )
            ))
        {
            // Normal running sets the speed from the move mode (moveSpeed for RunMode, walkSpeed
            // otherwise) and turns toward the key. This covers Move, RunShoot, ShowTime, an
            // airborne Jump before the second jump, JumpShoot and a wind pull outside WindMiddle.
            if (dir < 0)
            {
                isRun = true;
                curSpeedZ = moveMode == PlayerMoveMode.RunMode ? -moveSpeed : -walkSpeed;
                ChangeRotation(false);

            }
            else
            {
                isRun = true;
                curSpeedZ = moveMode == PlayerMoveMode.RunMode ? moveSpeed : walkSpeed;
                ChangeRotation(true);
            }
        }
        else if (stateType == PlayerStateType.Sokoban)
        {
            // While pushing, the key along the facing walks the box forward; the opposite key
            // turns around, drops the box and returns to Move.
            if (curTransform.forward.z > 0)
            {
                if (dir > 0)
                {
                    isRun = true;
                    curSpeedZ = walkSpeed;
                }
                else
                {
                    ChangeRotation(false);
                    SetRemoveSokobanBox();
                    SetAnimation(PlayerStateType.Move);
                }

            }
            else
            {
                if (dir < 0)
                {
                    isRun = true;
                    curSpeedZ = -walkSpeed;
                }
                else
                {
                    ChangeRotation(true);
                    SetRemoveSokobanBox();
                    SetAnimation(PlayerStateType.Move);
                }

            }

        }
        else if (stateType == PlayerStateType.ClimbWall)
        {
            isRun = false;
            curSpeedZ = 0f;
        }
        else
        {
            // Any other state stops horizontal speed.
            curSpeedZ = 0;
        }
    }

    /// <summary>
    /// 玩家反转
    /// </summary>
    /// <param name="isRight"></param>
    public void ChangeRotation(bool isRight)
    {
        // Turning toward the side already faced while isToSokoban is set starts box pushing, and
        // turning away clears the flag. Facing is stored both in the rotation and in the sign of
        // the model's x scale, which is flipped only when it disagrees.
        if (isRight)
        {
            if (isLookRight)
            {
                if (isToSokoban)
                {
                    SetToSokoban();
                }
            }
            else
            {
                if (isToSokoban)
                {
                    isToSokoban = false;
                }
            }

            curTransform.rotation = Quaternion.LookRotation(Vector3.forward);
            isLookRight = true;

            SetGoldDiaJiaMirror();

            if (animator.transform.localScale.x < 0)
            {
                animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
            }
        }
        else
        {
            if (!isLookRight)
            {
                if (isToSokoban)
                {
                    SetToSokoban();
                }
            }
            else
            {
                if (isToSokoban)
                {
                    isToSokoban = false;
                }
            }

            curTransform.rotation = Quaternion.LookRotation(-Vector3.forward);
            isLookRight = false;

            SetGoldDiaJiaMirror();

            if (animator.transform.localScale.x > 0)
            {
                animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
            }
        }
    }

    /// <summary>
    /// 设置玩家
    /// </summary>
    /// <param name="left"></param>
    /// <param name="right"></param>
    public void SetMoveControlDir(bool right, bool left)
    {
        // The first argument works out to left or right: with neither held it is false, so the
        // rush detector sees a release only when no side is held.
        SetRushAttackTm(left ? true : (!right && left) ? false : right, left);
        bePointMoveLeft = left;
        bePointMoveRight = right;
    }

    /// <summary>
    /// 玩家的持续移动
    /// </summary>
    /// <param name="dir"></param>
    /// <param name="speed"></param>
    public override void AddForce(Vector3 dir)
    {
        // Overwrites instead of adding: the z part becomes knockback speed for DoForceMove and the
        // y part becomes the vertical speed used by Move.
        curForceZ = dir.z;
        curSpeedY = dir.y;
    }

    /// <summary>
    /// 匀速移动
    /// </summary>
    public override void ConstSpeedMove()
    {
        // Knockback is zeroed while the player cannot move or is under a special hold.
        if (!beMove || curSpecialType != SpecialType.None) { curForceZ = 0; }

        // The slow debuff scales curForceZ itself, not just this frame's step, so each call
        // applies it again: 10 with 0.3 becomes 7, then 4.9.
        if (curForceZ != 0 && CurPlayerDeBuff.ContainsKey(AttackBuff.AttackSlowDown))
        {
            curForceZ *= (1 - CurPlayerDeBuff[AttackBuff.AttackSlowDown].SlowDownSpeedValue);
        }

        moveControl.Move(new Vector3(0, curSpeedY * Time.deltaTime, curForceZ * Time.deltaTime));
    }

    public override void DoForceMove()
    {
        // Knockback decays toward zero by curDrag per second and moves by the trapezoid average.
        // 10 with drag 20 and deltaTime 0.05 gives 9 and a step of 0.475. At 0.5 or less it snaps
        // to 0, and the doubled drag while frozen stops pushes sooner.
        if (Mathf.Abs(curForceZ) > 0.5f)
        {
            float tempspeedZ;
            if (curForceZ > 0)
            {
                tempspeedZ = curForceZ - curDrag * Time.deltaTime;
            }
            else
            {
                tempspeedZ = curForceZ + curDrag * Time.deltaTime;
            }

            float moveDis = (tempspeedZ + curForceZ) * 0.5f * Time.deltaTime;

            if (moveDis != 0 && CurPlayerDeBuff.ContainsKey(AttackBuff.AttackSlowDown))
            {
                moveDis *= (1 - CurPlayerDeBuff[AttackBuff.AttackSlowDown].SlowDownSpeedValue);
            }

            curForceZ = tempspeedZ;

            // The speed still decays while movement is blocked; only the move itself is skipped.
            if (beMove && curSpecialType == SpecialType.None)
            {
                moveControl.Move(Vector3.forward.normalized * moveDis);
            }
        }
        else
        {
            curForceZ = 0.0f;
        }
    }

    public void ClimbTheWall(Vector3 moveSpeed)
    {
        // The given vector is per second and is scaled by frame time here.
        moveControl.Move(moveSpeed * Time.deltaTime);
    }
    #endregion

    #region 情况改变函数
    /// <summary>
    /// 设置初始化
    /// </summary>
    void SetInit()
    {
        // Appointed roles override save data. Otherwise pet mode takes level and stage from the
        // current pet and weapon values from the current hero's equipped weapon, while hero mode
        // reads everything from the hero's save.
        if (LevelManger.Instance.isUseAppointRole)
        {
            //自定义人物
            RoleID = LevelManger.Instance.AppointRolePropertys.RoleID;
            level = LevelManger.Instance.AppointRolePropertys.level;
            weaponID = LevelManger.Instance.AppointRolePropertys.weaponID;
            roleStageI = LevelManger.Instance.AppointRolePropertys.roleStageI;
            weaponLv = LevelManger.Instance.AppointRolePropertys.weaponLv;
            weaponStageI = LevelManger.Instance.AppointRolePropertys.weaponStageI;
        }
        else
        {
            if (LevelManger.Instance.CurIsUsePet)
            {
                RoleID = DataManager.Instance.curPetI;
                level = (int)DataManager.Instance._savePets[RoleID].petLevel;
                roleStageI = (int)DataManager.Instance._savePets[RoleID].petStageI;
                weaponLv = (int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponLevel;
                weaponStageI = (int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponStageI;
            }
            else
            {
                RoleID = DataManager.Instance.curPlayerI;
                level = (int)DataManager.Instance._savePlayers[RoleID].level;
                weaponID = (int)DataManager.Instance._savePlayers[RoleID].weaponI;
                roleStageI = (int)DataManager.Instance._savePlayers[RoleID].stageI;
                weaponLv = (int)DataManager.Instance._savePlayers[RoleID].saveWeapons[weaponID].weaponLevel;
                weaponStageI = (int)DataManager.Instance._savePlayers[RoleID].saveWeapons[weaponID].weaponStageI;
            }
        }

        //设置主角的处决技方式
        if (!LevelManger.Instance.CurIsUsePet)
        {
            // Only heroes get a finishing style, always the first entry of KOSkills.
            curKOSkill = KOSkills[0];
        }

        // ReadData must run before HP is set, because it computes HpBase.
        ReadData();
        //设置血量，重置血量
        HP = HpBase;
        curHp = HP;

        // Resets the run state so SetRelive can reuse this method; leastHpEnemies is created here,
        // so GetLeastHpEnemy needs SetInit to have run first.
        beMove = true;
        isDead = false;
        CurDodgeEnemyInfos.Clear();
        curAttackCnt = 0;
        leastHpEnemies = new List<Enemy>();
        kickTarget = null;
        CurMoveState = MoveState.Idle;
        curSpecialType = SpecialType.None;
        // Every init faces the player right and fixes the model's x scale to match.
        ChangeRotation(true);
        SetWeapon();
        if (!BeSpecialPlayerOnPet)
        {
            SetShowSword(true);
        }
    }

    /// <summary>
    /// 装备武器
    /// </summary>
    private void SetWeapon()
    {
        // Shows only the sword model whose index equals the current hero's equipped weapon.
        for (int i = 0; i < SwordTfs.Length; i++)
        {
            if (i == DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI)
            {
                SwordTfs[i].gameObject.SetActive(true);
            }
            else
            {
                SwordTfs[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 读取当前数据
    /// </summary>
    private void ReadData()
    {
        // Stat order: base values from the hero row (in pet mode the hero's row plus the pet's own
        // move speed), then hallow percentages, the equipped weapon, owned pets, the pet-mode
        // share of the pet's stats, and finally the chapter's strong multiplier over everything.
        roleAiID = !LevelManger.Instance.CurIsUsePet ? (int)roleType : (int)petType;
        if (LevelManger.Instance.CurIsUsePet)
        {
            HpBase = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].life;
            AttackBase = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].atk;
            CritRate = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].critRate;
            CritDamage = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].critDamage;
            moveSpeed = ConfigData.Instance().petConfigData[roleAiID][level].moveSpeed;     //宠物自己的移动速度
        }
        else
        {
            HpBase = ConfigData.Instance().roleConfigData[roleAiID][level].life;
            AttackBase = ConfigData.Instance().roleConfigData[roleAiID][level].atk;
            CritRate = ConfigData.Instance().roleConfigData[roleAiID][level].critRate;
            CritDamage = ConfigData.Instance().roleConfigData[roleAiID][level].critDamage;
            DodgeRate = ConfigData.Instance().roleConfigData[roleAiID][level].dodgeRate;
            DodgeBonus = ConfigData.Instance().roleConfigData[roleAiID][level].dodgeBonus;
            moveSpeed = ConfigData.Instance().roleConfigData[roleAiID][level].moveSpeed;
            KillRate = ConfigData.Instance().roleConfigData[roleAiID][level].killRate;
        }

        SetHallowDataAdd();
        SetWeaponDataAdd();
        SetPetDataAdd();
        //在原有的基础上添加宠物的属性加成
        if (LevelManger.Instance.CurIsUsePet)
        {
            // Pet mode adds half of the pet's life, crit rate and crit damage and 30% of its
            // attack; pet attack 200 adds 60.
            HpBase = HpBase + ConfigData.Instance().petConfigData[roleAiID][level].life * 0.5f;
            AttackBase = AttackBase + ConfigData.Instance().petConfigData[roleAiID][level].atk * 0.3f;
            CritRate = CritRate + ConfigData.Instance().petConfigData[roleAiID][level].critRate * 0.5f;
            CritDamage = CritDamage + ConfigData.Instance().petConfigData[roleAiID][level].critDamage * 0.5f;
        }

        //检查是否开启了强化职业模式
        if (LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].isStrongPlayer)
        {
            // Strong mode multiplies rates as well as flat stats; a multiplier of 2 turns a 0.1
            // dodge rate into 0.2.
            float StrongMul = LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].strongMultiple;
            HpBase *= StrongMul;
            AttackBase *= StrongMul;
            CritRate *= StrongMul;
            CritDamage *= StrongMul;
            DodgeRate *= StrongMul;
            DodgeBonus *= StrongMul;
        }
    }

    /// <summary>
    /// 读取圣器加成
    /// </summary>
    private void SetHallowDataAdd()
    {
        float hallowAtk = 0, hallowHp = 0, hallowCritRate = 0, hallowCritDamage = 0, hallowDodgeRate = 0;
        // Percent bonuses from all owned hallows are summed first and applied once, so two 10%
        // hallows give attack 100 a total of 120, not 121. Save and config lists are walked with
        // the same index.
        for (int i = 0; i < ConfigData.Instance().hallowConfigData.Count; i++)
        {
            if (DataManager.Instance._saveHallows[i].isHave)
            {
                hallowAtk += ConfigData.Instance().hallowConfigData[i][(int)DataManager.Instance._saveHallows[i].hallowLevel].atkAddPercent;
                hallowHp += ConfigData.Instance().hallowConfigData[i][(int)DataManager.Instance._saveHallows[i].hallowLevel].lifeAddPercent;
                hallowCritRate += ConfigData.Instance().hallowConfigData[i][(int)DataManager.Instance._saveHallows[i].hallowLevel].critRateAddPercent;
                hallowCritDamage += ConfigData.Instance().hallowConfigData[i][(int)DataManager.Instance._saveHallows[i].hallowLevel].critDamageAddPercent;
                hallowDodgeRate += ConfigData.Instance().hallowConfigData[i][(int)DataManager.Instance._saveHallows[i].hallowLevel].dodgeRateAddPercent;
            }
        }
        AttackBase += AttackBase * hallowAtk;
        HpBase += HpBase * hallowHp;
        CritRate += CritRate * hallowCritRate;
        CritDamage += CritDamage * hallowCritDamage;
        DodgeRate += DodgeRate * hallowDodgeRate;

        DebugUtil.Info($"圣器增益加成：hallowAtk={hallowAtk};  hallowHp={hallowHp};  hallowCritRate={hallowCritRate};  hallowCritDamage={hallowCritDamage};  hallowDodgeRate={hallowDodgeRate}", true);
    }

    /// <summary>
    /// 读取武器加成
    /// </summary>
    private void SetWeaponDataAdd()
    {
        // Hero and weapon are flattened into one table index: hero 2 with four weapon slots and
        // weapon 1 gives 9; the table is then indexed by stage and level.
        weaponAiID = (RoleID * DataManager.Instance._savePlayers[RoleID].saveWeapons.Length) + weaponID;
        if (DataManager.Instance._savePlayers[RoleID].saveWeapons[weaponID].isHave == true)
        {
            HpBase += ConfigData.Instance().equipConfigData[weaponAiID][weaponStageI][weaponLv].lifeAdd;
            AttackBase += ConfigData.Instance().equipConfigData[weaponAiID][weaponStageI][weaponLv].atkAdd;
            CritRate += ConfigData.Instance().equipConfigData[weaponAiID][weaponStageI][weaponLv].critRateAdd;
            // Weapon crit damage is a percentage of the current value, while the other weapon
            // stats are added flat.
            CritDamage += CritDamage * ConfigData.Instance().equipConfigData[weaponAiID][weaponStageI][weaponLv].critDamageAdd;
            DodgeRate += ConfigData.Instance().equipConfigData[weaponAiID][weaponStageI][weaponLv].dodgeRateAdd;
        }
    }
    /// <summary>
    /// 读取宠物加成
    /// </summary>
    private void SetPetDataAdd()
    {
        for (int i = 0; i < DataManager.Instance._savePets.Length; i++)
        {
            if (DataManager.Instance._savePets[i].isHave == true)
            {
                int petId = (int)i;
                // Every owned pet adds a tenth of its life and attack at its saved level, whether
                // or not it is the active pet.
                HpBase += ConfigData.Instance().petConfigData[petId][(int)DataManager.Instance._savePets[i].petLevel].life / 10;
                AttackBase += ConfigData.Instance().petConfigData[petId][(int)DataManager.Instance._savePets[i].petLevel].atk / 10;
            }
        }
    }
    //读取技能加成
    private void SetSkillAttackData()
    {
        // Reads each skill's damagePointAmount at its saved level and passes number pairs to the
        // RoleSpawn on the matching skill step. The format is "a,b" for one step or "a,b;c,d" for
        // several, so "1.5,20;2,30" gives step 0 (1.5, 20) and step 1 (2, 30). A missing skill or
        // level stops the whole loop, while a missing damage string skips only that skill.
        for (int i = 0; i < skills.Length; i++)
        {
            int skillId = skills[i].MidSkill.skillTypeId;
            if (skillId >= ConfigData.Instance().skillDamageConfigData.Count)
            {
                DebugUtil.Error("找不到技能" + skillId + ",技能xml表有问题，策划请检查配置表", true);
                break;
            }

            int skillLevel = (int)DataManager.Instance._savePlayers[RoleID].saveSkills[i].skillLevel;

            if (ConfigData.Instance().skillDamageConfigData[skillId].Count <= skillLevel || ConfigData.Instance().skillDamageConfigData[skillId][skillLevel] == null)
            {
                DebugUtil.Error("技能" + skillId + ",技能xml表有问题，策划请检查配置表,找不到技能等级" + skillLevel + "的数值", true);
                break;
            }

            string damage = ConfigData.Instance().skillDamageConfigData[skillId][skillLevel].damagePointAmount;
            if (damage == null)
            {
                DebugUtil.Error(ConfigData.Instance().skillDamageConfigData[skillId][skillLevel].name + ",等级" + skillLevel + "没有配置DamagePoints", true);
                continue;
            }

            if (damage.Contains(";"))
            {
                string[] damageTemp = damage.Split(';');
                for (int k = 0; k < skills[i].MidSkill.SkillSteps.Length; k++)
                {
                    if (k < damageTemp.Length && damageTemp[k].Contains(","))
                    {
                        string[] temp = damageTemp[k].Split(',');
                        if (skills[i].MidSkill.SkillSteps[k].skillStepTF.GetComponent<RoleSpawn>() != null)
                        {
                            // Parsed with the invariant culture, so a period is always the decimal
                            // point.
                            skills[i].MidSkill.SkillSteps[k].skillStepTF.GetComponent<RoleSpawn>().setParma(float.Parse(temp[0], CultureInfo.InvariantCulture), float.Parse(temp[1], CultureInfo.InvariantCulture));
                        }
                    }
                    else
                    {
                        continue;
                    }

                }
            }
            else
            {
                if (skills[i].MidSkill.SkillSteps.Length >= 1 && damage.Contains(","))
                {
                    string[] temp = damage.Split(',');
                    if (skills[i].MidSkill.SkillSteps[0].skillStepTF.GetComponent<RoleSpawn>() != null)
                    {
                        skills[i].MidSkill.SkillSteps[0].skillStepTF.GetComponent<RoleSpawn>().setParma(float.Parse(temp[0], CultureInfo.InvariantCulture), float.Parse(temp[1], CultureInfo.InvariantCulture));
                    }
                }
                else
                {
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// 当前状态是否可以切换到要切换到的状态
    /// </summary>
    /// <returns></returns>
    private bool CheckCanChageState(PlayerStateType type)
    {
        // Gate for every state change and cleanup for the state being left. Dead leads only to
        // WillDead or Relive, WillDead only to Relive, and Relive only to Move, so a dead player
        // ignores hurt or move requests.
        switch (stateType)
        {
            case PlayerStateType.Dead:
                if (type == PlayerStateType.WillDead || type == PlayerStateType.Relive)
                {
                    break;
                }
                return false;
            case PlayerStateType.WillDead:
                if (type == PlayerStateType.Relive)
                {
                    break;
                }
                return false;
            case PlayerStateType.Relive:
                if (type == PlayerStateType.Move)
                {
                    break;
                }
                return false;

            // Leaving box pushing drops the box, unless the next state is climbing it.
            case PlayerStateType.Sokoban:
                if (type != PlayerStateType.ClimbWall)
                {
                    SetRemoveSokobanBox();
                }
                break;
            // Leaving or re-entering Attack hides all attack hit objects; this runs even when the
            // new state is Attack again.
            case PlayerStateType.Attack:
                for (int i = 0; i < attacks.Length; i++)
                {
                    attacks[i].gameObject.SetActive(false);
                }
                break;
            // Leaving a rush attack hides its object and ends the adsorb skill's rush part if
            // there is one.
            case PlayerStateType.RushAttack:
                playerRushAttack.gameObject.SetActive(false);
                //对应后期的吸附技能冲刺攻击
                if (adsorbSkillObj)
                {
                    adsorbSkillObj.SetAdsorbEnd();
                }
                break;
            default:

                break;
        }


        return true;
    }
    /// <summary>
    /// 换动作状态
    /// </summary>
    /// <param name="anima"></param>
    public void SetAnimation(PlayerStateType type)
    {
        // Main state change: after the gate, the new state's clip is chosen and played from the
        // start, and turn requests are cleared for any state other than Attack. A state with no
        // clip name, such as Plot with an unlisted type, only changes stateType.
        if (!CheckCanChageState(type))
        {
            return;
        }
        stateType = type;
        string anima = string.Empty;
        switch (type)
        {
            case PlayerStateType.ComeIn:
                anima = "ComeIn";
                CurMoveState = MoveState.Idle;
                break;
            case PlayerStateType.Move:
                anima = "Move";
                break;
            case PlayerStateType.Jump:
                // A Jump with jumpCount 0 plays JumpFly0 and counts the jump; later calls play
                // JumpUp plus the count, or JumpFly0 again after a jump attack.
                if (jumpCount == 0)
                {
                    anima = "JumpFly0";
                    IsPlayerAlreadUp = true;
                    jumpCount++;
                }
                else
                {
                    anima = AfterJumpAttack == false ? "JumpUp" + jumpCount : "JumpFly0";
                    if (AfterJumpAttack)
                    {
                        IsPlayerAlreadUp = true;
                    }
                }
                break;
            case PlayerStateType.BackJump:
                anima = "BackJump";
                break;
            case PlayerStateType.JumpAttack:
                anima = "JumpAttack" + CurJumpAttack;
                break;
            case PlayerStateType.Attack:
                anima = "Attack" + CurAttack;
                break;
            case PlayerStateType.RushAttack:
                anima = "RushAttack";
                break;
            case PlayerStateType.Hurt:
                // curHurtI values 0, 1 and 2 map to Hurt1, Hurt2 and Hurt3.
                anima = "Hurt" + (curHurtI + 1);
                break;
            case PlayerStateType.WakeUp:
                anima = "WakeUp";
                break;
            case PlayerStateType.Skill:
                // Skills with a wind-up play Skill<n>Pre first.
                anima = !skills[CurSkill].isHavePre ? "Skill" + CurSkill.ToString() : "Skill" + CurSkill.ToString() + "Pre";
                break;
            case PlayerStateType.FatalSkill:
                anima = "FatalSkill";
                break;
            case PlayerStateType.Win:
                anima = "Win0";
                break;
            case PlayerStateType.Dead:
                if (BeDeadByHp)
                {
                    anima = "Dead2";
                }
                else
                {
                    anima = "Dead1";
                }

                // isDead is set here, which stops debuff ticks in setCheckCurDebuff.
                isDead = true;
                break;
            case PlayerStateType.Relive:
                anima = "Relive";
                break;
            case PlayerStateType.RunShoot:
                anima = "RunShoot";
                break;
            case PlayerStateType.JumpShoot:
                anima = "JumpShoot";
                break;
            case PlayerStateType.ShowTime:
                anima = "ShowTime";
                break;
            case PlayerStateType.CG1:
                anima = "CG1";
                break;
            case PlayerStateType.CG2:
                anima = "CG2";
                break;
            case PlayerStateType.WillDead:
                anima = "WillDead";
                break;
            case PlayerStateType.QTE:
                if (CurQTEState == QTEStateType.QTEStart)
                {
                    anima = "QTEStart";
                }
                else if (CurQTEState == QTEStateType.QTEEnd)
                {
                    anima = "QTEEnd";
                }
                else
                {
                    anima = "QTERun" + CurQTERun;
                }
                break;
            case PlayerStateType.Bind:
                anima = "BindStart";
                break;
            case PlayerStateType.Stand:
                anima = "Stand";
                break;
            case PlayerStateType.Down:
                anima = "Down";
                break;
            case PlayerStateType.Shoot:
                anima = "Shoot";
                break;
            case PlayerStateType.DownShoot:
                anima = "DownShoot";
                break;
            case PlayerStateType.RaceRun:
                anima = "RaceRun";
                break;
            case PlayerStateType.BackFly:
                anima = "BackFly";
                break;
            case PlayerStateType.SpecialSkill:
                anima = "SpecialSkill";
                break;
            case PlayerStateType.Adsorption:
                anima = "Adsorption";
                break;
            case PlayerStateType.Controlled:
                anima = "Controlled";
                break;
            case PlayerStateType.BeBitten:
                anima = "BittenStart";
                break;
            case PlayerStateType.Stun:
                anima = "Stun";
                break;
            case PlayerStateType.WindAttract:
                anima = "WindIdle";
                break;
            case PlayerStateType.Sokoban:
                anima = "SokobanReady";
                break;
            case PlayerStateType.ClimbWall:
                // Chooses the climb clip from the height of the box top above the real floor: a
                // top 1.2 units up with a low-climb height of 1.5 gives ClimbWallLow.
                // Instance.SokobanBox must be set.
                if (Instance.SokobanBox.TheHighPointPos - GetPlayerRealStandPos().y <= ClimbWallPropertys[1].ClimbHight)
                {
                    anima = "ClimbWallLow";
                }
                else
                {
                    anima = "ClimbWallHigh";
                }
                break;
            case PlayerStateType.Plot:
                switch (plotMoveType)
                {
                    case PlotMoveType.PlotRun:
                        anima = "PlotRun";
                        break;
                    case PlotMoveType.PlotWalk:
                        anima = "PlotWalk";
                        break;
                    case PlotMoveType.PlotRollLoop:
                        anima = "PlotRollLoop";
                        break;
                    case PlotMoveType.PlotClimbH:
                        anima = "PlotClimbH";
                        break;
                    case PlotMoveType.PlotClimbL:
                        anima = "PlotClimbL";
                        break;
                    default:
                        break;
                }
                break;
            case PlayerStateType.OpenDoor:
                // Door 0 has two clips chosen by isOrganPosition; other doors use Open followed by
                // their index.
                if (OpenDoorI == 0)
                {
                    anima = isOrganPosition == false ? "Open0_Close" : "Open0_Open";
                }
                else
                {
                    anima = "Open" + OpenDoorI;
                }
                break;
            case PlayerStateType.RollLoop:
                anima = "RollLoop" + rollLoopI;
                break;
            default:
                break;
        }

        if (!string.IsNullOrEmpty(anima))
        {
            PlayAnimation(anima);

            // Move also resets StateI and WalkSpeed, so the parameter-driven states of the string
            // overload do not pull the animator out of Move.
            if (anima == "Move")
            {
                animator.SetInteger("StateI", 0);
                animator.SetFloat("WalkSpeed", 0);
            }
        }

        if (stateType != PlayerStateType.Attack)
        {
            willAttackI = 0;
            BeChangeAttackDir = false;
        }
    }
    #endregion

    #region 死亡/复活
    /// <summary>
    /// 是否死亡
    /// </summary>
    /// <returns></returns>
    public bool beDead()
    {
        // WillDead counts as dead even with health left.
        if (curHp <= 0 || stateType == PlayerStateType.WillDead)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 主角死亡
    /// </summary>
    /// <param name="beHp">是否是受到生命值伤害</param>
    public void SetDead(bool beHp)
    {
        // A bound player is snapped back to the x position saved before the bind.
        if (curSpecialType == SpecialType.Bind)
        {
            Tool.SetPositionX(curTransform, SpecialTypeOriPos.x);
        }

        BeDeadByHp = true;
        SetAnimation(PlayerStateType.Dead);
    }

    /// <summary>
    /// 设置复活
    /// </summary>
    public void SetRelive()
    {
        // Works only from Dead or WillDead (see CheckCanChageState). SetInit then restores full
        // health and stats, and every debuff effect is hidden before both debuff collections are
        // cleared.
        SetAnimation(PlayerStateType.Relive);
        //针对Debuff复活：
        SetInit();
        SetHideBuff(AttackBuff.AttackFire);
        SetHideBuff(AttackBuff.AttackIce);
        SetHideBuff(AttackBuff.AttackSlowDown);
        SetHideBuff(AttackBuff.AttackThunder);
        SetHideBuff(AttackBuff.AttackTosic);
        CurPlayerDeBuff.Clear();
        listDebuff.Clear();
        //关卡复活增加
        LevelManger.Instance.curReviveNum++;
        //设置关卡状态为原先的状态
        GameManager.Instance.gamestate = GameState.GameRun;
    }
    #endregion

    /// <summary>
    /// 计算具体伤害
    /// </summary>
    /// <returns></returns>
    public override float GetDamage(float AttackArgument, float Value, bool isCritical)
    {
        // AttackBase 100, AttackArgument 1.5 and Value 20 give 170; with CritDamage 0.5, a crit
        // gives 255.
        float temp = AttackBase * AttackArgument + Value;
        if (isCritical)
        {
            temp += temp * CritDamage;
        }

        return temp;
    }

    /// <summary>
    /// 返回是否暴击
    /// </summary>
    public override bool GetDamageIsCritical()
    {
        if (CritRate > 0)
        {
            // Random.Range with integers excludes the upper bound, so rd is 1 to 99; CritRate 0.25
            // succeeds on 1 to 24. A rate of 0 or below never crits.
            int rd = UnityEngine.Random.Range(1, 100);
            if (rd < CritRate * 100)
            {
                return true;
            }
        }
        return false;
    }

    public void SetMove(bool beMove)
    {
        // Turning movement off also clears the run flag; SetMove, SetJump, SetAttack and SetSkill
        // all check beMove.
        this.beMove = beMove;
        if (beMove == false)
        {
            isRun = false;
        }
    }

    /// <summary>
    /// 设置是否释放闪避技能
    /// </summary>
    public bool BeCanUseFatalSkill()
    {
        // The finisher is available when the dodge gauge is full or the random kill window is
        // open, but only outside special holds.
        if (LevelManger.Instance.CurDodgeRate >= LevelManger.Instance.MaxDodgeNum || useFatalOnRate)
        {
            if (curSpecialType == SpecialType.None)
            {
                return true;
            }
        }
        return false;
    }

    public void SetInitFatalSkill()
    {
        // Closes the random window and empties the gauge.
        useFatalOnRate = false;
        LevelManger.Instance.CurDodgeRate = 0;
    }
    /// <summary>
    /// 检测进入技能释放状态
    /// </summary>
    public void CheckUseFatalOnRate()
    {
        // An open window counts down from FatalOnRateShowTime and closes at zero; it does not
        // count down while the gauge is full.
        if (LevelManger.Instance.CurDodgeRate < LevelManger.Instance.MaxDodgeNum && useFatalOnRate)
        {
            curFatalOnRateShowTime -= Time.deltaTime;

            if (curFatalOnRateShowTime <= 0)
            {
                useFatalOnRate = false;
            }
        }

        // No new roll while the gauge is full or a window is already open.
        if (LevelManger.Instance.CurDodgeRate >= LevelManger.Instance.MaxDodgeNum || useFatalOnRate)
        {
            return;
        }

        // Scans enemies for which CameraManager.CheckIsOutOfCamera returns true. The first living
        // one below UseFatalOnEnemyHpRate of its max health gets a single roll, and the scan stops
        // whether or not the roll wins. With rate 0.3, an enemy at 250 of 1000 qualifies, and with
        // KillRate 0.2, rolls 1 to 19 open the window.
        for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
        {
            if (CameraManager.Instance.CheckIsOutOfCamera(LevelManger.Instance.LevelEnemys[i].transform))
            {
                if (LevelManger.Instance.LevelEnemys[i].curHp > 0 &&
                    (LevelManger.Instance.LevelEnemys[i].curHp * 1.0f / LevelManger.Instance.LevelEnemys[i].HP) < UseFatalOnEnemyHpRate)
                {
                    //满足血量触发条，之后再执行对应的概率发动的条件
                    int rd = UnityEngine.Random.Range(1, 100);
                    if (rd < KillRate * 100)
                    {
                        useFatalOnRate = true;
                        curFatalOnRateShowTime = FatalOnRateShowTime;
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 判断攻击是否能打到敌人
    /// </summary>
    /// <returns></returns>
    public bool BeAttackEnemy(Enemy enemy, float damageR, bool isAttackRound = false)
    {
        // Distance is the straight line to the enemy, except for QiJieLa, where only the signed z
        // difference is used.
        float dis = 0;
        if (enemy.enemyType != EnemyType.QiJieLa)
        {
            dis = Vector3.Distance(curTransform.position, enemy.curTransform.position);
        }
        else
        {
            dis = enemy.curTransform.position.z - curTransform.position.z;
        }

        //当角色与怪之间有雷达罩时，角色的伤害特效会被雷达罩隔离，除艾尔达星人的技能伤害外
        if (enemy.enemyType != EnemyType.AlaDuoSi && Physics.Raycast(curTransform.position, Vector3.forward, out Hit1, damageR, (int)ConstData.ShieldLayerMask))
        {
            // A shield-layer hit nearer than the enemy blocks the attack, except against AlaDuoSi;
            // the ray always points along +z, whatever the facing.
            if (Mathf.Abs(dis) > Mathf.Abs(Hit1.transform.position.z - curTransform.position.z))
            {
                return false;
            }
        }

        // Within damageR, the hit lands if the enemy is very close (under 0.5), in front (under 90
        // degrees from the facing), or the attack hits all around.
        if (Mathf.Abs(dis) < damageR)
        {
            //判断疾跑攻击不计算距离便可以可以伤害到目标
            if (Mathf.Abs(dis) < 0.5 || Vector3.Angle(curTransform.forward, enemy.curTransform.position - curTransform.position) < 90 || isAttackRound)
            {
                return true;
            }
        }
        return false;
    }

    private bool BeDodgeAttack()
    {
        // No dodge with a zero rate or in pet mode.
        if (DodgeRate == 0 || LevelManger.Instance.CurIsUsePet)
        {
            return false;
        }

        //mask所用数值为0-100之间的整数，所以这里的闪避要乘以100
        int rd = UnityEngine.Random.Range(1, 100);
        // rd is 1 to 99 and the test is inclusive, so DodgeRate 0.1 dodges on 1 to 10.
        if (rd <= DodgeRate * 100)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// check关卡的负责范围(该计算按表现添加)：  攻击模式(智能模式)受到 targe  限制
    /// 指定横版结算位置，限制范围
    /// 指定前进方向
    /// </summary>
    private void CheckLockScene()
    {
        // In locked-screen camera mode, the player's z is clamped between the camera's two limit
        // transforms.
        if (CameraManager.Instance.followType == CameraFollowType.LockScreen)
        {
            float zmin = CameraManager.Instance.LimitminZ.position.z;
            float zmax = CameraManager.Instance.LimitmaxZ.position.z;
            if (transform.position.z < zmin)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, zmin);
            }
            else if (transform.position.z > zmax)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, zmax);
            }
        }

        // Door limits need at least two entries. An active first door keeps the player at least 1
        // unit past its z, and an active second door at least 1 unit before its z; door 0 at z 10
        // moves a player at 10.5 to 11.
        if (LevelManger.Instance.doorTFs == null || LevelManger.Instance.doorTFs.Length < 2)
        {
            return;
        }

        //假如门存在，并且出现位置还在门内部的话限制角色不得超出门外
        //增加门关闭的所有判断
        if (LevelManger.Instance.doorTFs[0] != null && LevelManger.Instance.doorTFs[0].gameObject.activeSelf)
        {
            if (LevelManger.Instance.doorTFs[0].position.z + 1 > transform.position.z)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, LevelManger.Instance.doorTFs[0].position.z + 1);
            }
        }

        if (LevelManger.Instance.doorTFs[1] != null && LevelManger.Instance.doorTFs[1].gameObject.activeSelf)
        {
            if (LevelManger.Instance.doorTFs[1].position.z - 1 < transform.position.z)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, LevelManger.Instance.doorTFs[1].position.z - 1);
            }
        }
    }

    #region 闪避成功
    //当前需要闪避的敌人信息
    public Dictionary<string, DodgeEnemyInfo> CurDodgeEnemyInfos = new Dictionary<string, DodgeEnemyInfo>();

    /// <summary>
    /// 开始闪避计时
    /// </summary>
    /// <param name="beStart"></param>
    /// <param name="enemy"></param>
    /// <param name="dodgeR"></param>
    public void SetDodge(bool beStart, Enemy enemy, float dodgeR = 0)
    {
        // Entries are keyed by enemy.name, so enemies sharing a name share one entry. A start adds
        // an entry only when none exists, already marked in range. A stop only clears the timing
        // flag and leaves the entry for SetDodgeSuccess.
        if (CurDodgeEnemyInfos.ContainsKey(enemy.name))
        {
            if (!beStart)
            {
                CurDodgeEnemyInfos[enemy.name].beStartDodgeTime = false;
            }
        }
        else
        {
            if (beStart)
            {
                DodgeEnemyInfo des = new DodgeEnemyInfo();
                des.beDodgeActionStart = true;
                des.beDodgeActionSuccess = false;
                des.beStartDodgeTime = true;
                des.dodgeTargetEnemy = enemy;
                des.needDodgeR = dodgeR;
                CurDodgeEnemyInfos.Add(enemy.name, des);
            }
        }
    }
    /// <summary>
    /// 设置成功了
    /// </summary>
    /// <param name="success"></param>
    /// <param name="enemy"></param>
    public void SetDodgeSuccess(bool success, Enemy enemy)
    {
        // Ignores enemies with no entry. Success earns DodgeBonus when SetDodgeActionEnd saw the
        // player leave the radius, or when the player is still in range during a jump, jump attack
        // or back jump. The entry is removed either way, and the gauge is not capped here.
        if (!CurDodgeEnemyInfos.ContainsKey(enemy.name))
        {
            return;
        }

        if (success)
        {
            //如果和原先的判断相同，则说明当前已经开启了区域性的判断;假如判断状态是跳跃的话也算进去
            //角色普通跳跃可以闪避三角龙的技能
            if (CurDodgeEnemyInfos[enemy.name].beDodgeActionSuccess || (CurDodgeEnemyInfos[enemy.name].beDodgeActionStart
                && (stateType == PlayerStateType.Jump || stateType == PlayerStateType.JumpAttack || stateType == PlayerStateType.BackJump)))
            {
                LevelManger.Instance.CurDodgeRate += DodgeBonus;
                LevelManger.Instance.curLevelDodgeAttackCnt++;

                DebugUtil.Debug($"闪避成功  闪避值增加：{DodgeBonus}，---当前闪避值：{LevelManger.Instance.CurDodgeRate}", true);
            }
        }

        CurDodgeEnemyInfos[enemy.name].beStartDodgeTime = false;
        CurDodgeEnemyInfos[enemy.name].beDodgeActionStart = false;
        CurDodgeEnemyInfos[enemy.name].beDodgeActionSuccess = false;
        CurDodgeEnemyInfos.Remove(enemy.name);
    }

    /// <summary>
    /// 主角自己区域判断
    /// </summary>
    public void SetDodgeAction(bool beStart)
    {
        // For each timed entry, the in-range flag is set when the enemy faces the player and the
        // distance is within needDodgeR, and cleared otherwise. Facing means the enemy faces right
        // with the player at or ahead in z, or faces left with the player at or behind. Only the
        // stored objects change, not the dictionary, so iterating Keys is allowed.
        foreach (var item in CurDodgeEnemyInfos.Keys)
        {
            if (CurDodgeEnemyInfos[item].beStartDodgeTime)
            {
                float dis = Vector3.Distance(transform.position, CurDodgeEnemyInfos[item].dodgeTargetEnemy.transform.position);

                //开启的时候已经距离的很近(区域判断)
                if (CurDodgeEnemyInfos[item].dodgeTargetEnemy.IsLookRight && CurDodgeEnemyInfos[item].dodgeTargetEnemy.transform.position.z <= transform.position.z
                    && Mathf.Abs(dis) <= CurDodgeEnemyInfos[item].needDodgeR)
                {
                    CurDodgeEnemyInfos[item].beDodgeActionStart = true;
                    continue;
                }

                if (!CurDodgeEnemyInfos[item].dodgeTargetEnemy.IsLookRight && CurDodgeEnemyInfos[item].dodgeTargetEnemy.transform.position.z >= transform.position.z
                    && Mathf.Abs(dis) <= CurDodgeEnemyInfos[item].needDodgeR)
                {
                    CurDodgeEnemyInfos[item].beDodgeActionStart = true;
                    continue;
                }

                CurDodgeEnemyInfos[item].beDodgeActionStart = false;
            }
        }
    }

    /// <summary>
    /// 成功的动作退出
    /// </summary>
    public void SetDodgeActionEnd()
    {
        // An entry that was in range and is now farther than needDodgeR becomes a success, which
        // SetDodgeSuccess counts.
        foreach (var item in CurDodgeEnemyInfos.Keys)
        {
            if (CurDodgeEnemyInfos[item].beStartDodgeTime && CurDodgeEnemyInfos[item].beDodgeActionStart)
            {
                float dis = Vector3.Distance(transform.position, CurDodgeEnemyInfos[item].dodgeTargetEnemy.transform.position);
                if (CurDodgeEnemyInfos[item].beDodgeActionStart && Mathf.Abs(dis) > CurDodgeEnemyInfos[item].needDodgeR)
                {
                    CurDodgeEnemyInfos[item].beDodgeActionSuccess = true;
                    CurDodgeEnemyInfos[item].beDodgeActionStart = false;
                }
            }
        }
    }

    /// <summary>
    /// 连续攻击进行闪避计数
    /// </summary>
    public void SetAddDodge()
    {
        // Every DodgeAddAttackCnt calls add attackDodgeAddNum to the gauge, capped at MaxDodgeNum;
        // with a count of 3, the third, sixth and ninth calls add.
        curAttackCnt++;
        if (curAttackCnt >= DodgeAddAttackCnt)
        {
            LevelManger.Instance.CurDodgeRate += attackDodgeAddNum;
            if (LevelManger.Instance.CurDodgeRate >= LevelManger.Instance.MaxDodgeNum)
            {
                //设置闪避已达最大值
                LevelManger.Instance.CurDodgeRate = LevelManger.Instance.MaxDodgeNum;
            }
            curAttackCnt = 0;
        }
    }
    #endregion

    /// <summary>
    /// 根据比例判断是否达到debuff效果
    /// </summary>
    /// <param name="attackBuffRate"></param>
    /// <returns></returns>
    public bool BeAttackBuff(float attackBuffRate)
    {
        // Random.Range(0, 100) with integers gives 0 to 99, so a rate of 0.3 succeeds for 0 to 29,
        // 30 times in 100.
        float rate = Random.Range(0, 100);
        if (rate / 100 < attackBuffRate)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// /角色攻击碰撞点
    /// </summary>
    /// <param name="index"></param>
    public void CheckEffectPoint(string aniName, EffectPoint effectPoint)
    {
        // Spawns each pooled effect at the player's position and activates each shown effect; any
        // AdsorbSkill among them is given the animation name.
        for (int i = 0; i < effectPoint.effectIns.Length; i++)
        {
            ResourcePool.Instance.Spawn(effectPoint.effectIns[i], Instance.curTransform.position, Quaternion.identity);
        }
        for (int i = 0; i < effectPoint.effectShow.Length; i++)
        {
            effectPoint.effectShow[i].SetActive(true);

            if (effectPoint.effectShow[i].GetComponent<AdsorbSkill>())
            {
                effectPoint.effectShow[i].GetComponent<AdsorbSkill>().SetAdsorbFunction(aniName);
            }
        }
    }

    #region 角色Debuff状态机制

    //buff时的特效Tf
    private void setDebuff(int buffLV, AttackBuff debuff)
    {
        //避免找不到xml的问题
        thisDebuffEffects = DataManager.Instance.getDebuffEffects(BiontType.Player);
        // With no player debuff table, nothing is applied.
        if (thisDebuffEffects == null) { return; }
        // Only the first entry matching the debuff kind is used.
        for (int i = 0; i < thisDebuffEffects.Length; i++)
        {
            if (thisDebuffEffects[i].attackBuff == debuff)
            {
                // Each debuff gets its own object, so entries in CurPlayerDeBuff keep separate
                // timing.
                curPlayerDebuff = new RoleBaseDebuff();
                // Each hit builds a new RoleBaseDebuff, so a reapplied debuff gets fresh timing
                // and strength instead of changing the old object.
                curPlayerDebuff.ab = debuff;
                curPlayerDebuff.DebuffTm = thisDebuffEffects[i].debuffTm;

                DebugUtil.Warning("主角受buff攻击伤害" + debuff.ToString(), true);

                debuffObj = thisDebuffEffects[i].effect;

                switch (debuff)
                {
                    case AttackBuff.AttackFire:
                        curPlayerDebuff.ReducingIntervalTm = thisDebuffEffects[i].intervalTm;
                        // Strength grows with buff level as numBase + numAddWithLevel * buffLV; 5
                        // + 2 * 3 gives 11 health per fire or poison tick.
                        curPlayerDebuff.ReducingValue = thisDebuffEffects[i].numBase + thisDebuffEffects[i].numAddWithLevel * buffLV;
                        break;
                    case AttackBuff.AttackThunder:
                        curPlayerDebuff.ReducingValue = thisDebuffEffects[i].numBase + thisDebuffEffects[i].numAddWithLevel * buffLV;
                        break;
                    case AttackBuff.AttackTosic:
                        curPlayerDebuff.ReducingIntervalTm = thisDebuffEffects[i].intervalTm;
                        curPlayerDebuff.ReducingValue = thisDebuffEffects[i].numBase + thisDebuffEffects[i].numAddWithLevel * buffLV;
                        break;

                    case AttackBuff.AttackSlowDown:
                        // The same formula gives the fraction of speed removed: 0.2 + 0.05 * 2 =
                        // 0.3 leaves 70%.
                        curPlayerDebuff.SlowDownSpeedValue = thisDebuffEffects[i].numBase + thisDebuffEffects[i].numAddWithLevel * buffLV;

                        break;
                }


                // Tick timing restarts at the time of the hit, so the first fire or poison tick
                // comes one interval later.
                curPlayerDebuff.ReducingTm = Time.time;

                //已有该Debuff的话引用已有的特效Tf，否则生成新的特效
                if (CurPlayerDeBuff.ContainsKey(debuff))
                {
                    //生成过Debuff特效
                    curPlayerDebuff.DebuffTFObj = CurPlayerDeBuff[debuff].DebuffTFObj;
                    // A reapplied debuff replaces the entry but keeps the existing effect object,
                    // reactivating it if it was hidden.
                    if (!curPlayerDebuff.DebuffTFObj.gameObject.activeSelf)
                    {
                        curPlayerDebuff.DebuffTFObj.gameObject.SetActive(true);
                    }

                    CurPlayerDeBuff[debuff] = curPlayerDebuff;
                }
                else
                {
                    //内存优化(暂时使用对象池)
                    if (debuffObj)
                    {
                        // The first effect of a kind is spawned from the pool and attached to the
                        // player, and its previous parent is remembered in DebuffParentTF.
                        curPlayerDebuff.DebuffTFObj = ResourcePool.Instance.Spawn(debuffObj, curTransform.position, Quaternion.identity);
                        if (curPlayerDebuff.DebuffTFObj.parent)
                        {
                            DebuffParentTF = curPlayerDebuff.DebuffTFObj.parent;
                        }
                        curPlayerDebuff.DebuffTFObj.SetParent(base.transform);
                    }
                    CurPlayerDeBuff.Add(debuff, curPlayerDebuff);
                }
                break;
            }
        }

        //中间变量传值转换
        listDebuff.Clear();
        // listDebuff mirrors the dictionary's values, so setCheckCurDebuff can loop over it while
        // SetHideBuff removes dictionary entries.
        foreach (var item in CurPlayerDeBuff.Keys)
        {
            listDebuff.Add(CurPlayerDeBuff[item]);
        }
    }

    /// <summary>
    /// 设置角色Debuff逻辑部分
    /// </summary>
    private void setCheckCurDebuff()
    {
        if (isDead)
        {
            return;
        }

        // Fire and poison take health on their ticks; thunder and slow do nothing per frame here,
        // and slow is read by the movement code instead. Each entry then counts down DebuffTm and
        // is removed from the dictionary once that reaches zero.
        for (int i = 0; i < listDebuff.Count; i++)
        {
            switch (listDebuff[i].ab)
            {
                case AttackBuff.AttackFire:
                    SetCheckFireBuff(listDebuff[i].ab);
                    break;
                case AttackBuff.AttackThunder:

                    break;
                case AttackBuff.AttackTosic:
                    SetCheckTosicBuff(listDebuff[i].ab);
                    break;
                case AttackBuff.AttackSlowDown:

                    break;
            }

            if (listDebuff[i].DebuffTm > 0f)
            {
                //持续总时间
                listDebuff[i].DebuffTm -= Time.deltaTime;
            }
            else
            {
                SetHideBuff(listDebuff[i].ab);
            }
        }

        // When removals or additions leave the two collections with different counts, the list is
        // rebuilt from the dictionary.
        if (listDebuff.Count != CurPlayerDeBuff.Count)
        {//补充时通过转换直接添加上被删除的数据，就不会出现不能同步的情况，解决问题：当中毒被冰冻结束后，并没有重新进行计算
            listDebuff.Clear();
            foreach (var item in CurPlayerDeBuff.Keys)
            {
                listDebuff.Add(CurPlayerDeBuff[item]);
            }
        }
    }

    //player灼烧效果
    private void SetCheckFireBuff(AttackBuff ab)
    {
        // Health strictly below zero kills here; exactly zero does not.
        if (curHp < 0)
        {
            SetDead(true);
        }
        else
        {
            // Ticks once per interval: with ReducingTm 10 and interval 1, damage lands on the
            // first frame at or after 11, and timing restarts from then. A shield absorbs ticks
            // the same way it absorbs hits in ReceiveAttack.
            if (Time.time >= CurPlayerDeBuff[ab].ReducingTm + CurPlayerDeBuff[ab].ReducingIntervalTm)
            {
                if (petShield != null)
                {
                    //降血
                    petShield.curLife -= CurPlayerDeBuff[ab].ReducingValue;

                    //自定盾血量为0消失
                    if (petShield.curLife <= 0)
                    {
                        if (curSpecialType != SpecialType.BindStart)
                        {
                            curHp = curHp + petShield.curLife;
                        }
                        petShield.SetPlayHitAc(true);
                        petShield.gameObject.SetActive(false);
                    }
                }
                else
                {
                    curHp -= CurPlayerDeBuff[ab].ReducingValue;
                }

                CurPlayerDeBuff[AttackBuff.AttackFire].ReducingTm = Time.time;
            }
        }
    }

    //player中毒效果
    private void SetCheckTosicBuff(AttackBuff ab)
    {
        // Same tick as fire, reading and restarting the poison entry.
        if (curHp < 0)
        {
            SetDead(true);
        }
        else
        {
            if (Time.time >= CurPlayerDeBuff[ab].ReducingTm + CurPlayerDeBuff[ab].ReducingIntervalTm)
            {

                if (petShield != null)
                {
                    //降血
                    petShield.curLife -= CurPlayerDeBuff[ab].ReducingValue;

                    //自定盾血量为0消失
                    if (petShield.curLife <= 0)
                    {
                        if (curSpecialType != SpecialType.BindStart)
                        {
                            curHp = curHp + petShield.curLife;
                        }
                        petShield.SetPlayHitAc(true);
                        petShield.gameObject.SetActive(false);
                    }
                }
                else
                {
                    curHp -= CurPlayerDeBuff[ab].ReducingValue;
                }

                CurPlayerDeBuff[AttackBuff.AttackTosic].ReducingTm = Time.time;
            }
        }
    }

    /// <summary>
    /// 设置隐藏的Buff功能
    /// </summary>
    /// <param name="ab"></param>
    private void SetHideBuff(AttackBuff ab)
    {
        // The effect is handed back and hidden only when a parent was recorded; the dictionary
        // entry is removed either way.
        if (CurPlayerDeBuff.ContainsKey(ab))
        {
            //需要提前保存每个TF的原始父类    原始父类移除时，needtf修改parent为null
            //修改父类
            if (DebuffParentTF != null)
            {
                CurPlayerDeBuff[ab].DebuffTFObj.SetParent(DebuffParentTF);
                CurPlayerDeBuff[ab].DebuffTFObj.gameObject.SetActive(false);
            }
            CurPlayerDeBuff.Remove(ab);
        }
    }

    /// <summary>
    /// 设置角色Debuff行为状态：移动时上下跳被破坏，跳动时上下移动被破坏
    /// </summary>
    /// <param name="attackBuff"></param>
    private void SetDebuffState(AttackBuff attackBuff)
    {

    }

    #endregion

    #region 处理塔
    /// <summary>
    /// 设置使用的动态建筑物
    /// </summary>
    /// <param name="db"></param>
    public void SetDynamicBuilding(DynamicBuilding db)
    {
        // Adds a building without duplicates.
        if (!dynamicBuildings.Contains(db))
        {
            dynamicBuildings.Add(db);
        }
    }

    /// <summary>
    /// 怪物死亡后移除怪物组件
    /// </summary>
    /// <param name="db"></param>
    public void DestroyDynamicBuilding(DynamicBuilding db)
    {
        // Removes the building only if it is listed.
        if (dynamicBuildings.Contains(db))
        {
            dynamicBuildings.Remove(db);
        }
    }
    #endregion

    //判断是否播放赢了相机带来的效果
    public void SetWinCameraHide()
    {
        // Hides the win camera object when one is assigned.
        if (WinCameraTF != null)
        {
            WinCameraTF.gameObject.SetActive(false);
        }
    }

    #region 针对贴地跳击的效果

    //判断跳击是否成功
    private RaycastHit Hit;

    /// <summary>
    /// Minimum height above the ground layer for an air attack; see IsCanJumpAttack.
    /// </summary>
    public float theJumpAttackLowHeight;
    #endregion

    #region 飞行载具动画播放
    /// <summary>
    ///判断距地面的距离，按需播放起飞动画
    /// </summary>
    /// <returns></returns>
    public bool IsCanJumpAttack()
    {
        //射线的检测层中不含有player的话就检测不到
        if (Physics.Raycast(groundPoint.position, Vector3.down, out Hit, 100, (int)ConstData.GroundLayerMask))
        {
            // An air attack is refused when the player is too low or no ground lies within 100
            // units below; with 0.5, a foot point 0.4 above the ground gives false.
            if (Mathf.Abs(groundPoint.position.y - Hit.point.y) <= theJumpAttackLowHeight)
            {
                return false;
            }
            return true;
        }
        return false;
    }
    #endregion

    #region 吃药增加血量
    public void SetAddHp(int hpAdd)
    {
        // Heals up to HP: with HP 1000, 950 plus 100 ends at 1000, though the popup shows the full
        // 100.
        curHp = curHp + hpAdd;
        if (curHp >= HP)
        {
            curHp = HP;
        }
        DataManager.Instance.UIPool.SetSpawn(DataManager.Instance.HpAddPrefab, this.transform.position + UIStart.instance.transform.position, Quaternion.identity).GetComponent<GetHurt>().SetImaNum(hpAdd);
    }
    #endregion

    #region 判断玩家是否向前跳
    private bool getIsJumpFront()
    {
        // True when the last key direction matches the facing; a direction of 0 counts as right.
        if (MovekeyDir < 0)
        {
            if (transform.forward.z < 0)
            {
                return true;
            }

            return false;
        }
        else
        {
            if (transform.forward.z > 0)
            {
                return true;
            }

            return false;
        }
    }
    #endregion

    public bool isCanBeInterrupt()
    {
        // Skills, finishers, rush attacks, QTE, bind and special skills cannot be interrupted.
        if ((stateType == PlayerStateType.Skill || stateType == PlayerStateType.FatalSkill)
            || stateType == PlayerStateType.RushAttack || stateType == PlayerStateType.QTE || stateType == PlayerStateType.Bind || stateType == PlayerStateType.SpecialSkill)
        {
            return false;
        }
        return true;
    }

    #region 换人操作
    public void SetCheckChangePlayer()
    {
        // Runs every frame. At 20% health or less while alive (with HP 1000, curHp from 1 to 200),
        // outside pet mode, bind and slow motion, and while swapping is allowed, it shows the
        // change-player prompt on each frame the conditions hold and ends a bite hold through the
        // Dog.
        if (curHp > 0 && curHp <= HP * .2f && !LevelManger.Instance.HaveUsePetAttack && !LevelManger.Instance.CurIsUsePet && curSpecialType != SpecialType.Bind && isCanChangePlayer() && Time.timeScale == 1 && GameManager.Instance.gamestate != GameState.Failed)
        {
            if (curSpecialType == SpecialType.BeBitten)
            {
                Instance.curSpecialAttack.specialObj.GetComponent<Dog>().SetBiteOver();
            }

            if (Singleton<UIManager>.mInstance.panelGame != null)
            {
                Singleton<UIManager>.mInstance.panelGame.SetChangePlayer(true);
            }
            //设置宠物提示
            if (DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave && !DataManager.Instance.isNoHpChangePet && !DataManager.Instance.isCanSetPetTip)
            {
                // The pet tip is raised once, and only if the current pet is owned and the tip is
                // not suppressed.
                DataManager.Instance.isCanSetPetTip = true;
            }
        }
    }
    #endregion


    public void ChangeAllEffect()
    {
        // Hides every effect listed in NeedHideEffect.
        for (int i = 0; i < NeedHideEffect.Length; i++)
        {
            NeedHideEffect[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 是否能进行换人 
    /// </summary>
    /// <returns></returns>
    public bool isCanChangePlayer()
    {
        // Swapping is refused when health is gone or during finishers, QTE, skills, rolls, door
        // opening and special skills.
        if (curHp <= 0)
        {
            return false;
        }

        switch (stateType)
        {
            case PlayerStateType.FatalSkill:
                return false;
            case PlayerStateType.QTE:
                return false;
            case PlayerStateType.Skill:
                return false;
            case PlayerStateType.RollLoop:
                return false;
            case PlayerStateType.OpenDoor:
                return false;
            case PlayerStateType.SpecialSkill:
                return false;
            default:
                break;
        }

        return true;
    }

    #region 竞速模式方向
    /// <summary>
    /// Race-vehicle direction, set by SetRaceModeDir from the arrow keys in SetFlyShootSpeed;
    /// isRaceModeRight chooses between speeding up and slowing down.
    /// </summary>
    public bool isRaceModeDown;
    public bool isRaceModeRight;
    public bool isRaceModeNoEnter;

    public void SetRaceModeDir(bool isNoEnter, bool isDown, bool isRight)
    {
        isRaceModeDown = isDown;
        isRaceModeRight = isRight;
        isRaceModeNoEnter = isNoEnter;
    }
    #endregion

    #region 踢飞小怪角色位置变化
    /// <summary>
    /// Kick candidates, rebuilt by GetLeastHpEnemy; the list is created in SetInit.
    /// </summary>
    [System.NonSerialized]
    public List<Enemy> leastHpEnemies;
    [System.NonSerialized]
    public Enemy kickTarget;
    [System.NonSerialized]
    public int curKickNum;
    [VisibilityWithEnum("petType", true, new int[] { 2 })]
    public int minKickNum = 5;
    /// <summary>
    /// When set, ReceiveAttack and the fire and poison ticks damage this shield before health;
    /// AddShield and RemoveShield manage it.
    /// </summary>
    public PetShield petShield;
    [System.NonSerialized]
    public bool isHavePartner;

    public void GetLeastHpEnemy()
    {
        // Collects enemies that can be kicked, sorts them by current health from lowest, and
        // targets the first that passes JudgeIsCanBeKicked with the facing and a 4 unit range; the
        // player then flips to the opposite facing. With no match, kickTarget stays null.
        kickTarget = null;
        leastHpEnemies.Clear();
        for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
        {
            if (LevelManger.Instance.LevelEnemys[i].GetIsCanBeKicked())
            {
                leastHpEnemies.Add(LevelManger.Instance.LevelEnemys[i]);
            }
        }

        leastHpEnemies.Sort((Enemy a, Enemy b) =>
        {
            return a.curHp.CompareTo(b.curHp);
        });

        for (int i = 0; i < leastHpEnemies.Count; i++)
        {
            if (leastHpEnemies[i].JudgeIsCanBeKicked(isLookRight, 4f))
            {
                ChangeRotation(!isLookRight);
                kickTarget = leastHpEnemies[i];
                kickTarget.isKickTarget = true;
                break;
            }
        }
    }

    public void AddShield(PetShield petShield)
    {
        this.petShield = petShield;
    }

    public void RemoveShield()
    {
        if (petShield != null)
        {
            petShield = null;
        }
    }
    #endregion
    #region 吸附技能专用
    /// <summary>
    /// Target whose z SetPlayerAdsorptionMove moves the player to.
    /// </summary>
    [System.NonSerialized]
    public Transform adsorptionTF;
    public GameObject adsorptionEffect;

    public void SetAdsorption(bool isStart, Transform target)
    {
        // The target is stored even when isStart is false; only a start changes the state.
        adsorptionTF = target;
        if (isStart)
        {
            SetAnimation(PlayerStateType.Adsorption);
        }
    }

    /// <summary>
    /// 结束丢圆盘后角色继续移动
    /// </summary>
    /// <param name="isStart"></param>
    public void SetPlayerAdsorptionMove()
    {
        // Disables movement, then tweens along z to the target over 1 second and hides the effect
        // at the end; movement is not re-enabled here.
        SetMove(false);
        curTransform.DOMove(new Vector3(curTransform.position.x, curTransform.position.y, Player.Instance.adsorptionTF.position.z), 1f).OnComplete(() =>
        {
            if (Player.Instance.adsorptionEffect)
            {
                Player.Instance.adsorptionEffect.gameObject.SetActive(false);
            }
        });
    }
    #endregion

    #region 玩家连续点击左右移动方式去冲刺
    /// <summary>
    /// Double-tap rush state: isRushLeft is the side of the first tap, and isCanStart blocks a new
    /// sequence after a reset until a release is reported.
    /// </summary>
    private bool isRushLeft;
    private bool isCanStart = true;

    //冲刺攻击
    private void SetRushAttackTm(bool isDown, bool isLeft)
    {
        // A release re-arms the detector after a reset.
        if (!isDown && !isCanStart)
        {
            isCanStart = true;
        }

        if (stateType == PlayerStateType.RushAttack || !isCanStart || stateType == PlayerStateType.Jump
            || curSpecialType != SpecialType.None || !beMove || GameManager.Instance.gamestate == GameState.Win)
        {
            return;
        }
        // Same input as the last call: holding for 0.2 seconds or more after the first press, or
        // staying idle more than 0.5 seconds after the first release, resets the sequence.
        if (isClick == isDown)
        {
            if (!isClick)
            {
                if (isFirstClickOver && ((Time.time - DoubleClickIntervalTm) > 0.5f))
                {
                    isClick = false;
                    isFirstClickOver = false;
                    isCanStart = false;
                }
            }
            else
            {
                if ((Time.time - fastDownTm) >= 0.2f)
                {
                    isClick = false;
                    isFirstClickOver = false;
                    isCanStart = false;
                }
            }
        }
        else
        {
            // Changed input: a first press records its time. A second press on the same side
            // within 0.5 seconds of the first release starts RushAttack if the player is in Move
            // with enough energy, and any second press resets. A release records its time. Press
            // at 0, release at 0.1 and press at 0.4 on the same side gives 0.3, which rushes.
            isClick = isDown;
            if (isClick)
            {
                if (!isFirstClickOver)
                {
                    fastDownTm = Time.time;
                    isFirstClickOver = true;
                }
                else
                {
                    if (isRushLeft == isLeft && ((Time.time - DoubleClickIntervalTm) <= 0.5f)
                        && stateType == PlayerStateType.Move && Singleton<UIManager>.mInstance.panelGame.isEnergyEnough())
                    {
                        SetAnimation(PlayerStateType.RushAttack);
                    }
                    isClick = false;
                    isFirstClickOver = false;
                    isCanStart = false;
                }

                isRushLeft = isLeft;
            }
            else
            {
                DoubleClickIntervalTm = Time.time;
            }
        }
    }
    #endregion

    #region 快速点击事件
    private bool isFirstClickOver;
    private bool isClick;
    private float DoubleClickIntervalTm;
    private float fastDownTm;
    /// <summary>
    /// Clicks in the current one-second window, which CheckCorrespondingClickNum turns into
    /// clickSpeedAdd.
    /// </summary>
    private int clickNum;
    /// <summary>
    /// Total counted clicks for the current hold; ice breaks when it reaches maxClickNum.
    /// </summary>
    public int CurMaxClickNum;
    /// <summary>
    /// Clicks since the last time bonus; see getTimeAdd.
    /// </summary>
    private int timeAddClickNum;
    /// <summary>
    /// Countdown UI for bite and bind; clicks count toward CurMaxClickNum only while it exists.
    /// </summary>
    private TimeReduce tr = null;
    private float lastClickTm = 0;
    /// <summary>
    /// Speed tier from the last full second of clicks; it drives the ice shake animator and decides
    /// whether ice time also loses clickTimeAdd.
    /// </summary>
    [System.NonSerialized]
    public float clickSpeedAdd;
    /// <summary>
    /// Extra seconds taken off the hold on the next frame, then reset to 0.
    /// </summary>
    public float clickTimeAdd;

    //咬人的开始时间，为了中断退出
    [System.NonSerialized]
    public float biteStartTm;

    private void SetCorrespondingState()
    {
        // At zero, only ice is removed here.
        if (curSpecialStateContinueTm <= 0)
        {
            curSpecialStateContinueTm = 0;
            if (curSpecialType == SpecialType.Ice)
            {
                RemoveSpecialAttack();
            }
        }
        else
        {
            switch (curSpecialType)
            {
                // Ice loses clickTimeAdd only while the click rate has earned a speed tier;
                // reaching maxClickNum breaks it at once.
                case SpecialType.Ice:
                    IceShakeAnimator.speed = clickSpeedAdd;
                    if (clickSpeedAdd == 0)
                    {
                        curSpecialStateContinueTm -= Time.deltaTime;
                    }
                    else
                    {
                        curSpecialStateContinueTm -= Time.deltaTime + clickTimeAdd;
                    }
                    if (CurMaxClickNum >= curSpecialAttack.maxClickNum)
                    {
                        curSpecialStateContinueTm = 0;
                    }
                    break;
                case SpecialType.BeBitten:
                    // Bite and bind lose frame time plus any click bonus and update the countdown
                    // UI.
                    curSpecialStateContinueTm -= Time.deltaTime + clickTimeAdd;
                    if (tr)
                    {
                        tr.showTimeNum(curSpecialStateContinueTm, curSpecialAttack.continueTm);
                    }
                    break;
                case SpecialType.Bind:
                    curSpecialStateContinueTm -= Time.deltaTime + clickTimeAdd;
                    if (tr)
                    {
                        tr.showTimeNum(curSpecialStateContinueTm, curSpecialAttack.continueTm);
                    }
                    break;
                case SpecialType.Stun:
                    curSpecialStateContinueTm -= Time.deltaTime;
                    break;
                case SpecialType.Attract:
                    curSpecialStateContinueTm -= Time.deltaTime;
                    break;
            }
            clickTimeAdd = 0;
        }
    }

    /// <summary>
    /// 快速点击自动触发攻击计算玩家狂点力度
    /// </summary>
    public void QuickClick()
    {
        // Mashing counts only during ice, bite and bind.
        if (curSpecialType == SpecialType.Ice || curSpecialType == SpecialType.BeBitten || curSpecialType == SpecialType.Bind)
        {
            CountEnterCnt(true);
        }
    }

    private void CountEnterCnt(bool isAttack)
    {
        if (isAttack)
        {
            // Every click adds to the per-second count and to the bonus counter.
            clickNum++;
            timeAddClickNum++;
            getTimeAdd(timeAddClickNum);

            if (curSpecialType == SpecialType.BeBitten || curSpecialType == SpecialType.Bind)
            {
                if (tr)
                {
                    CurMaxClickNum++;
                }
            }
            else
            {
                CurMaxClickNum++;
            }
            if (curSpecialType == SpecialType.Bind)
            {
                // Each click during a bind also sends an empty hit to the binding Gijiela.
                curSpecialAttack.specialObj.GetComponent<Gijiela>().ReceiveAttack(new AttackParam());
            }
        }
    }

    private void getTimeAdd(int cnt)
    {
        // With timeClickAddNum 5 and timeAdd 0.5, every fifth click takes 0.5 seconds more off the
        // hold.
        if (cnt >= curSpecialAttack.timeClickAddNum)
        {
            clickTimeAdd = curSpecialAttack.timeAdd;
            timeAddClickNum = 0;
        }
    }

    private void CheckCorrespondingClickNum()
    {
        // Once per second the click count becomes a speed tier and restarts, while the hold timer
        // advances every frame.
        if (Time.time - lastClickTm >= 1)
        {
            lastClickTm = Time.time;
            clickSpeedAdd = GetSpeedAdd();
            clickNum = 0;
        }

        SetCorrespondingState();
    }

    private float GetSpeedAdd()
    {
        float speed = 0;
        // Picks the tier whose clickNum range, from its own value up to the next tier's, contains
        // the count, or the last tier once the loop reaches it. Tiers at 0, 3 and 6 with speeds 0,
        // 1 and 2 give 1 for four clicks and 2 for ten; an empty tier list gives 0.
        for (int i = 0; i < curSpecialAttack.specialAttackClicks.Length; i++)
        {
            if (i < curSpecialAttack.specialAttackClicks.Length - 1)
            {
                if (clickNum >= curSpecialAttack.specialAttackClicks[i].clickNum && clickNum < curSpecialAttack.specialAttackClicks[i + 1].clickNum)
                {
                    speed = curSpecialAttack.specialAttackClicks[i].addSpeed;
                    break;
                }
            }
            else
            {
                speed = curSpecialAttack.specialAttackClicks[i].addSpeed;
                break;
            }
        }
        return speed;
    }
    #endregion

    #region 玩家推箱子
    /// <summary>
    /// Set by SetSokoban when a box is touched while moving; ChangeRotation turns it into the
    /// Sokoban state when the player keeps facing the box.
    /// </summary>
    [System.NonSerialized]
    public bool isToSokoban;
    /// <summary>
    /// Last hit of the forward hand ray; SetToSokoban reads the box from it.
    /// </summary>
    private RaycastHit hitinfo1;
    public bool isNoSokoban;

    private void SetSokoban()
    {
        // Casts from the hand along the facing for the controller radius plus 0.1 on the ground
        // layer. A hit on a SokobanBox while in Move arms pushing, and no hit sets isNoSokoban; a
        // hit on anything else changes nothing.
        if (Physics.Raycast(HandPoint.position, curTransform.forward, out hitinfo1, characterControllerRadius + 0.1f, (int)ConstData.GroundLayerMask))
        {
            if (stateType == PlayerStateType.Move && hitinfo1.transform.GetComponent<SokobanBox>() != null)
            {
                isToSokoban = true;
                isNoSokoban = false;
            }
        }
        else
        {
            isNoSokoban = true;
        }
    }

    public void SetRemoveSokobanBox()
    {
        // Clears both the pushing flag and the held box.
        isToSokoban = false;
        SokobanBox = null;
    }

    private void SetToSokoban()
    {
        // Enters Sokoban and, if no box is held and the hit object is tagged Box, takes it and
        // stores its z offset; a box at 12 and the player at 11 give 1, which Move then keeps.
        if (stateType == PlayerStateType.Move && isToSokoban)
        {
            SetAnimation(PlayerStateType.Sokoban);
            if (SokobanBox == null && hitinfo1.transform.CompareTag("Box"))
            {
                SokobanBox = hitinfo1.transform.GetComponent<SokobanBox>();
                distanceBetweenBoxAndPlayer = SokobanBox.curTransform.position.z - curTransform.position.z;
            }
        }
    }
    #endregion

    #region 设置咬人的状态及过渡

    /// <summary>
    /// Suffix of the RollLoop clip, set by SetRollLoopState.
    /// </summary>
    private int rollLoopI = 0;

    /// <summary>
    /// 伽玛骑士入场使角色站住
    /// </summary>
    /// <returns></returns>
    public bool GiJiaLaSetPlayerStopMoving()
    {
        // Fails when hits are not accepted or during a rush attack. Otherwise it enters BindStart,
        // where ReceiveAttack leaves health alone and only a Bind attack can replace the hold.
        if (!CheckCanReceiveAttack())
        {
            return false;
        }

        if (stateType == PlayerStateType.RushAttack)
        {
            return false;
        }

        curSpecialType = SpecialType.BindStart;
        SetAnimation(PlayerStateType.Bind);
        Instance.jumpCount = 0;

        return true;
    }

    public void SetRollLoopState(int i)
    {
        // Ignored while already rolling, so the index cannot change mid-roll.
        if (stateType != PlayerStateType.RollLoop)
        {
            rollLoopI = i;
            SetAnimation(PlayerStateType.RollLoop);
            jumpCount = 0;
        }
    }
    #endregion

    /// <summary>
    /// 设置当伽玛骑士脱离角色
    /// </summary>
    public float delayGiJiLaDivorceTm;

    /// <summary>
    /// 角色从伽玛骑士嘴里到地上的下射时间
    /// </summary>
    public float GiJiLaDivorceDropTm = 0.5f;

    public void SetPlayerGiJiLaDivorce()
    {
        // After delayGiJiLaDivorceTm seconds, plays BindDrop and, with gravity off, tweens x and y
        // back to SpecialTypeOriPos over GiJiLaDivorceDropTm while keeping z; gravity comes back
        // when the tween completes.
        Tool.SetCoroutine(this, () =>
        {
            PlayAnimation("BindDrop");
            isGravity = false;
            curTransform.DOMove(new Vector3(SpecialTypeOriPos.x, SpecialTypeOriPos.y, curTransform.position.z), GiJiLaDivorceDropTm)
                .OnComplete(delegate () { isGravity = true; });
        }, delayGiJiLaDivorceTm, false);
    }

    #region 玩家相关动作

    //武器的动作部件
    public Transform[] SwordTfs;
    /// <summary>
    /// Parent of the sword models; SetShowSword toggles it for players that are not the pet-mounted
    /// special player.
    /// </summary>
    public Transform SwordTfFa;
    [System.NonSerialized]
    public bool isSwordShow = false;

    public void SetShowSword(bool isShow)
    {
        if (!BeSpecialPlayerOnPet)
        {
            isSwordShow = isShow;
            SwordTfFa.gameObject.SetActive(isShow);
        }

    }
    #endregion

    #region 过场动画

    public PlotMoveType plotMoveType;
    public Vector3 plotGoal;

    /// <summary>
    /// 设置过场动画移动
    /// </summary>
    /// <param name="type"></param>
    /// <param name="goalPosition"></param>
    public void SetPlayerPlotMove(PlotMoveType type, Vector3 goalPosition)
    {
        // The plot type must be set before SetAnimation(Plot), which picks the clip from it; the
        // start position is saved afterward.
        plotMoveType = type;
        plotGoal = goalPosition;
        SetAnimation(PlayerStateType.Plot);
        SpecialTypeOriPos = curTransform.position;
    }
    #endregion

    #region 开门动作
    /// <summary>
    /// Door index for the OpenDoor clip, set by SetOpenDoor.
    /// </summary>
    private int OpenDoorI = 0;
    public bool isOrganPosition = false;
    /// <summary>
    /// 踢门动作
    /// </summary>
    /// <param name="isPositive"></param>
    public void SetOpenDoor(int openI, bool isPositive)
    {
        OpenDoorI = openI;
        isOrganPosition = isPositive;
        SetAnimation(PlayerStateType.OpenDoor);
        jumpCount = 0;
    }
    #endregion

    #region 真正的地板
    private RaycastHit RealPosHit;
    /// <summary>
    /// Set when SetAnimation(Jump) starts a JumpFly0 clip.
    /// </summary>
    public bool IsPlayerAlreadUp = false;

    //角色通过地板所在的绝对位置
    public Vector3 GetPlayerRealStandPos()
    {
        // Returns the ground-layer point up to 100 units below the feet, or the player's own
        // position when none is found.
        Vector3 playerPos = Instance.curTransform.position;
        //假如当前是在地面，拿到的坐标是地面坐标
        if (Physics.Raycast(groundPoint.position, Vector3.down, out RealPosHit, 100f, (int)ConstData.GroundLayerMask))
        {
            playerPos = RealPosHit.point;
        }

        return playerPos;
    }
    #endregion

    #region 玩家获取金币并且显示加成效果
    [System.NonSerialized]
    public bool isOnMovePlane;
    public Transform movePlaneTF;

    public GameObject CoinAddEffect;

    public void SetAddCoin(int num)
    {
        // Counts one pickup per call whatever num is, while the wallet gets num coins; the effect
        // spawns one controller height above the pivot.
        DataManager.Instance.coinsGetInGame++;
        Payment.Instance.AddItem(ItemIdEnum.JinBi, num);

        //金币吸附效果
        ResourcePool.Instance.Spawn(CoinAddEffect, curTransform.position + new Vector3(0, characterControllerHeight, 0), Quaternion.identity);
    }
    #endregion

    #region 乌鲁克

    /// <summary>
    /// 计时器显示的UI
    /// </summary>
    public void SpawnTimeReduce()
    {
        // Shows the pooled countdown, restarts the hold timer from the attack's continueTm and
        // records the bite start time; curSpecialAttack must be set.
        tr = DataManager.Instance.UIPool.SetSpawn(DataManager.Instance.timeReduceObj.gameObject, Vector3.zero, Quaternion.identity).GetComponent<TimeReduce>();
        curSpecialStateContinueTm = curSpecialAttack.continueTm;
        if (tr)
        {
            tr.showTimeNum(curSpecialStateContinueTm, curSpecialAttack.continueTm);
        }
        biteStartTm = Time.time;
        specialAnimatorSpeed = 1;
    }

    public void HideTimeReduce()
    {
        // Clearing tr also stops bite and bind clicks from counting toward CurMaxClickNum.
        if (tr)
        {
            tr.gameObject.SetActive(false);
            tr = null;
        }
    }
    #endregion

    public bool isOnOrgan;
    #region 玩家哥布林镜子
    /// <summary>
    /// Model rotation captured in Awake; SetGoldDiaJiaMirror negates its y when facing left.
    /// </summary>
    private Vector3 oriLocalEulerAngles = Vector3.zero;
    void SetGoldDiaJiaMirror()
    {
        // Only roleType GoldDiJia is mirrored by rotation, on top of the x-scale flip the facing
        // code always applies; an original y of 30 becomes -30 when facing left.
        if (roleType != RolesId.GoldDiJia)
        {
            return;
        }

        animator.transform.localEulerAngles = new Vector3(oriLocalEulerAngles.x, oriLocalEulerAngles.y * (isLookRight ? 1 : -1), oriLocalEulerAngles.z);
    }
    #endregion
}


/// <summary>
/// Phases of a bite hold, with Null meaning none; Player only stores the current phase in
/// CurBittenStep.
/// </summary>
public enum BeBittenStep
{
    /// <summary>
    /// 被咬，但还没有被捆住
    /// </summary>
    BeStart,
    /// <summary>
    /// 被低处捆住
    /// </summary>
    BiteLow,
    /// <summary>
    /// 被高处捆住
    /// </summary>
    BiteHeight,
    /// <summary>
    /// 吃掉过程
    /// </summary>
    BeDown,
    Null
}

/// <summary>
/// Per-enemy dodge record shared by SetDodge, SetDodgeAction, SetDodgeActionEnd and
/// SetDodgeSuccess: whether timing is active, whether the player is in range, and whether the
/// player has left the range.
/// </summary>
public class DodgeEnemyInfo
{
    //开始判断
    public bool beStartDodgeTime;

    //在规定距离内
    public bool beDodgeActionStart;
    //闪避成功
    public bool beDodgeActionSuccess;

    //敌人目标
    public Enemy dodgeTargetEnemy;
    //需要的距离
    public float needDodgeR;
}

/// <summary>
/// Cutscene movement kinds; SetAnimation(Plot) plays the clip with the same name as the value.
/// </summary>
public enum PlotMoveType
{
    /// <summary>
    /// 跑步
    /// </summary>
    PlotRun,
    /// <summary>
    /// 走路
    /// </summary>
    PlotWalk,
    /// <summary>
    /// 翻滚
    /// </summary>
    PlotRollLoop,
    /// <summary>
    /// 爬墙高
    /// </summary>
    PlotClimbH,
    /// <summary>
    /// 爬墙低
    /// </summary>
    PlotClimbL,
}
