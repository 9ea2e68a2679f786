/*
 * Deals one burst of damage each time the object is enabled. Awake caches the owning RoleBase and
 * the hit sound. OnEnable optionally loads skill coefficients from config and then calls
 * setRoleHurt. When the owner is the player or a pet, setRoleHurt strikes every level enemy that
 * is not Controlled and that Player.Instance judges in reach, building an AttackParam with force,
 * randomized damage, and buff and special-effect rolls. When the owner is an enemy, it checks
 * range, facing and height against that enemy's target and reports the dodge result to the Player.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using SelfType = EffectCollider.SelfType;

public class DistanceAttack : MonoBehaviour
{
    public SelfType selfType;
    [VisibilityWithEnum("selfType", true, new int[] { (int)SelfType.Pet })] public PetType petType;
    [Tooltip("是否是技能，需要读取主角技能表")] public bool IsSkill;
    /// <summary>
    /// Indexes both the skill list and the matching saved skill list that ReadSkillData reads.
    /// </summary>
    [VisibilityWithBool("IsSkill", true)] public int CurSkillId;
    /// <summary>
    /// Holds range, force, coefficients, buff, sound and shake settings for every hit;
    /// ReadSkillData overwrites its AttackArgument and Value from config before the hit is dealt.
    /// </summary>
    public AnimaPoint damagePoint;
    /// <summary>
    /// Its type is cleared for a single ReceiveAttack call when the special roll fails, then put
    /// back, so the configured type survives for later hits.
    /// </summary>
    public SpecialAttack specialAttack;
    private LayerMask attackTargetLayerMask;    //攻击目标对应层对象
    public LoopAtt loopAtt;
    [Serializable]
    public class LoopAtt
    {
        public bool isLoopHurt = false;    //是否是持续性伤害
        [VisibilityWithBool("isLoopHurt", true)]
        public float AttackCD = 0.25f;
    }
    protected RoleBase roleBase;  //角色基础数据
    public bool isStopAtt;//暂停攻击
    #region  攻击开始
    private float AttackBase = 0;//dengji,wuqi
    private float CritRate = 0;//暴击率
    private float CritDamage = 0;//暴击伤害
    #endregion
    /// <summary>
    /// Taken from the parent Enemy on enable; the enemy-owned branch of setRoleHurt dereferences
    /// it, so it must be set by then.
    /// </summary>
    private RoleBase target;
    /// <summary>
    /// Length in seconds of the hit clip, or 0 without one; the audio lockout lasts 70% of it.
    /// </summary>
    private float delayTime = 0;
    /// <summary>
    /// Lets the hit sound play once even when one activation strikes several enemies together.
    /// </summary>
    private bool isCanPlayAudio = true;
    //初始化calss, roleBase, damagePoints
    private void Awake()
    {
        // GetComponentInParent also checks this object; enemy-owned attacks cast the result to
        // Enemy, so there it must be one.
        roleBase = GetComponentInParent<RoleBase>();
        damagePoint.hitAC = DataManager.Instance.GetHitAc(damagePoint.hitACType);

        if (damagePoint.hitAC != null)
        {
            delayTime = damagePoint.hitAC.length;
        }
    }

    private void OnEnable()
    {
        // Cleared on each activation so a lockout left over from the previous one cannot silence
        // the first hit.
        isCanPlayAudio = true;
        if (IsSkill)
        {
            // Runs before setRoleHurt so the damage below uses the skill's current coefficients.
            ReadSkillData(); //读取技能数据
        }
        Enemy enemy = GetComponentInParent<Enemy>();
        if (enemy != null)
        {
            target = enemy.target;
        }

        // The whole hit is resolved here, once per enable; re-enabling the object is what strikes
        // again.
        setRoleHurt();
    }

    private void OnDisable()
    {
        isStopAtt = false;
    }
    //角色伤害设置
    private void setRoleHurt()
    {
        #region   角色类型,攻击判定
        if (selfType == SelfType.Player || selfType == SelfType.Pet)//攻击敌人
        {

            // Iterates a copy so the loop is unaffected if the level's enemy list changes while
            // hits are dealt.
            List<Enemy> tmpEnemys = new List<Enemy>(LevelManger.Instance.LevelEnemys);
            for (int i = 0; i < tmpEnemys.Count; i++)
            {
                // Controlled enemies are skipped entirely: no damage, sound, dodge update or
                // shake.
                if (tmpEnemys[i].curStateType == Enemy.StateType.Controlled)//怪物被控制
                {
                    continue;
                }

                // Reach is judged by Player.Instance from the player's position, also when a pet
                // owns this attack.
                if (Player.Instance.BeAttackEnemy(tmpEnemys[i], damagePoint.damageR, damagePoint.isAttackRound))
                {
                    AttackParam attackParam = new AttackParam();
                    attackParam.setBound(damagePoint.isBound);
                    if (damagePoint.isForceAround)
                    {
                        // Under 90° the enemy lies in front of the player and is pushed along the
                        // player's forward, otherwise backwards; force.z gives the horizontal
                        // strength, force.y the lift, and force.x is ignored.
                        if (Vector3.Angle(Player.Instance.curTransform.forward, tmpEnemys[i].curTransform.position - Player.Instance.curTransform.position) < 90f)
                            attackParam.SetForce(Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y);
                        else
                            attackParam.SetForce(-Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y);
                    }

                    else
                        attackParam.SetForce(Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y);

                    bool isCritical = false;
                    float attackDamage = 0;

                    isCritical = Player.Instance.GetDamageIsCritical();
                    attackDamage = Player.Instance.GetDamage(damagePoint.AttackArgument, damagePoint.Value, isCritical);


                    // Spreads damage by ±5%: 200 becomes a value between 190 and 210.
                    attackDamage = UnityEngine.Random.Range(0.95f, 1.05f) * attackDamage;//攻击偏差
                    // Random.Range with ints returns 0 to 99, so attackBuffRate 0.3 applies the
                    // buff on draws 0 to 29, a 30% chance.
                    attackParam.setAttackBuff(UnityEngine.Random.Range(0, 100) >= damagePoint.attackBuffRate * 100 ? AttackBuff.None : damagePoint.attackbuff);

                    attackParam.SetHurtType(damagePoint.hurtType);
                    attackParam.SetDamage(attackDamage);
                    attackParam.SetCrit(isCritical);   //是否暴击
                    attackParam.SetHurtEffectType(damagePoint.hurtEffectType);
                    attackParam.SetHurtEffectI(damagePoint.hurtEffectI);
                    attackParam.SetIsSkill(damagePoint.isSkill);
                    attackParam.isPercentDamage = damagePoint.isPercentDamage;
                    attackParam.percentDamage = damagePoint.percentDamage;

                    //特殊技能判定
                    SpecialType tmpSpecialType = specialAttack.type;
                    // Same 0–99 roll for the special effect; on failure the type is None only for
                    // this call and is restored right after.
                    if (UnityEngine.Random.Range(0, 100) >= specialAttack.specialTypeRate * 100) specialAttack.type = SpecialType.None;
                    tmpEnemys[i].ReceiveAttack(attackParam, specialAttack);
                    specialAttack.type = tmpSpecialType;


                    if (selfType == SelfType.Player || selfType == SelfType.Pet)
                    {
                        Player.Instance.SetAddDodge();
                    }

                    if (damagePoint.hitAC != null && isCanPlayAudio)
                    {
                        isCanPlayAudio = false;
                        SoundManager.self.SetEffectAC(damagePoint.hitAC);
                        // With a 1 s hit clip, the next hit sound may play 0.7 s later.
                        Tool.SetCoroutine(this, () => { isCanPlayAudio = true; }, delayTime * 0.7f, true);
                    }
                    //如果是震动,则有震动效果
                    if (damagePoint.IsCameraShake)
                    {
                        // Shake is requested per enemy hit, so several enemies in range trigger it
                        // several times.
                        CameraManager.Instance.CameraShake(damagePoint.cameraShakeType, damagePoint.shakeNowStrength, damagePoint.nowAttenuation, damagePoint.nowMinStrehgth, damagePoint.durtion);
                    }
                }
            }
            tmpEnemys.Clear();
        }
        #endregion
        #region   角色类型,攻击判定
        else //攻击玩家
        {
            // The target may lack a Player component, in which case the dodge calls are skipped
            // but the hit still applies.
            Player player = target.GetComponent<Player>();
            if (player != null)
            {
                // The player's dodge window is closed before the hit is judged; the outcome is
                // reported below either way.
                player.SetDodge(false, (Enemy)roleBase);     //必然躲闪结束
            }

            bool isHit = false;
            // Absolute value lets a signed distance on either side count; DistanceToPlayer -2.5
            // with damageR 3 is in range.
            if (Mathf.Abs(((Enemy)roleBase).DistanceToPlayer) < damagePoint.damageR)
            {
                // A non-round attack also needs judgeAttackDirect to accept the direction to the
                // target.
                if (damagePoint.isAttackRound || (!damagePoint.isAttackRound && ((Enemy)roleBase).judgeAttackDirect()))
                {
                    // A Player target must be within 1 unit of the attacker's height; other
                    // targets skip this check.
                    if (player == null || (player != null && Mathf.Abs(player.curTransform.position.y - roleBase.curTransform.position.y) <= 1f))
                    {
                        // Damage comes from the attacker and damagePoint through this constructor,
                        // not from the player formulas used above.
                        AttackParam attackParam = new AttackParam(roleBase, damagePoint);
                        //特殊技能判定
                        SpecialType tmpSpecialType = specialAttack.type;
                        if (UnityEngine.Random.Range(0, 100) >= specialAttack.specialTypeRate * 100) specialAttack.type = SpecialType.None;
                        target.ReceiveAttack(attackParam, specialAttack);
                        specialAttack.type = tmpSpecialType;
                        if (damagePoint.hitAC != null && isCanPlayAudio)
                        {
                            isCanPlayAudio = false;
                            SoundManager.self.SetEffectAC(damagePoint.hitAC);
                            Tool.SetCoroutine(this, () => { isCanPlayAudio = true; }, delayTime * 0.7f, true);
                        }

                        if (player != null) player.SetDodgeSuccess(false, (Enemy)roleBase);    //未躲闪成功
                        isHit = true;
                    }
                }
            }
            // Any miss, whether from range, direction or height, counts as a successful dodge for
            // a Player target.
            if (!isHit && player != null)
            {
                player.SetDodgeSuccess(true, (Enemy)roleBase);     //躲闪成功
            }
        }
        #endregion
    }

    #region  技能数据配置
    private void ReadSkillData()
    {
        // Both reads index the player's data first even for a pet, so CurSkillId must be valid in
        // the player's skill and save lists too.
        int roleSkillTypeId = (int)Player.Instance.skills[CurSkillId].MidSkill.skillTypeId;
        int roleSkillLv = (int)DataManager.Instance._savePlayers[Player.Instance.GetRoleID()].saveSkills[CurSkillId].skillLevel;
        if (selfType == SelfType.Pet)
        {
            roleSkillTypeId = (int)roleBase.skills[CurSkillId].MidSkill.skillTypeId;
            roleSkillLv = (int)DataManager.Instance._savePets[DataManager.Instance.curPetI].saveSkills[CurSkillId].skillLevel;
        }

        // Indexed by skill type, then level; a null string leaves damagePoint's inspector values
        // in place.
        string tmpStr = ConfigData.Instance().skillDamageConfigData[roleSkillTypeId][roleSkillLv].damagePointAmount;
        if (tmpStr == null) return;
        // Multi-node format: with "1.2,50;0.8,20" and nodeId 1, the second segment gives
        // AttackArgument 0.8 and Value 20.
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
            // Single pair such as "1.5,30"; a string with neither separator changes nothing, and
            // invariant culture keeps '.' as the decimal point on any locale.
            string[] tmpSkillAttributes = tmpStr.Split(',');
            damagePoint.AttackArgument = float.Parse(tmpSkillAttributes[0], CultureInfo.InvariantCulture);
            damagePoint.Value = float.Parse(tmpSkillAttributes[1], CultureInfo.InvariantCulture);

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
        // With AttackBase 100, AttackArgument 1.2 and Value 50 this gives 170; with CritDamage 0.5
        // a crit adds half, giving 255.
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
}
