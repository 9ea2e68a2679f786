/*
 * A bounce pad on a SpringPath. In Attack mode it launches a Player; otherwise it launches a
 * Vehicle on the board layer. The rider moves along the path starting from this pad's own
 * waypoint. The pad spawns an effect, pulses its scale, marks the rider's pathTF and sets the
 * path's startPointI. It then kills any running move tween and starts one from SetPathMove, whose
 * OnComplete clears pathTF and returns control.
 */
using UnityEngine;
using DG.Tweening;

public class Spring : MonoBehaviour
{
    [System.NonSerialized]
    public SpringPath springPath;
    public GameObject colliderEffectObj;
    public AudioClip colliderAC;
    public bool playerAC;

    private Transform thisTF;
    private Transform movePointTF;
    private Tween moveTween;
    private Vector3 initScale;

	void Awake ()
    {
        thisTF = transform;
        initScale = thisTF.localScale;
        
        // springPath is not serialized, so it normally comes from the parent, which must carry a
        // SpringPath.
        if (springPath == null)
            springPath = thisTF.parent.GetComponent<SpringPath>();
	}

    void OnTriggerEnter(Collider other)
    {
        if (LevelManger.Instance.curGameMode == GameMode.Attack)
            SetAttackMode(other.gameObject);
        else
            SetShootMode(other.gameObject);
    }

    void SetAttackMode(GameObject obj)
    {
        if (obj.layer == ConstData.PlayerLayer)
        {
            if (colliderEffectObj != null)
                ResourcePool.Instance.Spawn(colliderEffectObj, thisTF.position, Quaternion.identity);
            // Pulse: grows to 1.2 times the start scale in 0.1 s, then returns over 0.5 s.
            thisTF.DOScale(initScale * 1.2f, 0.1f).OnComplete(() => thisTF.DOScale(initScale, 0.5f));
            // A rider already on this path is not relaunched, e.g. when it touches the next pad of
            // the same path mid-flight.
            if (obj.GetComponent<Player>().pathTF != springPath.thisTF)
            {
                Player player = obj.GetComponent<Player>();
                player.pathTF = springPath.thisTF;
                player.SetMove(false);
                player.isGravity = false;
                player.SetRollLoopState(springPath.rollLoopI);
                player.isOnMovePlane = true;
                // startPointI is shared on the path and must be set before SetPathMove. If this
                // pad is not among the waypoints, the previous value stays.
                for(int i = 0; i < springPath.pathPointTFs.Length; i++)
                {
                    if(thisTF == springPath.pathPointTFs[i])
                    {
                        springPath.startPointI = i;
                        break;
                    }
                }

                Vector3 goalPoint = springPath.getMovePoints()[springPath.getMovePoints().Length - 1];
                // The target is flattened to the player's height, so the player only turns
                // horizontally to face the last waypoint.
                Vector3 direction = new Vector3(goalPoint.x, player.curTransform.position.y, goalPoint.z) - player.curTransform.position;
                player.curTransform.rotation = Quaternion.LookRotation(direction);

                // Kill(false) stops the old tween without completing it, so its OnComplete restore
                // does not run.
                if (player.moveTween != null)
                    player.moveTween.Kill(false);
                player.moveTween = springPath.SetPathMove(player.curTransform).OnComplete(() =>
                {
                    player.pathTF = null;
                    player.moveTween = null;
                    player.SetMove(true);
                    player.isGravity = true;
                    player.ChangeRotation(true);
                    player.SetAnimation(PlayerStateType.Move);
                    player.isOnMovePlane = false;
                    LevelManger.Instance.InitLayerX(player.transform.position.x);
                });
            }
        }
    }

    void SetShootMode(GameObject obj)
    {
        if (obj.layer == ConstData.BoardLayer)
        {
            // While the player rides a vehicle, this pad's box collider is switched off, and
            // nothing here turns it back on.
            if (Player.Instance.isOnVehicle)
            {
                GetComponent<BoxCollider>().enabled = false;
                return;
            }
            if (colliderEffectObj != null)
                ResourcePool.Instance.Spawn(colliderEffectObj, thisTF.position, Quaternion.identity);
            thisTF.DOScale(initScale * 1.2f, 0.1f).OnComplete(() => thisTF.DOScale(initScale, 0.5f));
            if (obj.GetComponent<Vehicle>().pathTF != springPath.thisTF)
            {
                Vehicle vehicle = obj.GetComponent<Vehicle>();
                vehicle.pathTF = springPath.thisTF;
                vehicle.isDiscontrol = true;
                for (int i = 0; i < springPath.pathPointTFs.Length; i++)
                {
                    if (thisTF == springPath.pathPointTFs[i])
                    {
                        springPath.startPointI = i;
                        break;
                    }
                }

                if (vehicle.moveTween != null)
                    vehicle.moveTween.Kill(false);
                vehicle.moveTween = springPath.SetPathMove(vehicle.thisTF).OnComplete(() =>
                {
                    vehicle.pathTF = null;
                    vehicle.moveTween = null;
                    vehicle.isDiscontrol = false;
                    // Resets the vehicle's rotation to zero after the path.
                    vehicle.thisTF.eulerAngles = Vector3.zero;
                });
            }
        }
    }
}
