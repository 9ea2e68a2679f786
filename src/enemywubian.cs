/*
 * Inspector-editable data for enemy waves, wave lists and kill goals per enemy type.
 */
using UnityEngine;
[System.Serializable]
public class EnemyWave
{
	public GameObject enemy;
	public int count;
	[Tooltip("延迟")]
	public float deley;
	public PointEnum birthPoint;//出生点标号（有的不需要配置）
	/// <summary>
	/// Defaults to 1 when not set in the inspector.
	/// </summary>
	public int level =1;//默认1
}
[System.Serializable]
public class AllWaves
{
	public EnemyWave[] waves;
}
[System.Serializable]
public class EnemyGoal
{
	public EnemyType enmeyType;
	public int enemyMount;
}
