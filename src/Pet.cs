/*
 * A single follower pet that trails the player's PetTF anchor, chases and attacks nearby enemies,
 * drops into a Poss pose after idling, and plays a grow-then-skill sequence. Each frame Update
 * reads the animator state, follows the anchor unless chasing or in a skill, checks the Poss
 * timer, runs the enemy chase, then advances the skill animation. SetAnimation changes stateType
 * and restarts the matching animator state; the animator state behaviours also write stateType and
 * call back into it.
 */
using UnityEngine;

public class Pet : MonoBehaviour {
	public PetType petType = PetType.WuXingSheShou;
	private int petID = 0;										// 玩家宠物id
	private int petAiID = 0;									// 宠物aiID
	private int petLv = 0;
	public float moveSpeed = 7f;
	[System.NonSerialized]
	public Transform curTransform;										// 宠物自己的位置信息
	private CharacterController moveControl;									// 宠物移动控制
	/// <summary>
	/// Assigned in Awake; the animator state behaviours reach the pet only through this field.
	/// </summary>
	public static Pet Instance;


	[HideInInspector]
	public Animator animator;
	public AnimatorStateInfo animaInfo;	// 宠物动画参数
	public PetStateType stateType = PetStateType.Idle;			// 宠物自己的状态
	public Transform attack;
	private float SearchForEnemyDistance = 5;
	private float AttackEnemyDistance = 0.5f;

	public float PossStateInterval = 5.0f;

	
	[System.NonSerialized]	
	public bool IsSearchForEnemy = false;
	[Range(0, 1)]
	private float ShowStateRate = 0.1f;

	private Vector3 targetPos = new Vector3(0,0,0);
	private float ShowSatateI = 0;
	[System.NonSerialized]
	public Enemy CurAttackEnemy;
	[System.NonSerialized]
	public Transform TargetTF;										// 目标位置
	private Vector3 addScale = Vector3.zero;
	public Transform bodyTF;
	public bool isPropertyAdd;
	[VisibilityWithBool("isPropertyAdd", true)]
	public GameObject propertyAddEffect;
	[VisibilityWithBool("isPropertyAdd", true)]
	public int hpAdd;
	public Vector3 goalScale;
	public float scaleAddTm;
	
	private Vector3 oriScale;

	private float petSpeed;
	private bool isSkillStart;
	private float possIntervalTm = 0;
	#region 方法
	void Awake()
	{
		curTransform = transform;
		Instance = this;
		moveControl = GetComponent<CharacterController>();
		animator = GetComponentInChildren<Animator>();
		// Needs Player.Instance to exist before this Awake; Update retries the lookup while
		// TargetTF is null.
		TargetTF = Player.Instance.PetTF;

		oriScale = animator.transform.lossyScale;
		// Per-second growth so the skill grow-up lasts scaleAddTm seconds: scale 1 to 2 over 0.5 s
		// grows 2 per second.
		addScale = (goalScale - oriScale) / scaleAddTm;
	}

	void OnEnable()
	{
		SetInit();
		curTransform.position = TargetTF.position;
		CurAttackEnemy = null;
		isSkillStart = false;
	}

	// Update is called once per frame
	void Update()
	{
		animaInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (TargetTF == null)
		{
			TargetTF = Player.Instance.PetTF;
		}
		else
		{
			Move();
		}

		CheckPossState();
		FlyToEnemy();
		CheckUpdateAnimation();
	}

	/// <summary>
	/// 移动方法
	/// </summary>
	void Move()
	{
		// Following pauses while chasing an enemy or during the skill sequence, leaving FlyToEnemy
		// or the skill code in charge of position.
		if(IsSearchForEnemy || isSkillStart || stateType == PetStateType.Skill)
		{
			return;
		}
		
		CheckState();

		float dx = TargetTF.position.z - curTransform.position.z;
		float dy = TargetTF.position.y - curTransform.position.y;

		// Speed scales with the zy gap so large gaps close fast: dz 4 and dy 3 is 5 units, giving
		// 12.5; a 2-unit gap gives 5, raised to moveSpeed 7.
		petSpeed = (float)(Mathf.Sqrt(dx*dx + dy*dy) / 0.4);

		if(petSpeed < moveSpeed)
		{
			petSpeed = moveSpeed;
		}
		curTransform.position = Vector3.MoveTowards(curTransform.position, 
		                                          	new Vector3(TargetTF.position.x, TargetTF.position.y, TargetTF.position.z), 
		                                          petSpeed * Time.deltaTime);

		if(TargetTF.position.z > TargetTF.position.z - 8f || TargetTF.position.z < TargetTF.position.z + 8f)
		curTransform.rotation = Quaternion.Slerp(curTransform.rotation, TargetTF.rotation, 5 * Time.deltaTime);
	}
	
	void CheckState()
	{
		if(stateType == PetStateType.Skill)
			return;
		// Exact position equality, so Idle starts only once MoveTowards lands on the anchor, and a
		// running Poss is left alone.
		if(curTransform.position == TargetTF.position)
		{
			if(stateType != PetStateType.Idle && stateType != PetStateType.Poss)
				SetAnimation(PetStateType.Idle);
		}
		else 
		{
			if(stateType != PetStateType.Run)
				SetAnimation(PetStateType.Run);
		}
	}
	/// <summary>
	/// Takes the first listed enemy the player's BeAttackEnemy accepts within 5 units, then cancels
	/// the chase if that enemy is missing or dead, or the pet is more than 2.5 from the player
	/// along z.
	/// </summary>
	void SearchEnemy()
	{	
		for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++) {
			if(Player.Instance.BeAttackEnemy(LevelManger.Instance.LevelEnemys[i], SearchForEnemyDistance))
			{
				CurAttackEnemy = LevelManger.Instance.LevelEnemys[i];
				IsSearchForEnemy = true;
				break;
			}
		}

		if(CurAttackEnemy == null || CurAttackEnemy.curHp <= 0 || Mathf.Abs(Player.Instance.curTransform.position.z - curTransform.position.z) > 2.5f)
		{
			IsSearchForEnemy = false;
		}
	}

	void FlyToEnemy()
	{
		if(Mathf.Abs(Player.Instance.curTransform.position.z - curTransform.position.z) > 2.5f)
		{
			IsSearchForEnemy = false;
		}
		if(IsSearchForEnemy && Player.Instance.BeAttackEnemy(CurAttackEnemy, SearchForEnemyDistance))
		{
			// Within 0.5 on z the pet attacks; otherwise it runs along its own forward axis, which
			// AnimatorPetQRun keeps matched to the player's rotation while chasing.
			if(Mathf.Abs(CurAttackEnemy.curTransform.position.z - curTransform.position.z) <= AttackEnemyDistance)
			{
				AttackEnemy();
			}
			else
			{
				if (stateType != PetStateType.Run)
					SetAnimation(PetStateType.Run);
				curTransform.Translate (Vector3.forward * moveSpeed * Time.deltaTime);       
			}
		}
		else
		{
			// With no valid chase the target is cleared and a fresh search runs, so searching
			// repeats every frame until one succeeds.
			CurAttackEnemy = null;
			IsSearchForEnemy = false;
			SearchEnemy();
		}
	}
	void AttackEnemy()
	{
		if (stateType != PetStateType.Attack)
			SetAnimation (PetStateType.Attack);
	}
	public void PlayAnimation (string anima)
	{
		// Layer -1 and time 0 restart the named state from its beginning even if it is already
		// playing.
		animator.Play (anima, -1, 0);
	}

	void SetInit()
	{
		petID = DataManager.Instance.curPetI;
		petLv = (int)DataManager.Instance._savePets[petID].petLevel;
		petAiID = (int)petType;

		
	}

	public void SetAnimation(PetStateType type)
	{
		// stateType is set before playing; types with no case here, such as Escape, only change
		// stateType.
		stateType = type;
		string curAnimation = string.Empty;

		switch (type)
		{
		case PetStateType.ComeIn:
			curAnimation = "ComeIn";
			break;
		case PetStateType.Idle:
			curAnimation = "Idle";
			possIntervalTm = Time.time;
			break;
		case PetStateType.Run:
			curAnimation = "Run";
			break;
		case PetStateType.Jump:
			curAnimation = "Jump";
			break;
		case PetStateType.Down:
			curAnimation = "Down";
			break;
		case PetStateType.Attack:
			curAnimation = "Attack";
			break;
		case PetStateType.Show:
			curAnimation = "Show";
			break;
		case PetStateType.Poss:
				curAnimation = "Poss";
			break;
		case PetStateType.Skill:
			curAnimation = "Skill";
			break;
		}

		if (!string.IsNullOrEmpty (curAnimation))
			PlayAnimation (curAnimation);
	}

	void CheckUpdateAnimation ()
	{
		animaInfo = animator.GetCurrentAnimatorStateInfo(0);
		switch (stateType) {
			case PetStateType.Skill:
			// Checks the state name too, since stateType becomes Skill before the animator has
			// entered that state.
			if (animaInfo.IsName("Skill") && animaInfo.normalizedTime >= 1) {
					SetSkillEnd();
				}
				break;
			case PetStateType.Idle:
				if(isSkillStart)
				{
					// While idling with a skill pending, the model grows by addScale per second;
					// once z reaches goalScale.z the Skill animation plays and growth stops.
					animator.transform.localScale += addScale * Time.deltaTime;
					if(animator.transform.localScale.z >= goalScale.z){
						SetAnimation(PetStateType.Skill);
						isSkillStart = false;
					}

				}
				break;
		}
	}


	/// <summary>
	/// isSkillStart is set before entering Idle so CheckPossState does not switch to Poss and Move
	/// stops following; the pet is then placed one unit along x from the player with zeroed
	/// rotation.
	/// </summary>
	public void SetSkillStart()
	{
		Player.Instance.isInvincible = true;
		Player.Instance.SetMove(false);
		LevelManger.Instance.SetStopAnimator(true);
		isSkillStart = true;
		SetAnimation(PetStateType.Idle);
		
		Player.Instance.SetPetSkill();

		curTransform.position = new Vector3(Player.Instance.curTransform.position.x + 1, 
		                                            Player.Instance.curTransform.position.y, 
		                                            Player.Instance.curTransform.position.z);
		curTransform.eulerAngles = Vector3.zero;
	}

	/// <summary>
	/// Undoes SetSkillStart's player and level locks, restores the original model scale and hands
	/// over to Poss, which later returns to Idle.
	/// </summary>
	public void SetSkillEnd()
	{
		Player.Instance.isInvincible = false;
		Player.Instance.SetMove(true);
		LevelManger.Instance.SetStopAnimator(false);
		animator.transform.localScale = oriScale;
		SetAnimation(PetStateType.Poss);
	}

	/// <summary>
	/// In LockScreen mode clamps z between the camera limits, then keeps the pet at least 1 unit
	/// inside each active door; the door step needs at least two entries in doorTFs.
	/// </summary>
	void CheckLockScene()
	{
		if (CameraManager.Instance.followType == CameraFollowType.LockScreen)
		{
			float minZPos = CameraManager.Instance.LimitminZ.position.z;
			float maxZPos = CameraManager.Instance.LimitmaxZ.position.z;
			
			if(transform.position.z < minZPos)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y , minZPos);
			}
			else if(transform.position.z > maxZPos)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y , maxZPos);
			}
		}

		if (LevelManger.Instance.doorTFs == null || LevelManger.Instance.doorTFs.Length < 2)
			return;

		if (LevelManger.Instance.doorTFs [0] != null && LevelManger.Instance.doorTFs [0].gameObject.activeSelf &&
		    LevelManger.Instance.doorTFs [0].position.z + 1f > transform.position.z) {
			transform.position = new Vector3 (transform.position.x, transform.position.y 
			                                  , LevelManger.Instance.doorTFs [0].position.z + 1f);
		}
		if (LevelManger.Instance.doorTFs [1] != null && LevelManger.Instance.doorTFs [1].gameObject.activeSelf &&
		    LevelManger.Instance.doorTFs [1].position.z - 1f < transform.position.z) {
			transform.position = new Vector3 (transform.position.x, transform.position.y 
			                                  , LevelManger.Instance.doorTFs [1].position.z - 1f);
		}
	}

	public void SetBodyTFShow(bool isShow)
	{
		bodyTF.gameObject.SetActive(isShow);
	}

	void CheckPossState()
	{
		if(stateType == PetStateType.Idle)
		{
			// After PossStateInterval seconds in Idle (5 by default) Poss plays once, then Idle
			// resumes and restarts the timer.
			if(Time.time - possIntervalTm >= PossStateInterval && !isSkillStart)
			{
				SetAnimation(PetStateType.Poss);
			}
		}
		else if(stateType == PetStateType.Poss)
		{
			if(animaInfo.IsName("Poss") && animaInfo.normalizedTime >= 1)
			{
				SetAnimation(PetStateType.Idle);
			}
		}
	}
	#endregion
}
