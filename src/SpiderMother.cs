/// <summary>
/// 寄生兽母皇: the spider boss. LevelManger keeps it while it is in the level; its tentacles come up
/// at the TentacleSpawnPos points.
/// </summary>
public class SpiderMother : Boss
{
    public override void SpawnInit(EnemyClass enemyClass)
    {
        base.SpawnInit(enemyClass);
        LevelManger.Instance.spiderMother = this;
    }
}
