/*
 * Restarts a set of Particle Playground systems one after another, one per frame, and stops their
 * emission all at once.
 */
using UnityEngine;
using System.Collections;
using ParticlePlayground;

/// <summary>スワイプ時のエフェクトを発行する</summary>
public class SwipeNoteParticleController : MonoBehaviour {

	[SerializeField] PlaygroundParticlesC[] m_particles;
	
	public void PlayParticles(){
		StartCoroutine ("PlayParticlesCoroutine");
	}

	private IEnumerator PlayParticlesCoroutine(){
		//エフェクトがすでに発行されていたら、強制的に非表示に戻す
		//エフェクトは１フレーム後に再開する
		for (int i = 0; i < m_particles.Length; i++) {
			m_particles[i].gameObject.SetActive(false);
			yield return null;
			m_particles[i].gameObject.SetActive(true);
			m_particles[i].emit = true;
		}
	}
	
	public void StopParticles(){
		for (int i = 0; i < m_particles.Length; i++) {
			m_particles[i].emit = false;
		}
	}
}
