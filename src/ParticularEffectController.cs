/*
 * Starts and stops emission on one inspector-assigned Particle Playground system by setting its
 * emit flag.
 */
using UnityEngine;
using ParticlePlayground;

/// <summary>タップ時のエフェクトを発行する</summary>
public class ParticularEffectController : MonoBehaviour {

	[SerializeField] PlaygroundParticlesC m_particles;
	
	public void PlayParticuleAnimation(){

		m_particles.emit = true;
	}
	
	public void StopParticleAnimation(){
		
		m_particles.emit = false;
	}
}
