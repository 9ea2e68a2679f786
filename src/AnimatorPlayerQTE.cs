/*
 * Steps the player through a QTE sequence: a start clip, a cycle of run segments, and an end clip.
 * Each entry picks the skill matching CurQTEState and activates its object. Each update waits
 * until the animator is in the matching state, then treats the skill object going inactive as the
 * end of that segment. It then advances CurQTEState, the run index and the "BeQTEStart" and
 * "QTERun" animator parameters. Finishing the end segment returns the player to Move and restores
 * background audio and the game UI.
 */
using UnityEngine;

/// <summary>
/// QTE动作节点
/// </summary>
public class AnimatorPlayerQTE : StateMachineBehaviour {
    /// <summary>
    /// Skill of the current segment; its active flag marks when the segment is over.
    /// </summary>
    private NormalSkill skill;
    private string aniName;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.QTE;

        if (Player.Instance.CurQTEState == QTEStateType.QTEStart)
        {
            aniName = "QTEStart";
            skill = Player.Instance.qteSkills.startSkill;
        }
        else if (Player.Instance.CurQTEState == QTEStateType.QTEEnd)
        {
            aniName = "QTEEnd";
            skill = Player.Instance.qteSkills.endSkill;
        }
        else
        {
            aniName = "QTERun" + Player.Instance.CurQTERun;
            // For a run segment the index doubles as the state suffix, e.g. CurQTERun 1 picks
            // runSkills[1] and "QTERun1".
            skill = Player.Instance.qteSkills.runSkills[Player.Instance.CurQTERun];
        }

        skill.gameObject.SetActive(true);

    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Does nothing until the current state's name matches the segment chosen by CurQTEState.
        if (Player.Instance.CurQTEState == QTEStateType.QTEStart)
        {
            if (!stateInfo.IsName("QTEStart"))
                return;
        }
        else if (Player.Instance.CurQTEState == QTEStateType.QTEEnd)
        {
            if (!stateInfo.IsName("QTEEnd"))
                return;
        }
        else
        {
            if (!stateInfo.IsName("QTERun" + Player.Instance.CurQTERun))
                return;
        }


        // Start and run segments play at the player's specialAnimatorSpeed; only the end segment
        // follows its skill's speed curve.
        if (Player.Instance.CurQTEState != QTEStateType.QTEEnd )
            animator.speed = Player.Instance.specialAnimatorSpeed;
        else
            animator.speed = skill.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);

        // Fires on the first frame the start clip reaches its end. isSetQteUp then stays true, so
        // later frames skip the upward push of 30 on y and the camera setup.
        if (!Player.Instance.isSetQteUp && Player.Instance.CurQTEState == QTEStateType.QTEStart &&  stateInfo.IsName("QTEStart") && stateInfo.normalizedTime >= 1)
        {
            Player.Instance.isSetQteUp = true;
            Player.Instance.AddForce(new Vector3(0, 30, 0));

            if(Player.Instance.qteCamera)
            {
                Player.Instance.QteSpeedLine();
                Player.Instance.qteCamera.gameObject.SetActive(true);
                Player.Instance.qteCamera.GetComponent<Animator>().Play("DijiaQTE_Camera");
            }
			Player.Instance.SetBossPos();
            Player.Instance.isGravity = true;
		}
        if (!skill.gameObject.activeSelf)
        {
            if (Player.Instance.CurQTEState == QTEStateType.QTEStart)
            {
               
                // Start hands over to run segment 0, setting BeQTEStart and QTERun on the player's
                // animator.
                Player.Instance.CurQTEState = QTEStateType.QTERun;
                Player.Instance.CurQTERun = 0;
                Player.Instance.animator.SetBool("BeQTEStart", true);
                //原来只是进入brick触发外，现在移到player身上且只有在跑酷播放余震下播放
                Player.Instance.SetQteMove(true);
                Player.Instance.animator.SetInteger("QTERun", Player.Instance.CurQTERun);
            }
            else if (Player.Instance.CurQTEState == QTEStateType.QTEEnd)
            {
                Player.Instance.CurQTEState = QTEStateType.NONE;
                Player.Instance.SetQteMove(false);
                Player.Instance.SetAnimation(PlayerStateType.Move);

                SoundManager.self.PlayBgAudioClip();
                Singleton<UIManager>.mInstance.panelGame.HideAllUI(false);

                if (SceneManager.Instance.isMustRecoverToPet)
                {
                    Singleton<UIManager>.mInstance.panelGame.SetChangePlayer(false);
                    SceneManager.Instance.isMustRecoverToPet = false;
                }
            }
            else
            {
               
                Player.Instance.animator.SetBool("BeQTEStart", false);
                // Run segments cycle. With 3 entries in CurQTEs.QTERun the index goes 0, 1, 2,
                // then wraps to 0 instead of reaching 3.
                if (Player.Instance.CurQTERun +1 >= Player.Instance.CurQTEs.QTERun.Length)
                {
                    Player.Instance.CurQTERun = 0;
                }
                else
                {
                    Player.Instance.CurQTERun++;
                    Player.Instance.animator.SetInteger("QTERun", Player.Instance.CurQTERun);
                }
                //没避免报For no name: 问题,多加一行
                Player.Instance.animator.SetInteger("QTERun", Player.Instance.CurQTERun);

            }
        }
    }
}
