using UnityEngine;

/// <summary>
/// Sits beside SceneEnemyCreat: the wave spawner stays off until the scene's own enemies are shown,
/// and SceneEnemyCreat turns it back on.
/// </summary>
public class SetEnemyCreate : MonoBehaviour
{
    void Awake()
    {
        EnemyCreat enemyCreat = GetComponent<EnemyCreat>();
        if (enemyCreat != null)
        {
            enemyCreat.enabled = false;
        }
    }
}
