/*
 * Turns drags and button presses into left or right movement of the player. The drag handlers set
 * isClickLeft or isClickRight according to which side of rtJoy2's anchor the pointer lies on; the
 * button methods set the same flags. Each frame, Update passes the flags to the player through
 * PadControl and enlarges and shifts the matching arrow.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 左右摇杆
/// </summary>
public class Joy2 : MonoBehaviour,IDragHandler, IInitializePotentialDragHandler, IEndDragHandler,IPointerClickHandler
{
	//父节点参数
	public RectTransform rtJoy2;

	public Button btnMoveLeft;
	public Button btnMoveRight;

	//左箭头
	public Transform tfLeft;
	//右箭头
	public Transform tfRight;

	//点击左边
	public bool isClickLeft = false;
	//点击右边
	public bool isClickRight = false;

	Vector2 clickPosition;
	Vector2 relativePosition;

	private void Start()
	{
	}

	private void Update()
	{
		PadControl();

		if (isClickLeft)
		{
			// The pressed arrow grows to 1.2 and moves outward from 46 to 55.2. tfRight keeps a
			// negative x scale, which mirrors it.
			tfLeft.localScale = new Vector3(1.2f,1.2f,1f);
			tfRight.localScale = new Vector3(-1f, 1f, 1f);
			Tool.SetLocalPositionX(tfLeft, -55.2f);
			Tool.SetLocalPositionX(tfRight, 46);
		}
		else if (isClickRight)
		{
			tfLeft.localScale = new Vector3(1f, 1f, 1f);
			tfRight.localScale = new Vector3(-1.2f,1.2f,1f);
			Tool.SetLocalPositionX(tfLeft, -46f);
			Tool.SetLocalPositionX(tfRight, 55.2f);
		}
		else
		{
			tfLeft.localScale = new Vector3(1f, 1f, 1f);
			tfRight.localScale = new Vector3(-1f, 1f, 1f);
			Tool.SetLocalPositionX(tfLeft, -46f);
			Tool.SetLocalPositionX(tfRight, 46);
		}

		if (!Input.GetMouseButton(0) && Input.touchCount == 0)
		{
		}
	}

    public void OnClickLeftDown()
    {
        isClickLeft = true;

    }

    public void OnClickLeftUp()
    {
        isClickLeft = false;
    }

    public void OnClickRightDown()
    {
        isClickRight = true;

    }

    public void OnClickRightUp()
    {
        isClickRight = false;

    }

    #region touch

    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
		// Starting a drag while savePassChapterI is 0 or below calls SetEndTeach.
		if (DataManager.Instance.savePassChapterI <= 0)
		{
			DataManager.Instance.SetEndTeach();
		}
		clickPosition = eventData.position;

		// Pointer x is scaled to a 960-wide reference before the anchor is subtracted: on a
		// 1920-pixel screen, a touch at x 1000 becomes 500. A positive result selects right, a
		// negative one left, and exactly zero changes neither flag.
		relativePosition = new Vector2(eventData.position.x / Screen.width * 960 - rtJoy2.anchoredPosition.x,
												eventData.position.y / Screen.width * 960 - rtJoy2.anchoredPosition.y);
		if (relativePosition.x > 0)
        {
			isClickLeft = false;
			isClickRight = true;
		}
		else if(relativePosition.x < 0)
		{
			isClickLeft = true;
			isClickRight = false;
		}
    }

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!isClickLeft && !isClickRight) { return; }

		isClickLeft = false;
		isClickRight = false;
	}

	public void OnDrag(PointerEventData eventData)
    {
		//手指滑动
        clickPosition = eventData.position;

		relativePosition = new Vector2(eventData.position.x / Screen.width * 960 - rtJoy2.anchoredPosition.x,
												eventData.position.y / Screen.width * 960 - rtJoy2.anchoredPosition.y);
		if (relativePosition.x > 0)
		{
			isClickLeft = false;
			isClickRight = true;
		}
		else if (relativePosition.x < 0)
		{
			isClickLeft = true;
			isClickRight = false;
		}
	}

	/// <summary>
	/// A tap without a drag clears both flags by going through the drag-end path.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		((IEndDragHandler)this).OnEndDrag(null);
	}

	#endregion

	/// <summary>
	/// 左右手柄的控制
	/// </summary>
	private void PadControl()
    {
		// With neither or both directions set, the player stops unless A or D is held, so keyboard
		// movement can continue.
		if (!isClickLeft && !isClickRight || (isClickLeft && isClickRight))
		{
			if (Player.Instance && !Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.A))
			{
				Player.Instance.isRun = false;
				Player.Instance.CurSpeedZ = 0;
				Player.Instance.SetMoveControlDir(false, false);
			}
		}
		else if (isClickLeft)
		{
			// SetMove takes -1 for left and 1 for right; SetMoveControlDir receives its right flag
			// first, then its left flag.
			Player.Instance.SetMove(-1);
			Player.Instance.SetMoveControlDir(false, true);
		}
		else if (isClickRight)
		{
			Player.Instance.SetMove(1);
			Player.Instance.SetMoveControlDir(true, false);
		}
	}
}
