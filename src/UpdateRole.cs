using UnityEngine;

/// <summary>
/// A hero model on the upgrade screen.
/// </summary>
public class UpdateRole : MonoBehaviour
{
    public void SetAnima(string anima)
    {
        Animator animator = GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.Play(anima, -1, 0f);
        }
    }
}
