/*
 * Hides itself at start once a chapter is saved as passed or a pet is owned; otherwise it plays
 * its sound whenever the player or pet enters the trigger.
 */
using UnityEngine;

public class EggEffect : MonoBehaviour
{
    public AudioClip eggAudioClip;
    // Use this for initialization
    private void Start()
    {
        if (DataManager.Instance.savePassChapterI != 0 || DataManager.Instance.isHavePet())
        {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == ConstData.PlayerLayer || other.gameObject.layer == ConstData.PetLayer)
        {
            if (eggAudioClip!=null)
            {
                SoundManager.self.SetEffectAC(eggAudioClip);
            }
        }
    }
}
