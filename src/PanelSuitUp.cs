/*
 * Plays a card-then-reveal animation while the game is paused. OnEnable pauses, shows the card and
 * effect, lifts the tfRender renderers by 100 sorting orders, swaps the background audio and plays
 * a sound. Update waits for the card animator to finish, then shows objXenter. When that animator
 * finishes, it unpauses, restores the audio and closes the panel.
 */
using System.Collections;
using UnityEngine;

public class PanelSuitUp : MonoBehaviour
{
    public GameObject objCard;
    public GameObject objEffect;
    public GameObject objXenter;

    public Animator aniCard;
    public Animator aniXenter;

    public Transform[] tfRender;

    public AudioClip acBackGround;
    public AudioClip acCollide;
    public float collideTime;

    public AudioClip acAtm;
    public float atmTime;

    void OnEnable()
    {
        TimeScale.SetPause(true);
        objCard.gameObject.SetActive(true);
        objEffect.gameObject.SetActive(true);

        foreach (Transform tf in tfRender)
        {
            Renderer[] renders = tf.GetComponentsInChildren<Renderer>(true);
            foreach (Renderer render in renders)
            {
                // Raises these renderers above other sprites; the 100 is added on every enable.
                render.sortingOrder += 100;
            }
        }
        SoundManager.self.TemporaryBgAc(true);
        StartCoroutine(Sound());
    }

    IEnumerator Sound()
    {
        SoundManager.self.SetEffectAC(acBackGround);

        // Unscaled time keeps advancing when Time.timeScale is changed, so the wait ends even
        // while paused.
        float endTime = Time.unscaledTime + collideTime;
        while (Time.unscaledTime < endTime)
        {
            yield return null;
        }
    }

    IEnumerator AtmSound()
    {
        float endTime = Time.unscaledTime + atmTime;
        while (Time.unscaledTime < endTime)
        {
            yield return null;
        }

        // The speak clip plays only after atmTime unscaled seconds have passed.
        SoundManager.self.SetPlaySpeakAC(acAtm);
    }

    void OnDisable()
    {
        
    }

    // Update is called once per frame
    void Update ()
    {
		if(objCard.gameObject.activeSelf)
        {
            AnimatorStateInfo info = aniCard.GetCurrentAnimatorStateInfo(0);
            // A normalizedTime of 1 or more means the current state on layer 0 has played through
            // at least once.
            if (info.normalizedTime >= 1f)
            {
                objCard.gameObject.SetActive(false);
                objEffect.gameObject.SetActive(false);
                objXenter.gameObject.SetActive(true);
            }
        }

        if(objXenter.gameObject.activeSelf)
        {
            AnimatorStateInfo info = aniXenter.GetCurrentAnimatorStateInfo(0);
            if (info.normalizedTime >= 1f)
            {
                // Undoes OnEnable's pause and audio swap before closing, so the game resumes with
                // its usual background sound.
                TimeScale.SetPause(false);
                SoundManager.self.TemporaryBgAc(false);
                Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSuitUp);
            }
        }
    }
}
