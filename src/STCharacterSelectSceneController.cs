/*
 * Builds the character picker: one toggle per owned character that has master data, grouped so
 * that one is on, each shown with a staggered animation. Turning a toggle on stores its id. The OK
 * button sends that id to the server and, on status CH200, saves it to player data and goes back a
 * scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CLViews;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class STCharacterSelectSceneController : STSceneController<STCharacterSelectSceneController>
{
	[SerializeField]
	private GameObject _characterSelectObjectPrefab;
	[SerializeField]
	private CLHorizontalListView _characterList;
	[SerializeField]
	private ToggleGroup _toggleGroup;
	
	private int _currentCharacterId;
	
	public override void Awake()
	{
		// A duplicate instance destroys itself, so only the singleton configures the scene.
		if (this != SingletonMonoBehaviour<STCharacterSelectSceneController>.Instance) {
			Destroy(this);
			return;
		}
		base.Awake();
	}

	public override string GetSceneName()
	{
		return STSceneNameConstants.STCHARACTER_SELECT_SCENE;
	}
	
	// Use this for initialization
	void Start()
	{
		SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(false);
		SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);
		// Seeds the selection with the player's current character, so pressing OK without a change
		// sends the same id.
		_currentCharacterId = STPlayer.instance.playerData.currentCharacterId;
		Setup(_currentCharacterId);
	}
	
	public void Setup(int currentCharacterId)
	{
		int i = 0;
		foreach (STUserCharacter userCharacter in STModelManager<STCharacterManager>.instance.characterMap.Values) {
			
			int characterId = userCharacter.characterId;
			STCharacter model = STModelManager<STCharacterMaster>.instance.FindCharacterById(characterId);
			// An owned character without master data gets no toggle and does not advance the
			// animation index.
			if (model == null) {
				continue;
			}
			GameObject characterSelectToggleObject = UnityEngine.Object.Instantiate(_characterSelectObjectPrefab) as GameObject;
			_characterList.AddChild(characterSelectToggleObject, false);
			
			int characterLevel = STModelManager<STCharacterManager>.instance.GetCharacterLevel(model.id);
			// Any nonzero category id marks the entry as an event character.
			characterSelectToggleObject.GetComponent<STCharacterToggleView>().Setup(model, characterLevel, (model.categoryId == 0 ? false : true));
			CLToggleView toggleView = characterSelectToggleObject.GetComponent<CLToggleView>();
			// Keeps the stored selection in sync and plays Focus or Unfocus on each state change.
			toggleView.AddOnValueChangedListener((bool isOn) => {
				if (isOn) {
					OnSelectCharacter(model.id);
					characterSelectToggleObject.GetComponent<SimpleAnimation>().Play("Focus");
				} else {
					characterSelectToggleObject.GetComponent<SimpleAnimation>().Play("Unfocus");
				}
			});
			toggleView.SetGroup(_toggleGroup);
			
			characterSelectToggleObject.GetComponent<SimpleAnimation>().Play("Default");
			if (model.id == currentCharacterId) {
				toggleView.SetIsOn(true);
				characterSelectToggleObject.GetComponent<SimpleAnimation>().Stop();
				// The current character stops its Default animation and later plays ShowFocus.
				// Delays step by 0.1 s per shown entry, so the third entry waits 0.2 s.
				StartCoroutine(PlayCharacterShowAnimation(0.1f * i, characterSelectToggleObject, true));
			} else {
				toggleView.SetIsOn(false);
				StartCoroutine(PlayCharacterShowAnimation(0.1f * i, characterSelectToggleObject, false));
			}
			
			i ++;
		}
	}
	
	private IEnumerator PlayCharacterShowAnimation(float wait, GameObject obj, bool focus)
	{
		yield return new WaitForSeconds(wait);
		obj.GetComponent<SimpleAnimation>().Play(focus ? "ShowFocus" : "Show");
	}
	
	
	public void OnSelectCharacter(int characterId)
	{
		_currentCharacterId = characterId;
	}
	
	public void OnClickOKButton()
	{
		CLHttpRequest request = HttpRequestCreator.ChangeCharacterRequest(_currentCharacterId, OnChangeSuccess, OnChangeError);
		request.send();
	}
	
	private void OnChangeSuccess(JsonData jd)
	{
		string status = STJsonHelper.getString(jd, "change_character_status", String.Empty);
		// Any status other than CH200 shows the error dialog and keeps this scene open.
		if(status != "CH200"){
			CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
			return;
		}
		// Player data is written before leaving because the character scene's return callback
		// reads the current id from it.
		STPlayer.instance.playerData.currentCharacterId = _currentCharacterId;
		SingletonMonoBehaviour<STSceneLoader>.Instance.BackScene();
	}
	private void OnChangeError(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
	{
	}
}
