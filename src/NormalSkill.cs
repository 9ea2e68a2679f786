using UnityEngine;

/// <summary>
/// One attack or skill of a role. Its state behaviour switches it on; it then shows its steps at
/// their times and switches itself off after skillTm, which tells the behaviour the move is over.
/// </summary>
public class NormalSkill : MonoBehaviour
{
    [System.Serializable]
    public class SkillStep
    {
        /// <summary>
        /// Seconds after the skill starts.
        /// </summary>
        public float stepTm;
        public Transform skillStepTF;
    }

    public int skillTypeId;
    public float skillCd;
    public float skillRadius;
    public float skillTm = 1f;
    public SkillStep[] SkillSteps;
    /// <summary>
    /// Maps the clip's normalized time to animator speed.
    /// </summary>
    public AnimationCurve SkillAnimSpeed;
    /// <summary>
    /// Normalized time after which the owner is frozen for interruptTime; 0 or less turns it off.
    /// </summary>
    public float interruptAnima;
    public float interruptTime;
    /// <summary>
    /// Normalized time after which gravity is back on.
    /// </summary>
    public float gravityAnimatime;
    public bool isCanMove;
    public bool beJumpDownGround;
    [VisibilityWithBool("beJumpDownGround", true)]
    public float downSpeed;
    [VisibilityWithBool("beJumpDownGround", true)]
    public float frontSpeed;

    private float curTm;
    private int stepI;

    void OnEnable()
    {
        curTm = 0;
        stepI = 0;
    }

    void Update()
    {
        curTm += Time.deltaTime;
        while (stepI < SkillSteps.Length && SkillSteps[stepI].stepTm <= curTm)
        {
            ShowStep(SkillSteps[stepI]);
            stepI++;
        }

        if (curTm >= skillTm)
        {
            gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < SkillSteps.Length; i++)
        {
            if (SkillSteps[i].skillStepTF != null)
            {
                SkillSteps[i].skillStepTF.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A step carrying a RoleSpawn is started for the owning role; an enemy's step aims at the
    /// enemy's target.
    /// </summary>
    void ShowStep(SkillStep step)
    {
        if (step.skillStepTF == null)
        {
            return;
        }
        step.skillStepTF.gameObject.SetActive(true);
        RoleSpawn roleSpawn = step.skillStepTF.GetComponent<RoleSpawn>();
        if (roleSpawn != null)
        {
            RoleBase owner = GetComponentInParent<RoleBase>();
            Enemy enemy = owner as Enemy;
            roleSpawn.SetInit(owner, enemy != null ? enemy.target : null, null, null);
        }
    }
}
