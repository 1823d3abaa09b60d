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

[CreateAssetMenu]
public class STCharacterViewModelManager : ScriptableObject {

	#region Serialize Variable
	/// <summary>
	/// Indexed by (int)CharacterType, with one slot per type. Entries are edited in the asset.
	/// </summary>
	[SerializeField] private STCharacterViewModel[] _vmArray = new STCharacterViewModel[6];
	#endregion // Serialize Variable

	#region INTERFACE
	/// <summary>
	/// Returns null for types at 6 or above, or past the array length.
	/// </summary>
	public STCharacterViewModel GetViweModel(CharacterType type) {
		if ((int)type >= 6)
			return null;
		if ((int)type >= _vmArray.Length)
			return null;

		return _vmArray[(int)type];
	}
	/// <summary>
	/// Unknown types are ignored. Otherwise the change is written into the shared asset object.
	/// </summary>
	public void SetViewModelParam(CharacterType type, int x, int y, int w, int h) {
		STCharacterViewModel viewModel = GetViweModel(type);
		if (viewModel == null)
			return;

		viewModel.x = x;
		viewModel.y = y;
		viewModel.width = w;
		viewModel.height = h;
	}
	#endregion // INTERFACE
}
