/*
 * Acts as a switch the player stands on. When a standing player, or any player if isNotDoAnima is
 * set, enters or stays in the trigger, the switch sets itself on Player. By organType it then
 * opens or closes a sliding OrganDoor, toggles a DamageOrgan zone or starts a platform move.
 * Unless isNotDoAnima is set, it first shows a button through the game panel whose callback calls
 * Player.SetOpenDoor; otherwise it acts at once through SetOrganActive. With isNeedCamera,
 * SetOrganActive locks the player and shows CameraLookTF, and Update unlocks the player once that
 * object is deactivated.
 */
using UnityEngine;

public class Organ : MonoBehaviour
{
	public bool isHaveAnima;

	public Animator[] organAnimas;

	public OrganType organType;

	public Transform OrganTf;

	//有镜头信息
	public bool isNeedCamera;
	/// <summary>
	/// This attribute, though it sits above the comment, applies to CameraLookTF.
	/// </summary>
	[VisibilityWithBool("isNeedCamera", true)]

	//机关移动过程中，围绕的点
	public Transform CameraLookTF;
	//可以对应两个门
	public bool isCanDouble;
	//在是这个的时候开门，否则不开
	[VisibilityWithBool("isCanDouble",true)]
	public bool isPositive = false;
	//门当下的bool值，传给OnorganDoor当下状态
	[Tooltip("是否进门")]
	public bool IsActive;
	public int OpenType;
	//第四关的最后一个机关打开门的时候，不需要动画，立刻打开门
	public bool isNotDoAnima;

	public AudioClip kaiGuanAudio;
	public bool isStartAnimaPlayAudio;

	//一次存在的时间只运行一次
	bool isOnTriggle = false;

	bool isDoorOpen;
	bool isCameraLookShow;

	/// <summary>
	/// Delay in seconds before SetOrganActive acts: 1 with a camera look, else 0.
	/// </summary>
	float delyTm;
	void OnTriggerEnter(Collider other)
	{
		OnOrganTriggle(other);
	}

	void OnTriggerExit(Collider other)
	{
		// Any collider leaving re-arms the switch.
		isOnTriggle = false;
	}

	void OnTriggerStay(Collider other)
	{
		// A player who entered while not standing is checked each frame until standing; the switch
		// then fires once until something exits.
		if (!isOnTriggle)
		{
			OnOrganTriggle(other);
		}
	}

	void OnOrganTriggle(Collider other)
	{
		if(OrganTf!=null&&other.GetComponent<Player>()!=null)//进入的碰撞体是player
		{
			//如果主角处于站立
			if (other.GetComponent<Player>().stateType == PlayerStateType.Stand||isNotDoAnima)
			{
				isOnTriggle = true;
				//将当下的机关赋给主角
				Player.Instance.organTf = this;
				Player.Instance.isOnOrgan = true;
				switch (organType)
				{
					case OrganType.SlidingDoor:
						//不同类型机关调用不同的方法
						SetDoorActive();
						break;
					case OrganType.IceOrgan:
						SetChangeOrganState();
						break;
					case OrganType.LaserOrgan:
						SetChangeOrganState();
						break;
					case OrganType.MoveOrgan:
						SetPlaneMove();
						break;
					case OrganType.WinDoor:
						SetInDoor();
						break;
				}
			}
		}
	}

	void SetDoorActive()
	{
		//有的机关只有一个门
		if(isCanDouble==false)
        {
			//不需要动画的时候
			if (OrganTf.GetComponent<OrganDoor>().IsPosition)
			{
				// Opening needs IsActive and a closed door. On the button path the door is marked
				// open only when the button is pressed, so re-entering before that shows the
				// button again.
				if (IsActive)
				{
					if (isDoorOpen == false)
					{
						//第一次进机关的时候显示按钮
						if (isNotDoAnima == false)
						{
							Singleton<UIManager>.mInstance.panelGame.SetOrganActive(() =>
							{
								Player.Instance.SetOpenDoor(OpenType,true);
								isDoorOpen = true;
							});
						}
						else
						{
							//打开门显示镜头，在率不锁定player
							isDoorOpen = true;
							SetOrganActive();
						}
					}
				}
				else
				{
					// After closing, IsPosition is false, so this switch does nothing more until
					// IsPosition is true again.
					if (isDoorOpen)
					{
						OrganTf.GetComponent<OrganDoor>().SetDoorMove(false);
						OrganTf.GetComponent<OrganDoor>().IsPosition = false;
						isDoorOpen = false;
					}
				}
			}
		}
		else//有的机关有两个门
        {
			// Two switches share one door and take turns: the isPositive one acts only while
			// IsPosition is true, and closing sets it false. The other acts only while it is
			// false, and closing sets it true. OrganDoor starts with IsPosition true, so the
			// positive side goes first.
			if (OrganTf.GetComponent<OrganDoor>().IsPosition)//打开了的门已经关了，点击
			{
				if (isPositive)
				{
					if (IsActive)//要打开门
					{
						if (isDoorOpen == false)
						{

							if (isNotDoAnima == false)
							{
								//第一次进机关的时候显示按钮
								Singleton<UIManager>.mInstance.panelGame.SetOrganActive(() =>
								{
									Player.Instance.SetOpenDoor(OpenType, true);
									isDoorOpen = true;
								});
							}
							else
							{
								//打开门显示镜头，在率不锁定player
								SetOrganActive();
								isDoorOpen = true;
							}
						}
					}
					else//关闭门
					{
						if (isDoorOpen)
						{
							OrganTf.GetComponent<OrganDoor>().SetDoorMove(false);
							OrganTf.GetComponent<OrganDoor>().IsPosition = false;
							isDoorOpen = false;
						}
					}
				}
			}
			else if (!isPositive)
            {
				if (IsActive)//要打开门
				{
					if (isDoorOpen == false)
					{
						if (isNotDoAnima == false)
						{
							//第一次进机关的时候显示按钮
							Singleton<UIManager>.mInstance.panelGame.SetOrganActive(() =>
							{
								Player.Instance.SetOpenDoor(OpenType, true);
								isDoorOpen = true;
							});
						}
						else
						{
							//打开门显示镜头，在率不锁定player
							SetOrganActive();
							isDoorOpen = true;
						}
					}
				}
				else//关闭门
				{
					if (isDoorOpen)
					{
						OrganTf.GetComponent<OrganDoor>().SetDoorMove(false);
						OrganTf.GetComponent<OrganDoor>().IsPosition = true;
						isDoorOpen = false;
					}
				}
			}
        }
	}

	//因为不同关卡，动画不同，设置不同的状态机
	void SetChangeOrganState()
	{
		//有的机关有两个动画
		if (isCanDouble)
		{
			// With isCanDouble the toggle can repeat on every entry; the value sent is the
			// opposite of the zone's current visibility.
			if (isNotDoAnima == false)
			{//按钮按下去的时候，机关才动起来
				Singleton<UIManager>.mInstance.panelGame.SetOrganActive(() =>
				{
					Player.Instance.SetOpenDoor(OpenType, !OrganTf.GetComponent<DamageOrgan>().isZoneShow);
				});
			}
			else
			{
				SetOrganActive();
			}
		}
		else//有的只有一边有动画
		{
			//第一次进机关的时候显示按钮
			if (!isDoorOpen)
			{
				// Single use: isDoorOpen is set only when the button is pressed, so the prompt
				// returns on each entry until then.
				if (isNotDoAnima == false)
				{//按钮按下去的时候，机关才动起来
					Singleton<UIManager>.mInstance.panelGame.SetOrganActive(() =>
					{
						isDoorOpen = true;
						Player.Instance.SetOpenDoor(OpenType, !OrganTf.GetComponent<DamageOrgan>().isZoneShow);
					});
				}
				else
				{
					isDoorOpen = true;
					SetOrganActive();
				}
			}
		}
	}

	void SetPlaneMove()
	{
		//有的机关有两个动画
		if (isCanDouble)
		{
			if (isNotDoAnima == false)
			{//按钮按下去的时候，机关才动起来
				Singleton<UIManager>.mInstance.panelGame.SetOrganActive(() =>
				{
					Player.Instance.SetOpenDoor(OpenType, true);
				});
			}
			else
			{
				SetOrganActive();
			}
		}
		else//有的只有一边有动画
		{
			//第一次进机关的时候显示按钮
			if (!isDoorOpen)
			{
				// Unlike SetChangeOrganState, the flag is set before the prompt, so an unpressed
				// button is not offered again.
				isDoorOpen = true;
				if (isNotDoAnima == false)
				{//按钮按下去的时候，机关才动起来
					Singleton<UIManager>.mInstance.panelGame.SetOrganActive(() =>
					{
						Player.Instance.SetOpenDoor(OpenType, true);
						isDoorOpen = true;
					});
				}
				else
				{
					SetOrganActive();
					isDoorOpen = true;
				}
			}
		}
	}

	void SetInDoor()
	{
	}

	//机关按钮按下激活
	public void SetOrganActive()
    {
		// With a camera look the player is locked and isOnOrgan stays true until Update sees
		// CameraLookTF deactivated; otherwise isOnOrgan is cleared at once.
		if (isNeedCamera)
		{
			CameraLookTF.gameObject.SetActive(true);
			isCameraLookShow = true;
			//player不可控
			Player.Instance.SetMove(false);
		}
		else
		{
			Player.Instance.isOnOrgan = false;
		}
		delyTm = isNeedCamera ? 1: 0;
		Tool.SetCoroutine(this, () => {
			//不同机关类型调用不同的方法
			switch (organType)
			{
				case OrganType.SlidingDoor:
					OrganTf.GetComponent<OrganDoor>().SetDoorMove(true);
					break;
				case OrganType.IceOrgan:
					// Flips the zone's current visibility.
					OrganTf.GetComponent<DamageOrgan>().SetZoneShow(!OrganTf.GetComponent<DamageOrgan>().isZoneShow);
					break;
				case OrganType.LaserOrgan:
					OrganTf.GetComponent<DamageOrgan>().SetZoneShow(!OrganTf.GetComponent<DamageOrgan>().isZoneShow);
					break;
				case OrganType.MoveOrgan:
					OrganTf.GetComponent<SetPlaneMove>().SetMove();
					break;
			}
		},delyTm);
	}
	// Update is called once per frame
	void Update()
	{
		// Polls each frame until CameraLookTF has been deactivated, then gives the player control
		// back and clears isOnOrgan.
		if (isCameraLookShow)
		{
			if (isNeedCamera)
			{
				if (!CameraLookTF.gameObject.activeSelf)
				{
					Player.Instance.SetMove(true);
					Player.Instance.isOnOrgan = false;
					isCameraLookShow = false;
				}
			}
		}

	}
}
