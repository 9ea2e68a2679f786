/*
 * Acts as a moving trigger volume that damages enemies or the player. SubInit picks the target
 * layer from selfType, aims non-horizontal shots from the owning enemy toward its target, and
 * turns camera-following movement on or off; EffectInit then sets up sound, attack values,
 * collider timers, lifetime and speed. Update moves the object forward, reopens the Loop damage
 * window every attackCd seconds and deactivates it when its lifetime ends. Trigger callbacks feed
 * SetTriggerOperate, which hits a target, spawns effects and deactivates non-penetrating shots; in
 * Loop mode it pauses once enough enemies have been hit, and ground contact either removes the
 * shot or halts it.
 */
using System.Globalization;
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class EffectCollider : RoleSpawn
{
    protected Transform CurTransform;
    /// <summary>
    /// A layer number, not a mask: it is compared with other.layer and shifted into a mask for
    /// OverlapSphere.
    /// </summary>
    protected int attackTargetLayer;//攻击目标
    #region 攻击数据
    public SelfType selfType;
    [Tooltip("是否是技能，需要读取主角技能表")] public bool IsSkill;
    [VisibilityWithBool("IsSkill", true)] public int CurSkillId;
    [VisibilityWithEnum("selfType", true, new int[] { (int)SelfType.Pet })] public PetType petType;
    private BoxCollider myBoxCollider;
    #endregion
    #region  生命周期控制
    public bool isAutoDestroy;//是否销毁
    [VisibilityWithBool("isAutoDestroy", true)]
    public float autoDestroyDelayTime;    //延时
    /// <summary>
    /// The absolute Time.time at which the object expires when isAutoDestroy is set.
    /// </summary>
    private float curAutoDestroyDelayTime;//当前禁用时间
    public AudioClip bornAC;     //出生音效
    public GameObject hitBiontEffectObj;//打击生物元素
    #endregion
    #region  攻击
    public bool isAllAttack;//是否全伤害
    [VisibilityWithBool("isAllAttack", true)]
    public int attackBase;
    [VisibilityWithBool("isAllAttack", true)]
    public int attackAddWithLevel;//每级增加值
    private int attack;//攻击力
    /// <summary>
    /// 穿透目标
    /// </summary>
    public bool isPenetrateTarget;
    /// <summary>
    /// Reaction to the ground layer: Destroy deactivates with the destroy effect, Stay only stops
    /// movement, and Null ignores the ground.
    /// </summary>
    public SceneAffectMode sceneAffectMode;
    public AttackMode attackMode;
    /// <summary>
    /// Seconds between Loop damage windows.
    /// </summary>
    [VisibilityWithEnum("attackMode", true, new int[] { (int)AttackMode.Loop })] public float attackCd;//持续性伤害
    /// <summary>
    /// The collider stays off for this many seconds after init.
    /// </summary>
    public float triggerDelayTime;//碰撞延迟
    [VisibilityWithEnum("attackMode", false, new int[] { (int)AttackMode.Once })]
    public bool isAutoStopTrigger;
    [VisibilityWithBoolAndEnum("isAutoStopTrigger", true, "attackMode", false, new int[] { (int)AttackMode.Once })]
    public float autoStopTriggerTime;//碰撞自动关闭时间
    /// <summary>
    /// The Time.time at which the next Loop window may open.
    /// </summary>
    private float curAttackCdTime;
    /// <summary>
    /// While true, OnTriggerStay deals no Loop damage.
    /// </summary>
    private bool curIsPauseAttack;
    #endregion
    #region  子弹类型
    public bool isHorizontal;
    public float speed;
    /// <summary>
    /// Working speed: Stay ground hits and SetSpeed zero it without changing speed, and EffectInit
    /// copies speed back on each init.
    /// </summary>
    private float curSpeed;
    #endregion
    #region  攻击开始
    private float AttackBase = 0;//wuqi
    private float CritRate = 0;//暴击率
    private float CritDamage = 0;//暴击伤害
    #endregion
    #region  作用力类型
    public ForceType forceType;
    #endregion
    #region 碰撞体爆炸效果
    public GameObject destroyEffectObj;
    #endregion
    private int cnt = 0;
    /// <summary>
    /// Living enemies hit in the current Loop window; reset to 0 whenever a window opens.
    /// </summary>
    private int loopEnemyCnt;
    /// <summary>
    /// Editor setup: trigger events need a Rigidbody on one of the colliders, so one is added, with
    /// gravity off so the effect does not fall.
    /// </summary>
    private void Reset()
    {
        GetComponent<BoxCollider>().isTrigger = true;
        if (GetComponent<Rigidbody>() == null)
        {
            this.gameObject.AddComponent<Rigidbody>();
        }
        GetComponent<Rigidbody>().useGravity = false;
    }
    private void Awake()
    {
        CurTransform = transform;
        myBoxCollider = GetComponent<BoxCollider>();
    }
    /// <summary>
    /// Player and pet effects target the enemy layer; enemy effects target the player layer.
    /// </summary>
    protected override void SubInit()
    {
        if (selfType == SelfType.Player || selfType == SelfType.Pet)
        {
            attackTargetLayer = ConstData.EnemyLayer;
        }
        else if (selfType == SelfType.Enemy)
        {
            attackTargetLayer = ConstData.PlayerLayer;
        }

        if (!isHorizontal && target != null)
        {
            // Aims at the owner Enemy's attackPoint raised by the target's
            // characterControllerCenter, so spawnParent must carry an Enemy here.
            CurTransform.rotation = Quaternion.LookRotation((spawnParent.GetComponent<Enemy>().attackPoint + target.characterControllerCenter) - CurTransform.position);
        }
        if (GetComponent<BulletMoveWithCamera>() != null)
        {
            // Camera-following movement is enabled only in FlyShoot mode.
            if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
            {
                GetComponent<BulletMoveWithCamera>().enabled = true;
            }
            else
            {
                GetComponent<BulletMoveWithCamera>().enabled = false;
            }

        }
        EffectInit();
        cnt = 0;

    }

    private void EffectInit()
    {
        if (bornAC != null)
        {
            SoundManager.self.SetEffectAC(bornAC);
        }

        //角色全伤害模式
        if (isAllAttack)
        {
            // A negative chapter index falls back to chapter 0; attackBase 10, attackAddWithLevel
            // 2 and ChapterLevel 5 give attack 20.
            if (DataManager.Instance.selectChapterI < 0)
            {
                attack = attackBase + attackAddWithLevel * LevelManger.Instance.levelInfors[0].ChapterLevel;
            }
            else
            {
                attack = attackBase + attackAddWithLevel * LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].ChapterLevel;
            }
        }
        else if (IsSkill)
        {
            // isAllAttack takes precedence, so skill coefficients are read only when it is off.
            ReadSkillData(); //读取技能数据
        }


        // With a positive delay the collider starts off and a timer switches it on; otherwise it
        // is on at once.
        if (triggerDelayTime > 0)
        {
            myBoxCollider.enabled = false;
            Tool.SetCoroutine(this, () => { myBoxCollider.enabled = true; }, triggerDelayTime, false);
        }
        else
        {
            myBoxCollider.enabled = true;
        }

        if (isAutoStopTrigger)
        {
            // Both timers start now, so a delay of 0.2 and a stop time of 1.0 leave the collider
            // open from 0.2 s to 1.0 s.
            Tool.SetCoroutine(this, () => { myBoxCollider.enabled = false; }, autoStopTriggerTime, false);
        }

        //生命周期
        curAutoDestroyDelayTime = autoDestroyDelayTime + Time.time;

        //攻击类型
        if (attackMode == AttackMode.Loop)
        {
            // Loop starts paused; Update opens the first damage window once curAttackCdTime has
            // passed.
            curIsPauseAttack = true;
        }
        else
        {
            curIsPauseAttack = false;
        }
        //子弹赋值
        curSpeed = speed;
    }

    private void Update()
    {
        if (curSpeed != 0)
        {
            // Moves along its own forward in world space, so curSpeed 10 covers 10 units per
            // second.
            CurTransform.Translate(CurTransform.forward * curSpeed * Time.deltaTime, Space.World);
        }
        if (attackMode == AttackMode.Loop)
        {
            // Opens a Loop window every attackCd seconds: with attackCd 0.5, a window that pauses
            // at once reopens 0.5 s after it opened.
            if (curAttackCdTime <= Time.time && curIsPauseAttack)
            {
                curAttackCdTime = attackCd + Time.time;
                curIsPauseAttack = false;
                loopEnemyCnt = 0;
            }
        }
        if (isAutoDestroy)//不缓存
        {
            // On expiry the destroy effect spawns at the current position and the object is
            // deactivated, not destroyed.
            if (curAutoDestroyDelayTime <= Time.time)
            {
                if (destroyEffectObj != null)
                {
                    ResourcePool.Instance.Spawn(destroyEffectObj, CurTransform.position, Quaternion.identity);
                }
                gameObject.SetActive(false);
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Only Loop mode reaches SetTriggerOperate here, and only while a window is open; enemies
        // inside are hit each physics step until the window pauses.
        if (attackMode != AttackMode.Loop) return;
        if (curIsPauseAttack) return;
        if (attackMode == AttackMode.Once) return;
        SetTriggerOperate(other.gameObject);
    }
    private void OnTriggerEnter(Collider other)
    {
        // Returns for both Loop and Once, so only Collider mode hits on entry.
        if (attackMode == AttackMode.Loop) return;
        if (attackMode == AttackMode.Once) return;
        SetTriggerOperate(other.gameObject);
    }

    private void SetTriggerOperate(GameObject other)
    {
        //攻击目标
        if (other.layer == attackTargetLayer)
        {
            // Objects on the enemy layer without an Enemy component are ignored entirely, with no
            // effect and no deactivation.
            if (attackTargetLayer == ConstData.EnemyLayer)
            {

                if (other.gameObject.GetComponent<Enemy>() == null)
                {
                    return;
                }
                AttackEnemy(other.gameObject.GetComponent<Enemy>());
                // Counted after the hit, so an enemy this hit leaves Dead does not count toward
                // the Loop limit.
                if (other.GetComponent<Enemy>().curStateType != Enemy.StateType.Dead)
                {
                    loopEnemyCnt++;
                }
            }
            else
            {
                AttackToPlayer();
            }
            if (hitBiontEffectObj != null)
            {
                ResourcePool.Instance.Spawn(hitBiontEffectObj, other.transform.position, Quaternion.identity);
            }


            // This deactivation also applies in Loop mode unless isPenetrateTarget is set.
            if (!isPenetrateTarget)
            {
                if (destroyEffectObj != null)
                {
                    ResourcePool.Instance.Spawn(destroyEffectObj, CurTransform.position, Quaternion.identity);
                }
                gameObject.SetActive(false);
            }
            if (attackMode == AttackMode.Loop)
            {
                if (attackTargetLayer == ConstData.EnemyLayer)
                {
                    // Loop pauses once the living enemies hit reach the count inside the box; with
                    // 3 enemies inside it pauses on the third hit, while a player hit pauses it at
                    // once.
                    if (loopEnemyCnt >= getLoopAttackEnemyCount())
                    {
                        curIsPauseAttack = true;
                    }
                }
                else
                {
                    curIsPauseAttack = true;
                }
            }
        }
        else if (other.layer == ConstData.GroundLayer && sceneAffectMode != SceneAffectMode.Null)
        {
            // Ground is handled only when the other collider is on GroundLayer rather than the
            // target layer.
            if (sceneAffectMode == SceneAffectMode.Destroy)
            {
                if (destroyEffectObj != null)
                {
                    ResourcePool.Instance.Spawn(destroyEffectObj, CurTransform.position, Quaternion.identity);
                }
                gameObject.SetActive(false);
            }
            else if (sceneAffectMode == SceneAffectMode.Stay)
            {
                curSpeed = 0;
            }

        }
    }
    /// <summary>
    /// 作用力类型
    /// </summary>

    Vector3 GetForceV3()
    {
        // RelativeSelf rotates force into world space by this transform; RandomZ keeps x and y and
        // draws z uniformly from -force.z to force.z; RelativeWorld and any other value return
        // force unchanged.
        switch (forceType)
        {
            //相对于自身
            case ForceType.RelativeSelf:
                return CurTransform.TransformDirection(damagePoint.force);
            case ForceType.RandomZ:
                return new Vector3(damagePoint.force.x, damagePoint.force.y, UnityEngine.Random.Range(-damagePoint.force.z, damagePoint.force.z));
            default:
                return damagePoint.force;
        }
    }
    /// <summary>
    /// 暂停子弹
    /// </summary>
    public void SetSpeed()
    {
        // Stops movement without changing the configured speed.
        curSpeed = 0;
    }
    #region  技能数据
    private void ReadSkillData()
    {
        // Reads the same config as DistanceAttack, except that a pet's skill type comes from
        // spawnParent instead of the player.
        int roleSkillTypeId = (int)Player.Instance.skills[CurSkillId].MidSkill.skillTypeId;
        int roleSkillLv = (int)DataManager.Instance._savePlayers[Player.Instance.GetRoleID()].saveSkills[CurSkillId].skillLevel;
        if (selfType == SelfType.Pet)
        {
            roleSkillTypeId = (int)spawnParent.skills[CurSkillId].MidSkill.skillTypeId;
            roleSkillLv = (int)DataManager.Instance._savePets[DataManager.Instance.curPetI].saveSkills[CurSkillId].skillLevel;
        }
        // A null entry leaves damagePoint as configured; ';' selects segment nodeId, otherwise a
        // single "argument,value" pair is used.
        string tmpStr = ConfigData.Instance().skillDamageConfigData[roleSkillTypeId][roleSkillLv].damagePointAmount;
        if (tmpStr == null) return;
        if (tmpStr.Contains(";"))
        {
            string[] tmpSkillAttributes = tmpStr.Split(';');
            string[] tmpParam = tmpSkillAttributes[damagePoint.nodeId].Split(',');
            damagePoint.AttackArgument = float.Parse(tmpParam[0], CultureInfo.InvariantCulture);
            damagePoint.Value = float.Parse(tmpParam[1], CultureInfo.InvariantCulture);
        }
        //攻击基础值+攻击增量
        else if (tmpStr.Contains(","))
        {
            string[] tmpSkillAttributes = tmpStr.Split(',');
            damagePoint.AttackArgument = float.Parse(tmpSkillAttributes[0], CultureInfo.InvariantCulture);
            damagePoint.Value = float.Parse(tmpSkillAttributes[1], CultureInfo.InvariantCulture);

        }
    }
    #endregion
    #region  攻击敌人
    void AttackEnemy(Enemy enemy)
    {
        if (enemy == null) return;
        Vector3 attackForce = Vector3.zero;
        if (damagePoint.isForceAround)
        {
            // Knockback is relative to the player, not to this effect: enemies in front of the
            // player are pushed along its forward, others backwards.
            if (Vector3.Angle(Player.Instance.curTransform.forward, enemy.curTransform.position - Player.Instance.curTransform.position) < 90f)
                attackForce = Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y;
            else
                attackForce = -Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y;
        }
        else attackForce = Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y;

        float attackDamage = 0;
        bool isCritical = false;


        isCritical = Player.Instance.GetDamageIsCritical();
        attackDamage = Player.Instance.GetDamage(damagePoint.AttackArgument, damagePoint.Value, isCritical);


        // ±5% spread on the damage the player computes.
        attackDamage = UnityEngine.Random.Range(0.95f, 1.05f) * attackDamage;//攻击偏差
        Player.Instance.SetAddDodge();      //闪避判定

        // An int draw from 0 to 99 stored as a float; attackBuffRate 0.3 applies the buff for
        // draws 0 to 29, the same 30% as DistanceAttack.
        float randomTmp = UnityEngine.Random.Range(0, 100);
        AttackParam attackParam = new AttackParam();
        attackParam.setBound(damagePoint.isBound);
        attackParam.SetForce(attackForce);
        attackParam.setAttackBuff(damagePoint.attackBuffRate > (randomTmp / 100f) ? damagePoint.attackbuff : AttackBuff.None);
        attackParam.SetHurtType(damagePoint.hurtType);
        attackParam.SetDamage(attackDamage);
        attackParam.SetCrit(isCritical);
        // Hits from this effect are flagged as non-skill, not knock-down, buff level 0 and no hurt
        // effect, whatever damagePoint says.
        attackParam.SetIsSkill(false);
        attackParam.SetIsAttackDown(false);
        attackParam.SetBuffLevel(0);
        attackParam.SetHurtEffectType(HurtEffectType.None);
        attackParam.isPercentDamage = damagePoint.isPercentDamage;
        attackParam.percentDamage = damagePoint.percentDamage;

        //特殊技能判定
        SpecialType tmpSpecialType = specialAttack.type;
        // The special type is cleared only for this call on a failed roll and is restored
        // afterwards.
        if (UnityEngine.Random.Range(0, 100) >= specialAttack.specialTypeRate * 100) specialAttack.type = SpecialType.None;
        enemy.ReceiveAttack(attackParam, specialAttack);
        specialAttack.type = tmpSpecialType;
        if (damagePoint.hitAC != null)
        {
            // There is no audio lockout here, so each enemy hit plays the sound.
            SoundManager.self.SetEffectAC(damagePoint.hitAC);
        }
        //如果是震动,则有震动效果
        if (damagePoint.IsCameraShake)
        {
            CameraManager.Instance.CameraShake(damagePoint.cameraShakeType, damagePoint.shakeNowStrength, damagePoint.nowAttenuation, damagePoint.nowMinStrehgth, damagePoint.durtion);
        }
    }
    /// <summary>
    //技能伤害：小怪<= 攻击* 伤害系数+伤害增量
    /// </summary>
    /// <param name="AttackArgument">攻击百分比</param>
    /// <param name="Value">伤害增量</param>
    /// <returns></returns>
    public float GetDamage(float AttackArgument, float Value, bool isCritical)
    {
        // AttackBase 100, AttackArgument 1.2 and Value 50 give 170, or 255 on a crit with
        // CritDamage 0.5.
        float attackDamage = AttackBase * AttackArgument + Value;
        if (isCritical)
        {
            attackDamage += attackDamage * CritDamage;  //暴击伤害
        }
        return attackDamage;
    }
    /// <summary>
    /// 是否暴击
    /// </summary>
    /// <returns></returns>
    public bool GetDamageIsCritical()
    {
        if (CritRate > 0)//暴击率
        {
            // Draws 1–99, so CritRate 0.3 crits on 29 of the 99 values, and CritRate 0 never
            // crits.
            int tmpRate = UnityEngine.Random.Range(1, 100);
            if (tmpRate < CritRate * 100)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    //攻击玩家
    void AttackToPlayer()
    {
        // Damage comes from the spawning enemy and damagePoint, and the stored target receives it,
        // not the collider that was touched.
        AttackParam attackParam = new AttackParam(spawnParent, damagePoint);//攻击参数
        Player player = target.GetComponent<Player>();
        if (player != null)
        {
            // For a Player target, the dodge window is closed with the enemy's skillRadius before
            // the hit lands.
            player.SetDodge(false, (Enemy)spawnParent, ((Enemy)spawnParent).skillRadius);     //必然躲闪结束
        }
        //特殊技能判定
        SpecialType tmpSpecialType = specialAttack.type;
        if (UnityEngine.Random.Range(0, 100) >= specialAttack.specialTypeRate * 100) specialAttack.type = SpecialType.None;
        target.ReceiveAttack(attackParam, specialAttack);
        specialAttack.type = tmpSpecialType;
    }
    void OnceAttack()
    {
        // The layer number is turned into a bitmask for Physics.OverlapSphere, so only that
        // layer is matched.
        Collider[] targets = Physics.OverlapSphere(CurTransform.position, damagePoint.damageR, 1 << attackTargetLayer);
        // Hits every collider on the target layer within damageR at once; a collider without Enemy
        // makes AttackEnemy return, and each player-layer collider calls AttackToPlayer again.
        if (targets.Length > 0)
        {
            for (int i = 0; i < targets.Length; i++)
            {
                if (attackTargetLayer == ConstData.EnemyLayer)
                {
                    AttackEnemy(targets[i].gameObject.GetComponent<Enemy>());
                }
                else
                {
                    AttackToPlayer();
                }
                if (hitBiontEffectObj != null)
                {
                    ResourcePool.Instance.Spawn(hitBiontEffectObj, targets[i].transform.position, Quaternion.identity);
                }
            }
            // After all overlaps in this pass are hit, a non-penetrating object goes back through
            // Pool instead of plain deactivation.
            if (!isPenetrateTarget)
            {
                if (destroyEffectObj != null)
                {
                    ResourcePool.Instance.Spawn(destroyEffectObj, CurTransform.position, Quaternion.identity);
                }
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
    }

    /// <summary>
    /// 获取范围内怪物数量
    /// </summary>
    /// <returns></returns>
    int getLoopAttackEnemyCount()
    {
        int sum = 0;
        int direct = 0;
        // A rotation of exactly zero is read as facing +z; any other rotation mirrors the box
        // centre offset to -z.
        if (CurTransform.eulerAngles == Vector3.zero)
        {
            direct = 1;
        }
        else
        {
            direct = -1;
        }
        for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
        {
            // Z test: a box depth of 4 at lossyScale.z 1 and an enemy radius of 0.6 allow a gap in
            // z of up to 2 + 0.3 = 2.3.
            if (Mathf.Abs(LevelManger.Instance.LevelEnemys[i].curTransform.position.z - (CurTransform.position.z + direct * myBoxCollider.center.z)) <=
                CurTransform.lossyScale.z * myBoxCollider.size.z * 0.5f + LevelManger.Instance.LevelEnemys[i].characterControllerRadius * 0.5f)
            {
                // The Y test allows half the scaled box height plus the enemy's full controller
                // height; x is not checked.
                if (Mathf.Abs(LevelManger.Instance.LevelEnemys[i].curTransform.position.y - (CurTransform.position.y + myBoxCollider.center.y)) <=
            CurTransform.lossyScale.y * myBoxCollider.size.y * 0.5f + LevelManger.Instance.LevelEnemys[i].characterControllerHeight)
                {
                    sum++;
                }
            }
        }

        return sum;
    }
    /// <summary>
    /// Once is handled by neither trigger callback, Loop by OnTriggerStay and Collider by
    /// OnTriggerEnter.
    /// </summary>
    public enum AttackMode
    {
        Once,
        Loop,
        Collider
    }
    public enum ForceType
    {
        RelativeWorld,
        RelativeSelf,
        RandomZ
    }
    public enum SceneAffectMode
    {
        Null,
        Destroy,
        Stay
    }
    public enum SelfType
    {
        Player,
        Enemy,
        Pet
    }
}
