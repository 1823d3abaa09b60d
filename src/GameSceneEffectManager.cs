/*
 * Pools and plays the visual feedback for judged notes: tap, double, hold, flick and scratch
 * animations, Perfect-only particles, judge text, combo pulses, round-number combo effects and
 * background stars. Start builds fixed-size pools of prefab instances under one parent object. A
 * coroutine then prepares the hold-effect pool and moves objects back to the origin after the
 * intro delay. Each Play method takes the next pool entry in rotation, places it at the lane
 * position from GameSceneConstants with z forced to 0, and restarts the animator state picked by
 * judge type. The global effect setting gates the work: None skips note effects, and HIGH adds
 * particles and background stars.
 */
using System.Collections;
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using BestHTTP;

public class GameSceneEffectManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy; other managers reach the effects through it.
    /// </summary>
    public static GameSceneEffectManager s_instance;

    private Animator[] m_doublePerfectFlareEffects;

    [SerializeField]
    private SpriteRenderer m_judgeTextSpriteRenderer;

    /// <summary>
    /// Indexed by judge type 0 to 2 in PlayJudgeTextAnimation.
    /// </summary>
    public Sprite[] m_judgeTextSprites;

    [SerializeField]
    private TweenAlpha m_comboCountUpEffectAnimation;

    [SerializeField]
    private GameObject m_uiRootGameObject;

    [SerializeField]
    private GameObject m_holdNoteGuidEffect;

    private GameObject[] m_holdNoteGuidEffects;

    private int m_holdNoteGuidEffectArrayNum;

    private enum EffectType
    {
        SINGLE,
        DOUBLE,
        HOLD,
        FLICK,
        PARTICLE,
        ROUNDNUMBERGUIDEFFECT,
        FLICKNOTEPARTICLEEFFECT,
    }

    [SerializeField]
    private GameObject m_singleNoteEffect;

    /// <summary>
    /// Pool of single-tap animators. Its length also sets how many entries every other animator and
    /// particle pool fills, so it must be built before them.
    /// </summary>
    private Animator[] m_singlePerfectEffects;

    /// <summary>
    /// Cursor into the single-tap pool. It is incremented before use, so the first effect played is
    /// element 1, not element 0.
    /// </summary>
    private int m_singlehNoteEffectArrayNum;



    /// <summary>
    /// Swapped onto every single-tap animator when a non-default note skin is chosen.
    /// </summary>
    [SerializeField]
    private AnimatorOverrideController s_singleNoteOtherAnimatorController;


    [SerializeField]
    private GameObject m_doubleNoteEffect;

    private Animator[] m_doublePerfectEffects;

    private int m_doubleNoteEffectArrayNum;

    [SerializeField]
    private GameObject m_holdNoteTapEffect;

    private Animator[] m_holdPerfectEffects;

    private int m_holdNoteTapEffectArrayNum;
    

    [SerializeField]
    private GameObject m_flickNoteEffect;

    private Animator[] m_flickPerfectEffects;

    private int m_flickNoteEffectArrayNum;

    [SerializeField]
    private GameObject m_holdNoteEffect;

    /// <summary>
    /// Sized to 6 in Start, filled in CacheEffects and handed out by GetHoldEffect.
    /// </summary>
    private GameObject[] m_holdNoteEffects;

    private int m_holdNoteEffectArrayNum;

    [SerializeField]
    private GameObject m_scratchNoteEffect;

    private Animator[] m_scratchNotePerfectEffects;

    private int m_scratchNoteEffectArrayNum;

    [SerializeField]
    private GameObject m_particleEffect;

    private ParticleSystem[] m_particleEffects;

    private int m_particleEffectArrayNum;

    [SerializeField]
    private GameObject m_flickParticleEffect;

    private ParticleSystem[] m_flickParticleEffects;

    private int m_flickparticleEffectArrayNum;

    public GameObject m_roundNumberAnimationGameObject;

    [SerializeField]
    private Sprite[] m_comboEffectNumberSprites = new Sprite[GameSceneConstants.roundNumEffectArrayNum];


    [SerializeField]
    private GameObject m_backGroundParticleParent;

    private GameObject noteEffectParent;

    /// <summary>
    /// State hashes for Perfect, Great and Miss, indexed by judgeType in every Play method.
    /// </summary>
    private int[] EffectAnimatiorBaseName;

    void Awake()
    {
        s_instance = this;
    }

    void Start()
    {
        // Background stars are switched on first and depend only on the effect setting.
        StartBackGroundParticles();
        // The parent must exist before SetAnimators, because every pooled instance is reparented
        // under it.
        noteEffectParent = new GameObject("NoteEffectParent");
        m_holdNoteEffects = new GameObject[6];
        m_holdNoteGuidEffects = new GameObject[6];
        // Hashes are filled here, before any Play call can index them.
        SetEffectAnimatorBaseNames();
        SetAnimators();
        StartCoroutine("CacheEffects");
    }

    void SetEffectAnimatorBaseNames()
    {
        EffectAnimatiorBaseName = new int[3];
        EffectAnimatiorBaseName[0] = Animator.StringToHash("BaseAnimationEffectPerfect");
        EffectAnimatiorBaseName[1] = Animator.StringToHash("BaseAnimationEffectGreat");
        EffectAnimatiorBaseName[2] = Animator.StringToHash("BaseAnimationEffectMiss");
    }


    void SetAnimators()
    {
        // Built first: on this call the ref parameter is m_singlePerfectEffects itself, so the
        // loop below reads the array it has just allocated.
        SetEffectArray(ref m_singlePerfectEffects, m_singleNoteEffect);
        // Runs after the single pool exists, because it iterates it.
        SettingsSingleNoteEffectBySkinType();
        SetEffectArray(ref m_doublePerfectEffects, m_doubleNoteEffect);
        SetEffectArray(ref m_holdPerfectEffects, m_holdNoteTapEffect);
        SetEffectArray(ref m_flickPerfectEffects, m_flickNoteEffect);

        SetParticleArray(ref m_flickParticleEffects, m_flickParticleEffect);
        SetEffectArray(ref m_scratchNotePerfectEffects, m_scratchNoteEffect);

        SetParticleArray(ref m_particleEffects, m_particleEffect);
    }

    void SetEffectArray(ref Animator[] animators, GameObject effectPrefab)
    {
        animators = new Animator[GameSceneConstants.noteEffectArrayLength];
        // The loop bound is the single pool's length, not the new array's, so both stay
        // noteEffectArrayLength long only while that pool is created first.
        for (int i = 0; i < m_singlePerfectEffects.Length; i++)
        {
            animators[i] = Instantiate(effectPrefab).GetComponent<Animator>();
            animators[i].transform.parent = noteEffectParent.transform;
        }
    }

    void SetParticleArray(ref ParticleSystem[] particles, GameObject effectPrefab)
    {
        particles = new ParticleSystem[GameSceneConstants.noteEffectArrayLength];
        for (int i = 0; i < m_singlePerfectEffects.Length; i++)
        {
            // The pooled ParticleSystem is on the prefab's first child; the clone's root is its
            // parent, which is what gets reparented and later positioned.
            particles[i] = Instantiate(effectPrefab).transform.GetChild(0).GetComponent<ParticleSystem>();
            particles[i].transform.parent.transform.parent = noteEffectParent.transform;
        }
    }

    private void SettingsSingleNoteEffectBySkinType()
    {
        // The tutorial keeps the default controller whatever skin is set.
        if (FadeSceneManager.s_instance.loadSceneName == SceneNameConstants.TUTORIAL_SCENE) return;
        if (DataManager.noteSkinType != DataManager.NoteSkinType.DEFAULT)
        {
            for (int i = 0; i < m_singlePerfectEffects.Length; i++)
            {
                // A non-default skin replaces the controller on every pooled single-tap animator.
                m_singlePerfectEffects[i].GetComponent<Animator>().runtimeAnimatorController = s_singleNoteOtherAnimatorController;
            }
        }
    }



    IEnumerator CacheEffects()
    {
        //ローディング時にエフェクト始動しないように
        m_holdNoteEffect.transform.GetChild(1).gameObject.SetActive (false);

        if (m_roundNumberAnimationGameObject != null)
        {
            // Plays once with score 50 and sprite slot 0 while loading; the object is moved to the
            // origin after the wait below.
            PlayRoundNumberAnimation(50, 0);
        }
        // Emission is switched off on the prefab itself before cloning, so all 6 copies start
        // without emitting.
        Transform effectParticle = m_holdNoteEffect.transform.GetChild(0);
        for (int i = 0; i < effectParticle.childCount; i++)
        {
            ParticleSystem.EmissionModule emission = effectParticle.GetChild(i).GetComponent<ParticleSystem>().emission;
            emission.enabled = false;
        }

        for (int i = 0; i < m_holdNoteEffects.Length; i++)
        {
            m_holdNoteEffects[i] = Instantiate(m_holdNoteEffect);
            m_holdNoteEffects[i].transform.parent = noteEffectParent.transform;
        }

        //エフェクトの初期化
        yield return new WaitForSeconds(GameSceneConstants.startMusicDelayTime - GameSceneConstants.gamesceneStartUIAnimationTime);
        // Runs after startMusicDelayTime minus gamesceneStartUIAnimationTime, putting this manager
        // and the round-number object at the origin.
        gameObject.transform.position = new Vector3(0, 0, 0);
        if (m_roundNumberAnimationGameObject != null)
        {
            m_roundNumberAnimationGameObject.transform.position = Vector3.zero;
        }
    }


    public void PlaySingleEffect(int judgeType, int guidPosition)
    {
        if (DataManager.effectType == DataManager.EffectType.None) return;
        Animator effect = GetSingleNoteEffect();
        Vector3 effectPos = (GameSceneConstants.notePositions[guidPosition]);
        effectPos.z = 0;
        effect.transform.position = effectPos;
        effect.transform.localEulerAngles = GameSceneConstants.noteRotations[guidPosition];
        // The animator is enabled, then played on layer 0 at normalized time 0, so a pooled effect
        // still mid-animation restarts from its start. Example: judgeType 1 plays the Great state.
        effect.enabled = true;
        effect.Play(EffectAnimatiorBaseName[judgeType], 0, 0f);
        if (DataManager.effectType == DataManager.EffectType.HIGH)
        {
            // Only Perfect (0) adds a particle burst, and only with HIGH effects.
            switch (judgeType)
            {
                case 0:
                    PlaySingleNoteParticleEffect(guidPosition);
                    break;
            }
        }
    }

    void PlaySingleNoteParticleEffect(int guidPos)
    {
        ParticleSystem p = GetSingleNoteParticleEffect();
        // The particle is a child, so position and rotation go on its parent.
        GameObject effectParent = p.gameObject.transform.parent.gameObject;
        Vector3 effectPos = (GameSceneConstants.notePositions[guidPos]);
        effectPos.z = 0;
        effectParent.transform.position = effectPos;
        effectParent.transform.localEulerAngles = GameSceneConstants.noteRotations[guidPos];
        p.Play();
    }

    public void PlayScratchEffect(int judgeType, int guidPosition)
    {
        if (DataManager.effectType == DataManager.EffectType.None) return;
        Animator effect = GetScratchNoteEffect();
        Vector3 effectPos = (GameSceneConstants.notePositions[guidPosition]);
        effectPos.z = 0;
        effect.transform.position = effectPos;
        effect.transform.localEulerAngles = GameSceneConstants.noteRotations[guidPosition];
        effect.enabled = true;
        effect.Play(EffectAnimatiorBaseName[judgeType], 0, 0f);
    }

    public void PlayDoubleNoteEffect(int judgeType, int guidPosition)
    {
        if (DataManager.effectType == DataManager.EffectType.None) return;
        Animator effect = GetDoubleNoteEffect();
        Vector3 effectPos = (GameSceneConstants.notePositions[guidPosition]);
        effectPos.z = 0;
        effect.transform.position = effectPos;
        effect.transform.localEulerAngles = GameSceneConstants.noteRotations[guidPosition];
        effect.enabled = true;
        effect.Play(EffectAnimatiorBaseName[judgeType], 0, 0f);
    }

    public void PlayHoldEffect(int judgeType, int guidPosition)
    {
        if (DataManager.effectType == DataManager.EffectType.None) return;
        Animator effect = GetHoldNoteTapEffect();
        Vector3 effectPos = (GameSceneConstants.notePositions[guidPosition]);
        effectPos.z = 0;
        effect.transform.position = effectPos;
        effect.transform.localEulerAngles = GameSceneConstants.noteRotations[guidPosition];
        effect.enabled = true;
        effect.Play(EffectAnimatiorBaseName[judgeType], 0, 0f);
    }

    public GameObject GetHoldEffect()
    {
        // Rotates through the pool: with 6 entries calls return indices 1, 2, 3, 4, 5, 0, so a
        // seventh call hands back the same object as the first.
        m_holdNoteEffectArrayNum++;
        if (m_holdNoteEffectArrayNum >= m_holdNoteEffects.Length)
        {
            m_holdNoteEffectArrayNum = 0;
        }
        // Activated before returning, so the caller gets a visible object.
        m_holdNoteEffects[m_holdNoteEffectArrayNum].SetActive(true);
        return m_holdNoteEffects[m_holdNoteEffectArrayNum];
    }

    Animator GetSingleNoteEffect()
    {
        m_singlehNoteEffectArrayNum++;
        // Wraps with modulo: with a pool of 10, cursor 9 becomes 10, then 0.
        m_singlehNoteEffectArrayNum = m_singlehNoteEffectArrayNum % m_singlePerfectEffects.Length;
        return m_singlePerfectEffects[m_singlehNoteEffectArrayNum];
    }

    ParticleSystem GetSingleNoteParticleEffect()
    {
        m_particleEffectArrayNum++;
        m_particleEffectArrayNum = m_particleEffectArrayNum % m_particleEffects.Length;
        return m_particleEffects[m_particleEffectArrayNum];
    }

    Animator GetHoldNoteTapEffect()
    {
        m_holdNoteTapEffectArrayNum++;
        m_holdNoteTapEffectArrayNum = m_holdNoteTapEffectArrayNum % m_holdPerfectEffects.Length;
        return m_holdPerfectEffects[m_holdNoteTapEffectArrayNum];
    }

    Animator GetDoubleNoteEffect()
    {
        m_doubleNoteEffectArrayNum++;
        m_doubleNoteEffectArrayNum = m_doubleNoteEffectArrayNum % m_doublePerfectEffects.Length;
        return m_doublePerfectEffects[m_doubleNoteEffectArrayNum];
    }

    Animator GetFlickNoteEffect()
    {
        m_flickNoteEffectArrayNum++;
        m_flickNoteEffectArrayNum = m_flickNoteEffectArrayNum % m_flickPerfectEffects.Length;
        return m_flickPerfectEffects[m_flickNoteEffectArrayNum];
    }

    ParticleSystem GetFlickPartcleEffect()
    {
        m_flickparticleEffectArrayNum++;
        m_flickparticleEffectArrayNum = m_flickparticleEffectArrayNum % m_flickParticleEffects.Length;
        return m_flickParticleEffects[m_flickparticleEffectArrayNum];

    }

    Animator GetScratchNoteEffect()
    {
        m_scratchNoteEffectArrayNum++;
        m_scratchNoteEffectArrayNum = m_scratchNoteEffectArrayNum % m_scratchNotePerfectEffects.Length;
        return m_scratchNotePerfectEffects[m_scratchNoteEffectArrayNum];
    }

    public void PlayJudgeTextAnimation(int judgeType)
    {
        // Type 3 shows no text; sprites are provided for 0 to 2.
        if (judgeType == 3) return;
        m_judgeTextSpriteRenderer.sprite = m_judgeTextSprites[judgeType];
        TweenAlpha animation = m_judgeTextSpriteRenderer.GetComponent<TweenAlpha>();
        // Resetting before enabling restarts the fade on every judgment, even if the previous one
        // is still running.
        animation.ResetToBeginning();
        animation.enabled = true;
    }

    public void PlayComboCountUpEffect()
    {
        // No pulse for combos of 0 or 1.
        if (GameSceneScoreManager.s_instance.m_currentCombo >= 2)
        {
            m_comboCountUpEffectAnimation.ResetToBeginning();
            m_comboCountUpEffectAnimation.enabled = true;
        }
    }

    void StartBackGroundParticles()
    {
        if (DataManager.effectType == DataManager.EffectType.HIGH)
        {
            m_backGroundParticleParent.SetActive(true);
        }
    }

    public void StopBackGroundParticles()
    {
        // StartBackGroundParticles turns the stars on only for HIGH, so other settings have
        // nothing to stop.
        if (DataManager.effectType != DataManager.EffectType.HIGH) return;
        ParticleSystem rightParticle = m_backGroundParticleParent.transform.FindChild("BackgroundStarsRight").GetComponent<ParticleSystem>();
        ParticleSystem leftParticle = m_backGroundParticleParent.transform.FindChild("BackgroundStarsLeft").GetComponent<ParticleSystem>();

        ParticleSystem.EmissionModule leftEmission = leftParticle.emission;
        ParticleSystem.EmissionModule rightEmission = rightParticle.emission;
        // Turning emission off stops new stars while those already alive finish their lifetime.
        leftEmission.enabled = false;
        rightEmission.enabled = false;
    }

    public void PlayRoundNumberAnimation(int score, int arrayNum)
    {
        if (DataManager.effectType == DataManager.EffectType.None) return;
        // arrayNum selects the number sprite from m_comboEffectNumberSprites, which holds
        // roundNumEffectArrayNum entries.
        m_roundNumberAnimationGameObject.GetComponent<RoundNumberComboEffectController>().PlayRoundNumberComboEffectController(score, m_comboEffectNumberSprites[arrayNum]);
    }

    public void PlayFlickNoteEffect(int judgeType, int positionNum, int flickDirectionType)
    {
        if (DataManager.effectType == DataManager.EffectType.None) return;
        Animator effect = GetFlickNoteEffect();
        Vector3 effectPos = (GameSceneConstants.notePositions[positionNum]);
        effectPos.z = 0;
        effect.transform.position = effectPos;
        // Flick effects skip noteRotations; their rotation comes from RotateFlickNote after
        // playback starts.
        effect.enabled = true;
        effect.Play(EffectAnimatiorBaseName[judgeType], 0, 0f);
        RotateFlickNote(effect.gameObject, flickDirectionType);
        if (DataManager.effectType == DataManager.EffectType.HIGH)
        {
            // The Perfect-only check sits inside the HIGH branch, so particles need both
            // conditions.
            if (judgeType != 0) return;
            PlayFlickNoteParticleEffect(judgeType, positionNum, flickDirectionType);
        }
    }

    void PlayFlickNoteParticleEffect(int judgeType, int positionNum, int flickDirectionType)
    {
        ParticleSystem effect = GetFlickPartcleEffect();
        GameObject parentObj = effect.gameObject.transform.parent.gameObject;
        Vector3 effectPos = (GameSceneConstants.notePositions[positionNum]);
        effectPos.z = 0;
        parentObj.transform.position = effectPos;
        effect.Play();
        RotateFlickNote(parentObj.gameObject, flickDirectionType);
    }

    void RotateFlickNote(GameObject obj, int flickDirectionType)
    {
        // 0 means right; any other value uses the left rotation.
        if (flickDirectionType == 0)
        {
            obj.transform.rotation = Quaternion.Euler(GameSceneConstants.s_flickNoteEffectDirrectionRight);
        }
        else
        {
            obj.transform.rotation = Quaternion.Euler(GameSceneConstants.s_flickNoteEffectDirrectionLeft);
        }
    }

    void OnDestroy()
    {
        // Clearing the static stops later callers from reaching a destroyed manager.
        s_instance = null;
        m_singlePerfectEffects = null;
        m_doublePerfectFlareEffects = null;
        m_holdNoteEffect = null;
        m_judgeTextSpriteRenderer = null;
        m_judgeTextSprites = null;
        m_comboCountUpEffectAnimation = null;
        m_uiRootGameObject = null;
        m_holdNoteGuidEffect = null;
        m_holdNoteGuidEffects = null;
        m_holdNoteEffects = null;
        m_roundNumberAnimationGameObject = null;
        m_scratchNoteEffect = null;
        m_comboEffectNumberSprites = null;
    }
}
