/*
 * Loads every note sprite for the current skin in Awake and exposes them through public arrays and
 * a static skin record for other note components to read. The skin comes from the saved skin type,
 * except in the tutorial scene, where the default skin is forced. Color-scheme and hold-effect
 * sprites load only when the skin has them; otherwise those fields keep whatever they held before.
 */
using UnityEngine;

public class NoteAnimatorManager : MonoBehaviour 
{
    public static NoteAnimatorManager s_instance;
    
    // さまざまな手段でnoteのスプライト素材が変えられる
    public static NoteSkinData.SkinData s_skinData;
    
    // ノート通常スキンのスプライト各素材
    // Single note  : game_singlenote_0 ~ 3
    public Sprite[] m_singleNoteAnimationSprites;
    
    // Single note color scheme  : game_singlenote_0 ~ 3
    public Sprite[] m_singleNoteAnimationSprites_isColorScheme;

    // Double note  : game_doublenote_0 ~ 3
    public Sprite[] m_doubleNoteAnimationSprites;
    
    // Double note color schem : game_doublenote_0 ~ 3
    public Sprite[] m_doubleNoteAnimationSprites_isColorScheme;

    // Flick note  : game_flicknote_0 ~ 5
    public Sprite[] m_flickNoteAnimationSprites;
    
    public Sprite  m_flickNoteArrowSprite;

    // Hold note arrow : game_holdnote_arroweffect_0 ~ 3
    public Sprite[] m_holdNoteArrowAnimationSprites;
    
    // Hold note game_holdnote
    public Sprite  m_holdNoteSprite;
    
    // Scratch note game_scratchnote
    public Sprite  m_scratchNoteSprite;
    
    // Loading all sprites when start this scene
    private void Awake()
    {
        // Loading happens in Awake, ahead of any Start, so Start methods in the scene can rely on
        // these sprites.
        s_instance = this;
        
        SetUpSprites();
    }

    // Set up note sprites
    private void SetUpSprites()
    {
        // Local storageに保存した現在のnoteデータを把握して
        s_skinData = NoteSkinData.s_skinDic[DataManager.noteSkinType.ToString()];
        
        // チュートリアルの時、noteのスタイルをDefault noteのスタイルにする
        if(FadeSceneManager.s_instance.loadSceneName == SceneNameConstants.TUTORIAL_SCENE)
        {
            s_skinData = NoteSkinData.s_skinDic[DataManager.NoteSkinType.DEFAULT.ToString()];
        }
        
        // These assignments overwrite whatever the Inspector set on the public fields, so the skin
        // sprites always come from the loaded sheets.
        m_singleNoteAnimationSprites = SpriteLoader.LoadSpriteSheet(s_skinData.normalNoteSpritePath, "game_singlenote_");
        m_doubleNoteAnimationSprites = SpriteLoader.LoadSpriteSheet(s_skinData.normalNoteSpritePath, "game_doublenote_");
        m_flickNoteAnimationSprites = SpriteLoader.LoadSpriteSheet(s_skinData.normalNoteSpritePath, "game_flicknote_");
        m_flickNoteArrowSprite = SpriteLoader.LoadSpriteInSpriteSheet(s_skinData.normalNoteSpritePath, "game_flick_arrow");
        m_holdNoteSprite = SpriteLoader.LoadSpriteInSpriteSheet(s_skinData.normalNoteSpritePath, "game_holdnote");
        m_scratchNoteSprite = SpriteLoader.LoadSpriteInSpriteSheet(s_skinData.normalNoteSpritePath, "game_scratchnote");
        
        // Without a color scheme these two arrays are left untouched, so check hasColorScheme
        // before using them.
        if(s_skinData.hasColorScheme)
        {
            m_singleNoteAnimationSprites_isColorScheme = SpriteLoader.LoadSpriteSheet(s_skinData.colorSchemeSpritePath, "game_singlenote_");
            m_doubleNoteAnimationSprites_isColorScheme = SpriteLoader.LoadSpriteSheet(s_skinData.colorSchemeSpritePath, "game_doublenote_");
        }
        
        // Hold arrows follow the same rule: they load only when hasHoldEffect is set.
        if(s_skinData.hasHoldEffect)
        {
            m_holdNoteArrowAnimationSprites = SpriteLoader.LoadSpriteSheet(s_skinData.holdNoteEffectSpritePath, "game_holdnote_arroweffect_");
        }
    }
}
