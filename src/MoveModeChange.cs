/*
 * Sets the entering player's moveMode the first time a player touches the trigger; later entries
 * are ignored.
 */
using UnityEngine;

public class MoveModeChange : MonoBehaviour {
    public PlayerMoveMode moveMode;

    bool isOn = false;

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Player>()!=null&&!isOn)
        {
            other.GetComponent<Player>().moveMode = moveMode;
            isOn = true;
        }
    }
}
