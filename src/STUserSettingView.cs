/*
 * User settings panel with a profile button (disabled and faded for guests), a music latency
 * display, a timing adjustment button and a recording toggle. Turning recording on first goes
 * through Android permissions for storage, audio and camera. A missing permission starts a request
 * chain that calls the toggle handler again with true once all three are granted. After that, a
 * first-time explanation dialog and a free storage check decide whether the record flag is set. A
 * denied permission or low storage turns the toggle back off.
 */
using UnityEngine;
using CLViews;
using UnityEngine.SocialPlatforms;
using uPools;

public class STUserSettingView : MonoBehaviour {

	[SerializeField]
	private CLButtonView _profileButton;

	[SerializeField]
	CLTextView _timingLabel;

	[SerializeField]
	CLToggleView _recToggle;

	private bool _isOn;

	float _delay = 0.5f;

	// Use this for initialization
	void Start () {
		Setup();
	}


	private void Setup()
	{
		if(STPlayer.instance.isGuestUser)
		{
			_profileButton.SetButtonActive(false);
			_profileButton.button.image.color = new Color (1, 1, 1, 0.5f);
		}
		// Latency is shown with three decimals; for example, 0.05 becomes "0.050".
		_timingLabel.SetText(DataManager.MusicLatencySecond.ToString("0.000"));

		// The toggle is synced from the saved flag only after the first-time dialog has been seen.
		if(DataManager.isFirstPushedRecordButtonFlag == false)
		{
			_recToggle.SetIsOn(DataManager.RecordFlag);
		}
	}

	public void OnProfileButtonPushed()
	{
		STRootSceneManager.Instance.MoveProfileScene();
	}

	public void OnTimingButtonPushed()
	{
		DataUtility.GoogleAnalyticsLogEvent(STSceneNameConstants.LIST_SCENE, "OnClickButton", "JudgeAdjust", 1);

		STMusicPlayer.Instance.StopBgm();
		STMusicPlayer.Instance.StopMusic();
		STMusicPlayer.Instance.StopMusicSample();

		STMusicPlayer.Instance.PlaySe (ResourceNameConstants.PUSHBUTTON);

		STRootSceneManager.Instance.MoveJudgeAdjustScene();
	}

	public void OnRecToggleChanged(bool isOn)
	{

		// If a permission is missing, a request starts and the flag stays unchanged. This check
		// runs before the off case too.
		if(!CheckPermissions())
		{
			return;
		}

		_isOn = isOn;

		if(isOn)
		{
			// First time on: shows an explanation, and the storage check and the flag change run
			// when it is closed.
			if(DataManager.isFirstPushedRecordButtonFlag == true)
			{
				DataManager.isFirstPushedRecordButtonFlag = false;

				CLDialogController.Instance.ShowOkDialog(" ", "LOCALAZATION_IS_FIRST_PUSHED_RESULTBUTTON", delegate(){
					// This runs when the explanation dialog closes. The storage check is skipped
					// if recording was already on.
					if(DataManager.RecordFlag == false && IsLowerDeviceStorageSize())
					{
						CantRecordMovieAlert();
						_recToggle.SetIsOn(false);
						return;
					}
					ChangeFlag (true);
				});
				return;
			}
			else if(DataManager.RecordFlag == false && IsLowerDeviceStorageSize())
			{
				CantRecordMovieAlert();
				_recToggle.SetIsOn(false);

				return;
			}
		}

		ChangeFlag (isOn);
	}

	private void CantRecordMovieAlert()
	{
		CLDialogController.Instance.ShowOkDialog(" ", "LOCALAZATION_EVERYPLAY_CANTRECORD");
		STOptionHelper.SetRecordingEnable(false);

		_recToggle.SetIsOn( false );
	}

	private void ChangeFlag(bool isOn)
	{
		// The logged value is the flag before it changes.
		DataUtility.GoogleAnalyticsLogEvent (STSceneNameConstants.LIST_SCENE, "OnClickToggle", "Enable = " + DataManager.RecordFlag, 1);
		STMusicPlayer.Instance.PlaySe (ResourceNameConstants.CHANGESETTINGS);
		DataManager.RecordFlag = isOn;
		Debug.Log ("[EVERY PLAY] Rec Flag = " + DataManager.RecordFlag);
	}

	private bool IsLowerDeviceStorageSize()
	{
		int sz = DataUtility.GetDeviceStorageSpace();
		// Anything below 200 counts as too little free space to record.
		return sz < 200;
	}

	public bool CheckPermissions(){

		if (!UniAndroidPermission.IsPermitted (AndroidPermission.WRITE_EXTERNAL_STORAGE)) {
			CallPermissionWiteExternalStorage ();
			return false;
		}
		if (!UniAndroidPermission.IsPermitted (AndroidPermission.RECORD_AUDIO)) {
			CallPermissionWriteRecordAudio ();
			return false;
		}
		if (!UniAndroidPermission.IsPermitted (AndroidPermission.CAMERA)) {
			CallPermissionCamera ();
			return false;
		}
		return true;
	}

	private void CallPermissionWiteExternalStorage()
	{
		// On grant, waits _delay (0.5 s) before asking for the next permission. On denial, turns
		// the toggle off.
		UniAndroidPermission.RequestPremission (AndroidPermission.WRITE_EXTERNAL_STORAGE,
			()=>{ Invoke ("CallPermissionWriteRecordAudio", _delay); },
			()=>{ _recToggle.SetIsOn (false); });
	}

	private void CallPermissionWriteRecordAudio()
	{
		UniAndroidPermission.RequestPremission (AndroidPermission.RECORD_AUDIO,
			()=>{ Invoke ("CallPermissionCamera", _delay); },
			()=>{ _recToggle.SetIsOn (false); });
	}

	private void CallPermissionCamera()
	{
		// Camera is last in the chain, so its grant re-enters OnRecToggleChanged, which checks all
		// three permissions again and continues.
		UniAndroidPermission.RequestPremission (AndroidPermission.CAMERA,
			()=>{ OnRecToggleChanged (true); },
			()=>{ _recToggle.SetIsOn (false); });
	}
}
