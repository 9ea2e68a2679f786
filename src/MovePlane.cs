/*
 * Moves moveTf to a local goal position after a delay. With isSetPlayerMove, the player and the
 * ResourcePool are first parented under moveTf so they ride along, the attack plane becomes
 * MovePlane and the doors are shown. When the tween completes, they are unparented, ResourcePool
 * goes back under GameManager, the plane returns to StaticPlane and a door is hidden.
 */
using DG.Tweening;
using UnityEngine;

public class MovePlane : MonoBehaviour
{
    public enum MoveType
    {
        XMove,
        YMove,
        ZMove,
    }

    //大小门点
    public Transform[] movePlaneDoors;
    public Transform moveTf;

    public Vector3 GoalPositon;
    public MoveType moveType;
    public float moveTm;
    public float delayTm;

    public bool isSetPlayerMove;

    bool isCanMove;

    public void SetMove()
    {
        //防止坑爹的策划
        if (isSetPlayerMove)
        {

            LevelManger.Instance.curAttackPlane = AttackPlane.MovePlane;
            Player.Instance.curTransform.SetParent(moveTf);
            Player.Instance.movePlaneTF = moveTf;
            ResourcePool.Instance.transform.SetParent(moveTf);
            //开启门
            SetDoor(true);
        }

        // The body runs through Tool.SetCoroutine with delayTm, so the platform starts only after
        // the player is already attached.
        Tool.SetCoroutine(this, () => {
            isCanMove = true;
            if (isSetPlayerMove)
            {
                Player.Instance.isOnMovePlane = true;
            }

            // GoalPositon is a local position, in the space of moveTf's parent.
            moveTf.DOLocalMove(GoalPositon, moveTm, false).OnComplete(() => {
                if (isSetPlayerMove)
                {
                    isCanMove = false;
                    Player.Instance.isOnMovePlane = false;

                    if (isSetPlayerMove)
                    {

                        Player.Instance.curTransform.SetParent(null);
                        Player.Instance.movePlaneTF = null;
                        ResourcePool.Instance.transform.SetParent(GameManager.Instance.transform);
                        LevelManger.Instance.curAttackPlane = AttackPlane.StaticPlane;
                        //关闭门
                        SetDoor(false);
                    }
                }
            });
        }, delayTm);

    }

    void SetDoor(bool isTrue)
    {
        if (isTrue)
        {
            for (int i = 0; i < movePlaneDoors.Length; i++)
            {
                movePlaneDoors[i].gameObject.SetActive(true);
            }
        }
        else
        {
            // Only index 1 is hidden on close, so movePlaneDoors needs at least two entries.
            movePlaneDoors[1].gameObject.SetActive(false);
        }

    }


    // Update is called once per frame
    void Update()
    {

    }


}
