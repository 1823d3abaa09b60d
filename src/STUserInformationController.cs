/*
 * Fills the user information panel with player details, rune, boost and orb counts, and the class
 * view from the rating. Item counts come from the item manager, one refresh per id it holds, and
 * each count is routed to its label by id.
 */
using UnityEngine;

public class STUserInformationController : MonoBehaviour {

	[SerializeField] private STUserInformationView _userDetailView = null;
	[SerializeField] private STClassViewController _classView;
	[SerializeField] private CLViews.CLNumberLabelView _boostCountLabel;
	[SerializeField] private CLViews.CLNumberLabelView _runeCountLabel;
	[SerializeField] private CLViews.CLNumberLabelView _orbCountLabel;
	[SerializeField] private UnityEngine.UI.Button _shopButton;
	[SerializeField] private CLViews.CLButtonView _profileButton;

	/* * * * * * * * * * * * * * * * * * * * * * * * * * * * *
	 * Public Methods
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * */

	public void Setup(STPlayerData playerData) {
		UpdateUserDataModel(playerData);
		UpdateItemCount();
		UpdateClassView(playerData.rating);
	}

	public void SetCount(STItem item, int countNum) {
		SetCount(item.id, countNum);
	}

	private void SetCount(int itemId, int count) {
		// Ids other than rune, boost and orb are ignored, so refreshing every held item touches
		// only these three labels.
		switch (itemId) {
		case (int)ItemType.RUNE:
			_runeCountLabel.SetValue(count);
			break;
		case (int)ItemType.BOOST:
			_boostCountLabel.SetValue(count);
			break;
		case (int)ItemType.ORB:
			_orbCountLabel.SetValue(count);
			break;
		}
	}

	public void UpdateUserDataModel(STPlayerData playerData) {
		_userDetailView.Setup(playerData);
	}

	public void UpdateItemCount(int itemId) {
		int count = STModelManager<STItemManager>.instance.GetItemCount(itemId);
		SetCount(itemId, count);
	}

	public void UpdateClassView(int rating) {
		_classView.Setup(rating);
	}

	public void UpdateItemCount() {
		foreach (int itemId in STModelManager<STItemManager>.instance.itemCounts.Keys) {
			UpdateItemCount(itemId);
		}
	}

	/* * * * * * * * * * * * * * * * * * * * * * * * * * * * *
	 * Event handlers
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * */

	public void OnOrbParchaseButttonClick() {
		// Tapping while already in the shop does nothing; otherwise the shop opens with false
		// passed to MoveShopScene.
		if (SingletonMonoBehaviour<STSceneLoader>.Instance.GetCurrentSceneName() == STSceneNameConstants.STSHOP_SCENE) {
			return;
		}
		STRootSceneManager.Instance.MoveShopScene(false);
	}

	public void SetGuestMode() {
		// Guests get no panel: the whole GameObject is deactivated.
		gameObject.SetActive(false);
	}
}
