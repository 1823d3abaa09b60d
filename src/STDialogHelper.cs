/*
 * Builds modal dialogs through CLDialogController. It covers item-count and text-input dialogs
 * made from prefabs in STDialogPrefabStore, a paged sprite viewer, connection-error dialogs that
 * resend a request on retry, and a restart notice. Each method returns the CLDialogView it
 * configured, or null when the needed prefab is missing or the pager gets no sprites. Buttons are
 * later looked up by the index order in which they were added.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// アラートダイアログを。出すためのロジック
/// </summary>
public class STDialogHelper
{

	/// <summary>
	/// アイテム数を選択させる
	/// </summary>
	public static CLDialogView ShowItemCountDialog(string title,string message,
		int itemId,string resultLabel,float convertRate,UnityAction<int,int> onConfirm,
		int baseValue = 0,int minCount = -1,int maxCount = -1,int countSetp = 1)
	{
		// A missing prefab returns null before any dialog is shown.
		var prefab = SingletonMonoBehaviour<STDialogPrefabStore>.Instance.itemCountDialogBodyPrefab;
		if(!prefab)
		{
			return null;
		}

		var bodyView = CLDialogController.Instance.ShowDialog(title, prefab);
		var bv = CLDialogView.GetExtensionData<STSelectItemCountDialogBodyView>(bodyView);
		bv.Setup(message,itemId,resultLabel,convertRate,baseValue,minCount,maxCount,countSetp);

		var dv = bodyView.GetComponent<CLDialogView>();
		var cancelLabel = CLLanguageManager.Instance.GetLocalizedText(LOCALIZATION_CONSTANT.LOCALIZATION_CANCEL);
		// Cancel is added first with no action and OK second. OK reports the count and value read
		// from the body view at the moment it is pressed.
		dv.AddButton(cancelLabel, null, CLDialogButtonType.NORMAL);
		dv.AddButton("OK", () =>
			{
				onConfirm(bv.count, bv.value);
			},CLDialogButtonType.NORMAL);

		return dv;
	}

	public static CLDialogView ShowSpritePagerDialog(string title, Sprite[] sprites, string[] messages, bool alwaysClosable = true, UnityAction onReachLastPage = null)
	{
		// An empty sprite array returns null before any prefab lookup or dialog.
		if(sprites.Length == 0) {
			return null;
		}

		var prefab = SingletonMonoBehaviour<STDialogPrefabStore>.Instance.spritePagerDialogBodyPrefab;
		if(!prefab)
		{
			return null;
		}

		var bodyView = CLDialogController.Instance.ShowDialog(title, prefab);

		var dv = bodyView.GetComponent<CLDialogView>();
		dv.SetCloseByOutsideTapEnable(alwaysClosable);

		// The three buttons start with empty actions. They are found again below by index 0, 1 and
		// 2 as previous, next and close.
		dv.AddButton("LOCALIZATION_TO_PREV", () => {}, CLDialogButtonType.NORMAL);
		dv.AddButton("LOCALIZATION_TO_NEXT", () => {}, CLDialogButtonType.NORMAL);
		dv.AddButton("LOCALIZATION_ALERT_CLOSE", () => {}, CLDialogButtonType.NORMAL);

		var spritePager = CLDialogView.GetExtensionData<STSpritePagerDialogBodyView>(bodyView);
		spritePager.Setup(sprites, messages);
		if(onReachLastPage != null) {
			spritePager.AddOnReachLastPageListener(onReachLastPage);
		}

		var prev = dv.GetDialogButtonByIndex(0);
		// SetJustOnce(false) is applied to previous and next only, so close keeps its default.
		prev.SetJustOnce(false);

		var next = dv.GetDialogButtonByIndex(1);
		next.SetJustOnce(false);

		var close = dv.GetDialogButtonByIndex(2);

		// ページ遷移時処理
		spritePager.AddOnPageChangedListener((int page) => {
			// With N pages, page 0 disables previous, page N-1 swaps next for close, and middle
			// pages show previous and next with close hidden. For 3 pages, reaching page 2 hides
			// next and shows close.
			if(spritePager.pageCount >= 2) {
				prev.SetEnable(true);
				next.gameObject.SetActive(true);
				close.gameObject.SetActive(false);
				if(page == 0) {
					prev.SetEnable(false);
				}
				else if(page == spritePager.pageCount-1) {
					next.gameObject.SetActive(false);
					close.gameObject.SetActive(true);
				}
			}
		});

		// The initial state mirrors page 0 in the listener above. Fresh click events replace what
		// AddButton attached, so pressing previous or next pages the viewer. A single page shows
		// only close.
		if(spritePager.pageCount >= 2) {
			prev.SetEnable(false);
			close.gameObject.SetActive(false);

			prev.SetOnClickListener(new Button.ButtonClickedEvent());
			prev.AddOnClickListener(() => {
				spritePager.GoPrev();
			});

			next.SetOnClickListener(new Button.ButtonClickedEvent());
			next.AddOnClickListener(() => {
				spritePager.GoNext();
			});
		}
		else {
			prev.gameObject.SetActive(false);
			next.gameObject.SetActive(false);
			close.gameObject.SetActive(true);
		}

		return dv;
	}

	public static CLDialogView ShowConnectionRetryDialog(CLHttpRequest request, string title = LOCALIZATION_CONSTANT.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE, string message = LOCALIZATION_CONSTANT.LOCALAZATION_CONNECTION_ERROR)
	{
		var dv = CLDialogController.Instance.ShowOneButtonDialog(title, message, LOCALIZATION_CONSTANT.LOCALIZATION_RETRY, () =>
			{
				// With a null request, retry reopens the same dialog instead of sending. Outside
				// taps cannot close any of the connection dialogs.
				if(request == null) {
					STDialogHelper.ShowConnectionRetryDialog(request, title, message);
				}
				else {
					request.send();
				}
			});

		var cv = dv.GetComponent<CLDialogView>();
		cv.SetCloseByOutsideTapEnable(false);
		return cv;
	}

	public static CLDialogView ShowConnectionRetryCancelDialog(CLHttpRequest request, string title = LOCALIZATION_CONSTANT.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE, string message = LOCALIZATION_CONSTANT.LOCALAZATION_CONNECTION_ERROR)
	{
		// Cancel takes the first slot with no action; retry follows the same null-request rule as
		// ShowConnectionRetryDialog.
		var dv = CLDialogController.Instance.ShowTwoButtonsDialog(title, message, LOCALIZATION_CONSTANT.LOCALIZATION_CANCEL, LOCALIZATION_CONSTANT.LOCALIZATION_RETRY, null, () =>
			{
				if(request == null) {
					STDialogHelper.ShowConnectionRetryCancelDialog(request, title, message);
				}
				else {
					request.send();
				}
			});

		var cv = dv.GetComponent<CLDialogView>();
		cv.SetCloseByOutsideTapEnable(false);
		return cv;
	}

	public static CLDialogView ShowConnectionRetryRestartDialog(CLHttpRequest request, string title = LOCALIZATION_CONSTANT.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE, string message = LOCALIZATION_CONSTANT.LOCALAZATION_CONNECTION_ERROR)
	{
		// The first button restarts the game through STRootSceneManager; the second retries as in
		// the other connection dialogs.
		var dv = CLDialogController.Instance.ShowTwoButtonsDialog(title, message, LOCALIZATION_CONSTANT.LOCALIZATION_MOVE_TO_START_SCENE, LOCALIZATION_CONSTANT.LOCALIZATION_RETRY, () =>
			{
				// リスタートさせて、
				SingletonMonoBehaviour<STRootSceneManager>.Instance.RestartGame();
			}, () =>
			{
				if(request == null) {
					STDialogHelper.ShowConnectionRetryRestartDialog(request, title, message);
				}
				else {
					request.send();
				}
			});

		var cv = dv.GetComponent<CLDialogView>();
		cv.SetCloseByOutsideTapEnable(false);
		return cv;
	}

	public static CLDialogView ShowRestartGameOnDateChangeDialog()
	{
		// The title is a single space. The only button restarts the game, and outside taps are
		// disabled.
		var dv = CLDialogController.Instance.ShowOkDialog(" ", LOCALIZATION_CONSTANT.LOCALIZATION_RESTART_GAME_ON_DATE_CHAGE, () =>
			{
				SingletonMonoBehaviour<STRootSceneManager>.Instance.RestartGame();
			});

		var cv = dv.GetComponent<CLDialogView>();
		cv.SetCloseByOutsideTapEnable(false);
		return cv;
	}

	public static CLDialogView ShowInputTextDialog(string title, string message, string text, string hint, UnityAction<string> onFinish, int max = 10, int min = -1)
	{
		var prefab = SingletonMonoBehaviour<STDialogPrefabStore>.Instance.inputTextDialogBodyPrefab;
		if(!prefab)
		{
			return null;
		}

		var bodyView = CLDialogController.Instance.ShowDialog(title, prefab);
		var bv = CLDialogView.GetExtensionData<InputDialogBodyView>(bodyView);
		var dv = bodyView.GetComponent<CLDialogView>();
		var cancelLabel = CLLanguageManager.Instance.GetLocalizedText(LOCALIZATION_CONSTANT.LOCALIZATION_CANCEL);
		dv.AddButton(cancelLabel, null, CLDialogButtonType.NORMAL);
		dv.AddButton("OK", () =>
			{
				onFinish(bv.GetInputData());
			}, CLDialogButtonType.NORMAL);
		// Setup must come after AddButton because it is handed the OK button, which sits at index
		// 1 after cancel.
		bv.Setup(dv.GetDialogButtonByIndex(1),message, text, hint, max, min);

		return dv;
	}
}
