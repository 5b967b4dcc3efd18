/*
 * Keeps the particle system advancing on unscaled time whenever the time scale drops below 0.01.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour 
{
	void Update () 
	{
		if (Time.timeScale < 0.01f)
		{
            gameObject.GetComponent<ParticleSystem>().Simulate(Time.unscaledDeltaTime, true, false);
		}
	}
}
