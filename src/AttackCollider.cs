/*
 * Applies hits from a trigger volume to objects tagged Enemy, either once per entry or repeatedly
 * at an interval while they stay inside. Damage and crits come from the player, or for pet attacks
 * from pet config stats cached in Start. The damage coefficients come from the inspector, the
 * skill config row (BeSkill) or SetCollider (beAttackOnPlayer). OnEnable resets the timers and
 * arms the hitbox. Update disarms it when the window ends, deactivating the object only if
 * SetCollider turned it on.
 */
using UnityEngine;
using System.Globalization;

public class AttackCollider : MonoBehaviour
{
    [Tooltip("是否是宠物攻击")]
    public bool BePetAttack;
    [VisibilityWithBool("BePetAttack",true)]
    public PetType petType;
    public bool bePositionOnPlayer;
    [VisibilityWithBool("bePositionOnPlayer", true)]
    public Vector3 disPosition;

    /// <summary>
    /// Chooses the active window: while the player's current animation is aniName up to normalized
    /// time StillAnimaTime, or else for StillSecondTime seconds after enabling.
    /// </summary>
    public bool beTimeOnPlayer;
    [VisibilityWithBool("beTimeOnPlayer", true)]
    public float StillAnimaTime;
    [VisibilityWithBool("beTimeOnPlayer", false)]
    public float StillSecondTime;

    public bool beAttackOnPlayer;
    /// <summary>
    /// Buff chance as a fraction 0..1, compared with an integer roll 0..99 divided by 100, so 0.3
    /// applies attackBuff on rolls 0..29.
    /// </summary>
    public float attackBuffRate;
    public AttackBuff attackBuff;
    public AnimaPoint damagePoint;

    [Tooltip("是否是主角技能，需要读取主角技能表")]
    public bool BeSkill;
    [VisibilityWithBool("BeSkill", true)]
    public int CurSkillId;
    [Tooltip("是否是持续伤害")]
    public bool BeStillAttack;
    [VisibilityWithBool("BeStillAttack", true)]
    public float StillAttackIntervalTime;

    private GameObject targetObj;
    private float AttackBase;
    private float CritRate;
    private float CritDamage;

    private float curTime;
    private string aniName;

    private float curAttackTime;
    /// <summary>
    /// Set only by SetCollider, so Update deactivates the object only when it was turned on that
    /// way.
    /// </summary>
    private bool beSetActive = false;
    private bool beAttackControl = false;
    void Start()
    {
        if (BeSkill)
        {
            ReadSkillData();
        }
        if (BePetAttack)
        {
            // Pet stats come from the row for this pet type and the current pet's saved level,
            // read once since Unity runs Start once per component.
            AttackBase = ConfigData.Instance().petConfigData[(int)petType][(int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].atk;
            CritRate = ConfigData.Instance().petConfigData[(int)petType][(int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].critRate;
            CritDamage = ConfigData.Instance().petConfigData[(int)petType][(int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].critDamage;
        }
    }

    void OnEnable()
    {
        curTime = 0;
        if(bePositionOnPlayer)
            transform.position = Player.Instance.transform.position + new Vector3(disPosition.x, disPosition.y, disPosition.z * Player.Instance.transform.forward.z);
        // Backdating the last hit by one interval lets the first OnTriggerStay hit as soon as
        // Time.time passes the enable time.
        curAttackTime = Time.time - StillAttackIntervalTime;
        beSetActive = false;
        beAttackControl = true;
    }

    private void ReadSkillData()
    {
        int skillId = (int)Player.Instance.skills[CurSkillId].MidSkill.skillTypeId;
        int skillLevel = (int)DataManager.Instance._savePlayers[Player.Instance.GetRoleID()].saveSkills[CurSkillId].skillLevel;
        // Only the first ';' segment is used, so "1.5,20;2,30" gives AttackArgument 1.5 and Value
        // 20; null, or a string with neither ';' nor ',', keeps the inspector values.
        var damagePointString = ConfigData.Instance().skillDamageConfigData[skillId][skillLevel].damagePointAmount;
        if (damagePointString == null)
            return;
        if (damagePointString.Contains(";"))
        {
            string[] values = damagePointString.Split(';');
            string[] values1 = values[0].Split(',');
            damagePoint.AttackArgument = float.Parse(values1[0], CultureInfo.InvariantCulture);
            damagePoint.Value = float.Parse(values1[1], CultureInfo.InvariantCulture);
        }
        else if (damagePointString.Contains(","))
        {
            string[] values = damagePointString.Split(',');
            damagePoint.AttackArgument = float.Parse(values[0], CultureInfo.InvariantCulture);
            damagePoint.Value = float.Parse(values[1], CultureInfo.InvariantCulture);
        }
    }

    void Update()
    {
        if (beTimeOnPlayer)
        {
            // The empty branch keeps the hitbox armed; another animation, or passing
            // StillAnimaTime, ends the window.
            if (Player.Instance.animaInfo.IsName(aniName) && Player.Instance.animaInfo.normalizedTime <= StillAnimaTime)
            {
                
            }
            else
            {
                if(beSetActive)
                    gameObject.SetActive(false);
                beAttackControl = false;
            }
        }
        else
        {
            curTime += Time.deltaTime;
            if (curTime > StillSecondTime)
            {
                if (beSetActive)
                    gameObject.SetActive(false);
                beAttackControl = false;
            }
        }
    }

    public void SetCollider(string aniName,AttackBuff _attackbuff,AnimaPoint _damagePoint)
    {
        // Activating first matters: from inactive, SetActive runs OnEnable, which clears
        // beSetActive, so the flag must be set afterwards.
        gameObject.SetActive(true);
        this.aniName = aniName;
        if (beAttackOnPlayer)
        {
            attackBuff = _attackbuff;
            damagePoint = _damagePoint;
        }
        beSetActive = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!beAttackControl || BeStillAttack)
            return;
        if (other.CompareTag("Enemy"))
        {
            Enemy enemy = other.gameObject.GetComponent<Enemy>();
            AttackEnemy(enemy);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (!beAttackControl || !BeStillAttack)
            return;
        if (other.CompareTag("Enemy"))
        {
            // curAttackTime is one field for the whole hitbox, so within an interval only the
            // first enemy whose stay callback runs is hit.
            if (Time.time > curAttackTime + StillAttackIntervalTime)
            {
                curAttackTime = Time.time;
                Enemy enemy = other.gameObject.GetComponent<Enemy>();
                AttackEnemy(enemy);
            }
        }

    }

    private void AttackEnemy(Enemy enemy)
    {
        Vector3 force = Vector3.zero;
        // With isForceAround the push points away from the player: an enemy under 90 degrees off
        // the player's forward goes forward, one behind goes backward. Otherwise all go forward,
        // plus force.y upward.
        if (damagePoint.isForceAround)
        {
            if (Vector3.Angle(Player.Instance.curTransform.forward, enemy.curTransform.position - Player.Instance.curTransform.position) < 90)
            {
                force = Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y;
            }
            else
            {
                force = -Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y;
            }
        }
        else
        {
            force = Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y;
        }

        bool isCrtical = BePetAttack ? GetDamageIsCritical() : Player.Instance.GetDamageIsCritical();
        var damage = BePetAttack ? GetDamage(damagePoint.AttackArgument, damagePoint.Value, isCrtical): Player.Instance.GetDamage(damagePoint.AttackArgument, damagePoint.Value, isCrtical);

        float buffRate = UnityEngine.Random.Range(0, 100);

        AttackParam param = new AttackParam();
        param.setBound(damagePoint.isBound);
        param.SetForce(force);

        param.setAttackBuff((attackBuffRate > buffRate/100) ? attackBuff : AttackBuff.None);
        param.SetHurtType(damagePoint.hurtType);
        param.SetDamage(damage);
        param.SetCrit(isCrtical);
        param.SetIsSkill(false);
        param.SetIsAttackDown(false);
        param.SetBuffLevel(0);
        param.SetHurtEffectType(HurtEffectType.None);

        enemy.ReceiveAttack(param);
    }

    /// <summary>
    /// 获得伤害。
    /// </summary>
    /// <param name="AttackArgument">AttackArgument系数</param>
    /// <param name="Value">固定值</param>
    /// <param name="isCrtical">是否爆击</param>
    /// <returns></returns>
    public float GetDamage(float AttackArgument, float Value, bool isCrtical)
    {
        // AttackBase 100, AttackArgument 1.5 and Value 20 give 170; a crit with CritDamage 0.5
        // adds half again, giving 255.
        float damage = AttackBase * AttackArgument + Value;
                                                                                                                                                                    
        if (isCrtical)
        {
            damage += damage * CritDamage;
        }
        return damage;
    }
    /// <summary>
    /// 判断是否能够暴击
    /// </summary>
    /// <returns></returns>
    public bool GetDamageIsCritical()
    {
        // Integer Range(1, 100) returns 1..99, so CritRate 0.25 crits on rolls 1..24, and CritRate
        // 0 or less never crits.
        if (CritRate > 0)
        {
            int value = UnityEngine.Random.Range(1, 100);
            if (value < CritRate * 100)
            {
                return true;
            }
        }
        return false;
    }
}
