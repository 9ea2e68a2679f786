/*
 * Health pickup that heals the player on contact, attaches a heal effect to them and returns
 * itself to the pool.
 */
using UnityEngine;


public class HpAdd : MonoBehaviour
{
    public int hpAdd;
    public GameObject hpAddEffect;
  
  
    void OnTriggerEnter (Collider other)
    {
        if (other.CompareTag("Player"))
        {

            Player.Instance.SetAddHp(this.hpAdd);
            // The effect is spawned at the player's position and parented to the touching
            // collider, so it follows the player.
            Transform tf = ResourcePool.Instance.Spawn(hpAddEffect, Player.Instance.curTransform.position, Quaternion.identity);
            tf.SetParent(other.transform);
            Pool.SetRecycleOrDestroy(this.gameObject);
        }
    }
}
