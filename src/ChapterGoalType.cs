/// <summary>
/// Goal kinds of LevelGoal, in the order LevelManger checks them.
/// </summary>
public enum ChapterGoalType
{
    BossMutiple,
    EnemyMutiple,
    EnemyWaveMutiple,
    HpHave,
    NoDead,
    Revive,
    TimeLimit,
    Combo,
    Rechive,
    EnemyKillCnt,
    PetNoDead,
    HaveUseFatalSkill,
    DodgeAttackCnt,
    HaveUsePetAttack,
    UsePetToGoal,
    Guard
}
