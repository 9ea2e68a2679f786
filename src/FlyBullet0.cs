/*
 * Moves a pooled projectile forward with optional acceleration, ray-testing each frame's travel
 * distance against the opposing layer and recycling it on a hit, on timeout or on the camera
 * check. Pet bullets load attack and crit stats from the pet config for the saved pet's level; on
 * an Enemy hit the bullet builds an AttackParam with knockback, a chance-based buff and
 * crit-rolled damage.
 */
using UnityEngine;

public class FlyBullet0 : RoleSpawn {
	public enum SelfType
	{
		Player,
		Enemy,
		Pet
	}
	#region 属性
	public SelfType selfType = SelfType.Player;							// 确定子弹类型

	[VisibilityWithEnum("selfType", true, (int)SelfType.Pet)]
	public PetType petType;
	public float moveSpeed = 0;												// 移动速度
	public float acceleration = 0;											// 加速度
	public GameObject DeadEffect;										// 死亡特效;
	private Transform myTF;												// 该子弹的远点;
	
	public bool isAutoDestroy = true;									// 确定子弹是否自动销毁
	[VisibilityWithBool("isAutoDestroy", true)]
	public float autoDestroyDelayTime = 5.0f;							// 如果配置自动销毁, 5秒后, 子弹销毁
	private float curAutoDestroyDelayTime = 0;						// 记录临时的自动销毁时间

	private float curMoveSpeed;										// 记录移动速度
	private int curAttack;											// 记录攻击力
	private LayerMask curLayMask;										// 记录子弹要检测的层
	
	private Vector3 DestroyV3 = default(Vector3);						// 删除
	private float AttackBase = 0;										// 攻击力
	private float CritRate = 0;										// 暴击率
	private float CritDamage = 0; 									// 暴击伤害

	#endregion

	private RaycastHit Hit = default(RaycastHit);
	private Transform HitTF = default(Transform);

	#region 方法

	/// <summary>
	/// Player and Pet bullets test enemy layers, Enemy bullets test player layers.
	/// </summary>
	void Awake()
	{
		if(selfType == SelfType.Player || selfType == SelfType.Pet)
		{
			curLayMask = ConstData.EnemyLayerMask;
		}
		else if(selfType == SelfType.Enemy)
		{
			curLayMask = ConstData.PlayerLayerMask;
		}
	}
	void Start()
	{
		myTF = this.transform;
	}
	
	void OnEnable()
	{
		// Expiry is an absolute Time.time deadline: enabled at 12 s with the 5 s default, the
		// bullet expires at 17 s.
		curAutoDestroyDelayTime = autoDestroyDelayTime + Time.time;
		curMoveSpeed = moveSpeed;

		// Only Pet bullets set AttackBase, CritRate and CritDamage; other types keep zero, so
		// their damage is just Value with no crit.
		if(selfType == SelfType.Pet){
			AttackBase = ConfigData.Instance().petConfigData[(int)petType][(int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].atk;
			CritRate = ConfigData.Instance().petConfigData[(int)petType][(int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].critRate;
			CritDamage = ConfigData.Instance().petConfigData[(int)petType][(int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].critDamage;
		}
	}


	// Update is called once per frame
	void Update()
	{

		// 检测是否满足销毁条件
		if(curAutoDestroyDelayTime <= Time.time || !CameraManager.Instance.CheckIsOutOfCamera(myTF))
		{
			Pool.SetRecycleOrDestroy(gameObject);
		}

		// 检测是否发圾射线检测
		if(Physics.Raycast(myTF.position, myTF.forward, out Hit, curMoveSpeed * Time.deltaTime, curLayMask))
		{
			// 检测是否撞到了敌人
			HitTF = Hit.transform;

			if(HitTF.gameObject.CompareTag("Enemy"))
			{
				AttackEnemy(HitTF.gameObject.GetComponent<Enemy>());
			}
			else if(HitTF.gameObject.CompareTag("Player"))
			{
				
			}

			// 与3D物体发生碰撞后, 要销毁该子弹;
			Pool.SetRecycleOrDestroy(gameObject);
		}

		// The ray above spans curMoveSpeed * deltaTime, the same distance this step covers, so a
		// target in the path is hit before the bullet passes it.
		transform.Translate(Vector3.forward * curMoveSpeed * Time.deltaTime);
		// Speed grows linearly: moveSpeed 10 with acceleration 2 reaches 13 after 1.5 s.
		curMoveSpeed += Time.deltaTime * acceleration;
	}

	/// <summary>
	/// 攻击敌人;
	/// </summary>
	/// <param name="enemy">攻击的敌人</param>
	private void AttackEnemy(Enemy enemy)
	{

		Vector3 v3;
		// Knockback follows the player's facing, not the bullet's, scaled by force.z, plus force.y
		// upward.
		v3 = Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y;
		float dmg = GetDamage(damagePoint.AttackArgument, damagePoint.Value);
		

		// 计算出该次攻击附加特效
		float beAttackRand = Random.Range(0, 100);
		AttackParam attackParam = new AttackParam();
		attackParam.setBound(damagePoint.isBound);
		attackParam.SetForce(v3);
		// The 0–100 roll is scaled to 0–1; with attackBuffRate 0.3, a roll of 25 gives 0.25 and
		// the buff applies.
		attackParam.setAttackBuff(damagePoint.attackBuffRate > (beAttackRand / 100.0f) ? damagePoint.attackbuff : AttackBuff.None);
		attackParam.SetHurtType(damagePoint.hurtType);
		attackParam.SetDamage(dmg);
		attackParam.SetIsSkill(false);
		attackParam.SetIsAttackDown(false);
		attackParam.SetBuffLevel(0);
		attackParam.SetHurtEffectType(HurtEffectType.None);

		enemy.ReceiveAttack(attackParam);

	}

	public float GetDamage(float AttackArgument, float Value)
	{
		// Example: AttackBase 50, AttackArgument 1.2 and Value 10 give 70.
		float damage = AttackBase * AttackArgument + Value;
				
		// 暴击伤害 = 基础伤害 + 基础伤害 × 暴击倍率
		if(CritRate > 0)
		{
			// Integer roll from 1 to 99; with CritRate 0.25, rolls 1–24 crit, and CritDamage 0.5
			// turns 70 into 105.
			int rateP = Random.Range(1, 100);
			if(rateP < CritRate * 100)
			{
				damage = damage + damage * CritDamage;
				DebugUtil.Info("暴击伤害" + damage + "，暴击率 " + CritDamage.ToString());
			}
		}
		
		return damage;
	}
	#endregion



}
