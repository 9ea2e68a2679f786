using UnityEngine;

/// <summary>
/// The bite of an enemy that holds the hero (SpecialType.BeBitten); it sits on the biting enemy.
/// </summary>
public class Dog : MonoBehaviour
{
    /// <summary>
    /// The hero got free: the biting enemy lets go and backs off.
    /// </summary>
    public void SetBiteOver()
    {
        Enemy enemy = GetComponentInParent<Enemy>();
        if (enemy != null && enemy.curHp > 0)
        {
            enemy.SetBack();
        }
    }
}
