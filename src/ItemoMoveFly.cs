/*
 * Drives a pickup that Explode scatters along z and upward with DOTween; after WaitForMoveTm
 * seconds it homes in on the player's body centre every frame. It is collected by a trigger hit
 * from a Player-tagged object or when its z comes within 0.1 of the player's, healing HpAdd times
 * the player's level and deactivating itself. OnEnable resets the flags so a reused instance
 * starts still.
 */
using DG.Tweening;
using UnityEngine;

public class ItemoMoveFly : MonoBehaviour
{
    Transform ThisTF;

    [System.NonSerialized]
    public bool IsCanCoinMove;

    public int HpAdd;
    public float ExplodeRadiusMin;
    public float ExplodeRadiusMax;
    public float ExplodeHighMin;
    public float ExplodeHighMax;

    public float WaitForMoveTm;
    float tempWaitTm;
    [System.NonSerialized]
    public bool stayForMove;

    private void Awake()   
    {
        ThisTF = transform;
    }

    private void OnEnable()
    {
        IsCanCoinMove = false;
        stayForMove = false;
        ThisTF.GetComponentInChildren<TrailRenderer>().enabled = false;
    }

    void Update()
    {
        if (Player.Instance == null)
        {
            return;
        }
        
        if (IsCanCoinMove)
        {
            ThisTF.position = Vector3.MoveTowards(ThisTF.position, Player.Instance.curTransform.position + Player.Instance.characterControllerCenter, 10f * Time.deltaTime);
        }
        else if(stayForMove)
        {
            // The check comes before the timer advances, so movement begins on the first frame
            // after tempWaitTm has reached WaitForMoveTm.
            if (tempWaitTm >= WaitForMoveTm)
            {
                IsCanCoinMove = true;
                stayForMove = false;
            }
            tempWaitTm += Time.deltaTime;
        }
        Vector3 playerPos = Player.Instance.curTransform.position;

        // Only z is compared, so the item is collected at any height or x offset once it lines up
        // with the player along z.
        if (Mathf.Abs(playerPos.z- ThisTF.position.z) <= 0.1f)
        {
            Player.Instance.SetAddHp(this.HpAdd * Player.Instance.level);
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            Player.Instance.SetAddHp(this.HpAdd* Player.Instance.level);
            gameObject.SetActive(false);
        }
    }

    public void Explode()
    {
        ThisTF.GetComponentInChildren<TrailRenderer>().enabled = true;

        float selector = Random.Range(0, 100);
        // Even odds between the two sides: the target lies between ExplodeRadiusMin and
        // ExplodeRadiusMax ahead of or behind the current z.
        float zParam = selector >= 50 ?  Random.Range( ThisTF.position.z + ExplodeRadiusMin,  ThisTF.position.z + ExplodeRadiusMax):
            Random.Range( ThisTF.position.z - ExplodeRadiusMin,  ThisTF.position.z - ExplodeRadiusMax) ;

        stayForMove = true;
        tempWaitTm = 0f;
        ThisTF.DOMoveZ(zParam, 0.5f);
        ThisTF.DOMoveY( ThisTF.position.y+ Random.Range(ExplodeHighMin, ExplodeHighMax), 0.5f);
    }
}
