/*
 * Drives the result phase that shows obtained items and animates the experience gauge through any
 * level ups. Setup stores the old and new experience and level and primes the gauge with the old
 * values. It also spawns item icons at alpha 0 and shows the gained-experience text and boost
 * multiplier. StartAnimation fades the icons in one by one, then starts the StartGaugeAnimation
 * coroutine. That coroutine fills the gauge once per level gained, with OnLevelUp as callback, and
 * then fills it to the new experience. FinishExpGaugeAnimation is the last fill's callback and is
 * public, so it can also be called directly to jump to the final state.
 */
using UnityEngine;
using UnityEngine.UI;
using CLViews;
using System.Collections;
using System.Collections.Generic;

public class STResultGotItemsPhaseView : MonoBehaviour
{
	// 時間
	private const float ITEM_ANIMATION_LENGTH = 0.2f;
	private const float GAUGE_ANIMATION_WAIT_TIME = 1.0f;

	//  外部設定
	[SerializeField] private GameObject _itemIconPrefab;
	[SerializeField] private GameObject _eventPointIconPrefab;
	[SerializeField] private CLGridLayoutView _itemList;
	[SerializeField] private STUserExpGaugeView _expGauge;
	[SerializeField] private STGaugeAnimator _gaugeAnimator;
	[SerializeField] private CLSimpleButtonView _skipButton;
	[SerializeField] private CLTextView _deltaText;

	// ブーストの倍率
	[SerializeField] private GameObject _boostMagnificationContainer;
	[SerializeField] private CLTextView _boostMagnificationText;

	/// <summary>
	/// These start at -1 and are assigned in Setup. OnLevelUp raises _currentUserLevel, and the
	/// coroutine replaces _maxExp as each level up plays.
	/// </summary>
	private int _currentUserExp = -1;
    private int _currentUserLevel = -1;
	private int _newUserExp = -1;
    private int _newUserLevel = -1;
    private int _maxExp = -1;

    /// <summary>
    /// Number of level ups still to play. OnLevelUp decrements it, and the coroutine loops while it
    /// is above zero.
    /// </summary>
    private int _levelUpCount = 0;

	// 処理が飛ばされたか
	private bool _isAnimationFinish = true;

	public void Setup(int userExp, int userLevel ,int newUserExp, int newUserLevel,int addedExp, Dictionary<int, int> gotItems)
	{
		Debug.LogFormat("STResultGotItemsPhaseView userExp = {0}, userLevel = {1}, newUserExp = {2}, newUserLevel = {3}, addedExp = {4}",userExp,userLevel,newUserExp,newUserLevel,addedExp);
		// 現在の経験値の表示
		_currentUserExp = userExp;
		_currentUserLevel = userLevel;
        _newUserExp = newUserExp;
		_newUserLevel = newUserLevel;
		// For example, going from level 5 to level 7 gives 2, so the gauge fills completely twice
		// before the final fill.
		_levelUpCount = _newUserLevel - _currentUserLevel;
		// The gauge's first maximum is the experience GetNecessaryExp returns for the old level.
		_maxExp = STModelManager<STUserMaster>.instance.GetNecessaryExp(_currentUserLevel);
		_expGauge.Setup( userExp, _maxExp);
		_expGauge.SetLevel(userLevel);

		// もらったアイテムリストを表示
		SetupItemList(gotItems);

		_deltaText.SetText("+" + addedExp.ToString());

		int boostMagnificationId = STPlayerActivityManager.instance.GetCurrentPlayerActivity().boostMagnificationId;
		// A negative boost id, a missing master entry or a magnification of exactly 1 hides the
		// multiplier container. Each case returns early.
		if ( boostMagnificationId < 0 )
		{
			_boostMagnificationContainer.SetActive(false);
			return;
		}
		STBoostMagnification boost = STModelManager<STItemMaster>.instance.FindBoostMagnificationById( boostMagnificationId );
		if ( boost == null || boost.magnification == 1 )
		{
			_boostMagnificationContainer.SetActive(false);
			return;
		}
		_boostMagnificationText.SetText("LOCALIZATION_BOOST_MAGNIFICATION", boost.magnification);
	}

	public void StartAnimation()
	{
		// This flag stays false while the sequence runs. FinishExpGaugeAnimation sets it to true,
		// and the coroutine checks it before the final fill.
		_isAnimationFinish = false;

		// アイテム表示アニメーション再生
		int lastIndex = 0;
		// Each child fades in ITEM_ANIMATION_LENGTH after the one before; with four items the last
		// fade starts at 0.6 s.
		for(int indexOfItemList = 0; indexOfItemList < _itemList.transform.childCount; indexOfItemList++)
		{
			Transform childItemContainer = _itemList.transform.GetChild(indexOfItemList);
			CLContainerView container = childItemContainer.GetComponent<CLContainerView>();
			container.PlayAnimationDelay( "FadeIn", indexOfItemList * ITEM_ANIMATION_LENGTH );
			// lastIndex ends as the last child's index, or 0 with no children. The gauge therefore
			// starts GAUGE_ANIMATION_WAIT_TIME after the last fade begins: four items give 3 * 0.2
			// + 1.0 = 1.6 s. The coroutine is started by name so FinishExpGaugeAnimation can stop
			// it by that same name.
			lastIndex = indexOfItemList;
		}

        
		// ゲージアニメーション再生
		StartCoroutine("StartGaugeAnimation", lastIndex * ITEM_ANIMATION_LENGTH + GAUGE_ANIMATION_WAIT_TIME);
	}

    // ゲージアニメーションを開始する
    private IEnumerator StartGaugeAnimation(float seconds)
    {
        Debug.Log("[OnLevelUp] StartGaugeAnimation");
        int startValue = _currentUserExp;
        // _maxExp is re-read from the gauge's current maximum, which Setup set from the old level.
        _maxExp = (int)_gaugeAnimator.gauge.GetMax();
		yield return new WaitForSeconds(seconds);
        // Each pass fills the gauge to its maximum. OnLevelUp, called when that fill ends,
        // decrements the count, raises the level and resets the gauge to 0 of _maxExp.
        while (_levelUpCount > 0)
        {
			// After any level up the final fill starts from zero; with no level ups it starts from
			// the old experience.
			startValue = 0;
            Debug.Log("StartGaugeAnimation _levelUpCount = " + _levelUpCount + " _currentUserLevel = " + _currentUserLevel);
            _gaugeAnimator.SetValueWithAnimation(_maxExp, this.OnLevelUp);
            // OnLevelUp has not raised _currentUserLevel yet, so the next level is read here. The
            // 2.5 s wait below gives the fill and the level-up scene time to finish.
            _maxExp = STModelManager<STUserMaster>.instance.GetNecessaryExp(_currentUserLevel + 1);

			STMusicPlayer.Instance.PlaySe( ResourceNameConstants.SCORECOUNTUP );

			// レベルアップの演出が終わるまで待つ
			yield return new WaitForSeconds(2.5f);
		}
        // If FinishExpGaugeAnimation already ran while the loop was waiting, the final fill is
        // skipped.
        if (_isAnimationFinish)
        {
            yield break;
        }
        // The final fill runs from startValue up to the new experience, with
        // FinishExpGaugeAnimation as its finished callback.
        _expGauge.Setup(startValue, _maxExp);
		_gaugeAnimator.SetValueWithAnimation(_newUserExp, this.FinishExpGaugeAnimation);
        STMusicPlayer.Instance.PlaySe(ResourceNameConstants.SCORECOUNTUP);
    }

    // ユーザのレベルアップ演出
    private void OnLevelUp()
    {
        // Called by the gauge animator at the end of each full fill. The level shown and the
        // rank-up scene both use the incremented level.
        _levelUpCount--;
        _currentUserLevel++;
        _expGauge.SetLevel(_currentUserLevel);
        _expGauge.Setup(0, _maxExp);
        this.PlayUserRankUpEffect();
		STMusicPlayer.Instance.StopSe();
	}
	
    /// <summary>
    /// ユーザのレベルアップ時の演出を再生
    /// </summary>
	private void PlayUserRankUpEffect()
	{
        STRootSceneManager.Instance.ShowPlayerLevelUpScene(_currentUserLevel);
	}

	/// <summary>
    /// 経験値ゲージのアニメーションの終了
    /// </summary>
    public void FinishExpGaugeAnimation()
	{
		// 現状の方がBGMを流すのがうまいのでこちらで再生
		STMusicPlayer.Instance.StopSe();

		_isAnimationFinish = true;


		// スキップボタンを消す
		_skipButton.GetImage().raycastTarget = false;
		// Once the sequence ends, the skip button stops catching raycasts and is hidden.
		_skipButton.gameObject.SetActive( false );

        // 経験値が再生されているので全て止める
        this.StopCoroutine("StartGaugeAnimation");

		// _currentUserLevelがちゃんと名最新値になっていないので最新値を代入
		if (_levelUpCount > 0)
		{
			// A count above zero means the loop was cut short, so the level jumps straight to the
			// new level and a single rank-up scene plays for it.
			_currentUserLevel = _newUserLevel;

            // スキップした時にランクアップエフェクトを再生する
            this.PlayUserRankUpEffect();
        }

		_levelUpCount = 0;

		// The final gauge uses GetNecessaryExp for the new level as its maximum.
		int nextExp = STModelManager<STUserMaster>.instance.GetNecessaryExp( _newUserLevel );

		// The finished listener is cleared before the animation is stopped, so no pending
		// OnLevelUp or finish callback stays attached.
		_gaugeAnimator.ClearOnAnimationFinishedListener();
		_gaugeAnimator.StopAnimation();

		// 最後の値を表示
		_expGauge.SetLevel( _newUserLevel );
		_expGauge.Setup(_newUserExp, nextExp );

		// もう一度表示
		GetComponent<Animator>().Play( Animator.StringToHash( "ShowHomeAgain" ), 0 );
	}

	/// <summary>
	/// リストに手に入れたアイテムを追加する
	/// </summary>
	private void SetupItemList( Dictionary<int, int> itemList )
    {
        // Keys are item ids and values their counts. Ids with no master entry are skipped and get
        // no icon.
        foreach (int itemId in itemList.Keys)
        {
            STItem model = STModelManager<STItemMaster>.instance.FindItemById(itemId);
            if (model == null)
            {
                continue;
            }
            InstantiateItemIcon(model, itemList[itemId]);
        }
    }

    /// <summary>
    /// Adds one event-point icon to the same list. Setup does not call it, so it is used separately
    /// from the item list.
    /// </summary>
    public void SetupEventPointList(string imageFileName, int count)
    {
        InstantiateEventPointIcon(imageFileName, count);
    }
	
	/// <summary>
	/// マスターのプレハブを生成する
	/// </summary>
	private void InstantiateItemIcon(STItem model, int count)
	{
		// Icons start at alpha 0 so they stay invisible until StartAnimation plays their FadeIn.
		GameObject instance = GameObject.Instantiate(_itemIconPrefab);
		STConsumptionItemCountView itemRewardView = instance.GetComponent<STConsumptionItemCountView>();
        CanvasGroup canvasGroup = instance.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
        itemRewardView.Setup( model, count );
		_itemList.AddChild(instance, false);
	}

    private void InstantiateEventPointIcon(string imageFileName, int count = -1)
    {
        GameObject instance = GameObject.Instantiate(_eventPointIconPrefab);
        STAssetBundleImageView imageView = instance.GetComponent<STAssetBundleImageView>();
        CanvasGroup canvasGroup = instance.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
        STAssetBundleImageModel model = new STAssetBundleImageModel( 6, imageFileName );
        imageView.Setup(model);
        // count defaults to -1 when omitted; SetupEventPointList always passes its own count.
        imageView.SetCount(count);
        _itemList.AddChild(instance, false);
    }
}
