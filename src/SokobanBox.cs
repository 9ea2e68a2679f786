/*
 * A pushable box whose collider becomes a trigger only while it is the player's current SokobanBox
 * and isNeedClimb is false; otherwise it stays solid. Touching a Box-tagged collider sets
 * isNeedClimb, and nothing here clears it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class SokobanBox : MonoBehaviour
{
    private BoxCollider bc;
    public bool isNeedClimb;
    [System.NonSerialized]
    public Transform curTransform;
    /** 推箱子的最高点*/
    public Transform TheHighPoint;
    [System.NonSerialized]
    public float TheHighPointPos;

    void Awake()
    {
        bc = GetComponent<BoxCollider>();
        curTransform = transform;
        // Height of the top face. Example: y 1 with scale y 2 gives 2.
        TheHighPointPos = curTransform.position.y + curTransform.localScale.y * 0.5f;
    }

    private void Update()
    {
        if (Player.Instance == null) return;
        if(!isNeedClimb)
        {
            if (Player.Instance.SokobanBox == this)
            {
                if(bc.isTrigger == false)
                    bc.isTrigger = true;
            }
            else
            {
                if (bc.isTrigger)
                    bc.isTrigger = false;
            }
        }
        else
        {
            if(bc.isTrigger)
                bc.isTrigger = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Box"))
        {
            isNeedClimb = true;
        }
    }
}
