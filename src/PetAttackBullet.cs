/*
 * Fires pooled bullets from FirePoint on a cooldown, picking each bullet by weighted random and
 * initializing it with the owning RoleBase and this component's damage data, optionally in bursts
 * separated by pauses.
 */
using UnityEngine;

public class PetAttackBullet : MonoBehaviour {
	[System.Serializable]
	public class BulletType
	{
		public GameObject BulletObj;
		[Range(0, 1)]
		public float creatMutiple = 0;
	}
	
	public enum TiltType
	{
		Normal,
		Special
	}
	public BulletType[] Bullets;
	public Transform FirePoint;
	public Transform fireEffect;

	public AnimaPoint damagePoint;
	public SpecialAttack specialAttack;
	private Transform myTF;
	[System.NonSerialized]
	public int CurBulletNumber = 3;
	public float CurFireCD = 0.05f;
	public float delayTm = 0;

	public bool IsSecondShootType = false;		// 是否为连续发射类型
	[VisibilityWithBool("IsSecondShootType", true)]
	public int SecondShootNum = 5;				// 连续发射子弹数量
	[VisibilityWithBool("IsSecondShootType", true)]
	public float SecondShootIntervalTm = 2;		// 连续发射的时间间隔
	private float CurSecondIntervalTm = 0;		// 临时记录连续发射的时间间隔
	private int CurSecondShootNum = 0;			// 当前连续发射的次数

	private float tempFireCd = 0.0f;		// 临时射速

	public AudioClip AttackAudioClip;
	
	private RoleBase roleBase;
	private void Awake()
	{
		myTF = transform;
		roleBase = GetComponentInParent<RoleBase>();
	}

	void Start()
	{
		
	}
	
	void OnEnable()
	{
		// The first shot waits delayTm plus 0.1 s after enabling.
		tempFireCd = delayTm + 0.1f;
		fireEffect.gameObject.SetActive(false);
		CurSecondIntervalTm = 0;
		CurSecondShootNum = 0;
	}
	// Update is called once per frame
	void Update()
	{
		if(IsSecondShootType)
		{
			// Burst mode: after SecondShootNum shots a SecondShootIntervalTm pause begins; with 5,
			// 2 and a 0.05 cooldown, five shots 0.05 s apart are followed by a 2 s pause.
			if(CurSecondShootNum >= SecondShootNum)
			{
				CurSecondIntervalTm = SecondShootIntervalTm;
				CurSecondShootNum = 0;
			}

			if(CurSecondIntervalTm > 0)
			{
				CurSecondIntervalTm -= Time.deltaTime;
			}
		}

		tempFireCd -= Time.deltaTime;
		
		if(tempFireCd <= 0 && CurSecondIntervalTm <= 0)
		{
			fireEffect.gameObject.SetActive(true);
			tempFireCd = CurFireCD;
			creatBullet(getBulletType(), FirePoint);
			CurSecondShootNum++;
		}	
	}

	void creatBullet(int num, Transform oriPos)
	{
		Vector3 spawnPosition = oriPos.position;
		GameObject tempBullet = ResourcePool.Instance.Spawn(Bullets[num].BulletObj, spawnPosition, Quaternion.Euler(oriPos.eulerAngles)).gameObject;
		tempBullet.GetComponent<RoleSpawn>().SetInit(roleBase, null, damagePoint, specialAttack);
	}


	// 获得发射子弹的类型
	int getBulletType()
	{
		// Subtracts each weight in turn: with weights 0.3 and 0.7, a roll of 0.5 skips index 0,
		// leaves 0.2 and picks index 1; if the weights sum below the roll, index 0 is returned.
		float type = Random.Range(0,1f);
		for (int i = 0; i < Bullets.Length; i++)
		{
			if(Bullets[i].creatMutiple >= type)
			{
				return i;
			}
			type -= Bullets[i].creatMutiple;
		}

		return 0;
	}

	void OnDisable()
	{
		fireEffect.gameObject.SetActive(false);
	}
}
