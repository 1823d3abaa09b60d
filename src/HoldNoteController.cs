/// <summary>
/// Places a hold note's head or tail and orients its arrow. Move shows the child note. For a head
/// it turns on the anchor line fading toward the tail; otherwise it sets the line's end colors.
/// SetUpStartArrow hides the arrow when both lanes share a y position. Otherwise it points the
/// arrow forward or reversed, depending on which side the start lane is on and whether the end lane
/// is above or below it.
/// </summary>
public class HoldNoteController : BaseNoteController {
    #region variable
    HoldAnchorController _holdAnchorController;
	#endregion

	#region encapsulation
	public HoldAnchorController holdAnchorController {
		get { return _holdAnchorController; }
		set { _holdAnchorController = value; }
	}
	#endregion
	
	public void SetUp(NoteVariables data) {
		base.SetUp(data);
	}
	
	protected override void Move() {
		this.GetChildNote().SetActive(true);
		if (holdAnchorController != null && !m_noteVariables.IsHoldEnd()) {
			_holdAnchorController.EnableLineRenderer();
		} else {
			_holdAnchorController.SetEndColor();
		}
		base.Move();
	}

	public void SetUpStartArrow(int endPosNum) {
		UnityEngine.Vector2 startPos = GameSceneConstants.guidPositions[this.m_noteVariables.guidPositionNum];
		UnityEngine.Vector2 endPos = GameSceneConstants.guidPositions[endPosNum];
		
		if (startPos.y == endPos.y) {
			ActiveOffArrow();
		} else {
			ActiveOnArrow();
			UnityEngine.Vector3 direction = GetArrowDirrection(startPos, endPos);
			m_holdArrow.transform.localRotation = UnityEngine.Quaternion.Euler(direction);
		}
	}
	
	public void SetUpEndArrpw() {
		ActiveOffArrow();
	}

	UnityEngine.Vector3 GetArrowDirrection(UnityEngine.Vector2 startPos, UnityEngine.Vector2 endPos) {
		UnityEngine.Vector3 direction = GameSceneConstants.s_holdNoteDirForward;
		// Example: a start lane with positive x and a higher end lane gets the reversed rotation.
		// With a non-positive x, it is a lower end lane that gets the reversed rotation.
		if (startPos.x > 0) {
			if (startPos.y < endPos.y) {
				direction = GameSceneConstants.s_holdNoteDirReverce;
			}
		} else {
			if (startPos.y > endPos.y) {
				direction = GameSceneConstants.s_holdNoteDirReverce;
			}
		}
		
		return direction;
	}

	void ActiveOffArrow() {
		m_holdArrow.SetActive(false);
	}
	
	void ActiveOnArrow() {
		m_holdArrow.SetActive(true);
	}

    #region View
    [UnityEngine.SerializeField]
    UnityEngine.GameObject m_holdArrow;
    #endregion
}
