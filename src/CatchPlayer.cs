/*
 * When this object is enabled, it grabs the player if Baltan is within catchR, the player stands
 * in front of it (angle under 90), the player can be interrupted and no pet is in use. The player
 * is attached to catchPoint and Baltan is flagged so its next attack follows up.
 */
using UnityEngine;

/// <summary>
/// 抓取主角
/// </summary>
public class CatchPlayer : MonoBehaviour
{
    public Baltan baltan;
    public float catchR = 5.0f;

    private void OnEnable()
    {
        if (Mathf.Abs(baltan.DistanceToPlayer) <= catchR && Vector3.Angle(Player.Instance.curTransform.position - baltan.curTransform.position, baltan.curTransform.forward) < 90.0f&& Player.Instance.isCanBeInterrupt() && !LevelManger.Instance.CurIsUsePet)
        {
            Player.Instance.SetAdsorption(true, baltan.catchPoint);
            baltan.SetCatchPlayer();
        }
    }
}
