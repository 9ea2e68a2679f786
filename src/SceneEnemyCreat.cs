using UnityEngine;

[RequireComponent(typeof(SetEnemyCreate))]
public class SceneEnemyCreat : MonoBehaviour
{
    [System.Serializable]
    public class EnemyProperty
    {
        public Enemy enemy;
        public int enemyLevel;
        public int enemyBufflevel;
        /// <summary> 怪待机随机范围 </summary>
        public IdleType idleType;
        /// <summary> 是否是精英怪 </summary>
        public bool isElite;
        /// <summary> 是否是关键怪 </summary>
        public bool isKeyEnemy;
    }

    public EnemyProperty[] SceneEnemys;
    private bool isTriggle;

    void OnTriggerEnter(Collider other)
    {
        if (isTriggle)
            return;
        if (other.CompareTag("Player") || ((DataManager.Instance.selectChapterI >= 0 && LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].bePlayerOnPet
            && other.CompareTag("Pet"))))
        {
            ShowEnemy();
            isTriggle = true;
        }
    }

    void ShowEnemy()
    {
        EnemyClass enemyClass = new EnemyClass();
        for (int i = 0; i < SceneEnemys.Length; i++)
        {
            enemyClass.enemyLevel = SceneEnemys[i].enemyLevel;
            enemyClass.enemyBuffLevel = SceneEnemys[i].enemyBufflevel;
            enemyClass.isElite = SceneEnemys[i].isElite;
            enemyClass.isKeyEnemy = SceneEnemys[i].isKeyEnemy;
            enemyClass.enemyCome = EnemyComeAnimation.DefaultIdle;
            enemyClass.idleType = SceneEnemys[i].idleType;
            SceneEnemys[i].enemy.gameObject.SetActive(true);
            SceneEnemys[i].enemy.SpawnInit(enemyClass);
        }
        if (SceneEnemys.Length > 0)
            GetComponent<EnemyCreat>().isHaveSceneEnemy = true;
        GetComponent<EnemyCreat>().enabled = true;
    }

    void Awake()
    {
#if UNITY_EDITOR
        CheckEnemySet();
#endif
    }
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    void CheckEnemySet()
    {
        if (SceneEnemys.Length == 0)
            Debug.LogError("屌丝，如果没有场景怪物的话，不要挂SceneEnemyCreat和SetEnemyCreate脚本，并把EnemyCreat脚本勾上");
    }
}
