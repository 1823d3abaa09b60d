// Part of the stand-in for the Unity engine: ParticleSystem (play state, emitted count, the emission module); nothing is simulated or drawn.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool playing, paused, emissionEnabled = true, looping = true;
		int count;

		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
		}

		public EmissionModule emission { get { return new EmissionModule(this); } }
		[Obsolete] public bool loop { get { return looping; } set { looping = value; } }
		public bool isPlaying { get { return playing && !paused; } }
		public int particleCount { get { return count; } }

		// Like the engine, these act on the child systems too.
		ParticleSystem[] Tree() { return GetComponentsInChildren<ParticleSystem>(); }
		public void Play() { foreach (var p in Tree()) { p.playing = true; p.paused = false; } }
		public void Stop() { foreach (var p in Tree()) { p.playing = false; p.paused = false; } }
		public void Pause() { foreach (var p in Tree()) if (p.playing) p.paused = true; }
		public void Clear() { foreach (var p in Tree()) p.count = 0; }
		public void Emit(int count) { this.count += Math.Max(0, count); }
	}
}
