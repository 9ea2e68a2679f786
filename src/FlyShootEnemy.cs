using UnityEngine;

/// <summary>
/// 射击模式敌人: in the flying-shoot mode it keeps a point of the screen (its EnemyClass
/// targetPoint) while the camera scrolls on. SetMove lifts it up or brings it down again.
/// </summary>
public class FlyShootEnemy : Enemy
{
    public float liftHeight = 2f;

    private Vector3 screenPoint;
    private bool isUp;

    public override void SpawnInit(EnemyClass enemyClass)
    {
        screenPoint = enemyClass.targetPoint;
        isUp = false;
        isReachTarget = false;
        base.SpawnInit(enemyClass);
        isGravity = false;
    }

    protected override void Update()
    {
        base.Update();
        if (curHp <= 0 || Player.Instance == null)
        {
            return;
        }
        Vector3 point = CameraManager.Instance.GetTargetPos(Player.Instance.curTransform, screenPoint);
        if (isUp)
        {
            point += Vector3.up * liftHeight;
        }
        float speed = walkSpeed + CameraManager.Instance.flyShootSpeed;
        curTransform.position = Vector3.MoveTowards(curTransform.position, point, speed * Time.deltaTime);
        if (!isReachTarget && Vector3.Distance(curTransform.position, point) <= 0.05f)
        {
            isReachTarget = true;
        }
    }

    /// <summary>
    /// Each order moves it to the other height.
    /// </summary>
    public void SetMove(bool isMove)
    {
        if (isMove)
        {
            isUp = !isUp;
            isReachTarget = false;
        }
    }
}
