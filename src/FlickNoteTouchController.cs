/// <summary>
/// Judges a flick note from touch input. A touch begin records the finger, the start position and a
/// timing grade. Later moves wait for enough horizontal travel, then compare its direction with the
/// note's: a match reports the stored grade and a mismatch reports a miss. Each outcome reports to
/// the game scene manager and destroys the note, and a note that reaches its time unjudged counts
/// as a miss.
/// </summary>
public class FlickNoteTouchController : BaseNoteTouchController {
	#region variable
	UnityEngine.Vector2 m_beganPos;
	bool m_isFlicking;
	#endregion	
	
	#region TearDown
	public override void SetUp() {
		base.SetUp();
	}

	public override void TearDown() {
		m_isFlicking = false;
		base.TearDown();
	}
	#endregion 
	
	#region action
	public override void JudgeActionOnBegan(int fingerId, UnityEngine.Vector2 beganPos, float tapTime) {
		// Only the first touch begins a flick. m_isFlicking stays set until the touch ends or
		// TearDown clears it.
		if (m_isFlicking) {
			return;
		}
		
		this.m_fingerId = fingerId;
		m_isFlicking = true;
		m_beganPos = beganPos;
		this.SetJudgeValue(tapTime);
	}
	
	public override void JudgeActionOnMove(int fingerId, UnityEngine.Vector2 endPos, float tapTime) {
		if (!m_isFlicking) {
			return;
		}
		
		// A touch that began outside every timing window never judges the flick, however far it
		// moves.
		if (judgeInfo.judgeType == GameSceneConstants.JudgeType.NOT_JUDGE) {
			return;
		}
		
		float moveX = endPos.x - m_beganPos.x;
		if (UnityEngine.Mathf.Abs(moveX) < GameSceneConstants.flickNoteLowestDistance) {
			return;
		}
		
		// Rightward travel maps to direction 0 and leftward travel to 1, which is compared with
		// FlickNoteController.noteDirection.
		int flickNoteDirection = 0;
		if (moveX > 0) {
			flickNoteDirection = 0;
		} else if (moveX < 0) {
			flickNoteDirection = 1;
		}

		FlickNoteController flickNote = this.GetComponent<FlickNoteController>();
		if (flickNote.noteDirection != flickNoteDirection) {
			this.MissAction();
		} else {
			AbstractGameSceneManager.s_instance.NoteTouchedAction(this.judgeInfo, this.m_noteVariables.guidPositionNum, this.gameObject);
			this.DestroyGameObject();
			m_isJudge = true;
		}
	}
	
	public override void JudgeActionOnEnd(int fingerId, float tapTime) {
		m_isFlicking = false;
	}
	
	void SetJudgeValue(float tapTime) {
		// A positive distance means the tap came early. Example: an arrival of 2.0 s plus a 0.5 s
		// music delay, tapped at 2.45 s, gives 0.05 s. That value is then checked against the
		// perfect, great and miss windows in that order.
		judgeInfo.distance = m_noteVariables.noteArriveTime + GameSceneConstants.startMusicDelayTime - tapTime;
	
		float timeDistance = UnityEngine.Mathf.Abs (this.judgeInfo.distance);
		
		if (timeDistance <= GameSceneConstants.tapNotePerfectMarginTime) {
			judgeInfo.judgeType = GameSceneConstants.JudgeType.PERFECT;
		} else if (timeDistance <= GameSceneConstants.tapNoteGreatMarginTime) {
			judgeInfo.judgeType = GameSceneConstants.JudgeType.GREAT;
		} else if (timeDistance <= GameSceneConstants.tapNoteMissMarginTime) {
			judgeInfo.judgeType = GameSceneConstants.JudgeType.MISS;
		} else {
			judgeInfo.judgeType = GameSceneConstants.JudgeType.NOT_JUDGE;
		}
	}
	#endregion
	
	#region Action
	public override void NoteArriveAction() {
		if (m_isJudge) {
			return;
		}
		
		this.MissAction();
	}
	
	public override void PerfectAction() {
		this.m_isJudge = true;
		this.judgeInfo.distance = 0;
		this.judgeInfo.judgeType = GameSceneConstants.JudgeType.PERFECT;
		AbstractGameSceneManager.s_instance.NoteTouchedAction(this.judgeInfo, this.m_noteVariables.guidPositionNum, this.gameObject);
		this.DestroyGameObject();
	}
	
	public void MissAction() {
		this.m_isJudge = true; 
		// A miss records the full miss window as a late offset.
		this.judgeInfo.distance = -1 * GameSceneConstants.tapNoteMissMarginTime;
		this.judgeInfo.judgeType = GameSceneConstants.JudgeType.MISS;
		AbstractGameSceneManager.s_instance.NoteTouchedAction(this.judgeInfo, this.m_noteVariables.guidPositionNum, this.gameObject);
		this.DestroyGameObject();
	}
	#endregion
}
