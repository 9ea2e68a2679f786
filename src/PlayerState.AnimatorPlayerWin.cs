/*
 * On entering the win animator state, sets the player state to Win, plays the win clip and shows
 * the win camera, each only if assigned, then stops player movement so the celebration plays in
 * place.
 */
using UnityEngine;

public class AnimatorPlayerWin : StateMachineBehaviour
{
    public AnimatorPlayerWin()
    {
    }
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Win;

        if (Player.Instance.WinAudioClip != null)
        {
            SoundManager.self.SetEffectAC(Player.Instance.WinAudioClip);
        }

        if (Player.Instance.WinCameraTF != null)
        {
            Player.Instance.WinCameraTF.gameObject.SetActive(true);
        }

        Player.Instance.SetMove(false);
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime > 1.0f)
        {
        }
    }
}
