/*
 * A timed shield that registers with the player on enable, counts ShieldContinueTm down each frame
 * and deactivates itself at zero, which unregisters it through OnDisable.
 */
using UnityEngine;
public class PetShield: MonoBehaviour
{
	public AudioClip hitAc;
	public AudioClip destroyAc;
	public GameObject hitEffectObj;
	public GameObject destroyEffectObj;
	[System.NonSerialized]
	public float curLife = 0;
	public float ShieldContinueTm = 20;
	void OnEnable ()
	{
		Player.Instance.AddShield(this);
	}

	void Update()
	{
		if(ShieldContinueTm <= 0)
		{
			gameObject.SetActive(false);
		}
		else
		{
			ShieldContinueTm -= Time.deltaTime;
		}
	}
	void OnDisable ()
	{
		Player.Instance.RemoveShield ();
	}
	public void SetPlayHitAc(bool isDestroy)
	{
	}
}
