/*
 * Runs a virtual joystick. Drag events record the pointer, and each frame JoystickController moves
 * the knob controlcenter toward it within a radius and drives the player from the knob.
 * showDirectionFlag then lights one of four flags by quadrant and, in FlyShoot mode, sets the race
 * direction. The knob recenters when a drag ends, on a tap, or when no button or touch is held.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 摇杆
/// </summary>
public class Joystick : MonoBehaviour, IDragHandler, IInitializePotentialDragHandler, IEndDragHandler, IPointerClickHandler
{
	//父节点参数
	public RectTransform controlcenter;
	public RectTransform controlPad;
	public RectTransform joystickRect;

	public GameObject upFlag;
	public GameObject downFlag;
	public GameObject leftFlag;
	public GameObject rightFlag;

	//控制半径，因为在unity中以像素位置作为初始值
	private float radius;
	//触发范围，实际像素值
	private float touchDis;
	//点击屏幕状态
	[System.NonSerialized] public bool isClick;
	//点击位置
	Vector2 clickPosition;

	private void Awake()
	{
		// Both limits are compared with distances already scaled to the 960-wide reference, not
		// with raw pixels.
		radius = 57f;
		touchDis = 300;
	}

	private void Start()
	{
	}

	private void Update()
	{
		JoystickController();

		if (!Input.GetMouseButton(0) && Input.touchCount == 0)
		{
			//重置摇杆到初始位置
			controlcenter.anchoredPosition = Vector2.zero;
			isClick = false;
		}
	}

	public void JoystickController()
	{
		//控制方向变量
		if (isClick)
		{
			// The pointer is scaled by 960 / Screen.width on both axes and measured to
			// joystickRect's anchor. On a 1920-wide screen, a touch at (1000, 400) becomes (500,
			// 200).
			float disAbs = Vector2.Distance(new Vector2(clickPosition.x, clickPosition.y) / Screen.width * 960, joystickRect.anchoredPosition);

			// A touch 300 or more units away leaves the knob where it was, while the steering
			// below still runs.
			if (disAbs < touchDis)
			{
				// Inside the radius the knob sits on the pointer offset. Beyond it, the offset is
				// scaled to length radius, so (114, 0) at distance 114 becomes (57, 0).
				if (disAbs < radius)
				{
					//以相对像素的点计算位置
					controlcenter.anchoredPosition = new Vector2(clickPosition.x / Screen.width * 960 - joystickRect.anchoredPosition.x,
																clickPosition.y / Screen.width * 960 - joystickRect.anchoredPosition.y);
				}
				else
				{
					//以相对像素的点计算位置
					Vector2 tempPos = (new Vector2(clickPosition.x, clickPosition.y) / Screen.width * 960 - joystickRect.anchoredPosition) * radius / disAbs;
					controlcenter.anchoredPosition = tempPos;
				}
			}

			if (disAbs > 0.25f)
			{
				// Steering happens only in GameRun and outside FlyShoot mode, where
				// showDirectionFlag sets the direction instead. Only the sign of the knob's x
				// matters.
				if (Player.Instance && GameManager.Instance.gamestate == GameState.GameRun
					&& LevelManger.Instance.curGameMode != GameMode.FlyShoot)
				{
					Player.Instance.SetMove(controlcenter.anchoredPosition.x > 0 ? 1 : -1);
					Player.Instance.SetMoveControlDir(controlcenter.anchoredPosition.x > 0 ? true : false,
													controlcenter.anchoredPosition.x > 0 ? false : true);
				}
			}
			else
			{
				if (Player.Instance)
				{
					Player.Instance.isRun = false;
					Player.Instance.CurSpeedZ = 0;
					Player.Instance.SetMoveControlDir(false, false);
				}
			}
		}
		else
		{
			if (Player.Instance && !Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.A))
			{
				Player.Instance.isRun = false;
				Player.Instance.CurSpeedZ = 0;
				Player.Instance.SetMoveControlDir(false, false);
			}
		}
		showDirectionFlag();
	}

	//显示手柄的方向
	private void showDirectionFlag()
	{
		upFlag.SetActive(false);
		downFlag.SetActive(false);
		leftFlag.SetActive(false);
		rightFlag.SetActive(false);
		if(isClick)
		{
			// The lines y = x and y = -x split the plane: a knob above both, such as (10, 40), is
			// up; one below both is down.
			if(controlcenter.anchoredPosition.y > controlcenter.anchoredPosition.x
			   && controlcenter.anchoredPosition.y > -1 * controlcenter.anchoredPosition.x)
			{
				upFlag.SetActive(true);
				downFlag.SetActive(false);
				leftFlag.SetActive(false);
				rightFlag.SetActive(false);

				if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
				{
					Player.Instance.SetRaceModeDir(true, false, false);
				}
			}
			else if(controlcenter.anchoredPosition.y < controlcenter.anchoredPosition.x
			   && controlcenter.anchoredPosition.y < -1 * controlcenter.anchoredPosition.x)
			{
				upFlag.SetActive(false);
				downFlag.SetActive(true);
				leftFlag.SetActive(false);
				rightFlag.SetActive(false);

				if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
				{
					// Down changes the race direction only once the knob is more than 20% of the
					// pad height below center; for a 200-high pad, that is below y -40.
					if (controlcenter.anchoredPosition.y < -controlPad.sizeDelta.y * 0.2f)
					{
						Player.Instance.SetRaceModeDir(true, true, false);
					}
				}
			}
			else if(controlcenter.anchoredPosition.y >= controlcenter.anchoredPosition.x
			   && controlcenter.anchoredPosition.y <= -1 * controlcenter.anchoredPosition.x)
			{
				upFlag.SetActive(false);
				downFlag.SetActive(false);
				leftFlag.SetActive(true);
				rightFlag.SetActive(false);

				if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
				{
					Player.Instance.SetRaceModeDir(false, false, false);
				}
			}
			else if(controlcenter.anchoredPosition.y <= controlcenter.anchoredPosition.x
			   && controlcenter.anchoredPosition.y >= -1 * controlcenter.anchoredPosition.x)
			{
				upFlag.SetActive(false);
				downFlag.SetActive(false);
				leftFlag.SetActive(false);
				rightFlag.SetActive(true);

				if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
				{
					Player.Instance.SetRaceModeDir(false, false, true);
				}
			}
		}
		else
		{
			// With no touch in FlyShoot mode, the race direction returns to the same setting used
			// for up.
			if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
			{
				Player.Instance.SetRaceModeDir(true, false, false);
			}
		}
	}

	#region touch
	public void OnInitializePotentialDrag(PointerEventData eventData)
	{
		if (DataManager.Instance.savePassChapterI <= 0)
		{
			DataManager.Instance.SetEndTeach();
		}
		clickPosition = eventData.position;
		isClick = true;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!isClick) { return; }

		controlcenter.anchoredPosition = Vector2.zero;
		isClick = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
		//手指滑动
		clickPosition = eventData.position;
	}

	/// <summary>
	/// A tap ends the drag through the same path; OnEndDrag does not read its argument, so null is
	/// passed.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		((IEndDragHandler)this).OnEndDrag(null);
	}
	#endregion
}
