/*
 * Backup settings panel that shows the player name, takes a password and sends a backup request.
 * Start chooses between offline mode, where the controls are disabled and a notice is shown, and
 * normal setup. Once a PlayerPrefs flag marks a backup as made, the stored phrase is shown and
 * editing is locked. ConfirmBackupData checks the input and asks for confirmation, and that
 * dialog's OK runs CreateBackupData. On success, CompletedCreateBackup sets the flag, saves the
 * phrase and re-runs the locked setup when its dialog closes.
 */
using UnityEngine;
using CLViews;
using UnityEngine.Events;
using LitJson;

public class STBackupSettingView : MonoBehaviour 
{
	[SerializeField]
	CLTextView _userIdInput;

	[SerializeField]
	CLInputFieldView _passwordInput;

	[SerializeField]
	CLButtonView _backupButton;

	[SerializeField]
	CLTextView _message;

	void Start()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			SetupOffLineMode();
		}
		else
		{
			Setup ();
		}
	}
		
	private void Setup()
	{
		string playerName = STUserHelper.GetUserName();
		_userIdInput.SetText (playerName);
		_passwordInput.SetContentType (UnityEngine.UI.InputField.ContentType.Password);
	
		// CompletedCreateBackup writes this flag. The default of 0 means no backup has been made,
		// and the panel stays editable.
		if (PlayerPrefs.GetInt (NetworkConstants.BACKUP_CREATED, 0) == 1) {
			SetupBackuped ();
		}
	}



	private void SetupBackuped()
	{
		string password = STUserHelper.GetBackUpPhrase();
		_passwordInput.SetText (password);
		SetEditable (false);
		_message.SetText ("LOCALAZATION_BACKUP_CONTENT");
	}

	private void SetEditable(bool enable)
	{
		_backupButton.button.interactable = enable;
		_passwordInput.inputField.interactable = enable;
	}

	void SetupOffLineMode()
	{
		SetEditable (false);
		CLDialogController.Instance.ShowOkDialog (" ", "LOCALIZATION_OFFLINE_ERROR_MESSAGE");
	}

	public void ConfirmBackupData()
	{
		if (STPlayer.instance.isGuestUser) {
			Debug.Log ("not logined");
			CLDialogController.Instance.ShowOkDialog(" ", "LOCALAZATION_CONNECTION_ERROR");
			return;
		}

		STMusicPlayer.Instance.PlaySe (ResourceNameConstants.PUSHBUTTON);
		string playerId = _userIdInput.GetText();
		string pw = _passwordInput.GetText ();
		// Rejects a password of three characters or fewer, or an empty player id. For example,
		// "abc" fails and "abcd" passes.
		if (pw.Length == 0 || pw.Length <= 3 || playerId.Length == 0) {
			CLDialogController.Instance.ShowOkDialog (" ", "LOCALAZATION_SEND_INPUT_ALL", null);
			return;
		}

		if (PlayerPrefs.GetInt ("is_backup", 0) != 1) {
			// CreateBackupData only runs if the user presses OK in this confirmation dialog.
			CLDialogController.Instance.ShowOkCancelDialog (" ", "LOCALAZATION_SEND_ATTENCTION", CreateBackupData, null);
		} else {
			CLDialogController.Instance.ShowOkDialog(" ", "LOCALAZATION_CONNECTION_ERROR", null);
		}
	}

	public void CreateBackupData()
	{
		CLHttpRequest request = HttpRequestCreator.CreateBackupRequest (_passwordInput.GetText (), CompletedCreateBackup, ErrorCreateBackup);
		request.send ();
	}

	public void CompletedCreateBackup(JsonData jd)
	{
		// The flag and the phrase are saved here, so the next Start goes straight to the locked
		// state through SetupBackuped.
		CLDialogController.Instance.ShowOkDialog (" ", "LOCALIZATION_COMPLETE_BACKUP", ResetUpContainer);
		PlayerPrefs.SetInt (NetworkConstants.BACKUP_CREATED, 1);
		STUserHelper.SetBackUpPhrase (_passwordInput.GetText ());
	}

	public void ErrorCreateBackup(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
	{
	}

	void ResetUpContainer()
	{
		SetupBackuped ();
	}
}
