/*
 * Holds a particle manipulator reference and a coroutine. The coroutine waits ten seconds, then
 * sums Time.deltaTime into a local counter until it exceeds three.
 */
using UnityEngine;
using ParticlePlayground;
using System.Collections;

// エフェクトに付いてるコンポーネント　もう使われない
public class ParticleBehaviourManager : MonoBehaviour 
{
    public ManipulatorPropertyC particle;
    
    public IEnumerator StartParticleMove()
    {
        yield return new WaitForSeconds(10f);
        
        float particleVelocityZ = 0f;
        float deltaTime = 0f;        
        
        while(deltaTime <= 3f)
        {
            deltaTime += Time.deltaTime;            
        }
    }
}
