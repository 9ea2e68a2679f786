/*
 * Plays the door's Open or Close animator state with an optional sound; Organ reads and sets
 * IsPosition so two switches can take turns on one door.
 */
using UnityEngine;

public class OrganDoor : MonoBehaviour {
    public AudioClip organDoorAudio;

    //机关的门进入的位置和退出的位置为可控制的
    [System.NonSerialized]
    public bool IsPosition = true;
    //门的角度控制key动画
    public Animator doorAnimator;
    public void SetDoorMove(bool isOpen)
    {
        if (isOpen)
        {
            doorAnimator.Play("Open");
        }
        else
        {
            doorAnimator.Play("Close");
        }
        if (organDoorAudio!=null)
        {
            SoundManager.self.SetEffectAC(organDoorAudio);
        }
    }
}
