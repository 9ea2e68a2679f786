/*
 * Moves this object each frame to follow the player's current transform, or a temporary target, at
 * an offset of tempDistance on x, tempHeigh on y and tempWidth on z. In normal and lock-screen
 * modes it eases toward that point with dead zones, and in fly-shoot mode it snaps to
 * ShootTypeTarget. Beside this it runs a damped shake on MainCamera's local position, DOTween zoom
 * and shake helpers, and view-width checks along z. The temp* offsets and tempSpeed are the shared
 * state: Awake seeds them, SetCameraDepth, SetSpeed and cameraNear overwrite them, and cameraNear
 * restores them. MoveToTarget and SetStopCamera pause Update through isStop while tweens move the
 * rig.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CameraManager : MonoBehaviour
{
	public Camera UICamera;
	public Camera MainCamera;
	public Camera BlackCamera;
	private MotionBlur mb;

	public static CameraManager Instance;

	public CameraFollowType followType;

	public Transform LookTargetTF;

	/// <summary>
	/// First Animator among the children; the one-argument CameraShake plays the state named after
	/// the enum value.
	/// </summary>
	Animator CameraShakeAnimator;

	private Vector3 TargetPosition;

	/// <summary>
	/// Rig displacement since the previous Update, refreshed only outside fly-shoot mode.
	/// </summary>
	public Vector3 curMoveV3;

	private Vector3 lastPositonV3;

	public CameraEffects[] CameraEffectSet;

	/// <summary>
	/// Authoring offsets, read only in Awake, where they are copied into the temp* fields the
	/// follow code uses.
	/// </summary>
	public float originWidth;
	public float originHeight;
	public float originDistance;
	public float tempWidth;
	public float tempDistance;
	public float tempHeigh;
	/// <summary>
	/// Every SmoothDamp call uses tempSpeed * Time.deltaTime as its smooth time, so larger values
	/// follow more slowly; Speed is the value cameraNear restores.
	/// </summary>
	[NonSerialized]
	public float tempSpeed = 0;
	public float sceenXoffset;
	public float sceenYoffset;

	public float Speed;
	public float SpeedY;
	private bool jumpBound = false;

	public ShootCameraMoveType curCameraMoveType;
	//当前坡度 - 射击角色移动特殊（向上或者向下）
	public float RampMoveTitle = 0;
	public Vector3 CurMoveForward;
	//飞行射击模式目标位置
	public float flyShootSpeed = 5;
	public float flyShootSpeedAddRate = 1;
	[NonSerialized]
	public Transform ShootTypeTarget;
	[NonSerialized]
	public Transform[] OriDoorTFs = new Transform[2];
	private bool isStop = false;

	//技能镜头拉近
	public float SkillView;
	public float skillviewduration;
	private float restview;

	void Awake()
	{
		TargetPosition = transform.position;
		Instance = this;
		// Looks up objects named exactly "UICamera" and "Main Camera", overriding inspector
		// values; if either is missing, GetComponent on null throws.
		UICamera = GameObject.Find("UICamera").GetComponent<Camera>();
		MainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		CameraShakeAnimator = GetComponentInChildren<Animator>();
		tempHeigh = originHeight;
		tempDistance = originDistance;
		tempWidth = originWidth;
		tempSpeed = Speed;
		mb = GetComponentInChildren<MotionBlur>();
		lastPositonV3 = transform.position;
		isStop = false;
	}



	void OnEnable()
	{

		// Runs on each enable, including when cutscenes toggle the rig, and resets door limits,
		// parallel move type, the near flag and blur; LevelManger.Instance must already exist.
		SetOriDoors(LevelManger.Instance.doorTFs);
		setCameraShow(true);
		SetCameraMoveType(ShootCameraMoveType.ParallelMove, 0);
		isNearScale = false;
		Instance.ShowCameraBlur(false);
	}

	void Update()
	{
		if (!Player.Instance)
			return;

		if (isStop)
			return;

		// During cameraNear the coroutine's target is kept; otherwise the look target tracks
		// whichever transform the player currently reports.
		if (!isNearScale && LookTargetTF != Player.Instance.curTransform)
		{
			LookTargetTF = Player.Instance.curTransform;
		}

		// Fly-shoot mode snaps rigidly to ShootTypeTarget plus the offset, with no smoothing,
		// shake or curMoveV3, and only while the game runs and the vehicle is not about to die.
		if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
		{
			if (GameManager.Instance.gamestate == GameState.GameRun)
			{
				if (!Vehicle.Instance.isWillDead)
				{
					if (ShootTypeTarget != null)
						transform.position = ShootTypeTarget.position + new Vector3(tempDistance, tempHeigh, tempWidth);
				}
			}
		}
		else
		{
			curMoveV3 = transform.position - lastPositonV3;
			lastPositonV3 = transform.position;

			shakeScreen();

			switch (followType)
			{
				case CameraFollowType.None:
					if (Player.Instance)
						transform.position = LookTargetTF.position + new Vector3(tempDistance, tempHeigh, tempWidth);
					followType = CameraFollowType.NormalFollw;
					break;
				case CameraFollowType.NormalFollw:
					// Z dead zone: movement starts once the gap to target z + tempWidth exceeds
					// sceenXoffset (and 0.1, by the inner test), and the goal then sits
					// sceenXoffset short of it on the camera's side. Example: with a goal of 10
					// and sceenXoffset 2, a camera at 5 eases toward 8 and one at 13 toward 12.
					if (Mathf.Abs(LookTargetTF.position.z + tempWidth - transform.position.z) > sceenXoffset)
					{
						if (Mathf.Abs(transform.position.z - (LookTargetTF.position.z + tempWidth)) > 0.1f)
						{
							if (transform.position.z < LookTargetTF.position.z + tempWidth)
							{
								// Velocity is zeroed on every call and smooth time scales with
								// deltaTime, so each frame closes a share of the gap set by
								// tempSpeed alone; x is pulled to target x + tempDistance at the
								// same time.
								Vector3 vector01 = Vector3.zero;
								transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, transform.position.y, LookTargetTF.position.z + tempWidth - sceenXoffset), ref vector01,
								   tempSpeed * Time.deltaTime);
							}
							else
							{
								Vector3 vector01 = Vector3.zero;
								transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, transform.position.y, LookTargetTF.position.z + tempWidth + sceenXoffset), ref vector01,
								  tempSpeed * Time.deltaTime);
							}
						}
					}


					// Y is asymmetric: upward it waits until the goal is more than sceenYoffset
					// above and settles sceenYoffset below it, while downward it follows any drop
					// to the exact goal. Example: goal y 5, sceenYoffset 1, a camera at 3 eases
					// toward 4.
					if (LookTargetTF.position.y + tempHeigh - transform.position.y > sceenYoffset)
					{
						if (LookTargetTF.position.y + tempHeigh - transform.position.y > 0.1f)
						{
							Vector3 vector02 = Vector3.zero;
							transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, LookTargetTF.position.y + tempHeigh - sceenYoffset, transform.position.z), ref vector02,
								tempSpeed * Time.deltaTime);
						}
					}
					else if (LookTargetTF.position.y + tempHeigh < transform.position.y)
					{
						Vector3 vector02 = Vector3.zero;
						transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, LookTargetTF.position.y + tempHeigh, transform.position.z), ref vector02,
							tempSpeed * Time.deltaTime);
					}

					break;
				case CameraFollowType.SkillFollow:
					break;
				// Same z dead zone as NormalFollw, but y always eases to the exact goal (all three
				// branches share it), x is pulled in separately, and z is then clamped to the door
				// limits.
				case CameraFollowType.LockScreen:
					if (Mathf.Abs(LookTargetTF.position.z + tempWidth - transform.position.z) > sceenXoffset)
					{
						if (Mathf.Abs(transform.position.z - (LookTargetTF.position.z + tempWidth)) > 0.1f)
						{
							if (transform.position.z < LookTargetTF.position.z + tempWidth)
							{
								Vector3 vector01 = Vector3.zero;
								transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, transform.position.y, LookTargetTF.position.z + tempWidth - sceenXoffset), ref vector01,
								   tempSpeed * Time.deltaTime);
							}
							else
							{
								Vector3 vector01 = Vector3.zero;
								transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, transform.position.y, LookTargetTF.position.z + tempWidth + sceenXoffset), ref vector01,
								  tempSpeed * Time.deltaTime);
							}
						}
					}


					if (LookTargetTF.position.y + tempHeigh - transform.position.y > sceenYoffset)
					{
						if (LookTargetTF.position.y + tempHeigh - transform.position.y > 0.1f)
						{
							Vector3 vector02 = Vector3.zero;
							transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, LookTargetTF.position.y + tempHeigh, transform.position.z), ref vector02,
								tempSpeed * Time.deltaTime);
						}
					}
					else if (LookTargetTF.position.y + tempHeigh < transform.position.y)
					{
						Vector3 vector02 = Vector3.zero;
						transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, LookTargetTF.position.y + tempHeigh, transform.position.z), ref vector02,
							tempSpeed * Time.deltaTime);
					}
					else
					{
						Vector3 vector02 = Vector3.zero;
						transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, LookTargetTF.position.y + tempHeigh, transform.position.z), ref vector02,
							tempSpeed * Time.deltaTime);
					}

					if (Mathf.Abs(transform.position.x - (LookTargetTF.position.x + tempDistance)) > 0.1f)
					{
						Vector3 vector02 = Vector3.zero;
						transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, transform.position.y, transform.position.z), ref vector02,
							tempSpeed * Time.deltaTime);
					}
					// On a moving platform the easing above is replaced by an exact snap to the
					// offset position.
					if (Player.Instance.isOnMovePlane)
					{
						transform.position = LookTargetTF.position + new Vector3(tempDistance, tempHeigh, tempWidth);

					}

					// Keeps half the visible width from GetCameraView inside LimitminZ..LimitmaxZ,
					// so both limits must be set. Example: lower limit 0, width 12, a camera at z
					// 4 is moved to 6.
					if (transform.position.z - LimitminZ.position.z < GetCameraView() * 0.5f)
					{
						transform.position = new Vector3(transform.position.x, transform.position.y, LimitminZ.position.z + GetCameraView() * 0.5f);
					}
					else if (LimitmaxZ.position.z - transform.position.z < GetCameraView() * 0.5f)
					{
						transform.position = new Vector3(transform.position.x, transform.position.y, LimitmaxZ.position.z - GetCameraView() * 0.5f);
					}

					break;
			}
		}
	}
	public void SetStopCamera(bool isStop)
	{
		this.isStop = isStop;
	}

	//技能镜头
	public void SkillCamera()
	{
		// The current field of view is saved first so SkillCameraRest can tween back to it over
		// the same duration.
		restview = MainCamera.fieldOfView;
		MainCamera.DOFieldOfView(SkillView, skillviewduration);
	}
	public void SkillCameraRest()
	{
		MainCamera.DOFieldOfView(restview, skillviewduration);
	}

	public void DepthShark(float sharkDuration, float sharkStrength)
	{
		MainCamera.transform.DOShakePosition(sharkDuration, sharkStrength);
	}
	public void HorizontalShark(float sharkDuration, float sharkStrength)
	{
		MainCamera.transform.DOShakePosition(sharkDuration, Vector3.forward * sharkStrength);
	}

	public void VerticalShark(float sharkDuration, float sharkStrength, int vibrato)
	{
		MainCamera.transform.DOShakePosition(sharkDuration, Vector3.up * sharkStrength, vibrato);
	}
	public void CameraShake(CameraShakeType shakeType)
	{
		// Layer -1 plays the first state with that name in any layer, and normalized time 0
		// restarts it even if it is already playing.
		CameraShakeAnimator.Play(shakeType.ToString(), -1, 0f);
	}
	/// <summary>
	/// State of the damped shake: current peak, attenuation per cycle, stop threshold, base swing
	/// time and the time of the swing in progress.
	/// </summary>
	float shakeNowStrength = 0;
	float nowAttenuation = 0;
	float nowMinStrehgth = 0;
	float durtion = 0;
	float tempDurtion = 0;
	CameraShakeType nowShakeType;
	bool isShake;
	public void CameraShake(CameraShakeType shakeType, float shakeStrength, float Attenuation, float minStrehgth, float dur)
	{
		// A new request is ignored while a shake runs; negative arguments are used by magnitude.
		if (isShake)
			return;
		shakeNowStrength = Mathf.Abs(shakeStrength);
		nowAttenuation = Mathf.Abs(Attenuation);
		nowMinStrehgth = Mathf.Abs(minStrehgth);

		nowShakeType = shakeType;
		tempStrength = Mathf.Abs(shakeStrength);
		durtion = dur;
		tempDurtion = dur;
		isShake = true;
	}

	bool isDoMove;
	float tempStrength;
	float tempPos;
	/// <summary>
	/// Each frame, once the chosen local axis of MainCamera reaches shakeNowStrength the next peak
	/// is picked; otherwise one DOTween move toward it is started, and isDoMove blocks another
	/// until it completes. Depth uses local x, horizontal z and vertical y.
	/// </summary>
	private void shakeScreen()
	{
		if (isShake)
		{
			switch (nowShakeType)
			{
				case CameraShakeType.DepthShark:

					// The exact comparison relies on the finished tween leaving the axis at its
					// end value.
					if (MainCamera.transform.localPosition.x == shakeNowStrength)
					{
						GetShakeStrength();
					}
					else
					{
						if (!isDoMove)
						{
							isDoMove = true;
							MainCamera.transform.DOLocalMoveX(shakeNowStrength, tempDurtion).OnComplete(() =>
							{
								isDoMove = false;
							});
						}
					}


					break;
				case CameraShakeType.HorizontalShark:
					if (MainCamera.transform.localPosition.z == shakeNowStrength)
					{
						GetShakeStrength();
					}
					else
					{
						if (!isDoMove)
						{
							isDoMove = true;
							MainCamera.transform.DOLocalMoveZ(shakeNowStrength, tempDurtion).OnComplete(() =>
							{
								isDoMove = false;
							});
						}
					}

					break;
				case CameraShakeType.VerticalShark:
					if (MainCamera.transform.localPosition.y == shakeNowStrength)
					{
						GetShakeStrength();
					}
					else
					{
						if (!isDoMove)
						{
							isDoMove = true;
							MainCamera.transform.DOLocalMoveY(shakeNowStrength, tempDurtion).OnComplete(() =>
							{
								isDoMove = false;
							});
						}
					}


					break;
			}

		}
	}
	/// <summary>
	/// Per cycle: 0 to +A over dur, +A to -A over 2·dur because the distance doubles, -A back to 0
	/// over dur, then A loses A·attenuation. The shake ends, zeroing the whole local position, when
	/// the reduced amplitude would be at most minStrength. Example: A 1, attenuation 0.5 and min
	/// 0.2 swing at 1, 0.5 and 0.25, then 0.125 ends it.
	/// </summary>
	private void GetShakeStrength()
	{

		if (shakeNowStrength > 0)
		{
			shakeNowStrength = -tempStrength;
			tempDurtion = 2 * durtion;
		}
		else if (shakeNowStrength == 0)
		{
			if (Mathf.Abs(tempStrength - nowAttenuation * tempStrength) <= nowMinStrehgth)
			{
				tempStrength = 0;
				shakeNowStrength = 0;
				MainCamera.transform.localPosition = Vector3.zero;
				isShake = false;
			}
			else
			{
				tempStrength -= nowAttenuation * tempStrength;
				shakeNowStrength = tempStrength;
				tempDurtion = durtion;
			}
		}
		else
		{
			shakeNowStrength = 0;
			tempDurtion = durtion;
		}
	}

	public void ShowBlackCamera(bool isShow)
	{
		BlackCamera.gameObject.SetActive(isShow);
	}
	public void ShowCameraBlur(bool isShow)
	{
		if (mb != null)
		{
			mb.enabled = isShow;
		}
	}

	public void SetMoveLimit(Transform left, Transform right)
	{
		// Left becomes the lower z limit and right the upper one for the lock-screen clamp.
		LimitminZ = left;
		LimitmaxZ = right;
	}
	public Transform LimitminZ;
	public Transform LimitmaxZ;

	/// <summary>
	/// 检测对象是否在屏幕内 (朝z轴的左右方向移动)
	/// </summary>
	/// <param name="target">对象位置</param>
	public bool CheckIsOutOfCamera(Transform target)
	{
		return CheckIsOutOfCamera(target, 0);
	}

	/// <summary>
	/// 检测对象是否在屏幕内(z轴)
	/// </summary>
	/// <param name="target">目标位置</param>
	/// <param name="distance">偏移距离</param>
	public bool CheckIsOutOfCamera(Transform target, float distance)
	{
		// True when the target's z lies within camera z ± (half-width + distance). The half-width
		// is dis times Mathf.Atan of half the vertical FOV in radians, times aspect; dis 10, FOV
		// 60 and aspect 16/9 give about 4.82, then about 8.57.
		float dis = Mathf.Abs(MainCamera.transform.position.x - target.position.x);
		float angle = MainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad;
		float tan = dis * Mathf.Atan(angle);
		float perpen = tan * MainCamera.aspect;


		if (target.position.z >= MainCamera.transform.position.z - perpen - distance)
		{
			if (target.position.z <= MainCamera.transform.position.z + perpen + distance)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}

	public Vector3 GetTargetPos(Transform target, Vector3 targetPos)
	{
		// Places a point at the target's x, with z at camera z plus targetPos.z half-widths and y
		// at camera y plus targetPos.y times the tan value, so (0, 1, -1) gives camera y + tan and
		// camera z - perpen; a targetPos.y of 100 or more gives a fixed y of 10.
		float dis = Mathf.Abs(MainCamera.transform.position.x - target.position.x);
		float angle = MainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad;
		float tan = dis * Mathf.Atan(angle);
		float perpen = tan * MainCamera.aspect;

		float y = 0;
		if (targetPos.y >= 100)
		{
			y = 10f;
		}
		else
		{
			y = MainCamera.transform.position.y + tan * targetPos.y;
		}
		float z = MainCamera.transform.position.z + perpen * targetPos.z; ;
		return new Vector3(target.position.x, y, z);
	}

	public bool CheckDeath(Transform target, float distance)
	{
		float dis = Mathf.Abs(MainCamera.transform.position.x - target.position.x);
		float angle = MainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad;
		float tan = dis * Mathf.Atan(angle);
		float perpen = tan * MainCamera.aspect;


		// Only the lower edge is tested: true while the target's z is at or above the camera's
		// lower visible edge minus distance.
		if (target.position.z >= MainCamera.transform.position.z - perpen - distance)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public float GetCameraView()
	{
		float dis = Mathf.Abs(MainCamera.transform.position.x - Player.Instance.curTransform.position.x);
		float angle = MainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad;
		float tan = dis * Mathf.Atan(angle);
		float perpen = tan * MainCamera.aspect;
		return 2 * perpen;
	}

	public void SetCameraDepth(float width, float heigh, float distance, float speed, Vector3 cameraRotation)
	{
		// Nothing moves here; Update eases toward the new offsets on later frames, and the
		// rotation goes to MainCamera's local Euler angles.
		tempDistance = distance;
		tempHeigh = heigh;
		tempWidth = width;
		tempSpeed = speed;
		if (MainCamera)
		{
			MainCamera.transform.localEulerAngles = cameraRotation;
		}
	}

	public void SetFlyShootSpeed(float speed)
	{
		flyShootSpeed = speed;
	}

	public void setCameraShow(bool isShow)
	{
		if (MainCamera)
		{
			MainCamera.gameObject.SetActive(isShow);
		}
	}


	public void SetOriDoors(Transform[] oriDoors)
	{
		// An array with fewer than two elements throws here; element 0 becomes the lower z limit
		// and element 1 the upper.
		OriDoorTFs = oriDoors;
		LimitminZ = OriDoorTFs[0];
		LimitmaxZ = OriDoorTFs[1];
	}

	public void SetCameraMoveType(ShootCameraMoveType moveType, float titleAngle)
	{
		curCameraMoveType = moveType;
		RampMoveTitle = titleAngle;
		CurMoveForward = GetMoveForward();
	}

	public void SetTargetMove(Transform target)
	{
		ShootTypeTarget = target;
	}

	private Vector3 GetMoveForward()
	{
		if (curCameraMoveType == ShootCameraMoveType.UpMove)
		{
			// Unit direction in the y-z plane tilted RampMoveTitle degrees: 30 up gives (0, 0.5,
			// 0.866) and 30 down (0, -0.5, 0.866); other types return forward.
			return new Vector3(0, Mathf.Sin(RampMoveTitle * Mathf.Deg2Rad), Mathf.Cos(RampMoveTitle * Mathf.Deg2Rad));
		}
		if (curCameraMoveType == ShootCameraMoveType.DownMove)
		{
			return new Vector3(0, -Mathf.Sin(RampMoveTitle * Mathf.Deg2Rad), Mathf.Cos(RampMoveTitle * Mathf.Deg2Rad));
		}
		return Vector3.forward;
	}

	public void MoveToTarget(Vector3 pos, Vector3 rot, float stayTm)
	{
		this.MoveToTarget(pos, rot, stayTm, 1.0f, 1.0f);
	}

	public void MoveToTarget(Vector3 pos, Vector3 rot, float stayTm, float goTm, float backTm, bool isStopCamera = true)
	{
		// Freezing Update keeps the follow from fighting the tween; DOKill first cancels earlier
		// tweens on this transform.
		if (isStopCamera)
			SetStopCamera(true);
		Vector3 targetPos = pos;
		transform.DOKill();
		transform.DOMove(targetPos, goTm).OnComplete(() =>
		{
			if (!isStopCamera)
				SetStopCamera(false);
		});
		if (rot != Vector3.zero)
		{
			transform.DORotate(rot, goTm);
		}

		// A negative stayTm leaves the rig at pos, and with isStopCamera true it stays frozen
		// until SetStopCamera(false) is called.
		if (stayTm >= 0)
		{
			Tool.SetCoroutine(this, () =>
			{// 停留stayTm秒
				// The return point is taken when the stay ends, from the player's position at that
				// moment; rotation goes back to zero Euler angles, not to the earlier rotation.
				targetPos = Player.Instance.curTransform.position + new Vector3(tempDistance, tempHeigh, tempWidth);
				if (rot != Vector3.zero)
				{
					transform.DORotate(Vector3.zero, backTm);
				}
				transform.DOMove(targetPos, backTm).OnComplete(() =>
				{
					// The return always unfreezes the follow and re-enables player movement,
					// whatever isStopCamera was.
					SetStopCamera(false);
					Player.Instance.SetMove(true);


				});

			}, stayTm + goTm);
		}
	}

	public void SetSpeed(float speed)
	{
		tempSpeed = speed;
	}

	public void SetCameraNear(CameraProperty cameraProperty, Transform target)
	{
		StartCoroutine(cameraNear(cameraProperty.distance, cameraProperty.height, cameraProperty.width, cameraProperty.speed, cameraProperty.timeScale, cameraProperty.waitTm, target));
	}

	float beforeNearDistance;
	float beforeNearHeight;
	float beforeNearWidth;
	private bool isNearScale;
	/// <summary>
	/// Swaps in the close-up offsets, speed, time scale and look target, waits, then restores the
	/// offsets while speed goes to Speed and time scale to 1. WaitForSeconds counts scaled time:
	/// time scale 0.5 with waitTm 1 lasts two real seconds, and time scale 0 never resumes.
	/// </summary>
	IEnumerator cameraNear(float distance, float heigh, float width, float speed, float timescale, float waitTm, Transform target)
	{
		beforeNearDistance = tempDistance;
		beforeNearHeight = tempHeigh;
		beforeNearWidth = tempWidth;

		tempDistance = distance;
		tempHeigh = heigh;
		tempWidth = width;
		tempSpeed = speed;
		Time.timeScale = timescale;
		LookTargetTF = target;
		isNearScale = true;
		Singleton<UIManager>.mInstance.panelGame.SetShowWinEffect(true);
		yield return new WaitForSeconds(waitTm);
		tempDistance = beforeNearDistance;
		tempHeigh = beforeNearHeight;
		tempWidth = beforeNearWidth;
		tempSpeed = Speed;
		Time.timeScale = 1;
		LookTargetTF = Player.Instance.curTransform;
		isNearScale = false;
		// The win effect is hidden only if the game panel still exists when the wait ends.
		if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null && Singleton<UIManager>.mInstance.panelGame != null)
			Singleton<UIManager>.mInstance.panelGame.SetShowWinEffect(false);
	}



}
