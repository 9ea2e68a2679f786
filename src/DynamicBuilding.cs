/*
 * Plays a building's destruction animation, with the state chosen by the boss flag or by the
 * player's character, and shows an effect once that animation has run far enough. After a short
 * delay the building registers itself with LevelManger (boss buildings) or with Player, which can
 * then call DestoryBuilding. Boss buildings also break when a boss role enters their trigger.
 */
using UnityEngine;

public class DynamicBuilding : MonoBehaviour
{
    //挂载不同预制体的上面
    //是否为boss动态建筑
    public bool isForBoss = false;
    /// <summary>
    /// Suffix of the Destory animation state; it stays -1 until registration picks 0 or 1.
    /// </summary>
    int destoryI = -1;

    Animator animator;
    AnimatorStateInfo stateInfo;
    Transform thisTF;

    float delayTime;
    bool isRegeister;

    public GameObject effect;

    //XDestory或YDestory进行到多少，触发显示效果
    [Range(0, 1f)]
    public float showTm;

    float delayRegister;

    private void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        thisTF = transform;
        animator.Play("Normal", -1, 0);
        delayTime = 0;
        isRegeister = false;
        // Boss buildings register on the first Update; others wait 2 seconds.
        delayRegister = isForBoss ? 0 : 2f;
    }

    // Update is called once per frame
    void Update()
    {
        // Once the Destory state passes showTm of its normalized time, the effect is shown and
        // this component is disabled, which stops Update, so this happens once.
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        //显示特效
        if (stateInfo.IsName("Destory" + destoryI) && stateInfo.normalizedTime >= showTm)
        {
            if (effect)
            {
                effect.SetActive(true);
            }
            GetComponent<DynamicBuilding>().enabled = false;
        }


        if (isRegeister)
        {
            return;
        }

        delayTime += Time.deltaTime;

        if (delayTime >= delayRegister)
        {
            //延后注册
            isRegeister = true;

            if (isForBoss)
            {
                destoryI = 1;
                //贴着地的都是destroy1
                LevelManger.Instance.RegisterTodb(this);
            }
            else
            {
                if (Player.Instance.roleType==RolesId.X)
                {
                    destoryI = 1;
                }
                else
                {
                    destoryI = 0;
                }
                Player.Instance.SetDynamicBuilding(this);
            }
        }
    }

    public bool DestoryBuilding(float attackRadius)
    {
        // Only the z gap counts: player z 10, building z 12 and radius 3 give 2 <= 3, so the
        // building breaks and is handed to Player.DestroyDynamicBuilding.
        Vector3 playerV3 = Player.Instance.curTransform.position;
        if (Mathf.Abs(playerV3.z - thisTF.position.z) <= attackRadius)
        {
            if (animator != null)
            {
                animator.Play("Destory" + destoryI, -1, 0);
            }
            Player.Instance.DestroyDynamicBuilding(this);
            Debug.Log(2);
            return true;
        }
        return false;
    }

    public void DestoryBuilding()
    {
        if (animator != null)
        {
            animator.Play("Destory" + destoryI, -1, 0);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<RoleBase>() != null && other.GetComponent<RoleBase>().roleBaseType == RoleBaseType.Boss && isForBoss)
        {
            // The collider is turned off so a boss can set this off only once.
            if (GetComponent<BoxCollider>() != null)
            {
                GetComponent<BoxCollider>().enabled = false;
            }
            DestoryBuilding();
        }
    }
}
