// Stand-in for Particle Playground (PlaygroundParticlesC, ManipulatorPropertyC): nothing is simulated or drawn; it keeps its emit and loop settings.
using System;
using UnityEngine;

namespace ParticlePlayground
{
	public class PlaygroundParticlesC : MonoBehaviour
	{
		public bool emit = true;
		public bool loop = true;
		public bool applyParticleMask;

		private ParticleSystemRenderer _renderer;

		public ParticleSystemRenderer particleSystemRenderer
		{
			get
			{
				if (_renderer == null) _renderer = GetComponent<ParticleSystemRenderer>() ?? gameObject.AddComponent<ParticleSystemRenderer>();
				return _renderer;
			}
		}
	}

	[Serializable]
	public class ManipulatorPropertyC { }
}
