/*
 * Persistent audio hub with one AudioSource per channel (background, effects, speech, loop and
 * teaching) plus the clips callers pass in. Awake stores it in the static self field and keeps it
 * across scene loads. Muting and unmuting set all channel volumes together. Background music can
 * be swapped and later restored through either the pet-role pair or the temporary pair. Fight
 * music comes from the selected chapter's level info.
 */
using Kernel;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; a later instance overwrites it.
    /// </summary>
    public static SoundManager self;

    public AudioSource bgAS;
    public AudioSource effectAS;
    public AudioSource speakAS;
    public AudioSource loopAS;
    public AudioSource teachAs;

    public AudioClip exit;
    public AudioClip level;
    public AudioClip upgrade;
    public AudioClip revive;
    public AudioClip N_Start;
    public AudioClip S_Start;
    public AudioClip start;
    public AudioClip shop;
    public AudioClip buy;
    public AudioClip recieve;

    public AudioClip bg_fight;
    public AudioClip bg_boss;
    public AudioClip bg_miracal;
    public AudioClip bg_PetRole;
    public AudioClip bg_Qte;

    public AudioClip[] ef_Aoteman;
    public AudioClip[] ef_AtmIdle;
    public AudioClip[] ef_AtmAttack;
    public AudioClip[] ef_AtmShowTime;
    public AudioClip ef_AtmshowWing;
    public AudioClip[] ef_Fly;
    public AudioClip[] ef_Pet;
    public AudioClip[] ef_Holy;
    public AudioClip ef_dead;
    public AudioClip ef_revive;
    public AudioClip ef_win;
    public AudioClip ef_fail;
    public AudioClip ef_star;
    public AudioClip[] ef_switch;

    public AudioClip[] petComeAudioClip;

    /// <summary>
    /// Records whether SetAllSoundPlay or SetAllSoundStop ran last; both change volumes only, so
    /// sources keep playing while muted.
    /// </summary>
    public bool beAllSoundPlay;
    /// <summary>
    /// Maps clip names to the value isCanPlayEffect compares against zero; a clip's length is
    /// stored the first time it is seen.
    /// </summary>
    Dictionary<string, float> EffectAudioDic = new Dictionary<string, float>();

    void Awake()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SetAllSoundPlay()
    {
        beAllSoundPlay = true;
        SetBgAudioVolume(1);
        SetEffectAudioVolume(1);
        SetSpeakAudioVolume(1);
        SetTeachAudioVolume(1);
    }
    public void SetAllSoundStop()
    {
        beAllSoundPlay = false;
        SetBgAudioVolume(0);
        SetEffectAudioVolume(0);
        SetSpeakAudioVolume(0);
        SetTeachAudioVolume(0);
    }


    public void SetEffectAC(AudioClip audioClip)
    {
        // PlayOneShot lets effects overlap on one source instead of cutting each other off.
        effectAS.PlayOneShot(audioClip);
    }

    public void SetPlaySpeakAC(AudioClip audioClip)
    {
        // A null clip is ignored, so the current speech keeps playing.
        if (audioClip == null)
        {
            return;
        }
        speakAS.Stop();
        speakAS.clip = audioClip;
        speakAS.Play();
    }
    public void SetStopSpeakAC()
    {
        speakAS.Stop();
    }

    public void SetPlayloopAC(AudioClip audioClip)
    {
        loopAS.clip = audioClip;
        loopAS.Play();
    }
    public void SetPlayloopAC(bool isPlay)
    {
        if (isPlay)
        {
            loopAS.Play();
        }
        else
        {
            loopAS.Stop();
        }
    }
    public void SetPlayBgAC(AudioClip audioClip)
    {
        bgAS.clip = audioClip;
        bgAS.Play();
    }

    public void SetPlayBgAC(bool isPlay)
    {
        if (isPlay)
        {
            bgAS.Play();
        }
        else
        {
            bgAS.Stop();
        }
    }
    public void SetBgAudioVolume(float volume)
    {
        bgAS.volume = volume;
    }
    public void SetSpeakAudioVolume(float volume)
    {
        //上一个是loopAS，还留着，说话声音放到loopAS了
        loopAS.volume = volume;
        speakAS.volume = volume;
    }
    public void SetEffectAudioVolume(float volume)
    {
        effectAS.volume = volume;
    }
    public void SetLoopAudioStop()
    {
        loopAS.Stop();
    }

    /// <summary>
    /// Background clip saved when pet-role music starts and replayed when it ends; each start call
    /// must be followed by one end call.
    /// </summary>
    AudioClip tempBgAudio;
    public void SetPlayPetRoleAudio(bool isStart)
    {
        if(isStart)
        {
            tempBgAudio = bgAS.clip;
            SetPlayBgAC(bg_PetRole);
        }
        else
        {
            SetPlayBgAC(tempBgAudio);
            tempBgAudio = null;
        }
    }

    //判断音效是否可以播放
    bool isCanPlayEffect(AudioClip CurAudioClip)
    {
        // Returns true the first time a clip is seen and stores its length; after that, it returns
        // true only while the stored value is 0 or less.
        if (EffectAudioDic.ContainsKey(CurAudioClip.name))
        {
            //判断计时时间
            if (EffectAudioDic[CurAudioClip.name] <= 0)
            {
                return true;
            }
            return false;
        }
        else
        {
            EffectAudioDic.Add(CurAudioClip.name, CurAudioClip.length);
            return true;
        }
    }

    #region  临时背景
    bool isBeforeBgPlaying;
    AudioClip acBefore;
    /// <summary>
    /// Start only records the clip and whether it was playing. End reassigns the clip, then stops
    /// it if it had not been playing, because SetPlayBgAC(clip) always starts playback.
    /// </summary>
    public void TemporaryBgAc(bool isStart)
    {
        if (isStart)
        {
            isBeforeBgPlaying = bgAS.isPlaying;
            acBefore = bgAS.clip;
        }
        else
        {
            SetPlayBgAC(acBefore);
            SetPlayBgAC(isBeforeBgPlaying);
        }
    }

    public void PlayBgAudioClip()
    {
        // Falls back to bg_fight when no chapter is selected (index below 0) or the chapter's
        // level info has no fight music.
        if (DataManager.Instance.selectChapterI < 0 || LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].level_bgfight == null)
        {
            SetPlayBgAC(bg_fight);
            return;
        }
        SetPlayBgAC(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].level_bgfight);
    }
    #endregion


    #region 教学音效

    public void SetTeachAudioPlay(AudioClip audioClip)
    {
        // Assigning a clip and calling Play restarts the teaching source and cuts off any clip
        // already playing.
        teachAs.clip = audioClip;
        teachAs.Play();
    }

    public void SetStopTeachAudio()
    {
        teachAs.Stop();
    }

    public void SetTeachAudioVolume(float volume)
    {
        teachAs.volume = volume;
    }

    #endregion 

}
