/*
 * Side menu on the profile screen. Each button opens a dialog for one profile field and passes the
 * chosen value to STProfileSceneController. Nickname and short description use STDialogHelper's
 * text-input dialog, prefilled with the player's current value. Icon, honorary and favorite music
 * each open a CLDialogController dialog built from a serialized body prefab, with Cancel and OK
 * buttons. For those three, a listener on OK reads the body view's before and after ids and sends
 * a change request only when they differ. Show and Hide play clips on the required SimpleAnimation
 * component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CLViews;
using System.Collections.Generic;

/// <summary>
/// RequireComponent makes Unity add a SimpleAnimation alongside this view, so the GetComponent
/// calls in Show and Hide find one.
/// </summary>
[RequireComponent(typeof(SimpleAnimation))]
public class ProfileSideMenuView : MonoBehaviour
{
    // プレハブ =========================================================
    /// <summary>
    /// ニックネーム編集ダイアログ用プレハブ
    /// </summary>
    [UnityEngine.SerializeField] private GameObject _editNickNamePrefab;

    /// <summary>
    /// アイコン選択ダイアログ用プレハブ
    /// </summary>
    [UnityEngine.SerializeField] private GameObject _selectIconPrefab;

    /// <summary>
    /// 称号選択ダイアログ用プレハブ
    /// </summary>
    [UnityEngine.SerializeField] private GameObject _selectHonoraryPrefab;

    /// <summary>
    /// お気に入り楽曲選択ダイアログ用プレハブ
    /// </summary>
    [UnityEngine.SerializeField] private GameObject _selectFavoriteMusicPrefab;

    /// <summary>
    /// ひとことコメント編集ダイアログ用プレハブ
    /// </summary>
    [UnityEngine.SerializeField] private GameObject _editShortDiscriptionPrefab;

    /// <summary>
    /// 現在表示しているダイアログ
    /// </summary>
    private GameObject currentDialog = null;

    /// <summary>
    /// ニックネーム編集
    /// </summary>
    public void OnEditNickNameButtonClick()
    {
        // The current nickname is the initial text, and the callback sends the entered text
        // unchanged. The length limit is Constants.MAX_NICKNAME_LENGTH with min passed as 1, where
        // the short-description dialog passes -1.
        STDialogHelper.ShowInputTextDialog(
            "LOCALIZATION_CHANGE_NICKNAME",
            "LOCALIZATION_NICKNAME_REGISTRATION_MESSAGE",
            STPlayer.instance.playerData.nickname,
            string.Empty, // place holder
            text =>
            {
                STProfileSceneController.Instance.SendChangeNickNameRequest(text);
            },
            Constants.MAX_NICKNAME_LENGTH,
            min : 1
        );
    }

    /// <summary>
    /// アイコンの変更
    /// </summary>
    public void OnEditIconButtonClick()
    {
        // ダイアログを表示
        Dictionary<string, UnityAction> buttons = new Dictionary<string, UnityAction>()
		{
			{ "LOCALIZATION_CANCEL", null },
			{ "OK", null },
		};
        // The OK listener is attached below through GetDialogButtonByIndex(1), the second entry of
        // the buttons dictionary; both entries carry null actions. The returned dialog object is
        // kept in currentDialog.
        currentDialog = CLDialogController.Instance.ShowDialog("LOCALIZATION_PROFILE_ICON_CHANGE", _selectIconPrefab, buttons);
        CLDialogView dialogView = currentDialog.GetComponent<CLDialogView>();
        // The listener below reads ids from this body view only when OK is clicked, after the body
        // view's Start has read the player's current icon and built its toggles.
        SelectIconDialogBodyView dialogBodyView = CLDialogView.GetExtensionData<SelectIconDialogBodyView>(currentDialog);

        // 変更ボタンに処理を登録
        CLViews.CLButtonView button = dialogView.GetDialogButtonByIndex(1);
		button.AddOnClickListener(() =>
            {
				// 変更後のアイコンが変わっていなかったらなにもしない
				int beforeId = dialogBodyView.GetBeforeId();
				int afterId = dialogBodyView.GetAfterId();
				// Equal ids mean the selection was left as it was, so no request is sent; for
				// example before 3 and after 3 returns here.
				if(beforeId == afterId)
				{
					return;
				}
				STProfileSceneController.Instance.SendChangeIconRequest( afterId );
			}
		);
    }

    /// <summary>
    /// 称号の変更
    /// </summary>
    public void OnEditHonoraryButtonClick()
    {
        // ダイアログを表示
        Dictionary<string, UnityAction> buttons = new Dictionary<string, UnityAction>()
		{
			{ "LOCALIZATION_CANCEL", null },
			{ "OK", null },
		};
        // Same flow as the icon dialog, using the honorary prefab and
        // SelectHonoraryDialogBodyView.
        currentDialog = CLDialogController.Instance.ShowDialog("LOCALIZATION_PROFILE_HONORARY_CHANGE", _selectHonoraryPrefab, buttons);
        CLDialogView dialogView = currentDialog.GetComponent<CLDialogView>();
        SelectHonoraryDialogBodyView dialogBodyView = CLDialogView.GetExtensionData<SelectHonoraryDialogBodyView>(currentDialog);

        // 変更ボタンに処理を登録
        CLViews.CLButtonView button = dialogView.GetDialogButtonByIndex(1);
		button.AddOnClickListener( () =>
            {
				// 変更後の称号が変わっていなかったらなにもしない
				int beforeId = dialogBodyView.GetBeforeId();
				int afterId = dialogBodyView.GetAfterId();
				if(beforeId == afterId)
				{
					return;
				}
				STProfileSceneController.Instance.SendChangeHonoraryRequest( afterId );

			}
		);
    }

	/// <summary>
    /// お気に入りBGMの変更
    /// </summary>
    public void OnEditFavoriteMusicButtonClick()
    {
        // ダイアログを表示
        Dictionary<string, UnityAction> buttons = new Dictionary<string, UnityAction>()
		{
			{ "LOCALIZATION_CANCEL", null },
			{ "OK", null },
		};
        currentDialog = CLDialogController.Instance.ShowDialog("LOCALIZATION_PROFILE_FAVORITE_MUSIC_CHANGE", _selectFavoriteMusicPrefab, buttons);
        CLDialogView dialogView = currentDialog.GetComponent<CLDialogView>();
        SelectFavoriteMusicDialogBodyView dialogBodyView = CLDialogView.GetExtensionData<SelectFavoriteMusicDialogBodyView>(currentDialog);

        // 変更ボタンに処理を登録
        CLViews.CLButtonView button = dialogView.GetDialogButtonByIndex(1);
		button.AddOnClickListener( () =>
            {
				// 変更後のお気に入り楽曲が変わっていなかったらなにもしない
				int beforeId = dialogBodyView.currentId;
				int afterId = dialogBodyView.newId;
				if(beforeId == afterId)
				{
					return;
				}
				STProfileSceneController.Instance.SendChangeFavoriteMusicRequest( afterId );

			}
		);
    }

	/// <summary>
	/// ひとこと編集
	/// </summary>
	public void OnEditShortDiscriptionButtonClick()
	{
		// Same text-input dialog as the nickname edit, prefilled with the current short
		// description, with its own maximum length and min passed as -1.
		STDialogHelper.ShowInputTextDialog(
            "LOCALIZATION_CHANGE_SHORT_DESCRIPTION",
            "LOCALIZATION_CHANGE_SHORT_DESCRIPTION_MESSAGE",
            STPlayer.instance.playerData.shortDescription,
            string.Empty, // place holder
            text =>
            {
                STProfileSceneController.Instance.SendChangeShortDescriptionRequest( text );
            },
            Constants.MAX_SHORT_DESCRIPTION_LENGTH,
            min : -1
        );
	}

	/// <summary>
	/// Plays the "Show" clip; Hide plays "Hide" on the same component.
	/// </summary>
	public void Show()
    {
        GetComponent<SimpleAnimation>().Play("Show");
    }

    public void Hide()
    {
        GetComponent<SimpleAnimation>().Play("Hide");
    }
}
