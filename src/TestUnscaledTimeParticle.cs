/*
 * Small controls for a Particle Playground system on this object: particle masking is turned off
 * at start, and separate calls stop emission or enable its renderer.
 */
using ParticlePlayground;
using UnityEngine;

public class TestUnscaledTimeParticle : MonoBehaviour
{
	public TestUnscaledTimeParticle()
	{
	}

	private void Start()
	{
		base.GetComponent<PlaygroundParticlesC>().applyParticleMask = false;
	}

	public void ResetParticlePosition()
	{
		base.GetComponent<PlaygroundParticlesC>().emit = false;
	}

	public void RendererTrue()
	{
		base.GetComponent<PlaygroundParticlesC>().particleSystemRenderer.enabled = true;
	}
}
