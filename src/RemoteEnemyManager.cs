/*
 * Groups up to three RemoteEnemy objects into stacked formations through a timed state machine
 * driven from Update. Enemies join through Register. Once three have joined, or 0.5 s passes with
 * at least two, the group either takes born positions at once (isStartTeam) or waits to form.
 * Forming sorts by HP so the strongest becomes bottom, links a pair through FormationPre, and then
 * CheckInPlace polls until both tracked enemies reach their targets before the bottom starts
 * moving. SetInit must supply RemoteData before a group completes, because isStartTeam and
 * formationCD are read from it. When one enemy or none remains, the formation ends and the manager
 * destroys itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RemoteEnemyManager : MonoBehaviour
{
    public enum StateType
    {
        None,
        CheckInPlace,
        Move,
        Wait
    }
    /// <summary>
    /// Set in Awake, so the most recently woken manager is the one reachable here.
    /// </summary>
    public static RemoteEnemyManager mInstance;
    private StateType curStateType;
    public List<RemoteEnemy> remoteEnemys;
    private Vector3 targetPoints;
    private bool isSet;
    private RemoteData remoteData;
    private float bornTm;
    private bool isFirstSet;
    [NonSerialized]
    public GameObject remoteParent;
    [NonSerialized]
    public RemoteEnemy bottom;

    /// <summary>
    /// These are the two enemies that CheckIsReach waits on and that OverToFormation notifies.
    /// SetBornPos, FormationPre or NoticeThird must fill them before either of those runs.
    /// </summary>
    private RemoteEnemy[] formationingEnemys = new RemoteEnemy[2];

    /// <summary>
    /// formationTm is when the Wait state next tries to form; checkInPlaceCD is when CheckInPlace
    /// next polls.
    /// </summary>
    private float formationTm;
    private float checkInPlaceCD;

    [NonSerialized]
    public bool curIsTwoFormation;

    void Awake()
    {
        mInstance = this;
        remoteEnemys = new List<RemoteEnemy>(3);
        curIsTwoFormation = false;
    }
    void Update()
    {
        CheckStateType();
        // Covers groups that never reach three. Each new registration pushes bornTm to 0.5 s
        // ahead, so setup runs once two or more are in and nobody has joined for 0.5 s. isFirstSet
        // keeps it to a single run, shared with the three-member path in Register.
        if (remoteEnemys.Count > 1 && !isFirstSet && Time.time > bornTm)
        {
            isFirstSet = true;
            if (remoteData.isStartTeam)
            {
                SetBornPos();
            }
            else
            {
                formationTm = Time.time + 0.1f;
                SetStateType(StateType.Wait);
            }

        }

    }

    public void SetInit(RemoteData data)
    {
        // Only the first data passed in is kept; later calls are ignored.
        if (isSet)
        {
            return;
        }
        isSet = true;
        remoteData = data;
    }
    public bool Register(RemoteEnemy remoteEnemy)
    {
        // The group holds at most three. A rejected enemy gets false, while a duplicate gets true
        // without any change.
        if (remoteEnemys.Count >= 3)
        {
            return false;
        }
        if (!remoteEnemys.Contains(remoteEnemy))
        {
            bornTm = Time.time + 0.5f;
            remoteEnemys.Add(remoteEnemy);
            // A full group sets up at once without waiting for bornTm. Start teams take born
            // positions here even if the two-member setup already ran; other groups enter Wait
            // only if no setup has happened yet.
            if (remoteEnemys.Count == 3)
            {
                if (remoteData.isStartTeam)
                {
                    SetBornPos();
                }
                else if (!isFirstSet)
                {
                    formationTm = Time.time + 0.1f;
                    SetStateType(StateType.Wait);
                }
                isFirstSet = true;
            }
        }
        return true;
    }
    public void UnRegister(RemoteEnemy remoteEnemy)
    {
        if (remoteEnemys.Contains(remoteEnemy))
        {
            remoteEnemys.Remove(remoteEnemy);
        }
        // Fewer than two members cannot form a pair, so the formation is ended with -1 and this
        // manager removes itself.
        if (remoteEnemys.Count <= 1)
        {
            OverFormation(-1);
            Destroy(gameObject);
        }
    }

    private void SetBornPos()
    {
        // Sorting by descending curHp puts the strongest at index 0 as bottom, and every enemy
        // gets the shared target plus its own index.
        SortEnemy();
        GetBornPos();
        remoteParent = remoteEnemys[0].remoteParent;
        for (int i = 0; i < remoteEnemys.Count; i++)
        {
            remoteEnemys[i].SetBorn(targetPoints, i);
        }
        bottom = remoteEnemys[0];
        formationingEnemys[0] = remoteEnemys[0];
        // Tracks the first and last members, so with three enemies the middle one is not waited
        // on.
        formationingEnemys[1] = remoteEnemys[remoteEnemys.Count - 1];
        SetStateType(StateType.CheckInPlace);
    }
    private void GetBornPos()
    {
        // The target keeps the first enemy's y and z but takes the player's x. For example, an
        // enemy at (10,0,5) and a player at x 2 give (2,0,5).
        targetPoints = remoteEnemys[0].curTransform.position;
        targetPoints.x = Player.Instance.curTransform.position.x;
    }
    private void SortEnemy()
    {
        remoteEnemys.Sort((a, b) => { return b.curHp.CompareTo(a.curHp); });
    }
   
    public void SetStateType(StateType stateType)
    {
        curStateType = stateType;
        switch (stateType)
        {
            case StateType.None:
                break;
            case StateType.CheckInPlace:
                // Gives the group 0.5 s before the first reach check.
                checkInPlaceCD = Time.time + 0.5f;
                break;
            case StateType.Move:
                break;
            case StateType.Wait:
                break;
            default:
                break;
        }
    }
    private void CheckStateType()
    {
        switch (curStateType)
        {
            case StateType.None:
                break;
            case StateType.CheckInPlace:
                if (Time.time>checkInPlaceCD)
                {
                    if (CheckIsReach())
                    {
                        // The flag depends on whether the bottom's remoteParent has exactly one
                        // child; the Move state uses it to decide whether a third member should be
                        // added.
                        if(bottom.remoteParent.transform.childCount == 1)
                        {
                            curIsTwoFormation = true;
                        }else
                        {
                            curIsTwoFormation = false;
                        }
                        bottom.ChangeStateOut(Enemy.StateType.MoveBottom);
                        bottom.ChoseNextAttack();
                        bottom.ChoseNextSkill();
                        SetStateType(StateType.Move);
                    }else
                    {
                        // Not in place yet, so the check runs again every 0.1 s.
                        checkInPlaceCD = Time.time + 0.1f;
                    }
                }
                break;
            case StateType.Move:
                // With the two-formation flag set and three members present, the group waits 0.1 s
                // and then adds the third.
                if (curIsTwoFormation && remoteEnemys.Count >= 3)
                {
                    formationTm = Time.time + 0.1f;
                    SetStateType(StateType.Wait);
                }
                break;
            case StateType.Wait:
                if (Time.time > formationTm)
                {
                    // Retries every 0.5 s until formation is possible. If the two-formation flag
                    // is set, only the third joins; otherwise a new pair is built from the two
                    // highest-HP enemies.
                    if(!CheckIsCanFormation())
                    {
                        formationTm = Time.time + 0.5f;
                    }else
                    {
                        if (curIsTwoFormation)
                        {
                            NoticeThird();
                        }else
                        {
                            FormationPre(true);
                        }
                        SetStateType(StateType.CheckInPlace);
                    }

                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Returns true only if every member reports IsCanFormation and all members stand on ground
    /// boards with the same index; a lone member needs only the first check.
    /// </summary>
    private bool CheckIsCanFormation()
    {
        bool falg = true;
        for (int i = 0; i < remoteEnemys.Count; i++)
        {
            if(!remoteEnemys[i].IsCanFormation())
            {
                falg = false;
                break;

            }
        }
        if(falg)
        {
            if(remoteEnemys.Count == 2)
            {
                if(remoteEnemys[0].curGroundBoard.index != remoteEnemys[1].curGroundBoard.index)
                {
                    falg = false;
                }
            }else if(remoteEnemys.Count == 3)
            {
                if (remoteEnemys[0].curGroundBoard.index != remoteEnemys[1].curGroundBoard.index
                    || remoteEnemys[0].curGroundBoard.index != remoteEnemys[2].curGroundBoard.index)
                {
                    falg = false;
                }
            }
        }
        return falg;
    }
    private bool CheckIsReach()
    {
        bool falg = true;
        for (int i = 0; i < formationingEnemys.Length; i++)
        {
            if(!formationingEnemys[i].isReachTarget)
            {
                falg = false;
                break;
            }
        }
        return falg;
    }
   
    /// <summary>
    /// Links index 0 and index 1 to each other, with index 0 as bottom; a third enemy stays outside
    /// until NoticeThird.
    /// </summary>
    private void FormationPre(bool isSort)
    {
        if (isSort)
        {
            SortEnemy();
        }
        remoteParent = remoteEnemys[0].remoteParent;
        remoteEnemys[0].FormationPre(remoteEnemys[1], 0);
        remoteEnemys[1].FormationPre(remoteEnemys[0], 1);
        bottom = remoteEnemys[0];
        formationingEnemys[0] = remoteEnemys[0];
        formationingEnemys[1] = remoteEnemys[1];
    }
   
    /// <summary>
    /// The third member stacks onto index 0 with index 2, and tracking moves to those two so
    /// CheckInPlace waits on the newcomer.
    /// </summary>
    public void NoticeThird()
    {
        if(remoteEnemys.Count<3)
        {
            return;
        }
        remoteEnemys[2].FormationPre(remoteEnemys[0],2);
        remoteEnemys[0].FormationPre(remoteEnemys[2], 0);
        formationingEnemys[0] = remoteEnemys[0];
        formationingEnemys[1] = remoteEnemys[2];
    }
    public void OverFormation(int exceptI)
    {
        // Does nothing when there is no bottom or its parent has no children. Otherwise every
        // member gets ReturnPool, and the next attempt waits the full formationCD.
        if(bottom == null|| bottom.remoteParent.transform.childCount == 0)
        {
            return ;
        }
        for (int i = 0; i < remoteEnemys.Count; i++)
        {
            remoteEnemys[i].ReturnPool(exceptI);
        }
        curIsTwoFormation = false;
        formationTm = Time.time+ remoteData.formationCD;
        SetStateType(StateType.Wait);
    }
   
    public void OverToFormation(Enemy enemy)
    {
        // Ignored while already waiting. Otherwise the next try comes after half of formationCD
        // (formationCD 4 gives 2 s), and only the tracked enemies whose transform name differs
        // from the caller's are told.
        if (curStateType == StateType.Wait)
        {
            return ;
        }
        formationTm = Time.time + remoteData.formationCD / 2;
        SetStateType(StateType.Wait);
        for (int i = 0; i < formationingEnemys.Length; i++)
        {
            if (formationingEnemys[i].curTransform.name != enemy.curTransform.name)
            {
                formationingEnemys[i].OverToFormation();
            }
        }
    }
    public void SetAttack()
    {
        // Starts at 1 to skip index 0, which setup makes the bottom; the bottom picks its own
        // moves through ChoseNextAttack and ChoseNextSkill.
        for (int i = 1; i < remoteEnemys.Count; i++)
        {
            remoteEnemys[i].ChangeStateOut(Enemy.StateType.Attack);
        }
    }
    public void SetSkill()
    {
        for (int i = 1; i < remoteEnemys.Count; i++)
        {
            remoteEnemys[i].ChangeStateOut(Enemy.StateType.Skill);
        }
    }
}
