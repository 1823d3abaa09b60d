/*
 * Shows the player's current character in both the foreground and the background character view,
 * and controls the character select button. Setup resolves the displayed type in two steps: it
 * finds the owned character by id, then finds its master data by characterId. Guest mode bypasses
 * both lookups and fixes the first character type.
 */
using CLViews;
using UnityEngine;

/// <summary>
/// キャラクターの表示を担当する。
/// </summary>
public class STCharacterContainerView : MonoBehaviour
{
    /// <summary>
    /// 選択キャラを表示するView。
    /// </summary>
    [SerializeField]
    private STCharacterView _characterView = null;

    /// <summary>
    /// 背景用キャラを表示するView。
    /// </summary>
    [SerializeField]
    private STCharacterView _backCharacterView = null;

    /// <summary>
    /// 表示キャラ選択用ボタン。
    /// </summary>
    [SerializeField]
    private CLButtonView _characterSelectButton = null;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// キャラを設定する。
    /// </summary>
    /// <param name="currentCharacterId"></param>
    public void Setup(int currentCharacterId)
    {
        var currentUserCharacter = STModelManager<STCharacterManager>.instance.FindUserCharacter(currentCharacterId);
        // Both lookups return early without touching the views, so the previous character and
        // button state stay as they were.
        if (currentUserCharacter == null)
        {
            // 持っているキャラが存在しない
            return;
        }

        var currentCharacter = STModelManager<STCharacterMaster>.instance.FindCharacterById(currentUserCharacter.characterId);
        if (currentCharacter == null)
        {
            //キャラIDに紐づいたキャラのデータが存在しない
            return;
        }
        // The front and background views always receive the same character type.
        _characterView.characterType = currentCharacter.characterType;
        _backCharacterView.characterType = currentCharacter.characterType;
        _characterSelectButton.SetButtonActive(true);
    }

    /// <summary>
    /// ゲストモードのキャラを設定する
    /// </summary>
    public void SetGuestMode()
    {
        _characterView.characterType = CharacterType.CHARACTER_ID_01;
        _backCharacterView.characterType = CharacterType.CHARACTER_ID_01;
        // Guest mode disables the button through its interactable flag, while Setup goes through
        // SetButtonActive.
        _characterSelectButton.button.interactable = false;
    }
}
