using UnityEngine;

/// <summary>
/// ListSceneParticleManager
/// </summary> 
public class ListSceneParticleManager : MonoBehaviour
{
    /// <summary>
    /// The background particle.
    /// </summary>
    [SerializeField] private ParticlePlayground.PlaygroundParticlesC m_backgroundParticle = null;
    /// <summary>
    /// The play panel background particle.
    /// </summary>
    [SerializeField] private ParticlePlayground.PlaygroundParticlesC m_playPanelBackgroundParticle = null;
    /// <summary>
    /// The stats panel particles.
    /// </summary>
    [SerializeField] private ParticlePlayground.PlaygroundParticlesC[] m_statsPanelParticles = null;
    /// <summary>
    /// The all perfect particle.
    /// </summary>
    [SerializeField] private ParticlePlayground.PlaygroundParticlesC m_allPerfectParticle = null;

    /// <summary>
    /// Set by the latest Awake and cleared on destroy; callers use it without a null check, so it
    /// must exist while the list scene runs.
    /// </summary>
    public static ListSceneParticleManager s_instance;

    /// <summary>
    /// Awake method.
    /// </summary>
    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        s_instance = null;
    }

    /// <summary>
    /// Plaies the back ground particle.
    /// </summary>
    public void PlayBackGroundParticle(bool emit)
    {
        PlayParticle(m_backgroundParticle, emit);
    }

    /// <summary>
    /// Plaies the play panel particle.
    /// </summary>
    public void PlayPlayPanelParticle(bool emit)
    {
        PlayParticle(m_playPanelBackgroundParticle, emit);
    }

    /// <summary>
    /// Plaies the stats panel particles.
    /// </summary>
    public void PlayStatsPanelParticles(bool emit)
    {
        int size = m_statsPanelParticles.Length;

        for(int i = 0; i < size; i++)
        {
            PlayParticle(m_statsPanelParticles[i], emit);
        }
    }

    /// <summary>
    /// Like the one-argument overload, but also sets whether each stats particle loops.
    /// </summary>
    public void PlayStatsPanelParticles(bool emit, bool loop)
    {
        int size = m_statsPanelParticles.Length;

        for (int i = 0; i < size; i++)
        {
            PlayParticle(m_statsPanelParticles[i], emit, loop);
        }
    }

    /// <summary>
    /// Plaies the perfect particle.
    /// </summary>
    public void PlayAllPerfectParticle(bool emit)
    {
        PlayParticle(m_allPerfectParticle, emit);
    }

    /// <summary>
    /// Plaies the particle.
    /// </summary>
    private void PlayParticle(ParticlePlayground.PlaygroundParticlesC particle, bool emit)
    {
        // Only the emit flag changes; particles already emitted are left to finish.
        particle.emit = emit;
    }

    private void PlayParticle(ParticlePlayground.PlaygroundParticlesC particle, bool emit, bool loop)
    {
        particle.emit = emit;
        particle.loop = loop;
    }

    /// <summary>
    /// Plaies the perfect particle.
    /// </summary>
    public void PlayAllPerfectParticle()
    {
        // Starts the all-perfect effect only when the user score for the selected music at the
        // current difficulty is all perfect; it never stops it. A missing score or user score
        // throws here.
        Score score = ListSceneManager.s_instance.selectMusic.GetScoreData(DataManager.difficultyType);
        UserScore userscore = UserScore.GetDataWithScoreId(score.id);

        if(userscore.isAllPerfect)
        {
            s_instance.PlayAllPerfectParticle(true);
        }
    }
}
