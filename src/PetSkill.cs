using UnityEngine;

/// <summary>
/// The pet that appears beside the hero for a skill made with it. PlayerManager places it and
/// calls SetSkill; once the skill is over (AnimatorPetSkill turns gravity back on) it goes back to
/// its pool.
/// </summary>
public class PetSkill : MonoBehaviour
{
    public CommonSkill[] skills;
    /// <summary>
    /// Offset from the hero per skill; z is mirrored when the hero faces left.
    /// </summary>
    public Vector3[] skillPos;
    [System.NonSerialized]
    public int CurSkill;
    [System.NonSerialized]
    public bool isGravity;

    private Animator animator;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }

    public void SetSkill(int skill)
    {
        CurSkill = skill;
        isGravity = false;
        if (animator != null)
        {
            animator.Play("Skill" + skill, -1, 0f);
        }
    }

    void Update()
    {
        if (isGravity)
        {
            isGravity = false;
            Pool.SetRecycleOrDestroy(gameObject);
        }
    }
}
