/*
 * One-shot trigger: when the player enters, it deals 100 damage, starts the player's SetDeliver
 * coroutine and deactivates itself, so it fires once.
 */
using UnityEngine;

public class BridgeAttack : MonoBehaviour
{
	void OnTriggerEnter (Collider other)
	{
        if(other.CompareTag("Player"))
        {
            AttackParam ap = new AttackParam();
            ap.SetDamage(100);
            Player.Instance.ReceiveAttack(ap);
            Player.Instance.StartCoroutine(Player.Instance.SetDeliver());
            gameObject.SetActive (false);
        }	
	}
}
