using UnityEngine;

/// <summary>
/// One damage point of an attack: its numbers, push, buff, hurt reaction, hit sound and camera
/// shake. AttackParam copies it into a hit.
/// </summary>
[System.Serializable]
public class AnimaPoint
{
    /// <summary>
    /// Index of this point's "a,b" pair in a skill's damage string.
    /// </summary>
    public int nodeId;
    /// <summary>
    /// Damage is attack * AttackArgument + Value.
    /// </summary>
    public float AttackArgument;
    public float Value;
    public bool isPercentDamage;
    public float percentDamage;
    public bool isSkill;
    /// <summary>
    /// z pushes along the attacker's facing and y lifts.
    /// </summary>
    public Vector3 force;
    public bool isForceAround;
    public bool isBound;
    public float damageR;
    public bool isAttackRound;
    public float attackBuffRate;
    public AttackBuff attackbuff;
    public HurtType hurtType;
    public HurtEffectType hurtEffectType;
    public int hurtEffectI;
    public PlayerHitAudioClip hitACType;
    /// <summary>
    /// Set from hitACType by the owner's Awake where it has one.
    /// </summary>
    public AudioClip hitAC;
    public bool IsCameraShake;
    [VisibilityWithBool("IsCameraShake", true)]
    public CameraShakeType cameraShakeType;
    [VisibilityWithBool("IsCameraShake", true)]
    public float shakeNowStrength;
    [VisibilityWithBool("IsCameraShake", true)]
    public float nowAttenuation;
    [VisibilityWithBool("IsCameraShake", true)]
    public float nowMinStrehgth;
    [VisibilityWithBool("IsCameraShake", true)]
    public float durtion;
}
