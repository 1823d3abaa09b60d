/*
 * Fills a horizontal list with one toggle per skin of a character, marks locked skins and focuses
 * the skin currently worn. When the character has fewer than three skins, it pads the list with
 * empty entries. Turning a skin toggle on writes its id to the skin scene controller. Entries
 * appear after a delay of 0.1 s times their position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CLViews;
using UnityEngine;
using UnityEngine.UI;

public class STCharacterSkinScrollView : MonoBehaviour
{
    [SerializeField]
    GameObject _characterSkinObjectPrefab;
    [SerializeField]
    GameObject _emptyObjectPrefab;
    [SerializeField]
    CLHorizontalListView _characterSkinList;

    public void Setup(int currentCharacterId) {
        STPlayer player = STPlayer.instance;
        // Without a player or a master character, the list stays empty.
        if (player == null) {
            return;
        }
        
		STCharacter character = STModelManager<STCharacterMaster>.instance.FindCharacterById(currentCharacterId);
		if (character == null) {
            return;
        }

        var count = 0;
        var maxSkinCount = 3;
		foreach(STCharacterSkin characterSkin in character.characterSkinDict.Values) {
            var characterSkinToggleObject = InstantiateSkinToggle(character, characterSkin, count);
            _characterSkinList.AddChild(characterSkinToggleObject, false);
            count ++;
		}

		// Padding runs from count to 3 inclusive, e.g. one skin adds three empty entries. Each
		// empty entry uses the same delay, 0.1 s times count.
		if (count < maxSkinCount) {
            for (var i = count; i <= maxSkinCount; i ++) {
                var emptyToggleObject = InstantiateEmptyToggle(count);
                _characterSkinList.AddChild(emptyToggleObject, false);
            }
        }
    }

    private GameObject InstantiateSkinToggle(STCharacter chara, STCharacterSkin skin, int count) {

        var characterSkinToggleObject = UnityEngine.Object.Instantiate(_characterSkinObjectPrefab) as GameObject;
        // A skin is unlocked when its id is in the user's skin list; the toggle view makes locked
        // toggles non-interactable.
        var unlocked = STModelManager<STUserSkinManager>.instance.userCharacterSkinList.Contains(skin.id);
        characterSkinToggleObject.GetComponent<STCharacterSkinToggleView>().Setup(chara, skin, unlocked);

        var toggleView = characterSkinToggleObject.GetComponent<CLToggleView>();
        toggleView.AddOnValueChangedListener((bool isOn) => {
            if (isOn) {
                this.OnSelectCharacterSkin(skin.id);
                characterSkinToggleObject.GetComponent<SimpleAnimation>().Play("Focus");
            } else {
                characterSkinToggleObject.GetComponent<SimpleAnimation>().Play("Unfocus");
            }
        });
        // All toggles share the list's ToggleGroup, so turning one on turns the others off.
        toggleView.SetGroup(this._characterSkinList.gameObject.GetComponent<ToggleGroup>());

        characterSkinToggleObject.GetComponent<SimpleAnimation>().Play("Default");
        // The worn skin is looked up by the character's master id. Its Default animation is
        // stopped, and ShowFocus plays after the delay.
        if (skin.id == STModelManager<STCharacterManager>.instance.GetCharacterCurrentSkin(chara.id)) {
            toggleView.SetIsOn(true);
            characterSkinToggleObject.GetComponent<SimpleAnimation>().Stop();
            StartCoroutine(PlayCharacterShowAnimation(0.1f * count, characterSkinToggleObject, true));
        } else {
            toggleView.SetIsOn(false);
            StartCoroutine(PlayCharacterShowAnimation(0.1f * count, characterSkinToggleObject, false));
        }

        return characterSkinToggleObject;
    }

    private GameObject InstantiateEmptyToggle(int count) {
        GameObject emptyObj = UnityEngine.Object.Instantiate(_emptyObjectPrefab) as GameObject;
        _characterSkinList.AddChild(emptyObj, false);
        emptyObj.GetComponent<SimpleAnimation>().Play("Default");
        StartCoroutine(PlayCharacterShowAnimation(0.1f * count, emptyObj, false));
        return emptyObj;
    }

    private void OnSelectCharacterSkin(int characterSkinId) {
		SingletonMonoBehaviour<STCharacterSkinSceneController>.Instance.characterSkinId = characterSkinId;
	}

    	private IEnumerator PlayCharacterShowAnimation(float wait, GameObject obj, bool focus)
	{
		yield return new WaitForSeconds(wait);
		obj.GetComponent<SimpleAnimation>().Play(focus ? "ShowFocus" : "Show");
	}
}
