/*
 * Plays the character experience result sequence. Awake starts the "AnimationActivate" state and
 * calls Setup with the before-level and before-power values from the scene loader intent. Setup
 * compares those values with the current user character to fill the texts and gauge and to set the
 * animator's isLevelUp parameter. Public handlers then advance the states, toggle the character
 * scene UI on fade, and flag the end of the sequence. Update acts on that flag by going back a
 * scene.
 */
using CLViews;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class STCharacterExpSceneView : MonoBehaviour
{
	[SerializeField] CLTextView _beforeLevelText;
	[SerializeField] CLTextView _afterLevelText;
	[SerializeField] CLImageView _levelUpArrowImage;
	[SerializeField] CLImageView _levelUpTextImage;
	[SerializeField] CLUIParticleSystemView _levelUpParticle;
	[SerializeField] CLTextView _beforePowerText;
	[SerializeField] CLTextView _afterPowerText;
	[SerializeField] CLImageView _powerUpArrowImage;
	[SerializeField] STUserExpGaugeView _expGaugeView;
	[SerializeField] CLButtonView _nextButton;
	[SerializeField] SpriteRenderer _characterImageSprite;
    [SerializeField] Sprite[] _characterSprites;
	[SerializeField] STCharacterView _characterUIView;

    Animator _animator;

	int _beforeLevel;
	int _afterLevel;
	int _beforePower;
	int _afterPower;
	bool _isLevelUp;
	bool _isAnimationFinish;

    void Awake()
    {
        _animator = GetComponent<Animator>();
        // The state is started before Setup runs, so the isLevelUp parameter is set while
        // "AnimationActivate" is already playing.
        _animator.Play("AnimationActivate", 0, 0.0f);

        STIntent intent = SingletonMonoBehaviour<STSceneLoader>.Instance.intent;
        Setup(intent.GetInt(IntentConstants.BEFORE_LEVEL), intent.GetInt(IntentConstants.BEFORE_POWER));
    }

	public void Setup(int beforeLevel, int beforePower)
	{
        _beforeLevel = beforeLevel;
		_beforePower = beforePower;
		
		STUserCharacter userCharacterModel =  STModelManager<STCharacterManager>.instance.GetCurrentUserCharacter();
		
		// The after values come from the character as currently stored; only the before values
		// come from the caller.
		_afterLevel = userCharacterModel.level;
		_afterPower = userCharacterModel.GetTotalPower();
		
		_characterImageSprite.sprite = STModelManager<STCharacterMaster>.instance.FindCharacterById(userCharacterModel.characterId).image;
        _characterUIView.Setup((CharacterType)userCharacterModel.characterId);

        _beforeLevelText.SetText(_beforeLevel.ToString());
        _afterLevelText.SetText(_afterLevel.ToString());
        _beforePowerText.SetText(_beforePower.ToString());
		_afterPowerText.SetText(_afterPower.ToString());

		_expGaugeView.Setup(userCharacterModel.exp, userCharacterModel.GetMaxExp());
		// Hides the root UI for the duration; OnFadeOut turns it back on.
		SingletonMonoBehaviour<STRootSceneManager>.Instance.SetUIVisible(false, false);

		// Only a higher level counts: 4 to 5 is a level-up, while 5 to 5 is not, even if power
		// rose.
		_isLevelUp = _beforeLevel < _afterLevel;   
        Debug.Log("[isLevelUp] " + _beforeLevel + " -> " + _afterLevel);
        _animator.SetBool("isLevelUp", _isLevelUp);
		if (!_isLevelUp)
		{
			// Without a level-up, both after values are recolored white.
			_afterLevelText.text.color = Color.white;
			_afterPowerText.text.color = Color.white;
		}
    }

    //Animationのなかから呼ばれます
    public void OnNextButtonClicked()
    {
        // The button is disabled on every click, including in unhandled states. Only
        // OnEffectAnimationFinished enables it again.
        _nextButton.SetEnable(false);

        AnimatorStateInfo animeInfo = _animator.GetCurrentAnimatorStateInfo(0);

        // The states step in order: "AnimationActivate" goes to "ShowParam" or
        // "ShowParamWithLevelUp", which go to the matching finish state. A click in any other
        // state only disables the button.
        if (animeInfo.IsName("AnimationActivate"))
        {
            STMusicPlayer.Instance.StopSe();
            _animator.Play(_isLevelUp ? "ShowParamWithLevelUp" : "ShowParam");
        }
        else if (animeInfo.IsName("ShowParam"))
        {
            GetComponent<Animator>().Play("AnimationFinish");
        }
		else if (animeInfo.IsName("ShowParamWithLevelUp"))
		{
			GetComponent<Animator>().Play("AnimationFinishWithLevelUp");
		}
    }

	public void OnShowParamStart()
	{
		// Removes the object found by this name, if present, when the parameters start showing.
		GameObject emitObj = GameObject.Find("SlashEmitter_Recycle");
		if (emitObj)
		{
			Destroy(emitObj);
		}
	}
	
	public void OnAfterParamShown()
	{
		_levelUpArrowImage.GetComponent<SimpleAnimation>().Play("Show");
		_powerUpArrowImage.GetComponent<SimpleAnimation>().Play("Show");
		_levelUpTextImage.GetComponent<SimpleAnimation>().Play("Show");
        _levelUpParticle.enabled = true;
        STMusicPlayer.Instance.PlaySe(ResourceNameConstants.SE_CHARACTER_LEVEL_UP_FLARE);
	}

	public void OnFadeIn()
	{
		SingletonMonoBehaviour<STCharacterSceneController>.Instance.SetCharacterSceneUIVisible(false);
        STMusicPlayer.Instance.PlaySe(ResourceNameConstants.SE_CHARACTER_LEVEL_UP);
    }

	public void OnFadeOut()
	{
		SingletonMonoBehaviour<STCharacterSceneController>.Instance.SetCharacterSceneUIVisible(true);
		// After fading out, the character scene is set up again so it reflects the updated
		// character.
		SingletonMonoBehaviour<STCharacterSceneController>.Instance.Setup();
		SingletonMonoBehaviour<STRootSceneManager>.Instance.SetUIVisible(true, false);
	}
	
	public void OnEffectAnimationFinished()
	{
		_nextButton.SetEnable(true);
	}
	
	public void OnAnimationFinished()
	{
		// Stops the animator and leaves the scene change to Update on a later frame.
		GetComponent<Animator>().enabled = false;
		_isAnimationFinish = true;
	}

    void Update()
    {
        if (_isAnimationFinish)
        {
            // The flag is cleared first, so BackScene is called once.
            _isAnimationFinish = false;
            SingletonMonoBehaviour<STSceneLoader>.Instance.BackScene();
        }
    }
}
