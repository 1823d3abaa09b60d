/*
 * Settings toggle for gameplay video recording that starts from the stored flag. Each click flips
 * the flag, except when turning it on with too little free storage, where it shows an alert and
 * forces the flag and the toggle off.
 */
using UnityEngine;

[RequireComponent(typeof(UIToggle))]
public class OptionRecordButton : MonoBehaviour
{
	
	private UIToggle _toggle;
	
	private void Start ()
	{
		_toggle = GetComponent<UIToggle>();
		_toggle.startsActive = DataManager.RecordFlag;
	}
	
	public void OnClickRecordButtonCallBack()
	{
		// The first time recording is switched on, a consent alert is shown. Its callback runs
		// only when OK is pressed, while the check below runs at once on this same click.
		if (DataManager.isFirstPushedRecordButtonFlag && !DataManager.RecordFlag)
		{
			string text = Localization.Get("LOCALAZATION_IS_FIRST_PUSHED_RESULTBUTTON");
			AlertController.CreateConsentAlert( text, () =>
			{
				DataManager.isFirstPushedRecordButtonFlag = false;
				
				if (!DataManager.RecordFlag && IsLowerDeviceStorageSize())
				{
					CantRecordMovieAlert();
				}
			}, true );
		}

		if (!DataManager.RecordFlag && IsLowerDeviceStorageSize())
		{
			CantRecordMovieAlert();
		}
		else
		{
			ChangeFlag();
		}
	}

	private void CantRecordMovieAlert()
	{
		AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_EVERYPLAY_CANTRECORD"));
		DataManager.RecordFlag = false;
		_toggle.value = false;
	}

	private void ChangeFlag()
	{
		DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.LIST_SCENE, "OnClickToggle", "Enable = " + DataManager.RecordFlag);
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.CHANGESETTINGS);
		DataManager.RecordFlag = !DataManager.RecordFlag;
	}
	
	private bool IsLowerDeviceStorageSize()
	{
		int size = DataUtility.GetDeviceStorageSpace();
		// The threshold 200 is compared in whatever units GetDeviceStorageSpace returns.
		return size < 200;
	}
}
