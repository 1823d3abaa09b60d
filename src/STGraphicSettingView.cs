/*
 * Graphics settings panel with two toggle groups: effect level (none, middle, high) and fever
 * level (low, high). It also shows the current note skin name. Setup copies the stored DataManager
 * values onto the toggles. Each toggle's change handler forwards to a shared method that saves the
 * level through STOptionHelper, but only when that toggle turns on. The skin name is read again
 * when the note skin scene returns.
 */
using UnityEngine;
using CLViews;
using uPools;

public class STGraphicSettingView : MonoBehaviour {

	[SerializeField]
	private CLToggleView _effectNoneToggle;

	[SerializeField]
	private CLToggleView _effectMidToggle;

	[SerializeField]
	private CLToggleView _effectHighToggle;

	[SerializeField]
	private CLToggleView _feverLowToggle;

	[SerializeField]
	private CLToggleView _feverHighToggle;

	[SerializeField]
	private CLTextView _notesSkinName;

	// Use this for initialization
	void Start () {
		Setup();
	}

	private void Setup()
	{
		// A value outside the listed cases leaves every toggle in that group untouched.
		switch(DataManager.effectType)
		{
			case DataManager.EffectType.None :
				_effectNoneToggle.SetIsOn(true);
				break;
			case DataManager.EffectType.MIDDLE :
				_effectMidToggle.SetIsOn(true);
				break;
			case DataManager.EffectType.HIGH :
				_effectHighToggle.SetIsOn(true);
				break;
		}

		// Same pattern as the effect group, with two levels only.
		switch(DataManager.fevertype)
		{
			case DataManager.FeverType.LOW :
				_feverLowToggle.SetIsOn(true);
				break;
			case DataManager.FeverType.HIGH :
				_feverHighToggle.SetIsOn(true);
				break;
		}

		_notesSkinName.SetText(STOptionHelper.GetNoteSkinName());
	}

	public void OnEffectNoneChanged(bool isOn)
	{
		OnEffectChanged(isOn, DataManager.EffectType.None);
	}
	
	public void OnEffectMidChanged(bool isOn)
	{
		OnEffectChanged(isOn, DataManager.EffectType.MIDDLE);
	}

	public void OnEffectHighChanged(bool isOn)
	{
		OnEffectChanged(isOn, DataManager.EffectType.HIGH);
	}

	private void OnEffectChanged(bool isOn, DataManager.EffectType type)
	{
		//変更される瞬間のtoggleがenableのタイミングのみ
		if(isOn)
		{
			STOptionHelper.SetEffectLevel(type);
		}
	}

	public void OnFeverLowChanged(bool isOn)
	{
		OnFeverEffectChanged(isOn, DataManager.FeverType.LOW);
	}

	public void OnFeverHighChanged(bool isOn)
	{
		OnFeverEffectChanged(isOn, DataManager.FeverType.HIGH);
	}

	private void OnFeverEffectChanged(bool isOn, DataManager.FeverType type)
	{
		//変更される瞬間のtoggleがenableのタイミングのみ
		if(isOn)
		{
			STOptionHelper.SetFeverEffectLevel(type);
		}
	}

	public void GoToNotesSkinScene()
	{	
		// OnResumeScene runs when the skin scene returns. It shows the main menu again, hides the
		// back button and reloads the skin name, which may have changed there.
		STRootSceneManager.Instance.MoveNotesSkinScene(OnResumeScene);
	}

	private void OnResumeScene(STIntent intent)
	{
		STRootSceneManager.Instance.SetMainMenuVisible(true);
		STRootSceneManager.Instance.ChangeActiveBackButton (false);
		_notesSkinName.SetText (STOptionHelper.GetNoteSkinName());
	}
}
