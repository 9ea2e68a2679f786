/*
 * Advances the particle system by unscaled delta time whenever Time.timeScale is not 1, and
 * restarts normal playback once the scale returns to 1.
 */
using UnityEngine;
public class ParticleIgnoreTimeScale : MonoBehaviour
{
	private ParticleSystem myPS;
	bool curIsSimulate;
	void Awake()
	{
		myPS = GetComponent<ParticleSystem>();
	}

	void Update()
	{
		if (Time.timeScale == 1)
		{
			if (curIsSimulate)
			{
				myPS.Play();
				curIsSimulate = false;
			}
		}
		else
		{
			curIsSimulate = true;
			myPS.Simulate(Time.unscaledDeltaTime, true, false);
		}
	}
}
