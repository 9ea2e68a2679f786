/*
 * Does nothing when enabled: its OnEnable hook is empty.
 */
using UnityEngine;

public class PlayerOrPetChange:MonoBehaviour
{
    void OnEnable()
    {
    }
}
