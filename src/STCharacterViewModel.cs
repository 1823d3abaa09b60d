using UnityEngine;

//! CharacterView
//! - 실시간 플레이에서 캠에 찍히는 모델과 Character Image View의 모델은 동일한 캐릭터라도 각도가 조금씩 다르다.
//! - 그래서 같은 오브젝트에 두 개의 모델을 넣어 놓고 토글하는 방식으로 사용하기로함.
//! - 캐릭터 별로 View의 설정 값이 다르므로 이를 Asset으로 저장한다. 
//!
//! STCharacter
//! - View에서 사용할 캐릭터 정보를 가진다.
//!
//! STCharacterViewModel
//! - 캐릭터 하나에 대한 이미지 표시 방식을 결정한다.
//! - 이미지는 해당 캐릭터의 View Image에서 결정되므로 배치만 결정.

[System.Serializable]
public class STCharacterViewModel {

	#region Serialize Variable
	/// <summary>
	/// Only placement is stored here, since the picture comes from the character. The values are
	/// plain ints with no range checks.
	/// </summary>
	[SerializeField] private int _x = 0; //! 해상도 480 × 800 기준.
	[SerializeField] private int _y = 0;
	[SerializeField] private int _width = 0;
	[SerializeField] private int _height = 0;
	#endregion


	#region Property
	public int x { get { return _x; } set { _x = value; } }
	public int y { get { return _y; } set { _y = value; } }
	public int width { get { return _width; } set { _width = value; } }
	public int height { get { return _height; } set { _height = value; } }
	#endregion
}
