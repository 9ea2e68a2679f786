/*
 * A timed black hole whose behaviour depends on selfType. Player and Pet holes pull every level
 * enemy that Player.BeAttackEnemy accepts for attractRadius, remember them, and every
 * damageIntervalTm damage those within damageR in z. On disable they release those enemies. Enemy
 * holes instead pull and hurt the player each frame, snapping the player to MiddleCenterTF inside
 * holeRadius. The pull is cleared when the player is out of range or the hole is disabled.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BlackHole : MonoBehaviour
{
    public enum SelfType
    {
        Player, Enemy, Pet
    }

    public SelfType selfType;
    /// <summary>吸收半镜</summary>
    public float attractRadius;
    /// <summary>黑洞半镜</summary>
    public float holeRadius;
    public SpecialAttack specialAttack;
    public AnimaPoint damagePoint;
    public Transform MiddleCenterTF;

    private AttackParam attackParam;
    private List<Enemy> attractEnemies = new List<Enemy>();
    /// <summary>
    /// Time.time of the next damage tick. Resetting it to 0 on enable makes the first tick run on
    /// the first frame.
    /// </summary>
    private float attackTm;

    void Awake()
    {
        damagePoint.hitAC = DataManager.Instance.GetHitAc(damagePoint.hitACType);
    }

    void OnEnable()
    {
        attackParam = new AttackParam(Player.Instance, damagePoint);
        attractEnemies.Clear();
        // Hands Tool.SetCoroutine a callback that deactivates this object, together with
        // specialAttack.continueTm. Deactivation then runs OnDisable's release.
        Tool.SetCoroutine(this, () => gameObject.SetActive(false), specialAttack.continueTm, false);
        attackTm = 0;
    }

    void Update()
    {
        if(selfType == SelfType.Player || selfType == SelfType.Pet)
        {
            UpdateAdsorb();
            if (Time.time >= attackTm)
            {
                attackTm = Time.time + specialAttack.damageIntervalTm;
                AttackToEnemy();
            }
        }
        else
        {
            BlackAttract(Player.Instance);
        }
    }

    void BlackAttract(RoleBase roleBase)
    {
        Vector3 pos = roleBase.curTransform.position;
        // Range is measured on z only; outside it the pull is cleared and nothing else happens.
        if (Mathf.Abs(pos.z - transform.position.z) >= attractRadius)
        {
            if(roleBase.attractSpeedRate != 0)
                roleBase.attractSpeedRate = 0;
            return;
        }

        // In range, damage lands every frame unless the player's special type is Attract.
        if (Player.Instance.curSpecialType != SpecialType.Attract)
            Player.Instance.ReceiveAttack(attackParam, specialAttack);

        if (Vector3.Distance(roleBase.curTransform.position, transform.position) <= holeRadius)
        {
            roleBase.curTransform.position = MiddleCenterTF.position;
            roleBase.attractSpeedRate = 0;
        }
        else
        {
            // The pull grows as the gap shrinks. Example: attractRadius 6 and a z gap of 2 give
            // 6/4 = 1.5, while a gap of 5 gives 0.6. The value is positive when the role is at or
            // below the hole's z and negative above it.
            float rateDiff = attractRadius <= Mathf.Abs(transform.position.z - roleBase.curTransform.position.z) ? 0 :
                attractRadius / (2 * Mathf.Abs(transform.position.z - roleBase.curTransform.position.z));
            Vector3 pos1 = roleBase.curTransform.position;
            if (pos1.z <= transform.position.z)
                roleBase.attractSpeedRate = rateDiff;
            else
                roleBase.attractSpeedRate = -rateDiff;
        }
    }

    void UpdateAdsorb()
    {
        // This runs every frame, so enemies that come into range later are added. Enemies stay in
        // attractEnemies until the next OnEnable.
        for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
        {
            if (Player.Instance.BeAttackEnemy(LevelManger.Instance.LevelEnemys[i], attractRadius, true))
            {
                LevelManger.Instance.LevelEnemys[i].SetAttract(this, true, holeRadius, attractRadius);
                if (!attractEnemies.Contains(LevelManger.Instance.LevelEnemys[i]))
                    attractEnemies.Add(LevelManger.Instance.LevelEnemys[i]);
            }
        }
    }

    void OnDisable()
    {
        if(selfType == SelfType.Player || selfType == SelfType.Pet)
        {
            for (int i = 0; i < attractEnemies.Count; i++)
            {
                attractEnemies[i].SetAttract(this, false, 0, 0);
            }
        }
        else
        {
            if(Player.Instance.attractSpeedRate != 0)
                Player.Instance.attractSpeedRate = 0;
        }
    }

    void AttackToEnemy()
    {
        // Builds a fresh AttackParam each tick. Each listed enemy within damageR of the hole in z
        // is hit and plays the hit clip.
        attackParam = new AttackParam(Player.Instance, damagePoint);
        for(int i = 0; i < attractEnemies.Count; i++)
        {
            if (Mathf.Abs(transform.position.z - attractEnemies[i].curTransform.position.z) <= damagePoint.damageR)
            {
                if (damagePoint.hitAC != null)
                    SoundManager.self.SetEffectAC(damagePoint.hitAC);
                attractEnemies[i].ReceiveAttack(attackParam, null);
            }
        }
    }
}
