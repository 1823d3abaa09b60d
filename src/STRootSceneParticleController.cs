/*
 * Plays, stops and toggles ParticleSystems from an inspector array indexed by the ParticleType
 * value, so MAIN_BG uses element 0 and RANDOM_MODE_STOP uses element 1.
 */
using UnityEngine;

public class STRootSceneParticleController : MonoBehaviour
{
    public enum ParticleType
    {
        MAIN_BG = 0,
        RANDOM_MODE_STOP,

        MAX_PARTICLE_TYPE_COUNT
    }

    [SerializeField]
    private ParticleSystem[] _particles;

    public void PlayParticle(ParticleType type, bool stopAll = true)
    {
        if(stopAll)
        {
            StopAll();
        }

        // Types past the array's end return silently; any type does when the array is empty.
        if (_particles.Length <= (int)type || _particles.Length == 0)
        {
            return;
        }

        _particles[(int)type].Play();
    }

    public void SetParticleActive(ParticleType type, bool active)
    {
        if (_particles.Length <= (int)type || _particles.Length == 0)
        {
            return;
        }

        _particles[(int)type].gameObject.SetActive(active);
    }

    public void StopAll()
    {
        // Stops indices 0 and 1, the two values below MAX_PARTICLE_TYPE_COUNT.
        for(int i=0; i < (int)ParticleType.MAX_PARTICLE_TYPE_COUNT; i++)
        {
            _particles[i].Stop();
        }
    }
}
