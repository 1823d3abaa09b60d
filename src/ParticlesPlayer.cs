/*
 * Drives a particle system, either as one-off bursts of a set count or as looping emission that is
 * started and stopped on demand.
 */
using UnityEngine;

public class ParticlesPlayer : MonoBehaviour {

	public ParticleSystem particles;

	public void ShowParticles(int count = 10) {
		particles.Emit(count);
	}

	public void StartContinuousEmission () {
		particles.loop = true;
		particles.Play();
	}

	public void StopEmission () {
		particles.loop = false;
		particles.Stop();
	}
}
