/*
 * Runs a repeating damage cycle on its trigger from OnEnable onward: it stays active for stayTm
 * seconds, then is off for openCD seconds. While active it allows the first hit delayCd seconds
 * in, then at most one hit every attackCD seconds. Update opens each hit window by clearing
 * curIsPauseAttack. OnTriggerStay spends the window on the first collider on a target layer and
 * builds an AttackParam from animaPoint and specialAttack.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider))]
public class OrganDamage : MonoBehaviour
{
	//机关存在的时间
	public float openCD = 5;
	//打开已存在啦的时间
	public float stayTm = 5;
	//攻击频率
	public float attackCD = 1;
	//刚打开的时候延迟攻击
	public float delayCd = 1;

	//打开机关的时间
	private float openTm = 0;
	//机关有没有主动关闭
	bool isOpen = false;
	//真正带伤害的机关结束时间
	private float attackEndTm =0;
	//机关是否存在
	bool isStay=false;
	//下一次攻击的时间
	private float attackTm=0;
	//下一次机关开始生效的时间
	float delayTm;

	//是否有伤害
	bool curIsPauseAttack;

	//主要攻击对象数组
	List<int> attackTargetLayer;

	//攻击对象选择
	public AttackTargetType targetType=AttackTargetType.Player;

	//机关产生的伤害，元素
	public AnimaPoint animaPoint;
	//攻击目标
	public SpecialAttack specialAttack;


	//攻击目标
	public enum AttackTargetType
	{
		Player,
		Enemy,
		All,
	}


	//将要攻击的目标
	void Awake()
	{
		attackTargetLayer = new List<int>();
		// Layers are read from targetType only here, so later changes to targetType have no
		// effect.
		GetAttackTargetLayer();


	}

	void OnEnable()
	{
		isOpen = false;
		isStay = false;
		curIsPauseAttack = true;
		// openTm 0 makes the next Update start the cycle at once.
		openTm = 0;


	}

	//给attackTargetLayer赋目标对象碰撞体的layer
	void GetAttackTargetLayer()
	{
		switch (targetType)
		{
			case AttackTargetType.Player:
				attackTargetLayer.Add(ConstData.PlayerLayer);
				attackTargetLayer.Add(ConstData.PetLayer);
				break;
			case AttackTargetType.Enemy:
				attackTargetLayer.Add(ConstData.EnemyLayer);
				break;
			case AttackTargetType.All:
				attackTargetLayer.Add(ConstData.EnemyLayer);
				attackTargetLayer.Add(ConstData.PlayerLayer);
				attackTargetLayer.Add(ConstData.PetLayer);
				break;
		}
	}
	void Update()
	{
		//CD时间内机关一直生效
		if (!isOpen && Time.time >= openTm)
		{
			// With the defaults and enabling at time 10: it opens at 10, allows hits at 11, 12, 13
			// and 14, closes at 15 and reopens at 20.
			isOpen = true;
			isStay = true;
			attackEndTm = Time.time + stayTm;
			//刚打开的时候延迟攻击

			delayTm = Time.time + delayCd;


		}
		//存在时间内可以每次延迟进行攻击
		if (isStay&&Time.time >= delayTm)
		{
			if (Time.time >= attackTm )
			{
				//延迟攻击
				curIsPauseAttack = false;
				attackTm = Time.time + attackCD;

			}
			//机关存在的时间内的时间结束时，重新生成
			if (Time.time >= attackEndTm)
			{
				// This end check sits inside the delayTm check, so when delayCd exceeds stayTm the
				// cycle ends at delayTm.
				curIsPauseAttack = true;
				isStay = false;
				isOpen = false;
				openTm = Time.time + openCD;
			}
		}
	}
	void OnTriggerStay(Collider other)
	{
		//如果不引发伤害或者，如果要检测到的物体没有碰到这个机关
		if (curIsPauseAttack || !attackTargetLayer.Contains(other.gameObject.layer))
		{
			return;
		}
		// The window is spent before the RoleBase check, so a matching collider without RoleBase
		// still uses it up; only one target is hit per window.
		curIsPauseAttack = true;
		//攻击方法
		AttackToTarget(other.gameObject.GetComponent<RoleBase>());
	}



	//被对象碰撞的时候，被对象掉血
	void AttackToTarget(RoleBase roleBase)
	{
		if (roleBase == null)
		{
			return;
		}

		AttackParam attackParam = new AttackParam();


		attackParam.setBound(animaPoint.isBound);

		attackParam.SetForce(Vector3.zero);
		//随机产生buff类型
		if (roleBase.roleBaseType == RoleBaseType.Pet || roleBase.roleBaseType == RoleBaseType.Player)
		{
			// Random.Range(0, 100) gives an integer from 0 to 99, so a rate of 0.3 applies the
			// buff when the roll is below 30, 30 times in 100.
			attackParam.setAttackBuff(UnityEngine.Random.Range(0, 100) < specialAttack.specialTypeRate * 100f ? animaPoint.attackbuff : AttackBuff.None);
		}
		else
		{
			attackParam.setAttackBuff(UnityEngine.Random.Range(0, 100) < animaPoint.attackBuffRate * 100f ? animaPoint.attackbuff : AttackBuff.None);
		}
		attackParam.SetHurtType(animaPoint.hurtType);
		attackParam.SetDamage(animaPoint.Value);
		attackParam.SetCrit(false);
		attackParam.SetIsSkill(false);
		attackParam.SetIsAttackDown(false);
		attackParam.SetBuffLevel(1);
		attackParam.SetHurtEffectType(HurtEffectType.None);
		attackParam.isPercentDamage = animaPoint.isPercentDamage;
		attackParam.percentDamage = animaPoint.percentDamage;

		roleBase.ReceiveAttack(attackParam, specialAttack);

		if (animaPoint.hitAC != null)
		{
			SoundManager.self.SetEffectAC(animaPoint.hitAC);
		}
		if (animaPoint.IsCameraShake)
		{
			CameraManager.Instance.CameraShake(animaPoint.cameraShakeType, animaPoint.shakeNowStrength, animaPoint.nowAttenuation, animaPoint.nowMinStrehgth, animaPoint.durtion);
		}
	}
}
