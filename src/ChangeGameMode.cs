/*
 * One-shot trigger that flips the level's game mode when the player enters, then deactivates
 * itself; Attack becomes FlyShoot, and any other mode becomes Attack.
 */
using UnityEngine;

public class ChangeGameMode : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
        if (other.CompareTag("Player"))
        {
            if (LevelManger.Instance.curGameMode == GameMode.Attack)
            {
                LevelManger.Instance.curGameMode = GameMode.FlyShoot;
            }
            else
            {
                LevelManger.Instance.curGameMode = GameMode.Attack;
            }
            gameObject.SetActive(false);
        }
    }
}
