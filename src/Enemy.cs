using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 敌人: base of every enemy of a level. SpawnInit puts it in LevelManger's list; it chases its
/// target, and its animator states (the *NormalEnemy behaviours) attack, use skills and move it on
/// when a clip ends. When it dies it counts as a kill for the level goals and leaves the list.
/// </summary>
public class Enemy : RoleBase
{
    /// <summary>
    /// GetAnimatorInfo maps behaviour class names onto these names by prefix, and a name that
    /// matches none falls back to the first value.
    /// </summary>
    public enum StateType
    {
        None,
        Move,
        Attack,
        Skill,
        Hurt,
        Dead,
        Defense,
        Back,
        BackJump,
        Down,
        DownUp,
        DownWalk,
        WakeUp,
        Fly,
        FlyAttack,
        Jump,
        Formation,
        Guide,
        Adsorption,
        Controlled,
        Provoke,
        MoveBottom,
        QteNormalA,
        QteNormalB,
        QteNormalC,
        QTECWakeup
    }

    public enum MoveMode
    {
        Left,
        Right
    }

    public EnemyType enemyType;
    public float attack;
    public float walkSpeed;
    public float attackCD;
    public float attackRadius;
    public float skillRadius;
    /// <summary>
    /// Chance (0 to 1) to block a normal hit from the front while walking.
    /// </summary>
    [Range(0, 1)]
    public float defenseRate;
    public float drag = 20;
    public bool isSuperElite;

    [System.NonSerialized]
    public StateType curStateType;
    [System.NonSerialized]
    public RoleBase target;
    [System.NonSerialized]
    public float moveSpeed;
    [System.NonSerialized]
    public float curAttackCD;
    [System.NonSerialized]
    public float curSkillCD;
    /// <summary>
    /// Where the target stood when the current attack or skill began.
    /// </summary>
    [System.NonSerialized]
    public Vector3 attackPoint;
    [System.NonSerialized]
    public bool isBorned;
    [System.NonSerialized]
    public bool isElite;
    [System.NonSerialized]
    public bool isGround;
    [System.NonSerialized]
    public bool IsLookRight;
    [System.NonSerialized]
    public bool isGuiding;
    [System.NonSerialized]
    public bool isKickTarget;
    [System.NonSerialized]
    public bool isAdsorptionState;
    [System.NonSerialized]
    public bool isFormation;
    [System.NonSerialized]
    public bool isReachTarget;
    [System.NonSerialized]
    public bool isFear;
    [System.NonSerialized]
    public bool isPlayerDead;
    [System.NonSerialized]
    public bool isPlayerBite;
    [System.NonSerialized]
    public float backTime;
    [System.NonSerialized]
    public Tween moveTween;
    [System.NonSerialized]
    public Transform pathTF;
    [System.NonSerialized]
    public EnemySpringPath targetPath;

    protected CharacterController moveControl;
    protected float curForceZ;
    protected float curSpeedY;

    private float baseHp;
    private float baseAttack;
    private Vector3 oriScale;
    private bool isIgnoreCd;
    private bool isBlock;
    private bool isInterrupt;
    private float interruptEndTm;
    private Transform adsorbTF;
    private BlackHole attractHole;
    private float holeRadius;
    private float attractRadius;
    private RaycastHit groundHit;

    protected virtual void Awake()
    {
        curTransform = transform;
        moveControl = GetComponent<CharacterController>();
        animator = GetComponentInChildren<Animator>();
        if (moveControl != null)
        {
            // Collider sizes are scaled by localScale.x, as for the player.
            characterControllerCenter = moveControl.center * curTransform.localScale.x;
            characterControllerHeight = moveControl.height * curTransform.localScale.x;
            characterControllerRadius = moveControl.radius * curTransform.localScale.x;
        }
        baseHp = HP;
        baseAttack = attack;
        oriScale = curTransform.localScale;
    }

    /// <summary>
    /// 出生: an elite is scaled and gets more hp and attack. A key enemy becomes LevelManger's
    /// keyEnemy. The enemy waits in None until it has a target.
    /// </summary>
    public virtual void SpawnInit(EnemyClass enemyClass)
    {
        level = enemyClass.enemyLevel;
        buffLevel = enemyClass.enemyBuffLevel;
        isElite = enemyClass.isElite;
        curTransform.localScale = isElite ? Vector3.Scale(oriScale, enemyClass.eliteScale) : oriScale;
        HP = isElite ? baseHp * enemyClass.hpAdd : baseHp;
        attack = isElite ? baseAttack * enemyClass.attackAdd : baseAttack;
        curHp = HP;
        isDead = false;
        isGravity = true;
        isBorned = true;
        isGuiding = false;
        isKickTarget = false;
        isAdsorptionState = false;
        isFear = false;
        isPlayerDead = false;
        isPlayerBite = false;
        curForceZ = 0;
        curSpeedY = 0;
        CurHurtType = HurtType.None;
        IsLookRight = curTransform.forward.z >= 0;
        if (enemyClass.isKeyEnemy)
        {
            LevelManger.Instance.keyEnemy = this;
        }
        InitData();
        ChoseNextAttack();
        ChoseNextSkill();
        curAttackCD = 0;
        LevelManger.Instance.AddEnemyInList(this);
        ChangeState(StateType.None);
        if (LevelManger.Instance.isPlayerCome && Player.Instance != null)
        {
            SetTarget(Player.Instance);
        }
    }

    /// <summary>
    /// Resets a subclass's own fields on each spawn.
    /// </summary>
    protected virtual void InitData()
    {
    }

    protected virtual void Update()
    {
        if (isDead && curStateType == StateType.Dead)
        {
            return;
        }
        if (isIgnoreCd)
        {
            curAttackCD = 0;
            curSkillCD = 0;
        }
        curAttackCD -= Time.deltaTime;
        curSkillCD -= Time.deltaTime;
        if (isInterrupt && Time.time > interruptEndTm)
        {
            SetInterrupt(0, false);
        }
        if (adsorbTF != null)
        {
            curTransform.position = Vector3.MoveTowards(curTransform.position, adsorbTF.position, walkSpeed * 2f * Time.deltaTime);
        }
        if (attractHole != null)
        {
            UpdateAttract();
        }
        if (curStateType == StateType.Back)
        {
            DoMove(-walkSpeed);
            backTime -= Time.deltaTime;
            if (backTime <= 0)
            {
                ChangeState(StateType.Move);
            }
        }
        else if (curStateType == StateType.Guide && !isGuiding)
        {
            // The spring's path has ended.
            ChangeState(StateType.Move);
        }
        else if (curStateType == StateType.Provoke && !isPlayerDead && IsClipOver())
        {
            ChangeState(StateType.Move);
        }
        UpdateGravity();
    }

    /// <summary>
    /// True once the clip of the current animator state has played through.
    /// </summary>
    protected bool IsClipOver()
    {
        return animator != null && animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f;
    }

    void UpdateGravity()
    {
        if (moveControl == null || !moveControl.enabled)
        {
            return;
        }
        isGround = moveControl.isGrounded;
        if (isGround && Physics.Raycast(curTransform.position + Vector3.up * 0.1f, Vector3.down, out groundHit, 0.8f, ConstData.GroundLayerMask))
        {
            curGroundBoard = groundHit.collider.gameObject.GetComponent<GroundBoard>();
        }
        if (isGravity && (!isGround || curSpeedY > 0))
        {
            float nextSpeedY = curSpeedY - gravity * Time.deltaTime;
            moveControl.Move(new Vector3(0, (nextSpeedY + curSpeedY) * 0.5f * Time.deltaTime, 0));
            curSpeedY = nextSpeedY;
        }
        else if (curSpeedY < 0)
        {
            curSpeedY = 0;
        }
    }

    /// <summary>
    /// Inside holeRadius the enemy sits in the hole; closer in, the pull along z is stronger, as
    /// BlackHole pulls the player.
    /// </summary>
    void UpdateAttract()
    {
        float dz = attractHole.transform.position.z - curTransform.position.z;
        if (Vector3.Distance(curTransform.position, attractHole.transform.position) <= holeRadius)
        {
            curTransform.position = attractHole.MiddleCenterTF.position;
            attractSpeedRate = 0;
        }
        else if (Mathf.Abs(dz) < attractRadius)
        {
            attractSpeedRate = attractRadius / (2 * Mathf.Abs(dz)) * Mathf.Sign(dz);
            curTransform.position += new Vector3(0, 0, attractSpeedRate * walkSpeed * Time.deltaTime);
        }
    }

    #region 状态
    /// <summary>
    /// Enters a state and plays the animator state of the same name; attacks and skills play
    /// "Attack" or "Skill" followed by the chosen index.
    /// </summary>
    public void ChangeState(StateType stateType)
    {
        curStateType = stateType;
        string aniName = stateType.ToString();
        switch (stateType)
        {
            case StateType.Attack:
                aniName += CurAttack;
                SetAttackPoint();
                break;
            case StateType.Skill:
                aniName += CurSkill;
                SetAttackPoint();
                break;
            case StateType.Back:
                if (backTime <= 0)
                {
                    backTime = 0.3f;
                }
                break;
        }
        // None is the waiting state before a target comes and has no clip.
        if (animator != null && stateType != StateType.None)
        {
            animator.Play(aniName, -1, 0f);
        }
    }

    /// <summary>
    /// A state change ordered from outside (managers, springs, other enemies) is ignored once the
    /// enemy has no hp left.
    /// </summary>
    public void ChangeStateOut(StateType stateType)
    {
        if (isDead || curHp <= 0)
        {
            return;
        }
        ChangeState(stateType);
    }

    void SetAttackPoint()
    {
        if (target != null)
        {
            attackPoint = target.curTransform.position;
        }
    }

    public virtual void ChoseNextAttack()
    {
        if (attacks.Length <= 0)
        {
            return;
        }
        CurAttack = Random.Range(0, attacks.Length);
        curAttackCD = attackCD;
        attackRadius = attacks[CurAttack].skillRadius;
    }

    public virtual void ChoseNextSkill()
    {
        if (skills.Length <= 0)
        {
            return;
        }
        CurSkill = Random.Range(0, skills.Length);
        curSkillCD = skills[CurSkill].MidSkill.skillCd;
        skillRadius = skills[CurSkill].MidSkill.skillRadius;
    }

    /// <summary>
    /// Starts the chosen skill when it is off cooldown, not blocked and the target is in its
    /// radius.
    /// </summary>
    public virtual bool SetSkill()
    {
        if (skills.Length <= 0 || curSkillCD > 0 || isBlock || target == null
            || Mathf.Abs(target.curTransform.position.z - curTransform.position.z) > skillRadius)
        {
            return false;
        }
        ChangeState(StateType.Skill);
        return true;
    }

    public virtual void SetBack()
    {
        ChangeState(StateType.Back);
    }

    public void SetTarget(Player player)
    {
        target = player;
        if (curStateType == StateType.None && curHp > 0)
        {
            ChangeState(StateType.Move);
        }
    }

    /// <summary>
    /// When the player dies the enemies taunt; when the player is back they walk on.
    /// </summary>
    public void SetProvokeWhenDead(bool isDead)
    {
        isPlayerDead = isDead;
        if (curHp <= 0 || curStateType == StateType.None)
        {
            return;
        }
        if (isDead)
        {
            ChangeState(StateType.Provoke);
        }
        else if (curStateType == StateType.Provoke)
        {
            ChangeState(StateType.Move);
        }
    }

    public void SetAwayWhenBite(bool isBite)
    {
        isPlayerBite = isBite;
        if (isBite && GetIsCanBeCommand())
        {
            SetBack();
        }
    }

    public void SetIgnoreCd(bool isIgnore)
    {
        isIgnoreCd = isIgnore;
    }

    public void SetEnemyFear()
    {
        isFear = true;
        if (GetIsCanBeCommand())
        {
            backTime = 1f;
            SetBack();
        }
    }

    public void SetEnemyProvocative()
    {
        if (GetIsCanBeCommand())
        {
            ChangeState(StateType.Provoke);
        }
    }

    /// <summary>
    /// While blocked (the hero is attacking) no skill starts.
    /// </summary>
    public void SetBlock(bool isBlock)
    {
        this.isBlock = isBlock;
    }

    public bool GetIsCanBeCommand()
    {
        return isBorned && curHp > 0 && !isGuiding && curStateType == StateType.Move;
    }

    public bool GetIsCanBeCorrect()
    {
        return GetIsCanBeCommand() && !isFormation;
    }

    public virtual bool GetIsCanBeAdsorption()
    {
        return isBorned && curHp > 0 && curStateType != StateType.Attack && curStateType != StateType.Skill && !isGuiding;
    }

    public bool GetIsCanBeKicked()
    {
        return isBorned && curHp > 0 && roleBaseType == RoleBaseType.NormalEnemy && !isKickTarget;
    }

    /// <summary>
    /// True when the enemy is within distance behind a player facing right (isLookRight) or left.
    /// </summary>
    public bool JudgeIsCanBeKicked(bool isLookRight, float distance)
    {
        float dz = curTransform.position.z - Player.Instance.curTransform.position.z;
        return isLookRight ? (dz <= 0 && dz >= -distance) : (dz >= 0 && dz <= distance);
    }

    /// <summary>
    /// True when the enemy faces the player.
    /// </summary>
    public bool judgeAttackDirect()
    {
        return IsLookRight == (Player.Instance.curTransform.position.z >= curTransform.position.z);
    }

    /// <summary>
    /// Signed z distance from the enemy to the player.
    /// </summary>
    public float DistanceToPlayer
    {
        get { return Player.Instance.curTransform.position.z - curTransform.position.z; }
    }

    public bool IsOnSameBoard(GroundBoard groundBoard)
    {
        return curGroundBoard == groundBoard;
    }
    #endregion

    #region 移动
    /// <summary>
    /// Faces +z or -z by the sign of dir.z.
    /// </summary>
    public void Rotate(Vector3 dir)
    {
        IsLookRight = dir.z >= 0;
        curTransform.rotation = Quaternion.LookRotation(IsLookRight ? Vector3.forward : Vector3.back);
    }

    public void LookTarget()
    {
        if (target != null)
        {
            Rotate(new Vector3(0, 0, target.curTransform.position.z - curTransform.position.z));
        }
    }

    /// <summary>
    /// Moves along the facing at speed per second; a negative speed walks backwards.
    /// </summary>
    public void DoMove(float speed)
    {
        Move(curTransform.forward * speed * Time.deltaTime);
    }

    public void DomoveY(float speed)
    {
        Move(Vector3.up * speed * Time.deltaTime);
    }

    protected void Move(Vector3 motion)
    {
        if (moveControl != null && moveControl.enabled)
        {
            moveControl.Move(motion);
        }
        else
        {
            curTransform.position += motion;
        }
    }

    public void SetCharacterController(bool isEnable)
    {
        if (moveControl != null)
        {
            moveControl.enabled = isEnable;
        }
    }

    /// <summary>
    /// Only z and y of the force are kept, as for the player.
    /// </summary>
    public override void AddForce(Vector3 dir)
    {
        curForceZ = dir.z;
        curSpeedY = dir.y;
    }

    /// <summary>
    /// Knockback slows by drag per second and stops below 0.5.
    /// </summary>
    public override void DoForceMove()
    {
        if (Mathf.Abs(curForceZ) <= 0.5f)
        {
            curForceZ = 0;
            return;
        }
        float nextForceZ = curForceZ > 0 ? curForceZ - drag * Time.deltaTime : curForceZ + drag * Time.deltaTime;
        Move(new Vector3(0, 0, (nextForceZ + curForceZ) * 0.5f * Time.deltaTime));
        curForceZ = nextForceZ;
    }

    public override void ConstSpeedMove()
    {
        Move(new Vector3(0, curSpeedY * Time.deltaTime, curForceZ * Time.deltaTime));
    }

    public override void SetInterrupt(float interruptTm, bool isStart)
    {
        isInterrupt = isStart;
        interruptEndTm = Time.time + interruptTm;
        if (animator != null)
        {
            animator.enabled = !isStart;
        }
    }

    /// <summary>
    /// Pulled towards target (a skill's transform) until released.
    /// </summary>
    public void SetAdsorption(bool isStart, Transform target)
    {
        isAdsorptionState = isStart;
        adsorbTF = isStart ? target : null;
        if (curHp <= 0)
        {
            return;
        }
        ChangeState(isStart ? StateType.Adsorption : StateType.Move);
    }

    public void SetAttract(BlackHole blackHole, bool isStart, float holeRadius, float attractRadius)
    {
        attractHole = isStart ? blackHole : null;
        this.holeRadius = holeRadius;
        this.attractRadius = attractRadius;
        if (!isStart)
        {
            attractSpeedRate = 0;
        }
    }
    #endregion

    #region QTE
    /// <summary>
    /// The boss of a QTE: its start lifts the boss into phase A, its end plays phase C.
    /// </summary>
    public virtual void SetQte(bool isStart)
    {
        if (isStart)
        {
            pointBeforeQte = curTransform.position;
            rotationBeforeQte = curTransform.rotation;
            ChangeState(StateType.QteNormalA);
        }
        else
        {
            ChangeState(StateType.QteNormalC);
        }
    }

    /// <summary>
    /// Goes up with the player, the same height above the scene, and back to where it stood.
    /// </summary>
    public override void QteMove(bool isMoveToSky)
    {
        if (isMoveToSky)
        {
            isGravity = false;
            curTransform.position += new Vector3(0, Player.Instance.qteHeight, 0);
        }
        else
        {
            curTransform.position = pointBeforeQte;
            curTransform.rotation = rotationBeforeQte;
            isGravity = true;
        }
    }

    /// <summary>
    /// Places the boss attackRadius in front of the player, facing it.
    /// </summary>
    public void SetBossPos()
    {
        Transform playerTF = Player.Instance.curTransform;
        curTransform.position = playerTF.position + playerTF.forward * attackRadius;
        Rotate(-playerTF.forward);
    }

    /// <summary>
    /// Follows the player's tapping speed during a QTE; the speed never drops below 1.
    /// </summary>
    public void SetAnimatorSpeedAdd(float addSpeed, bool isAdd)
    {
        float speed = isAdd ? animator.speed + addSpeed : addSpeed;
        animator.speed = speed < 1 ? 1 : speed;
    }
    #endregion

    #region 受击
    public override float GetDamage(float AttackArgument, float Value, bool isCritical)
    {
        return attack * AttackArgument + Value;
    }

    /// <summary>
    /// A normal hit can be blocked; otherwise the enemy takes the damage, is pushed and plays its
    /// hurt state. At no hp it dies, through the hurt state when the hit has a hurt type.
    /// </summary>
    public override void ReceiveAttack(AttackParam attackParam, SpecialAttack specialAttack)
    {
        if (!isBorned || isDead || curHp <= 0 || isGuiding)
        {
            return;
        }
        if (GetIsDefense(attackParam))
        {
            SetDefense();
            return;
        }
        TakeDamage(attackParam);
        bool isHurt = attackParam.hurtType != HurtType.None
            && (curHp <= 0 || (curStateType != StateType.Attack && curStateType != StateType.Skill));
        if (isHurt)
        {
            CurHurtType = attackParam.hurtType;
            AddForce(attackParam.force);
            ChangeState(StateType.Hurt);
        }
        if (curHp <= 0)
        {
            SetDead(!isHurt);
        }
    }

    protected bool GetIsDefense(AttackParam attackParam)
    {
        return !attackParam.isSkill && curStateType == StateType.Move && judgeAttackDirect()
            && Random.Range(0, 100) < defenseRate * 100;
    }

    /// <summary>
    /// Shows the defense mark (Miss kind 1) and plays the defense state.
    /// </summary>
    protected void SetDefense()
    {
        // Miss and Damage place themselves by the CharacterController's height.
        if (moveControl != null && DataManager.Instance.TipsPrefab != null)
        {
            DataManager.Instance.UIPool.SetSpawn(DataManager.Instance.TipsPrefab, Vector3.zero, Quaternion.identity).GetComponent<Miss>().SetInit(this, 1);
        }
        ChangeState(StateType.Defense);
    }

    /// <summary>
    /// Takes hp, shows the number and adds to the player's combo. A hit while the pet is playing
    /// counts as a pet attack.
    /// </summary>
    protected void TakeDamage(AttackParam attackParam)
    {
        float damage = attackParam.isPercentDamage ? HP * attackParam.percentDamage : attackParam.damage;
        curHp -= damage;
        GameObject numPrefab = attackParam.isCrit ? DataManager.Instance.critPrefab : DataManager.Instance.damagePrefab;
        if (moveControl != null && numPrefab != null)
        {
            DataManager.Instance.UIPool.SetSpawn(numPrefab, Vector3.zero, Quaternion.identity).GetComponent<Damage>().SetEnemyNum(this, (int)damage);
        }
        if (LevelManger.Instance.CurIsUsePet)
        {
            LevelManger.Instance.HaveUsePetAttack = true;
        }
        LevelManger.Instance.SetAddCombo();
    }

    /// <summary>
    /// Counts the kill, leaves LevelManger's list, drops a coin and goes back to its pool 3 s later.
    /// With isPlayDead false the hurt state playing now moves on to Dead itself.
    /// </summary>
    protected virtual void SetDead(bool isPlayDead)
    {
        if (isDead)
        {
            return;
        }
        isDead = true;
        curHp = 0;
        isKickTarget = false;
        LevelManger.Instance.SetEnemyComboNum(enemyType);
        LevelManger.Instance.RemoveEnemyInList(this);
        if (DataManager.Instance.CoinObj != null)
        {
            ResourcePool.Instance.Spawn(DataManager.Instance.CoinObj, curTransform.position, Quaternion.identity);
        }
        if (isPlayDead && curStateType != StateType.Dead)
        {
            ChangeState(StateType.Dead);
        }
        StartCoroutine(Recycle(3f));
    }

    IEnumerator Recycle(float deadTm)
    {
        yield return new WaitForSeconds(deadTm);
        if (moveTween != null)
        {
            moveTween.Kill();
            moveTween = null;
        }
        Pool.SetRecycleOrDestroy(gameObject);
    }
    #endregion
}
