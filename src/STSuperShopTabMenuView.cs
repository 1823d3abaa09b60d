/*
 * Base class for shop tab menus. It forwards product purchases to the purchase controller and
 * sends the orb-item purchase request. The store id is kept in targetStoreId between sending and
 * the success callback, which applies the server status and then resets the id to -1.
 */
using UnityEngine;
using BestHTTP;
using CLDefine;

public class STSuperShopTabMenuView : MonoBehaviour {
	[SerializeField] protected GameObject _parentObject;
	[SerializeField] private STShopSceneController _sceneController = null;
	[SerializeField] private STPurchaseController _purchaseController;

	private int targetStoreId = -1;

	// Use this for initialization
	private void Start () {
	}

	public virtual void PurchaseItem(string productId) {
		_purchaseController.OnPurchaseClicked(productId);
	}

	public void SendPurchaseOrbItemRequest(int storeId) {
		targetStoreId = storeId;
		CLHttpRequest request = HttpRequestCreator.PurchaseOrbItemRequest(storeId, SendPurchaseOrbItemRequestSuccess, SendPurchaseOrbItemRequestError);
		request.send();
	}
	
	private void SendPurchaseOrbItemRequestSuccess(LitJson.JsonData jd) {
		//成功処理
		//食べ物を買う処理
		string status = (string)jd["purchase_item_status"];

		// ST200 applies the purchase locally, ST401 is handled as not enough orbs, and ST400 as a
		// connection error. Any other status does nothing.
		switch (status) {
		case "ST200":
			AddPurchasedItems();
			break;
		case "ST401":
			ShowErrorDialog();
			break;
		case "ST400":
			CLHttpRequest.OnRequestFailed(STLocalizationConstants.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE, STLocalizationConstants.LOCALAZATION_CONNECTION_ERROR);
			break;
		}
		targetStoreId = -1;
	}
	
	private void SendPurchaseOrbItemRequestError(HTTPRequest request, HTTPResponse response) {
		CLHttpRequest.OnRequestFailed(STLocalizationConstants.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE, STLocalizationConstants.LOCALAZATION_CONNECTION_ERROR);
	}

	private void AddPurchasedItems() {
		// Looks up the stored store id; an unknown id changes no counts. For example, count 5 and
		// value 100 add 5 of the item and take 100 orbs.
		STOrbStoreItem model = STModelManager<STShopMaster>.instance.FindOrbStoreItemById(targetStoreId);
		if (model == null) {
			return;
		}
		STModelManager<STItemManager>.instance.AddItemCount(model.itemId, model.count);
		STModelManager<STItemManager>.instance.AddItemCount((int)ItemType.ORB, model.value * -1, false);
	}

	private void ShowErrorDialog() {
		string message = CLLanguageManager.Instance.GetLocalizedText(STLocalizationConstants.LOCALIZATION_NOT_ENOUGH_ITEM);
		string orbText = CLLanguageManager.Instance.GetLocalizedText(STLocalizationConstants.LOCALIZATION_ORB);
		// The localized orb word fills the placeholder in the not-enough-items message.
		string errorMessage = string.Format(message, orbText);

		CLDialogController.Instance.ShowOkDialog(STLocalizationConstants.LOCALIZATION_ERROR, errorMessage, OnTapDialogOkButton);
	}

	public void OnTapDialogOkButton() {
		if (_sceneController == null) {
			return;
		}
		// Sends the player back to the orb tab after the error dialog.
		_sceneController.ChangeOrbShopTab();
	}
}
