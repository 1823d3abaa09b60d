/*
 * Animates the score phase of the result screen. Setup fills the score, rank image, rank sound
 * effect, class view, percentages and full combo or all perfect badges, and decides the rating
 * change status in rating mode. StartAnimation then shows new-record effects, prepares any class
 * change movie and plays "Start". _ratingChangeStatus picks the arrows and the states SkipPhase
 * jumps to, while _classChangeStatus and _afterRating decide whether the rating and class change
 * animations run. OnAnimationFinish stops recording and moves to the next or home state.
 */
using UnityEngine;
using System.Collections;
using CLViews;

public class STResultScorePhaseView : MonoBehaviour {

	[SerializeField]
	private CLImageView _newRecordImage;
	public CLImageView newRecordImage {
		get {
			return this._newRecordImage;
		}
		set {
			this._newRecordImage = value;
		}
	}

	[SerializeField]
	private GameObject _newRecordParticles;

	[SerializeField]
	private CLImageView _RankImage;
	public CLImageView RankImage {
		get {
			return this._RankImage;
		}
		set {
			this._RankImage = value;
		}
	}

	[SerializeField]
	private CLTextView _ScoreValue;
	public CLTextView ScoreValue {
		get {
			return this._ScoreValue;
		}
		set {
			this._ScoreValue = value;
		}
	}

	[SerializeField]
	private CLTextView _targetPercentageValueLabel;

	[SerializeField]
	private CLTextView _userAchievementPercentageValueLabel;

	[SerializeField]
	private GameObject _targetPercentContainer;

	[SerializeField]
	private GameObject _userAchievementPercentageContainer;

	[SerializeField]
	private CLImageView _fullComboImage;

	[SerializeField]
	private CLImageView _allPerfectImage;

	[SerializeField]
	private GameObject _fcApParticles;

	[SerializeField]
	private GameObject _shareContainer;

	[SerializeField]
	private STResultDetailView _DetailView;
	public STResultDetailView DetailView {
		get {
			return this._DetailView;
		}
		set {
			this._DetailView = value;
		}
	}

	[SerializeField]
	private STClassViewController _ClassView;
	public STClassViewController ClassContainer {
		get {
			return this._ClassView;
		}
		set {
			this._ClassView = value;
		}
	}

	[SerializeField]
	private CLButtonView _nextButton;

	[SerializeField]
	private GameObject _classChangeContainer;

	[SerializeField]
	private CriManaMovieControllerForUI _classChangeMovie;

	[SerializeField]
	private STClassViewController _changedClassImage;

	[SerializeField]
	private STClassViewController _changedClassImageEffect;

	[SerializeField]
	private CLTextView _notChangeRatingText;

	[SerializeField]
	private GameObject _classChangeParticle;

	[SerializeField]
	private GameObject _classChangeFlares;

	[SerializeField]
	private CLButtonView _skipButton;

	[SerializeField] private CLImageView _ratingUpArrow;
	[SerializeField] private CLImageView _ratingDownArrow;

	/// <summary>
	/// A value above 0 loads the class-up movie and a value below 0 loads the class-down movie. It
	/// stays 0 for offline players, and 0 skips the class change animation.
	/// </summary>
	private int _classChangeStatus;

	/// <summary>
	/// 1 means the target was met and -1 means it was missed. It becomes 0 when the target is
	/// missed but the class is at or below class id 5, and it stays 0 outside rating mode.
	/// </summary>
	private int _ratingChangeStatus;

	private bool _playedRankSE;

	private string _rankSEName = string.Empty;

	private bool _isOffline;

	private bool _isGameOver;

	/// <summary>
	/// Stays -1 until the result view sets it; only values above 0 run the rating change animation.
	/// </summary>
	private int _afterRating = -1;
	public int afterRating {
		get {
			return this._afterRating;
		}
		set {
			this._afterRating = value;
		}
	}

	public void Setup (STPlayData data) {

		this._isOffline = STPlayer.instance.isGuestUser;
		this._isGameOver = data.isGameOver;

		this._DetailView.Setup (data);
		
		// "D7" pads to seven digits, so 12345 is shown as "0012345".
		this._ScoreValue.SetText (data.playScore.ToString ("D7"));

		// Shows the rating from before this play; the new rating is applied later by
		// SetChangedClassImage.
		this._ClassView.Setup (STPlayer.instance == null ? 0 :STPlayer.instance.playerData.rating);

		// A game over shows rank NONE, whose sound effect falls back to RANKC.
		ScoreRank scoreRank = this._isGameOver ? ScoreRank.NONE : STUserScore.GetScoreRankWithLevelAndDifficulty(data.playScore, data.score.level, data.score.difficulty);
		this._RankImage.SetSprite (STUserScore.GetRankSprite (scoreRank));
		this._rankSEName = GetRankSEName(scoreRank);

		if (this._isOffline) {
			this._shareContainer.SetActive (false);
		}

		if(DataManager.GetInstance().playMode != PlayMode.RATING) {
			// 達成率モードはレート変動はない
			float achievementRate = data.GetAchivementPercentage();
			this._targetPercentContainer.SetActive(false);
			this._userAchievementPercentageValueLabel.SetText(achievementRate.ToString("f1") + "%");
		} else {
			float achievementRate = data.GetAchivementPercentage();
			// The target is met when it is at or below the achievement, so a target of 90.0 and an
			// achievement of 90.0 gives status 1. "f1" formats with one decimal.
			bool isConquest = DataManager.targetPercentage <= achievementRate;
			this._ratingChangeStatus = isConquest == false ? -1 : 1;
			this._targetPercentageValueLabel.SetText(DataManager.targetPercentage.ToString("f1") + "%");
			this._userAchievementPercentageValueLabel.SetText(achievementRate.ToString("f1") + "%");
			Animator animator = this.GetComponent<Animator> ();
			animator.SetBool ("isTargetScoreClear", isConquest);
			animator.SetBool ("isRatingMode", DataManager.GetInstance ().playMode == PlayMode.RATING);
		}

		// Runs after the status is set above, so it can override -1 with 0.
		this.SetupRatingNotChangeText(data);

		// All perfect takes precedence over full combo, and the two share one particle object.
		if (data.GetIsAllPerfect ()) {
			this._allPerfectImage.gameObject.SetActive (true);
			this._fcApParticles.SetActive (true);

		} else if (data.GetIsFullCombo ()) {
			this._fullComboImage.gameObject.SetActive(true);
			this._fcApParticles.SetActive (true);
		}
	}

	private void SetupRatingNotChangeText(STPlayData data) {
		if(DataManager.GetInstance().playMode != PlayMode.RATING) {
			this._notChangeRatingText.gameObject.SetActive(false);
			return;
		}

		// A met target leaves the status at 1 and needs no text.
		if(DataManager.targetPercentage <= data.GetAchivementPercentage()) {
			this._notChangeRatingText.gameObject.SetActive(false);
			return;
		}

		// Players whose class order is at or below that of class id 5 do not drop in rating, so
		// the status becomes 0 and the animator takes the not-down branch; players above keep -1.
		if(STPlayer.instance.GetCurrentClassMaster().order <= STModelManager<STClassMaster>.instance.FindClassById(5).order) {
			this._ratingChangeStatus = 0;
			this.GetComponent<Animator>().SetBool("isNotRatingDown", true);
			this._notChangeRatingText.gameObject.SetActive(true);
		} else {
			this._notChangeRatingText.gameObject.SetActive(false);
		}
	}

	public void StartAnimation(bool isNewRecord, int classChangeStatus) {

		// The new-record image and particles turn on before "Start" plays.
		if (isNewRecord) {
			this._newRecordImage.gameObject.SetActive (true);
			this._newRecordParticles.SetActive (true);
		}

		// Offline players never get a class change movie and keep class status 0.
		if (!this._isOffline) {
			this._classChangeStatus = classChangeStatus;
			if(this._classChangeStatus > 0) {
				this._classChangeContainer.SetActive(true);
				this._classChangeMovie.player.SetFile(null, ResourceNameConstants.RESOURCES_PATH_CLASS_UP_MOVIE);
				this._classChangeMovie.player.Prepare();
			} else if(this._classChangeStatus < 0) {
				this._classChangeContainer.SetActive(true);
				this._classChangeMovie.player.SetFile(null, ResourceNameConstants.RESOURCES_PATH_CLASS_DOWN_MOVIE);
				this._classChangeMovie.player.Prepare();
				// classDownのエフェクトは停止させる
				this._classChangeFlares.SetActive(false);
				this._classChangeParticle.SetActive(false);
			}
		}
		
		this.GetComponent<Animator> ().Play ("Start", 0);
	}

	/// <summary>
	/// Shows the up or down arrow to match the rating change status, and no arrow when it is 0.
	/// </summary>
	public void SetRatingChangeArrowActive () {
		if (this._ratingChangeStatus > 0) {
			this._ratingUpArrow.gameObject.SetActive (true);
		} else if (this._ratingChangeStatus < 0) {
			this._ratingDownArrow.gameObject.SetActive (true);
		}
	}

	public void PlayRatingChangeAnimation () {

		// Offline players have no rating to animate and go straight to the finish state.
		if(this._isOffline) {
			this.OnAnimationFinish();
		} else {
			StartCoroutine(this.RatingChangeAnimCoroutine());
		}
	}

	IEnumerator RatingChangeAnimCoroutine() {
		// This runs on scaled time: a 1 second pause, then the rating animation plus 1.5 seconds
		// when afterRating is above 0, then either the class change animation or the finish state.
		yield return new WaitForSeconds(1.0f);

		if (this._afterRating > 0) {
			this.RatingChangeAnimation(this._afterRating);
			yield return new WaitForSeconds(1.5f);
		}


		// レートクラス変更あった場合はアニメーションを始める
		if (this._classChangeStatus != 0) {
			this.StartChangeClassAnimation();
		} else {
			this.OnAnimationFinish();
		}
	}

	private void StartChangeClassAnimation() {
		// Both class images take the new rating before the "ClassChange" state plays.
		this._changedClassImage.Setup(this._afterRating);
		this._changedClassImageEffect.Setup(this._afterRating);
		this.GetComponent<Animator>().Play("ClassChange", 0);
	}

	/// <summary>
	/// アニメーションからレートクラス変更のムービーを再生させる
	/// </summary>
	public void PlayChangeClassEffect() {
		this._classChangeMovie.Play();
	}
			
	public void SetChangedClassImage() {
		this._ClassView.Setup(this._afterRating);
	}

	private void OnAnimationFinish() {
		// 録画停止
		ResultSceneController.StopRecord();
		Debug.Log("[EVERY PLAY] Stop Recording");

		// The skip button stops taking raycasts and is hidden, so SkipPhase cannot fire after the
		// end.
		this._skipButton.GetImage().raycastTarget = false;
		this._skipButton.gameObject.SetActive(false);

        // Offline or game-over plays have no next phase and show the home and again choices
        // instead.
        if (this._isOffline || this._isGameOver) {
			this.GetComponent<Animator>().Play("ShowHomeAgain", 0);
		} else {
			this.GetComponent<Animator> ().Play ("ShowNext", 0);
		}
	}

	public void ShowRating() {
		this._ClassView.gameObject.SetActive(true);
	}

	public void HideRating() {
		this._ClassView.gameObject.SetActive(false);
	}

	public void RatingChangeAnimation (int afterRating) {
		this._ClassView.PlayChangeAnimation(afterRating);
	}

	/// <summary>
	/// Each call advances the animator by one stage instead of jumping to the end. Ready is
	/// ignored. ScoreShow goes to ScoreRankShow. ScoreRankShow goes to Finished or ClassShow.
	/// ClassShow goes to Finished, RatingDown or RatingUp depending on the rating change status.
	/// RatingDown and RatingUp go to Finished. Any other state is left alone.
	/// </summary>
	public void SkipPhase () {
		Animator animator = this.GetComponent<Animator>();

		// ready以外ならすべてスキップ可能
		if (animator.GetCurrentAnimatorStateInfo(0).IsName("Ready")) {
			return;
		}

		// skipで一気にアニメーションしたくないのでスキップできるようステートを分岐する

		if (animator.GetCurrentAnimatorStateInfo(0).IsName("ScoreShow")) {
			animator.Play ("ScoreRankShow", 0);

		} else if (animator.GetCurrentAnimatorStateInfo(0).IsName("ScoreRankShow")) {
			// Skipping past the rank reveal still plays its sound effect once, and the flag keeps
			// it from playing twice.
			if (!this._playedRankSE) {
				this.PlayScoreRankSE();
			}

			// オフラインモードなら、すでに演出が終了してるが、
			// オンラインモードならレートクラスの更新スコア表示を行う

			if (this._isOffline || DataManager.GetInstance().playMode != PlayMode.RATING ) {
				animator.Play ("Finished", 0);
			} else {
				animator.Play ("ClassShow", 0);
			}

		} else if (animator.GetCurrentAnimatorStateInfo(0).IsName("ClassShow")) {
			// レートに変更がなければ終了
			// レートに変更があったら、レートが変動するアニメーションに移る
			if (this._ratingChangeStatus == 0) {
				animator.Play("Finished", 0);
			} else if (this._ratingChangeStatus < 0) {
				animator.Play("RatingDown", 0);
			} else {
				animator.Play ("RatingUp", 0);
			}

		} else if (animator.GetCurrentAnimatorStateInfo(0).IsName("RatingDown") ||
			animator.GetCurrentAnimatorStateInfo(0).IsName("RatingUp")) {
			animator.Play("Finished", 0);
		}
	}

	/// <summary>
	/// NONE and any rank without a case fall back to the RANKC sound effect.
	/// </summary>
	private string GetRankSEName (ScoreRank rank) {
		string result = "";

		switch(rank) {
		case ScoreRank.NONE:
			result = ResourceNameConstants.RANKC;
			break;
		case ScoreRank.C:
			result = ResourceNameConstants.RANKC;
			break;
		case ScoreRank.B:
			result = ResourceNameConstants.RANKB;
			break;
		case ScoreRank.A:
			result = ResourceNameConstants.RANKA;
			break;
		case ScoreRank.S:
			result = ResourceNameConstants.RANKS;
			break;
		case ScoreRank.SS:
			result = ResourceNameConstants.RANKSS;
			break;
		default:
			result = ResourceNameConstants.RANKC;
			break;
		}

		return result;
	}

	public void PlayScoreRankSE () {
		// The flag is set so that SkipPhase does not replay this sound effect.
		this._playedRankSE = true;
		STMusicPlayer.Instance.PlaySe (this._rankSEName);
	}
}
