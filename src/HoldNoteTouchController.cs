/// <summary>
/// Judges the head of a hold note; tails marked by IsHoldEnd ignore all input and arrival. A tap
/// inside the great window, or a finger sliding onto the note once it reaches z 0 or below, starts
/// the hold effect and reports the head's grade. A head that reaches its time untouched starts the
/// effect as a miss. Each path reports to the game scene manager and destroys the head, and
/// m_isJudge stops a second path from repeating this.
/// </summary>
public class HoldNoteTouchController : BaseNoteTouchController {
	#region TearDown
	public override void SetUp() {
		base.SetUp();
	}
	
	public override void TearDown() {
		base.TearDown();
	}
	#endregion
	
	#region action
	public override void JudgeActionOnBegan(int fingerId, UnityEngine.Vector2 beganPos, float tapTime) {
		if (m_noteVariables.IsHoldEnd()) {
			return;
		}
		
		this.m_fingerId = fingerId;
		
		this.SetJudgeValue(tapTime);
		if (this.judgeInfo.judgeType != GameSceneConstants.JudgeType.NOT_JUDGE) {
			StartHoldEffect(tapTime, true);
			SuccessAction();
		}
	}
	
	public override void JudgeActionOnMove(int fingerId, UnityEngine.Vector2 endPos, float tapTime) {
		if (m_noteVariables.IsHoldEnd()) {
			return;
		}
		
		this.m_fingerId = fingerId;
		// Sliding onto a note at or past the judgment plane is graded GREAT, whatever the timing.
		if (this.transform.localPosition.z <= 0) {
			this.judgeInfo.judgeType = GameSceneConstants.JudgeType.GREAT;
			StartHoldEffect(tapTime, true);
			SuccessAction();
		}
	}

	public override void JudgeActionOnEnd(int fingerId, float tapTime) {
		if (m_noteVariables.IsHoldEnd()) {
			return;
		}
		this.judgeInfo.judgeType = GameSceneConstants.JudgeType.NOT_JUDGE;
	}
	
	void SetJudgeValue(float tapTime) {
		this.judgeInfo.distance = m_noteVariables.noteArriveTime + GameSceneConstants.startMusicDelayTime - tapTime;
		
		float timeDistance = UnityEngine.Mathf.Abs (this.judgeInfo.distance);
		
		if (timeDistance <= GameSceneConstants.tapNotePerfectMarginTime) {
			judgeInfo.judgeType = GameSceneConstants.JudgeType.PERFECT;
		} else if (timeDistance <= GameSceneConstants.tapNoteGreatMarginTime) {
			judgeInfo.judgeType = GameSceneConstants.JudgeType.GREAT;
		} else {
			judgeInfo.judgeType = GameSceneConstants.JudgeType.NOT_JUDGE;
		}
	}
	#endregion
	
	#region Action
	public override void NoteArriveAction() {
		if (m_noteVariables.IsHoldEnd()) {
			return;
		}
		// The effect starts as if tapped at the end of the miss window, so the marker's tween runs
		// from that late time to the tail's arrival.
		StartHoldEffect(m_noteVariables.noteArriveTime + GameSceneConstants.startMusicDelayTime + GameSceneConstants.tapNoteMissMarginTime, false);
		MissAction();
	}
	
	public override void PerfectAction() {
		if (m_noteVariables.IsHoldEnd()) {
			return;
		}
		
		if (this.m_isJudge) {
			return;
		}
		// The effect starts before m_isJudge is set, because StartHoldEffect returns early once
		// that flag is set.
		StartHoldEffect(m_noteVariables.noteArriveTime + GameSceneConstants.startMusicDelayTime, true);
		this.m_isJudge = true;
		this.judgeInfo.distance = 0;
		this.judgeInfo.judgeType = GameSceneConstants.JudgeType.PERFECT;
		AbstractGameSceneManager.s_instance.NoteTouchedAction(this.judgeInfo, this.m_noteVariables.guidPositionNum, this.gameObject);
		this.DestroyGameObject();
	}
	
	void SuccessAction() {
		if (this.m_isJudge) {
			return;
		}
		
		this.m_isJudge = true;
		AbstractGameSceneManager.s_instance.NoteTouchedAction(this.judgeInfo, this.m_noteVariables.guidPositionNum, this.gameObject);
		this.DestroyGameObject();
	}

	void MissAction() {
		if (this.m_isJudge) {
			return;
		}

		this.m_isJudge = true; 
		this.judgeInfo.distance = -1 * GameSceneConstants.tapNoteMissMarginTime;
		this.judgeInfo.judgeType = GameSceneConstants.JudgeType.MISS;
		AbstractGameSceneManager.s_instance.NoteTouchedAction(this.judgeInfo, this.m_noteVariables.guidPositionNum, this.gameObject);
		this.DestroyGameObject();
	}

	void StartHoldEffect(float tapTime, bool isSuccess) {
		if (this.m_isJudge) {
			return;
		}
		
		HoldEffectNoteController holdEffectController = GameSceneEffectManager.s_instance.GetHoldEffect().GetComponent<HoldEffectNoteController>();
		// The effect takes over this note's anchor. PlayHoldEffect must run before element1 is
		// reassigned, because it reads element1, which is still the head, as the tween's start.
		// Afterwards the line follows the marker.
		holdEffectController.holdAnchorController = this.GetComponent<HoldNoteController>().holdAnchorController as HoldAnchorController;
		holdEffectController.SetUp(m_noteVariables);
		
		holdEffectController.PlayHoldEffect(tapTime, isSuccess);
		
		holdEffectController.holdAnchorController.element1 = holdEffectController.transform;
		if (!isSuccess) {
			// A missed start flags the effect at once, so later moves and releases on it are
			// ignored.
			holdEffectController.GetComponent<HoldEffectTouchController>().MissAction();
		}
	}
	#endregion
}
