/*
 * A ship that stays active only in chapters whose first goal is Guard. On enable it resets health
 * and registers itself with LevelManger. Attacks lower health and switch on damage effects, and at
 * zero every skin swaps to its hurt material. SetWin plays Fly with a win camera, which Update
 * hides once the animation finishes.
 */
using UnityEngine;
public class SpaceShip : RoleBase {

	CharacterController moveControl;
	AnimatorStateInfo stateInfo;
	public int shipLevel;
	public float baseHp = 10000;
	public float hpAddWithLv = 5000;
	public Transform[] hurtEffects = new Transform[2];
	public SkinAbout[] skinAbout ;
	public GameObject winCamera;

	[System.Serializable]
	public class SkinAbout{
		
		public MeshRenderer bodyskinnes;
		public Material normalMaterial;
		public Material hurtMaterial;
	}

	void Awake(){
		curTransform = transform;
		if(moveControl == null){
			moveControl = GetComponent<CharacterController>();
		}
		animator = GetComponentInChildren<Animator>();
		// The collider sizes are scaled by the x scale alone.
		characterControllerCenter = moveControl.center * curTransform.localScale.x;
		characterControllerHeight = moveControl.height * curTransform.localScale.x;
		characterControllerRadius = moveControl.radius * curTransform.localScale.x;
	}
	// Update is called once per frame
	void Update () {
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(stateInfo.IsName("Fly")){
			if(stateInfo.normalizedTime >= 1){
				if(winCamera){
					winCamera.gameObject.SetActive(false);
				}
			}
		}
	}

	void OnEnable(){
		if(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].chapterGoalType != ChapterGoalType.Guard){
			gameObject.SetActive(false);
			return;
		}
		// For example, level 2 with the default values gives 10000 + 2 * 5000 = 20000.
		HP = baseHp + shipLevel * hpAddWithLv;
		curHp = HP;
		LevelManger.Instance.spaceShip = this;
		animator.Play("Idle");
		isDead = false;
	}

	public override void ReceiveAttack (AttackParam attackParam, SpecialAttack specialAttack = null)
	{
		if(isDead){
			return;
		}
		curHp -= attackParam.damage;
		// Because these checks are else-if, one hit activates at most one threshold effect. A hit
		// that drops health below 50% with the first effect still off turns that one on, and the
		// second follows on a later hit.
		if(curHp <= HP*0.8f && !hurtEffects[0].gameObject.activeSelf){
			hurtEffects[0].gameObject.SetActive(true);
		}else if(curHp <= HP*0.5f && !hurtEffects[1].gameObject.activeSelf ){
			hurtEffects[1].gameObject.SetActive(true);
		}
		if(curHp <= 0){
			isDead = true;
			hurtEffects[2].gameObject.SetActive(true);
			for (int i = 0; i < skinAbout.Length; i++)
			{
				skinAbout[i].bodyskinnes.material = skinAbout[i].hurtMaterial;
			}
		}
	}


	void OnDisable(){
		for (int i = 0; i < skinAbout.Length; i++)
		{
			skinAbout[i].bodyskinnes.material = skinAbout[i].normalMaterial;
		}
		for (int i = 0; i < hurtEffects.Length; i++)
		{
			hurtEffects[i].gameObject.SetActive(false);
		}
	}

	public void SetWin(){
		animator.Play("Fly");
		if(winCamera){
			winCamera.gameObject.SetActive(true);
		}
	}
}
