/// <summary>
/// Judges the held part of a hold note through the effect marker. The first finger seen on a move
/// becomes the tracked finger. Moving that finger out of a 2.5 by 1.5 box around the marker, or
/// releasing it outside the great window, counts as a miss, while a release inside the window ends
/// the hold early. A miss dims the hold and reports at once but leaves the anchor alive. The final
/// report and cleanup wait for NoteArriveAction or AutoPerfectAction, which run when the tween
/// ends.
/// </summary>
public class HoldEffectTouchController : BaseNoteTouchController {
	#region variable
	private HoldEffectNoteController _holdEffectNoteController;
	private readonly UnityEngine.Vector2 _judgeArea = new UnityEngine.Vector2(2.5f, 1.5f);

	bool isMiss = false;
	#endregion
	
	#region TearDown
	public override void SetUp() {
		if (_holdEffectNoteController == null) {
			_holdEffectNoteController = this.GetComponent<HoldEffectNoteController>();
		}
		isMiss = false;

		base.SetUp();
	}

	public override void TearDown() {
		base.TearDown();
	}
	#endregion

	#region action
	public override void JudgeActionOnMove(int fingerId, UnityEngine.Vector2 endPos, float tapTime) {
		if (isMiss) {
			return;
		}
		
		// A value of -1 lets the first moving finger claim the hold, and moves from any other
		// finger are then ignored.
		if (this.m_fingerId == -1) {
			this.m_fingerId = fingerId;
		}
		if (this.m_fingerId != fingerId) {
			return;
		}

		if (IsJudgeActionOnExit(endPos)) {
			SetJudgeValue(tapTime);
			this.MissAction();
		}
	}

	public override void JudgeActionOnEnd(int fingerId, float releaseTime) {
		if (isMiss) {
			return;
		}
		
		if (this.m_fingerId != fingerId) {
			return;
		}

		SetJudgeValue(releaseTime);
		if (this.judgeInfo.judgeType != GameSceneConstants.JudgeType.MISS) {
			// An early release inside the window goes through OnFinishedTween, which ends the
			// effect the same way as the tween finishing.
			_holdEffectNoteController.OnFinishedTween();
		} else {
			MissAction();
		}
	}

	void SetJudgeValue(float releaseTime) {
		// The offset is measured to the tail's arrival, not this note's. Example: a tail due at
		// 3.0 s plus a 0.5 s delay, released at 3.45 s, gives 0.05 s, which is perfect if it falls
		// within the great window; any larger offset is a miss.
		this.judgeInfo.distance = UnityEngine.Mathf.Abs(this._holdEffectNoteController.holdAnchorController.GetElement2NoteVariable().noteArriveTime + GameSceneConstants.startMusicDelayTime - releaseTime);

		float timeDistance = UnityEngine.Mathf.Abs (this.judgeInfo.distance);

		if (timeDistance <= GameSceneConstants.tapNoteGreatMarginTime) {
			judgeInfo.judgeType = GameSceneConstants.JudgeType.PERFECT;
		} else {
			judgeInfo.judgeType = GameSceneConstants.JudgeType.MISS;		
		}
	}

	bool IsJudgeActionOnExit(UnityEngine.Vector2 endPos) {
		UnityEngine.Vector3 worldEndPos = DataUtility.ScreenToWorldPos(endPos);
		// Compares the marker's local position with the touch point converted to world
		// coordinates.
		float localX = UnityEngine.Mathf.Abs(this.transform.localPosition.x - worldEndPos.x);
		float localY = UnityEngine.Mathf.Abs(this.transform.localPosition.y - worldEndPos.y);
		if (localX > this._judgeArea.x || localY > this._judgeArea.y) {
			return true;
		}

		return false;
	}
	#endregion

	
	#region Action
	public override void NoteArriveAction() {
		if (!isMiss) {
			this.SuccessAction();
		} else {
			// A hold that was already missed is not reported again here. This path only plays the
			// miss hold effect at the tail's lane and frees the objects.
			this.judgeInfo.distance = -1 * GameSceneConstants.tapNoteMissMarginTime;
			this.judgeInfo.judgeType = GameSceneConstants.JudgeType.MISS;
			GameSceneEffectManager.s_instance.PlayHoldEffect((int) this.judgeInfo.judgeType, this._holdEffectNoteController.holdAnchorController.GetElement2NoteVariable().guidPositionNum);
			this.DestroyGameObject();
		}
	}

	public void AutoPerfectAction() {
		if (this.m_isJudge) {
			return;
		}
		this.m_isJudge = true;
		
		MusicPlayer.Instance.PlayClap(AbstractGameSceneManager.s_instance.gameSceneSeModel.HOLD_OFF, DataManager.ClapSoundVolume * 1f);
		this.judgeInfo.distance = 0;
		this.judgeInfo.judgeType = GameSceneConstants.JudgeType.PERFECT;
		AbstractGameSceneManager.s_instance.NoteTouchedAction(this.judgeInfo, this._holdEffectNoteController.holdAnchorController.GetElement2NoteVariable().guidPositionNum, this._holdEffectNoteController.holdAnchorController.element2.gameObject);
		this.DestroyGameObject();
	}
	
	void SuccessAction() {
		if (this.m_isJudge) {
			return;
		}
		this.m_isJudge = true;

		// NOT_JUDGE means no release was judged, so the hold counts as perfect. A grade from an
		// early release is kept.
		if (this.judgeInfo.judgeType == GameSceneConstants.JudgeType.NOT_JUDGE) {
			this.judgeInfo.distance = 0;
			this.judgeInfo.judgeType = GameSceneConstants.JudgeType.PERFECT;
		}
		MusicPlayer.Instance.PlayClap(AbstractGameSceneManager.s_instance.gameSceneSeModel.HOLD_OFF, DataManager.ClapSoundVolume * 0.9f);
		AbstractGameSceneManager.s_instance.NoteTouchedAction(this.judgeInfo, this._holdEffectNoteController.holdAnchorController.GetElement2NoteVariable().guidPositionNum, this._holdEffectNoteController.holdAnchorController.element2.gameObject);
		this.DestroyGameObject();
	}

	public void MissAction() {
		if (isMiss) {
			return;
		}
		isMiss = true;

		// A zero offset is replaced by the full miss window, so the reported miss never reads as
		// on time.
		if (this.judgeInfo.distance == 0) {
			this.judgeInfo.distance = GameSceneConstants.tapNoteMissMarginTime;
		}
		this.judgeInfo.judgeType = GameSceneConstants.JudgeType.MISS;		
		MusicPlayer.Instance.PlayClap(AbstractGameSceneManager.s_instance.gameSceneSeModel.HOLD_MISS, DataManager.ClapSoundVolume);
		_holdEffectNoteController.holdAnchorController.StopClap();
		// Stops the hold clap, dims the line and tail, and hides the ring and particles while the
		// marker keeps moving to the tail.
		_holdEffectNoteController.holdAnchorController.ChangeMissColor(); 			_holdEffectNoteController.ActiveFalseRingAndParticleEffect();
		AbstractGameSceneManager.s_instance.NoteTouchedAction(this.judgeInfo, this._holdEffectNoteController.holdAnchorController.GetElement2NoteVariable().guidPositionNum, this.gameObject);
	}

	public override void DestroyGameObject() {
		// Destruction goes through the anchor, which pools both ends and itself.
		_holdEffectNoteController.holdAnchorController.DestroyGameObject();
	}
	#endregion
}
