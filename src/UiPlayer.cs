using UnityEngine;

/// <summary>
/// A hero model in the selection showroom: its animation state and the weapon it holds.
/// </summary>
public class UiPlayer : MonoBehaviour
{
    public Animator animator;
    public GameObject[] weapons;

    [System.NonSerialized]
    public UiPlayerState playerStateEnum;

    public AnimatorStateInfo curAnimatorStateInfo
    {
        get { return animator.GetCurrentAnimatorStateInfo(0); }
    }

    /// <summary>
    /// Sets the animator's State parameter; its transitions play the matching clip.
    /// </summary>
    public void SetAnimParam(UiPlayerState state)
    {
        playerStateEnum = state;
        animator.SetInteger("State", (int)state);
    }

    public void SetWeapon(int weaponI)
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].SetActive(i == weaponI);
        }
    }
}
