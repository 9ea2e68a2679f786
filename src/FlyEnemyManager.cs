/*
 * Runs a group of three or four FlyEnemy units as one formation that follows the player along z.
 * Members register here and are parented to a child "Rotate" pivot, so spinning that pivot carries
 * them around the anchor. Update drives a state machine: circle, close in, drop to attack height,
 * slow down, attack, then back off and climb. Losing one of four members rebuilds a triangle
 * around the member opposite the lost one. Dropping to two or fewer releases the rest and destroys
 * the manager. SetInit must run before Register reaches four or Update forms a group of three,
 * because both read managerData.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlyEnemyManager : MonoBehaviour {

	public enum StateType
    {   
        None,
        AroundRotate,       //环绕
        MoveToCenter,       //向中心移动
        MoveAway,           //中心挪开
        MoveDown,           //往下移
        MoveUp,             //往上移
        AttackPre,          //攻击预备
        Attack,             //攻击
        Wait,              //等待
        CheckInPlace,       //检查状态
        ChangeFormation,    //创建新队形
        MoveToFlyEnemy,
    }

    /// <summary>
    /// Set in Awake, so the most recent FlyEnemyManager to wake is the one reachable here.
    /// </summary>
    public static FlyEnemyManager mInstance;
    [System.NonSerialized]
    public Transform myTF;
    /// <summary>
    /// Holds at most four members; index i always pairs with slot localPos[i].
    /// </summary>
    private List<FlyEnemy> flyEnemys;
    /// <summary>
    /// Slot positions in rotateTF's local space, turned into world points with
    /// rotateTF.TransformPoint before members are sent there.
    /// </summary>
    private List<Vector3> localPos;
    /// <summary>
    /// Index the removed member held in the four-member list, recorded before removal;
    /// GetChangeBornPos picks the triangle layout from it.
    /// </summary>
    private int deadIndex = -1;
    /// <summary>
    /// Member that keeps its place while the others move during a formation change.
    /// </summary>
    private int centerIndex = -1;
    private ManagerData managerData;
    private StateType curStateType;
    private bool isSet = false;
    /// <summary>
    /// Members are parented to this pivot, so rotating it moves every parented member around the
    /// anchor.
    /// </summary>
    private Transform rotateTF;
    private float curRSpeed; //旋转速度
    /// <summary>
    /// Countdown in seconds shared by MoveToCenter and MoveAway.
    /// </summary>
    private float moveToAttackTm;
    /// <summary>
    /// Earliest time the circling group may start an attack run; reset on every entry to
    /// AroundRotate.
    /// </summary>
    private float attackTm; //攻击cd   
    /// <summary>
    /// Time at which the Wait state next checks whether members can form up.
    /// </summary>
    private float formationTm;
    /// <summary>
    /// Keeps the Attack state from ordering attacks more than once per entry.
    /// </summary>
    private bool isAttackOnce;
    /// <summary>
    /// Raised when membership changes after the first setup; cleared once the new layout is
    /// confirmed.
    /// </summary>
    private bool isChangeFormation;
    /// <summary>
    /// Half a second after the latest Register; a group of three forms only after this passes
    /// without a fourth joining.
    /// </summary>
    private float bornTm;
    /// <summary>
    /// Set once the first layout or Wait has been triggered, so the group is set up only once.
    /// </summary>
    private bool isFirstSet;
    private bool isPlayerDead;
    /// <summary>
    /// Deadline after which CheckInPlace looks for a straggling member; the initial 5 is
    /// overwritten before use.
    /// </summary>
    private float checkInPlaceTm = 5f; //检查站位时间
    private FlyEnemy targetEnemy;
    /// <summary>
    /// Set when MoveAway starts from CheckInPlace, where the anchor is already at circling height,
    /// so MoveAway returns straight to AroundRotate instead of MoveUp.
    /// </summary>
    private bool isToRotate;
    private bool isNearTarget;
    private bool isReachTarget;
    private Vector3 curPos;
    /// <summary>
    /// ChangeFormation waits until this time before checking whether members have reached their new
    /// slots.
    /// </summary>
    private float checkChangeOkTm;
    /// <summary>
    /// Next time CheckInPlace polls the members.
    /// </summary>
    private float checkInPlaceCD;
    private void Awake()
    {
        mInstance = this;
        myTF = this.transform;
        flyEnemys = new List<FlyEnemy>();
        localPos = new List<Vector3>();
        // Creates the pivot under this object; false keeps it at the parent's origin with no extra
        // offset.
        rotateTF = new GameObject("Rotate").transform;
        rotateTF.SetParent(myTF,false);
        // Pushes the first attack far ahead; entering AroundRotate sets the real cooldown.
        attackTm = Time.time + 100f;
        isChangeFormation = false;
        isToRotate = false;
        isFirstSet = false;
        isPlayerDead = false;
    }
    private void Update()
    {  
        // While the player is dead the whole formation freezes, state machine included.
        if(isPlayerDead) return;
        CheckStateType();
        // Register sets isFirstSet when a fourth member arrives, so this branch forms a group of
        // three. Example: members register at 1.0, 1.1 and 1.2 s, bornTm becomes 1.7, and the
        // triangle forms on the first frame after 1.7 s.
        if(flyEnemys.Count > 2 && !isFirstSet && Time.time > bornTm)
        {           
            isFirstSet = true;
            if(managerData.isStartTeam)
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
    public void SetInit(ManagerData data)
    {
        if(isSet) return;
        isSet = true;
        managerData = data;
        curRSpeed = managerData.rSpeedAround;
        myTF.position = GetMyTFPosition();
    }
    public void Register(FlyEnemy flyEnemy)
    {
        // The formation has room for only four members; extra registrations are ignored.
        if(flyEnemys.Count >= 4)return;
        if(!flyEnemys.Contains(flyEnemy))
        {
            // Every new member pushes back the wait for a three-member setup.
            bornTm = Time.time + 0.5f;
            flyEnemys.Add(flyEnemy);
            if(flyEnemys.Count == 4)
            {
                if(managerData.isStartTeam)
                {
                    SetBornPos();
                }
                else
                {
                    // A group that already formed as three now rebuilds as a square the next time
                    // AroundRotate lines up with the player.
                    if(isFirstSet)
                    {
                        isChangeFormation = true;
                    }
                    else
                    {
                        formationTm = Time.time + 0.1f;
                        SetStateType(StateType.Wait);
                    }
                    
                }
                isFirstSet = true;
            }
        }
    }
    public void UnRegister(FlyEnemy flyEnemy)
    {
        if(!flyEnemys.Contains(flyEnemy))return;
        // deadIndex is taken only when going from four to three, since only that case rebuilds
        // around a survivor. Example: removing index 1 from [A,B,C,D] leaves [A,C,D] and deadIndex
        // 1.
        if(flyEnemys.Count == 4)
        {
            deadIndex = flyEnemys.IndexOf(flyEnemy);
            isChangeFormation = true;
        }
        flyEnemys.Remove(flyEnemy);
        // Two members are not treated as a formation: each gets OverFormation and this manager is
        // destroyed, including when three drop to two.
        if(flyEnemys.Count <= 2)
        {
            for(int i = 0; i < flyEnemys.Count;i++)
            {
                flyEnemys[i].OverFormation();
            }
            Destroy(this.gameObject);
        }

    }
    private void SetBornPos()
    {
        GetBornPos(managerData.formationMaxR);
        for(int i = 0;i < flyEnemys.Count;i++)
        {
            // Each member is sent to its slot's world point, then parented to the pivot with its
            // world position kept, so it starts turning with the pivot.
            flyEnemys[i].SetBorn(rotateTF.TransformPoint(localPos[i]));
            flyEnemys[i].curTransform.SetParent(rotateTF,true);
        }
        SetStateType(StateType.AroundRotate);
    }
    public void ReFormation(FlyEnemy flyEnemy)
    {
        // Parenting keeps the world position; the local y is then zeroed so the member lies in the
        // pivot's plane with the others.
        flyEnemy.curTransform.SetParent(rotateTF,true);
        flyEnemy.isWantToJoin = false;
        flyEnemy.isFormation = true;
        Vector3 pos = flyEnemy.curTransform.localPosition;
        pos.y = 0f;
        flyEnemy.curTransform.localPosition = pos;
    }
    /// <summary>
    /// Fills localPos with evenly spaced slots on a circle of radius R in the pivot's XZ plane; any
    /// count other than three or four leaves it empty.
    /// </summary>
    private void GetBornPos(float R)
    {
        localPos.Clear();
        if(flyEnemys.Count == 3)
        {
            // Triangle 120 degrees apart. Example with R = 2: (0,0,2), (-1.732,0,-1) and
            // (1.732,0,-1).
            localPos.Add(new Vector3(0f,0f,R));
            localPos.Add(new Vector3(-R * Mathf.Sin(60f * Mathf.Deg2Rad),0f,-R * Mathf.Cos(60f * Mathf.Deg2Rad)));
            localPos.Add(new Vector3(R * Mathf.Sin(60f * Mathf.Deg2Rad),0f,-R * Mathf.Cos(60f * Mathf.Deg2Rad)));           
        }
        else if(flyEnemys.Count == 4)
        {
            // Square at front, left, back and right.
            localPos.Add(new Vector3(0f,0f,R));
            localPos.Add(new Vector3(-R,0f,0f));
            localPos.Add(new Vector3(0f,0f,-R));
            localPos.Add(new Vector3(R,0f,0f));
        }
        
    }
    /// <summary>
    /// For three members, the survivor at centerIndex keeps its local position and the other two go
    /// to corners of a triangle with side R = 2·maxR·cos30°, the side of a triangle inscribed in a
    /// circle of radius maxR. With four members it falls back to the square with member 0 as
    /// centre.
    /// </summary>
    private void GetChangeBornPos()
    {
        if(flyEnemys.Count == 3)
        {           
            for(int i = 0; i < 3;i++)
            {
                localPos.Add(Vector3.zero);
            }
            // Example with formationMaxR = 2: R ≈ 3.464, and in cases 0 and 2, x = R·sin30° ≈
            // 1.732 and z = R·cos30° = 3.
            float R = managerData.formationMaxR * Mathf.Cos(30f * Mathf.Deg2Rad) * 2;
            float x = 0f;
            float z = 0f;
            // With the square layout, the kept member is always the one opposite the removed one,
            // and the two others go to corners on the side of the gap. Example: removing old index
            // 1 (left) keeps old index 3 (right), now at index 2, and moves the others to its -x
            // side.
            switch(deadIndex)
            {
                case 0:
                    centerIndex = 1;
                    localPos[centerIndex] = flyEnemys[centerIndex].curTransform.localPosition;
                    x = R * Mathf.Sin(30f * Mathf.Deg2Rad);
                    z = R * Mathf.Cos(30f * Mathf.Deg2Rad);
                    localPos[0] = localPos[centerIndex] + new Vector3(-x,0f,z);
                    localPos[2] = localPos[centerIndex] + new Vector3(x,0f,z);                 
                    break;
                case 1:
                    centerIndex = 2;
                    localPos[centerIndex] = flyEnemys[centerIndex].curTransform.localPosition;
                    x = R * Mathf.Cos(30f * Mathf.Deg2Rad);
                    z = R * Mathf.Sin(30f * Mathf.Deg2Rad);
                    localPos[0] = localPos[centerIndex] + new Vector3(-x,0f,z);
                    localPos[1] = localPos[centerIndex] + new Vector3(-x,0f,-z);      
                    break;
                case 2:
                    centerIndex = 0;
                    localPos[centerIndex] = flyEnemys[0].curTransform.localPosition;
                    x = R * Mathf.Sin(30f * Mathf.Deg2Rad);
                    z = R * Mathf.Cos(30f * Mathf.Deg2Rad);
                    localPos[1] = localPos[centerIndex] + new Vector3(-x,0f,-z);
                    localPos[2] = localPos[centerIndex] + new Vector3(x,0f,-z);
                    break;
                case 3:
                    centerIndex = 1;
                    localPos[centerIndex] = flyEnemys[centerIndex].curTransform.localPosition;
                    x = R * Mathf.Cos(30f * Mathf.Deg2Rad);
                    z = R * Mathf.Sin(30f * Mathf.Deg2Rad);
                    localPos[0] = localPos[centerIndex] + new Vector3(x,0f,z);
                    localPos[2] = localPos[centerIndex] + new Vector3(x,0f,-z);
                    break;
            }
            
        }
        else
        {
            centerIndex = 0;
            this.GetBornPos(managerData.formationMaxR);
        }
    }
    /// <summary>
    /// Applies entry actions for states that need them; every other state only stores the new
    /// value.
    /// </summary>
    public void SetStateType(StateType stateType)
    {       
        curStateType = stateType;   
        switch(stateType)
        {
            case StateType.AroundRotate:
                attackTm = Time.time + managerData.attackCD; 
                break;
            case StateType.Attack:
                isAttackOnce = false;
                break;
            case StateType.AttackPre:
                // Tells every member to begin its attack check; entering AttackPre is the only
                // place here that turns this on.
                SetCheckAttack(true);
                break;

        }
    }
    private void CheckStateType()
    {
        switch(curStateType)
        {
            case StateType.AroundRotate:
                // GetMyTFPosition returns the player's z unless the player is close to a door, so
                // the formation is rebuilt only away from doors.
                if(isChangeFormation && GetMyTFPosition().z == Player.Instance.curTransform.position.z)
                {
                    ChangeFormation();
                    // Gives members one second to start moving before ChangeFormation checks them.
                    checkChangeOkTm = Time.time + 1f;
                    SetStateType(StateType.ChangeFormation);
                    return;
                }
                rotateTF.Rotate(Vector3.up,curRSpeed * Time.deltaTime);
                // Follows the player's z with a 0.3 dead zone, moving along myTF's own forward or
                // back axis at moveSpeed.
                float z = Player.Instance.curTransform.position.z - myTF.position.z;
                if(Mathf.Abs(z) >= 0.3f)
                {
                    Vector3 dir = !(z > 0f) ? Vector3.back : Vector3.forward;
                    myTF.Translate(dir * managerData.moveSpeed * Time.deltaTime);
                    isReachTarget = false;
                }
                else
                {
                    isReachTarget = true;
                }
                // An attack run starts only when the group is level with the player and the
                // cooldown has passed: rotation jumps to rSpeedMax and members move at
                // formationMoveSpeed for formationMoveTm seconds.
                if(isReachTarget && Time.time > attackTm)
                {
                    curRSpeed = managerData.rSpeedMax;
                    moveToAttackTm = managerData.formationMoveTm;
                    SetEnemyMove(true,managerData.formationMoveSpeed);
                    SetStateType(StateType.MoveToCenter);
                }
                break;
            case StateType.MoveToCenter:
                rotateTF.Rotate(Vector3.up,curRSpeed * Time.deltaTime);
                if(moveToAttackTm >= 0f)
                {
                    moveToAttackTm -= Time.deltaTime;
                }
                if(moveToAttackTm < 0f)
                {
                    SetEnemyMove(false,managerData.formationMoveSpeed);
                    SetStateType(StateType.MoveDown);
                }
                break;
            case StateType.MoveDown:
                rotateTF.Rotate(Vector3.up,curRSpeed * Time.deltaTime);
                // Lerp with t = moveSpeed·dt closes a fixed share of the gap each frame. Example:
                // moveSpeed 5 and dt 0.02 give t = 0.1, so 10% per frame. The 0.02 snap ends the
                // otherwise endless approach.
                float y = Player.Instance.curTransform.position.y + managerData.formationMinH;
                curPos = myTF.position;
                curPos.y = Mathf.Lerp(curPos.y,y,managerData.moveSpeed * Time.deltaTime);
                myTF.position = curPos;
                if(Mathf.Abs(myTF.position.y - y) <= 0.02f)
                {
                    curPos.y = y;
                    myTF.position = curPos;
                    SetStateType(StateType.AttackPre);
                }
                break;
            case StateType.AttackPre:
                // Slows rotation toward rSpeedMin and snaps to it once within 2. This branch never
                // changes state; SetStateType, SetMoveAway or OverFormation must be called from
                // outside.
                if(Mathf.Abs(curRSpeed - managerData.rSpeedMin) >= 2f)
                {
                    curRSpeed = Mathf.Lerp(curRSpeed,managerData.rSpeedMin,Time.deltaTime * managerData.speedReduce);
                    rotateTF.Rotate(Vector3.up,curRSpeed * Time.deltaTime);
                }
                else
                {
                    curRSpeed = managerData.rSpeedMin;
                    rotateTF.Rotate(Vector3.up,curRSpeed * Time.deltaTime);
                }
                break;
            case StateType.Attack:
                // Orders the attack once; later frames in this state do nothing, and the pivot
                // does not spin here.
                if(isAttackOnce)return;             
                isAttackOnce = true;       
                for(int i = 0; i < flyEnemys.Count;i++)
                {
                    if(flyEnemys[i].IsCanAttack)
                    {
                        flyEnemys[i].FormationAttack();
                    }
                }                      
                break;
            case StateType.MoveAway:
                 if(moveToAttackTm >= 0f)
                {
                    moveToAttackTm -= Time.deltaTime;
                }
                if(moveToAttackTm < 0f)
                {
                    // Members stop after moving the opposite way, and rotation goes back to
                    // circling speed.
                    SetEnemyMove(false,-managerData.formationMoveSpeed);
                    curRSpeed = managerData.rSpeedAround;
                    if(isToRotate)
                    {
                        isToRotate = false;
                        SetStateType(StateType.AroundRotate);
                    }
                    else
                    {
                        SetStateType(StateType.MoveUp);
                    }
                    
                }
                break;
            case StateType.MoveUp:
                rotateTF.Rotate(Vector3.up,curRSpeed * Time.deltaTime);
                // Same eased climb as MoveDown, but to formationMaxH above the player, ending in
                // AroundRotate.
                float Y = Player.Instance.curTransform.position.y + managerData.formationMaxH;
                curPos = myTF.position;
                curPos.y = Mathf.Lerp(curPos.y,Y,managerData.moveSpeed * Time.deltaTime);
                myTF.position = curPos;
                if(Mathf.Abs(myTF.position.y - Y) <= 0.02f)
                {
                    curPos.y = Y;
                    myTF.position = curPos;
                    SetStateType(StateType.AroundRotate);
                }
                break;
            case StateType.Wait:
                if(Time.time > formationTm)
                {
                    // Retries every 0.5 s until every member reports it can form.
                    if(!CheckIsCanFormation())
                    {
                        formationTm = Time.time + 0.5f;
                    }
                    else
                    {
                        checkInPlaceCD = Time.time + 0.5f;
                        checkInPlaceTm = Time.time + 5f;
                        // The anchor is placed fresh and the pivot's rotation is reset so slots
                        // are laid out from a known angle; FormationPre(2f) then gathers members
                        // on a tight radius-2 circle.
                        myTF.position = GetMyTFPosition();
                        rotateTF.eulerAngles = Vector3.zero;
                        SetStateType(StateType.CheckInPlace);                        
                        FormationPre(2f);
                    } 
                }
                break;
            case StateType.CheckInPlace:      
                // Every 5 s, the nearest member not yet in formation is fetched by moving the
                // anchor toward it.
                if(Time.time > checkInPlaceTm)
                {
                    targetEnemy = GetTargetEnemy();
                    if(targetEnemy != null)
                    {
                        SetStateType(StateType.MoveToFlyEnemy);
                        return;
                    }
                    checkInPlaceTm = Time.time + 5f;
                }
                if(Time.time > checkInPlaceCD)
                {
                    if(CheckInPlace())
                    {
                        // The change flag is cleared only once every member is parented under the
                        // pivot.
                        if(flyEnemys.Count == rotateTF.childCount)
                        {
                            isChangeFormation = false;
                        }
                        // After FormationPre(2f), members sit about 2 from the anchor, within the
                        // 3 limit, so the group spreads outward through MoveAway before it
                        // circles.
                        if(Vector3.Distance(flyEnemys[0].curTransform.position,myTF.position) > 3f)
                        {
                            SetStateType(StateType.AroundRotate);
                        }
                        else
                        {
                            isToRotate = true;
                            moveToAttackTm = managerData.formationMoveTm;
                            SetEnemyMove(true,-managerData.formationMoveSpeed);
                            SetStateType(StateType.MoveAway);
                        }
                            
                    }  
                    else
                    {
                        checkInPlaceCD = Time.time + 0.1f;
                    }      
                }                   
                break;
            case StateType.ChangeFormation:
                if(Time.time > checkChangeOkTm)
                {
                    // Finishes the change only when no member is still travelling to its point and
                    // all are in Formation; otherwise it falls back to CheckInPlace with fresh
                    // timers.
                    if(GetIsChangeOk() && CheckInPlace())
                    {
                        isChangeFormation = false;
                        SetStateType(StateType.AroundRotate);
                    }
                    else
                    {
                        checkInPlaceCD = Time.time + 0.5f;
                        checkInPlaceTm = Time.time + 5f;
                        SetStateType(StateType.CheckInPlace);
                    }
                }
                break;
            case StateType.MoveToFlyEnemy:
                // targetEnemy comes from GetTargetEnemy; this state is entered only when it is not
                // null.
                float targetZ = targetEnemy.curTransform.position.z - myTF.position.z;
                // Slides along z until within formationMaxR + 3 of the target, or stops early if
                // the target dies.
                if(Mathf.Abs(targetZ) >= managerData.formationMaxR + 3f)
                {
                    Vector3 dir = !(targetZ > 0f) ? Vector3.back : Vector3.forward;
                    myTF.Translate(dir * managerData.moveSpeed * Time.deltaTime);
                    isNearTarget = false;
                }
                else
                {
                    isNearTarget = true;
                }
                if(targetEnemy.isDead)
                {
                    isNearTarget = true;
                }
                if(isNearTarget)
                {
                    checkInPlaceCD = Time.time + 0.5f;
                    // Looks for the next straggler after 3 s instead of the usual 5.
                    checkInPlaceTm = Time.time + 3f;
                    for(int i = 0; i < flyEnemys.Count;i++)
                    {
                        // Only members still outside the formation get their slot again; the index
                        // check skips members with no slot.
                        if(!flyEnemys[i].isFormation && i < localPos.Count)
                        {
                            flyEnemys[i].ResetTarget(rotateTF.TransformPoint(localPos[i]));
                        }                   
                    }                   
                    SetStateType(StateType.CheckInPlace);
                }
                break;

        }
    }
    private void SetEnemyMove(bool isMove,float speed)
    {
        for(int i = 0; i < flyEnemys.Count;i++)
        {
            flyEnemys[i].SetFormationMove(isMove,speed);
        }
    }
    public void SetCheckAttack(bool isCheck)
    {
        for(int i = 0; i < flyEnemys.Count;i++)
        {
            flyEnemys[i].SetAttackPre(isCheck);
        }
    }
    public void SetMoveAway()
    {
        // Ignored while already backing off; clearing isToRotate makes MoveAway end with MoveUp.
        if(curStateType == StateType.MoveAway) return;
        isToRotate = false;
        moveToAttackTm = managerData.formationMoveTm;
        SetEnemyMove(true,-managerData.formationMoveSpeed);
        SetStateType(StateType.MoveAway);
    }
    public void OverFormation()
    {
        // Ignored while already waiting; otherwise the group stays apart for formationCD before
        // trying to form again.
        if(curStateType == StateType.Wait)return;
        formationTm = Time.time + managerData.formationCD;
        SetStateType(StateType.Wait);
    }
    /// <summary>
    /// True only if every member can form; an empty list gives true.
    /// </summary>
    private bool CheckIsCanFormation()
    {
        bool result = true;
        for(int i = 0;i < flyEnemys.Count;i++)
        {
            if(!flyEnemys[i].IsCanFormation())
            {
                result = false;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Lays out slots at radius R and sends each member to its slot's world point.
    /// </summary>
    private void FormationPre(float R)
    {
        this.GetBornPos(R);
        for(int i = 0; i < flyEnemys.Count; i++)
        {
            flyEnemys[i].FormationPre(rotateTF.TransformPoint(localPos[i]));
        }
    }
    private void ChangeFormation()
    {
        GetChangeBornPos();
        for(int i = 0; i < flyEnemys.Count; i++)
        {
            // Members not yet under the pivot, found by its "Rotate" name, are gathered as new
            // arrivals. Parented members other than the centre move to their new slot at twice
            // formation speed.
            if(flyEnemys[i].curTransform.parent.name.IndexOf("Rotate") < 0)
            {
                flyEnemys[i].FormationPre(rotateTF.TransformPoint(localPos[i]));
            }
            else
            {
                if(i != centerIndex)
                {
                    flyEnemys[i].ChangeFormation(rotateTF.TransformPoint(localPos[i]),managerData.formationMoveSpeed * 2f);
                }
            }
        }
    }
    /// <summary>
    /// True once no member is still heading to a point.
    /// </summary>
    private bool GetIsChangeOk()
    {
        bool result = true;
        for(int i = 0; i < flyEnemys.Count;i++)
        {
            if(flyEnemys[i].isToPoint)
            {
                result = false;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// True when every member with a slot is in Enemy.StateType.Formation; members beyond
    /// localPos.Count are skipped.
    /// </summary>
    private bool CheckInPlace()
    {
        bool result = true;
        for(int i = 0; i < flyEnemys.Count; i++)
        {
            if(i >= localPos.Count)continue;
            if(flyEnemys[i].curStateType != Enemy.StateType.Formation)
            {
                result = false;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Returns the member outside the formation that is closest to the anchor, or null if all are
    /// in formation.
    /// </summary>
    private FlyEnemy GetTargetEnemy()
    {
        FlyEnemy result = null;
        float dis = 10000f;
        for(int i = 0; i < flyEnemys.Count;i++)
        {
            if(!flyEnemys[i].isFormation)
            {
                if(result == null)
                {
                    dis = Vector3.Distance(myTF.position,flyEnemys[i].curTransform.position);
                    result = flyEnemys[i];
                }
                else if(dis > Vector3.Distance(myTF.position,flyEnemys[i].curTransform.position))
                {
                    dis = Vector3.Distance(myTF.position,flyEnemys[i].curTransform.position);
                    result = flyEnemys[i];                   
                }
                
            }
        }       
        return result;
    }
    /// <summary>
    /// Anchor is the player's position raised by formationMaxH. If the nearer door is within maxR +
    /// 3, z is pushed that far past it. Example: maxR 4 and door 0 at z 10 give z 17.
    /// </summary>
    private Vector3 GetMyTFPosition()
    {
        Vector3 pos = Player.Instance.curTransform.position;
        pos.y += managerData.formationMaxH;
        float z0 = Vector3.Distance(pos,LevelManger.Instance.doorTFs[0].position);
        float z1 = Vector3.Distance(pos,LevelManger.Instance.doorTFs[1].position);
        if(z0 < z1)
        {
            if(z0 <= managerData.formationMaxR + 3f)
            {
                pos.z = LevelManger.Instance.doorTFs[0].position.z + managerData.formationMaxR + 3f;
            }      
        }
        else
        {
            if(z1 <= managerData.formationMaxR + 3f)
            {
                pos.z = LevelManger.Instance.doorTFs[1].position.z - managerData.formationMaxR - 3f;
            }      
        }
        return pos;
    }
    public void SetPlayerDead(bool isDead)
    {
        // Update returns early while this is true.
        if(isPlayerDead == isDead)return;
        isPlayerDead = isDead;
    }
}
