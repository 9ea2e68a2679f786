/*
 * Singleton vehicle that drives forward, keeps near the camera and falls off edges. Each running
 * frame it checks for ground under its front and back, then moves forward at speed. When one end
 * leaves the camera view, it records which side of the camera it is on and resets its speed. If
 * the centre also has no ground within 1 unit while the player rides it, the vehicle picks a drop
 * direction, tweens downward and gives up control. Animator states set isInit and change
 * animations through SetAnimation.
 */
using UnityEngine;
using DG.Tweening;

public class Vehicle : MonoBehaviour
{
    public enum VehicleDropType
    {
        FrontDrop,
        BackDrop,
        MiddleDrop,
    }
    public Transform VehicleFront;
    public Transform VehicleBack;
    [System.NonSerialized]
    public bool isColliderLeft = false;
    [System.NonSerialized]
    public bool isColliderRight = false;
    public float speed = 6;
    /// <summary>
    /// Multiplier on flyShootSpeed used by SetAddSpeed; leftSpeedRate plays the same role for
    /// SetReduceSpeed.
    /// </summary>
    public float rightSpeedRate;
    public float leftSpeedRate;
    [System.NonSerialized]
    public bool isCanMove = false;
    [System.NonSerialized]
    public Transform pathTF;
    [System.NonSerialized]
    public Tween moveTween;
    [System.NonSerialized]
    public Transform thisTF;
    public Transform StartCamera;
    [System.NonSerialized]
    public bool isInit;
    [System.NonSerialized]
    public Rigidbody thisRigidbody;
    public bool isDiscontrol = false;
    Animator MyAni;
    /// <summary>
    /// Screen fraction used by the ComeIn state to place the camera target; 0.5 puts the target
    /// level with the vehicle.
    /// </summary>
    public float initPositionOfScreen;
    public static Vehicle Instance = null;
    RaycastHit hitinfo;
    [System.NonSerialized]
    public bool isWillDead = false;

    void Awake()
    {
        thisTF = transform;
        // Each new Vehicle's Awake overwrites the shared Instance.
        Instance = this;
        MyAni = GetComponentInChildren<Animator>();
        thisRigidbody = GetComponent<Rigidbody>();
    }

    void Start()
    {
        isColliderLeft = false;
        isColliderRight = false;
        isCanMove = false;
        isDiscontrol = false;
        isInit = false;
        isWillDead = false;
    }

    void OnEnable()
    {

    }

    public void SetAnimation(VehicleStateType type)
    {
        // State types not listed leave the name empty, and nothing is played.
        string aniName = string.Empty;
        switch (type)
        {
            case VehicleStateType.Start:
                aniName = "Start";
                break;
            case VehicleStateType.Run:
                aniName = "Run";
                break;
            case VehicleStateType.Idle:
                aniName = "Idle";
                break;
            case VehicleStateType.ComeIn:
                aniName = "ComeIn";
                break;
        }

        if (!string.IsNullOrEmpty(aniName))
        {
            PlayAnimation(aniName);
        }
    }

    public void PlayAnimation(string anima)
    {
        // Layer -1 with time 0 restarts the named state from its beginning on the first layer that
        // has it.
        MyAni.Play(anima, -1, 0f);
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing moves after a fall has started (isDiscontrol) or while the game is not running.
        if (isDiscontrol || GameManager.Instance.gamestate != GameState.GameRun)
        {
            return;
        }

        if (!isCanMove)
        {
            return;
        }
        SetVehicleFly2();

        transform.Translate(Vector3.forward * speed * Time.deltaTime);

        if (!isColliderLeft && !isColliderRight)
        {
            Vector3 pos = thisTF.position;
            // A vehicle behind the camera in z checks its back end; otherwise it checks its front
            // end.
            if (pos.z < CameraManager.Instance.transform.position.z)
            {
                if (!CameraManager.Instance.CheckIsOutOfCamera(VehicleBack))
                {
                    SetDirection();
                    SetNormalSpeed();
                }
            }
            else
            {
                if (!CameraManager.Instance.CheckIsOutOfCamera(VehicleFront))
                {
                    SetDirection();
                    SetNormalSpeed();
                }
            }
        }
    }

    public void SetAddSpeed()
    {
        speed = CameraManager.Instance.flyShootSpeed * rightSpeedRate;
    }

    public void SetReduceSpeed()
    {
        speed = CameraManager.Instance.flyShootSpeed * leftSpeedRate;
    }

    public void SetNormalSpeed()
    {
        speed = CameraManager.Instance.flyShootSpeed;
    }

    void SetDirection()
    {
        Vector3 pos = transform.position;
        if (pos.z < CameraManager.Instance.transform.position.z)
        {
            isColliderLeft = true;
            isColliderRight = false;
        }
        else
        {
            isColliderLeft = false;
            isColliderRight = true;
        }
    }

    public void SetCanMove()
    {
        if (isCanMove)
        {
            return;
        }
        isCanMove = true;
        SetAnimation(VehicleStateType.Run);
    }

    public Vector3 getPlayerPoint()
    {
        // Casts upward up to 100 units on the bridge layer; a hit returns a point 1 unit above it,
        // and a miss returns the vehicle's own position.
        if (Physics.Raycast(thisTF.position, Vector3.up, out hitinfo, 100, ConstData.BridgeLayerMask))
        {
            return hitinfo.point + new Vector3(0, 1.0f, 0);
        }
        return thisTF.position;
    }


    public void SetVehicleFly2()
    {
        // If either end has no ground within 100 units, gravity turns off and the fall check runs;
        // gravity is used only when both ends are over ground.
        if (!Physics.Raycast(VehicleFront.position, Vector3.down, out hitinfo, 100, ConstData.GroundLayerMask) ||
            !Physics.Raycast(VehicleBack.position, Vector3.down, out hitinfo, 100, ConstData.GroundLayerMask))
        {
            SetGravity(false);
            SetVehicleFly();
        }
        else
        {
            SetGravity(true);
        }
    }

    void SetGravity(bool isUse)
    {
        if (thisRigidbody.useGravity != isUse)
        {
            thisRigidbody.useGravity = isUse;
            // Kinematic is always the opposite of gravity, so physics drives the body only over
            // ground; both are written only when the state changes.
            thisRigidbody.isKinematic = !isUse;
        }
    }

    public void SetVehicleFly()
    {
        if (!Physics.Raycast(thisTF.position, Vector3.down, out hitinfo, 1, ConstData.GroundLayerMask) && Player.Instance.isOnVehicle)
        {
            SetWillBeDead();
        }
    }

    public void SetWillBeDead()
    {
        // The isWillDead guard makes the drop start only once, and isDiscontrol then stops Update
        // from moving the vehicle.
        if (!isWillDead)
        {
            Player.Instance.SetMove(false);
            SetVehicleDrop(GetDropType());
            isWillDead = true;
            isDiscontrol = true;
        }
    }

    void SetVehicleDrop(VehicleDropType dropType)
    {
        // Every drop sinks 10 units over 10 seconds; front and back drops also pitch 90 degrees
        // over 5 seconds, in opposite directions.
        float y = thisTF.position.y - 10;
        switch (dropType)
        {
            case VehicleDropType.FrontDrop:
                thisTF.DORotate(new Vector3(90, 0, 0), 5);
                thisTF.DOMoveY(y, 10);
                break;

            case VehicleDropType.BackDrop:
                thisTF.DORotate(new Vector3(-90, 0, 0), 5);
                thisTF.DOMoveY(y, 10);
                break;

            case VehicleDropType.MiddleDrop:
                thisTF.DOMoveY(y, 10);
                break;
        }
    }

    private VehicleDropType GetDropType()
    {
        // No ground under the back but ground under the front gives BackDrop, and the reverse
        // gives FrontDrop; both or neither give MiddleDrop.
        bool isBackFly = !Physics.Raycast(VehicleBack.position, Vector3.down, out hitinfo, 1, ConstData.GroundLayerMask);
        bool isFrontFly = !Physics.Raycast(VehicleFront.position, Vector3.down, out hitinfo, 1, ConstData.GroundLayerMask);
        if (isBackFly)
        {
            if (!isFrontFly)
            {
                return VehicleDropType.BackDrop;
            }
        }
        else
        {
            if (isFrontFly)
            {
                return VehicleDropType.FrontDrop;
            }
        }

        return VehicleDropType.MiddleDrop;
    }
}
