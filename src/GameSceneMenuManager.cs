/*
 * Runs the game scene's opening and closing UI sequence and its HUD labels. Start fills the title,
 * score, combo and level labels and starts the tips fade. When the tips tween finishes, the tips
 * are destroyed, recording may start and the background animation plays, which also starts the
 * blur fade and an asset unload. OnFinishedBGResourceAnimation then reveals the UI container,
 * starts the clocks and guide lines, and enables guide effects one second later. During play, the
 * score and combo labels are refreshed from GameSceneScoreManager.
 */
using UnityEngine;
using System.Collections;

public class GameSceneMenuManager : MonoBehaviour 
{
    #region Label type
    /// <summary>
    /// These values double as indexes into m_musicDataLabels, so that array must hold at least four
    /// labels in this order.
    /// </summary>
    enum LabelType
	{
		TITLE  = 0,
		SCORE  = 1,
		COMBO  = 2,
		LEVEL  = 3,
	}
	#endregion
	
	public UILabel[]    m_musicDataLabels;
	
	public static GameSceneMenuManager s_instance;
	
    #region Property
    // 背景Resourcesのパス
    public string bgResourcesPath
    {
        get
        {
            return _bgResourcesPath;
        }
        set
        {
            _bgResourcesPath = value;
        }
    }
    
    public int bgResourcesAnimationHash
    {
        get
        {
            return _bgResourcesAnimationHash;
        }
        set
        {
            _bgResourcesAnimationHash = value;
        }
    }
    #endregion
    
    #region CustomInspector Variable
    
	[SerializeField]
	private GameObject  m_pauseContainerPrefab;
	
	[SerializeField]
	private GameObject  m_game_side_img_combobg;
	
	[SerializeField]
	private GameObject  m_descriptionNoteSpritesGameObject;
	
	private bool        canPushedMenuButtons;
	// Menu button 後に出るパーティクル
	[SerializeField]
	private GameObject  m_resumeAnimationParticleObject;
	// CanvasのUIGameObject
	[SerializeField]
	private GameObject  m_uiContainerObject;
	// ゲームシーンが筐体で立ち上がった時に動く、背景のアニメーションが入っているResourcesパス
	private string      _bgResourcesPath = GameSceneConstants.SCENE_PATH_BGRESOURCES;
	/// <summary>
	/// Animator state hash that PlayBackGroundAnimation plays on the object found at
	/// bgResourcesPath. Both can be replaced through their properties.
	/// </summary>
	private int         _bgResourcesAnimationHash = GameSceneConstants.GetBGResourcesAnimationLanotaHash;	
	
	// Main Camera
	[SerializeField]
	private GameObject  m_mainCamera;
	// Pause 中のParticle Camera
	[SerializeField]
	private GameObject  m_pauseParticleCamera;
	//　背景に置いてあるResources
	[SerializeField]
	private GameObject  m_bgResources;
	// Guid Manager 
	[SerializeField]
	private GameObject m_guidEffectManager;
    #endregion
    
    private void Awake()
    {
        s_instance = this;
    }

	private void Start()
	{
		SettingsUICountainer();
		m_game_side_img_combobg.SetActive(false);
	}
    
    // UIコンテナーへのアサイン
	private void SettingsUICountainer()
	{
		Music music    = DataManager.GetInstance().playData.music;
		Score musicScore = music.GetScoreData(DataManager.difficultyType);
		
		m_musicDataLabels[(int)LabelType.TITLE].text = music.name;
        
        m_musicDataLabels[(int)LabelType.COMBO].text = string.Empty;
		// The seven zeros match the D7 format that UpdateScoreLabel uses.
		m_musicDataLabels[(int)LabelType.SCORE].text = "0000000";
		m_musicDataLabels[(int)LabelType.LEVEL].text = Score.GetDifficulty(musicScore.difficulty) + " Level " + musicScore.level;
		
		//　ゲーム開始からチュートリアル表示の時間
		int viewTips = DataManager.GetInstance().ViewTips; // Local storageから取ってくる
		
	    // チュートリアルを表示
        GameObject tipsContainer = GameObject.Find("UI Root/TipsContainer").gameObject;
        // The container fades to alpha 0 over 1 second, starting after the 2 second delay set
        // below. Its finish drives the rest of the opening sequence.
        TweenAlpha tween = TweenAlpha.Begin(tipsContainer, 1f, 0f);
        // The tips text fades over startMusicDelayTime minus gamesceneStartUIAnimationTime minus 3
        // seconds, starting 1.25 seconds in.
        TweenAlpha text_tween = TweenAlpha.Begin(tipsContainer.transform.GetChild(0).gameObject, GameSceneConstants.startMusicDelayTime - GameSceneConstants.gamesceneStartUIAnimationTime - 3f, 0f);
        text_tween.delay = 1.25f;
        // 表示時間からFadeOutが始まるまでの時間
        tween.delay = 2.00f;
        tween.ignoreTimeScale = false;
        // The callback is bound by method name, so renaming CallBackFadeOutTips silently breaks
        // the sequence.
        tween.onFinished.Add(new EventDelegate(this, "CallBackFadeOutTips"));
	}
	
	// チュートリアルがフェーズアウトした時に　Start Animationが始まり
	private void CallBackFadeOutTips()
	{
	     // チュートリアルを削除
	    var tips =  GameObject.Find("UI Root/TipsContainer").gameObject;
	    Destroy(tips);
	    
	     // 録画するか
        if (DataManager.RecordFlag)
        {
            GameSceneManager.Instance.RecordStart();
        }
	    
	    // 背景のアニメーションを実行
        PlayBackGroundAnimation();
	}
	
	//　ゲーム中の時に非表示処理られるために、録画を始まるまでアニメーション開始時間をずらす
	private IEnumerator WaitForStartRecording()
	{
	    while (!Everyplay.IsRecording()) 
	    {
	        yield return null;
	    }
	    
	    PlayBackGroundAnimation();
	}
	
	// 背景のアニメーションを始まる
	public void PlayBackGroundAnimation()
	{
	    var script = GameObject.Find(bgResourcesPath).gameObject;
        script.GetComponent<Animator>().Play(bgResourcesAnimationHash);
        // Both coroutines are started by name string, so these strings must match the method
        // names.
        StartCoroutine("BlurEffectAnimation");
        
        StartCoroutine("ReleaseResource");
	}
	
	private IEnumerator BlurEffectAnimation()
	{
	    // After a 0.7 second wait, the blur Amount falls linearly from 1 to 0 over 3 seconds of
	    // level time. For example, at 1.5 seconds the rate is 0.5 and Amount is 0.5.
	    yield return new WaitForSeconds(0.7f);
	    var blurEffect = m_mainCamera.GetComponent<Colorful.GaussianBlur>();
	    float startTime = Time.timeSinceLevelLoad;
	    int animationTime = 3;
	    
	    float diff = Time.timeSinceLevelLoad - startTime;
	    
	    while(diff < animationTime)
	    {
	        diff = Time.timeSinceLevelLoad - startTime;
	        float rate = diff / animationTime;
	        blurEffect.Amount = Mathf.Lerp(1, 0, rate);
	        
	        yield return null;
	    }
	    
	    // The component is removed once the fade ends, so the blur can't run again unless it is
	    // added back.
	    Destroy(blurEffect);
	}
    
    // 背景のアニメーションが終了したら　Pauseコンテナーのアニメーションが始まる
	public void OnFinishedBGResourceAnimation()
	{
        m_uiContainerObject.GetComponent<UIWidget>().alpha = 1;
        Destroy(m_uiContainerObject.GetComponent<UIWidget>());
        m_uiContainerObject.GetComponent<Animator>().Play(GameSceneConstants.startAnimation);
        // UIの時計を動かす
		GameObject.Find(bgResourcesPath + "/game_main_bg_clockhour center").GetComponent<TweenRotation>().enabled = true;
        GameObject.Find(bgResourcesPath + "/game_main_bg_clockminiute center").GetComponent<TweenRotation>().enabled = true;
        // ガイドラインを表示してnoteを同じタイミングで動かす
        GameObject guidLine = GameObject.Find("GuidLine");
        foreach (Transform line in guidLine.transform)
        {
            line.gameObject.GetComponent<TweenAlpha>().enabled = true;
            line.gameObject.GetComponent<TweenPosition>().enabled = true;
        }
        // ガイドセルの光を表示
        Invoke("GuidEffectActive", 1.0f );
        
        // Pause becomes available only at this point in the opening sequence.
        GameSceneManager.Instance.canPushPauseButton = true;
	}

    private void GuidEffectActive()
    {
        GuidEffectManager.s_instance.OnFinishedGuidEffectAnimation();
        Debug.Log("Delay call");
    }

    // 使われていない背景のリソースを開放する
    private IEnumerator ReleaseResource()
    {
        // Waits one frame after PlayBackGroundAnimation before Resources.UnloadUnusedAssets runs.
        yield return null;
        
        Resources.UnloadUnusedAssets();
    }

    // ゲーム終了後に背景リソースを開放する
    public void ReleaseBGResource()
    {
        m_bgResources.GetComponent<OnFinishedBGResourcesAnimation>().UnloadSprites();
    }
    
    // Score表示 ラベル更新
    public void UpdateScoreLabel()
    {
        // D7 pads to seven digits, so a score of 12345 shows as 0012345.
        m_musicDataLabels[(int)LabelType.SCORE].text = GameSceneScoreManager.s_instance.GetScore().ToString("D7");
    }
    
    // Combo表示 ラベル更新
    public void UpdateComboLabel()
    {
        // A combo of 0 or 1 leaves the label empty. The background shown below is hidden again
        // only through FadeOutComboBG, which the score manager calls on a miss.
        var comboText = string.Empty;
        
        // 2コンボ以上のとき表示する
        if(GameSceneScoreManager.s_instance.m_currentCombo >= 2)
        {
            comboText = GameSceneScoreManager.s_instance.m_currentCombo.ToString();
            
            m_game_side_img_combobg.SetActive(true);
        }
        
        m_musicDataLabels[(int)LabelType.COMBO].text = comboText;        
    }
    
    // Combo表示 背景の非表示
	public void FadeOutComboBG()
	{
	    m_game_side_img_combobg.SetActive(false);
	}
	
	// 結果に遷移するとき
	public void GameFinishedAnimation()
	{
	    var containerAnimator = m_uiContainerObject.GetComponent<Animator>();
	    containerAnimator.enabled = true;
	    containerAnimator.Play(GameSceneConstants.finishedAnimation);
	    
	    GameObject guidLine = GameObject.Find("GuidLine");
        foreach (Transform line in guidLine.transform)
        {
            var alpha = line.gameObject.GetComponent<TweenAlpha>();
            alpha.enabled = true;
            // PlayReverse runs the same tweens used at the start backwards, fading and moving the
            // guide lines out.
            alpha.PlayReverse();
            var position = line.gameObject.GetComponent<TweenPosition>();
            position.enabled = true;
            position.PlayReverse();
        }
	}

    void OnDestroy()
    {
        // Clearing the static means no stale instance is reached after the scene unloads.
        s_instance = null;
        
        m_musicDataLabels = null;
        m_pauseContainerPrefab = null;
        
        m_descriptionNoteSpritesGameObject = null;
        
        m_resumeAnimationParticleObject = null;
        m_uiContainerObject = null;
    }
}
