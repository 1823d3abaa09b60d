/*
 * On start, picks which backup sub-panel to show: without a login it closes itself and shows a
 * connection error, otherwise the saved "is_backup" flag picks the create panel (flag 0 or unset)
 * or the created panel together with the restore button.
 */
using UnityEngine;

public class BackupPanelView : MonoBehaviour {

    [SerializeField]
    private GameObject _createPanel;

    [SerializeField]
    private GameObject _createdPanel;

	[SerializeField]
	private GameObject _restoreButton;

	/// <summary>
	/// PlayerPrefs key, the same one that CreateBackupView sets to 1 after a successful backup.
	/// </summary>
	private readonly string is_Backup = "is_backup";

	private int _isCreated;

	private void Start(){
		SetUp();
	}

	private void SetUp()
	{
		if (!PlayerActivity.instance.isLogin) {
			Debug.Log("not logined");
			string text = Localization.Get("LOCALAZATION_CONNECTION_ERROR");
			Close ();
			AlertController.CreateConsentAlert (text);
			return;
		}

        _isCreated = PlayerPrefs.GetInt(is_Backup, 0);

        if (_isCreated == 0)
        {
			_createPanel.gameObject.SetActive (true);
        }
        else
        {
            _createdPanel.gameObject.SetActive(true);
			_restoreButton.gameObject.SetActive (true);
        }
	}

    public void Close()
    {
        GetComponent<BackupCloseButton>().OnClickBackupCloseButtonCallBack();
    }
}
