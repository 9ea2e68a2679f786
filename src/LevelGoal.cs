/// <summary>
/// One goal of a chapter; only the fields of its chapterGoalType are read.
/// </summary>
[System.Serializable]
public class LevelGoal
{
    public ChapterGoalType chapterGoalType;
    public EnemyGoal[] enemyGoal;
    public int waveMutiple;
    // Fraction of base health, 0..1.
    public float hpSurplus;
    public int reviveCount;
    // Seconds.
    public float limitTm;
    public int comboCount;
    public int enemyKillCnt;
    public int fatalSkillUseCnt;
    public int DodgeAttackCnt;
}
