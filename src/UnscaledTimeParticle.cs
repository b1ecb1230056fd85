/*
 * Advances the particle system by hand every frame, using unscaled time when timeScale is below
 * 0.01 so it keeps animating while the game is paused.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour {

	public ParticleSystem _particle;
	
	/// <summary>
	/// Simulates a Particle System
	/// </summary>
	void Update ()
	{
		if (Time.timeScale < 0.01f)
		{
			// if TimeScale is 0 (ie you are paused) simulate with unscaled time so you can see for example a pause menu particle animation over a frozen game else it won't be animated at all because deltaTime is 0
			_particle.Simulate(Time.unscaledDeltaTime, true, false);
		}
		else
		{
			// normal deltaTime simulation if the game is not paused
			_particle.Simulate(Time.deltaTime, true, false);
		}
	}
}
