// Part of the stand-in for the Unity engine: ParticleSystem (play state, particle count and the modules used); nothing is simulated or drawn.
using System;

namespace UnityEngine
{
	public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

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
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { return !playing && !paused; } }
		public bool isEmitting { get { return playing && !paused && emissionEnabled; } }
		public int particleCount { get { return count; } }

		ParticleSystem[] Tree(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (var p in Tree(withChildren)) { p.playing = true; p.paused = false; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
		{
			foreach (var p in Tree(withChildren)) { p.playing = false; p.paused = false; if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) p.count = 0; }
		}
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach (var p in Tree(withChildren)) if (p.playing) p.paused = true; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (var p in Tree(withChildren)) p.count = 0; }
		public void Emit(int count) { this.count += Math.Max(0, count); }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { foreach (var p in Tree(withChildren)) if (p.playing || p.count > 0) return true; return false; }
	}
}
