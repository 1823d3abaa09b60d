/*
 * Fills in the body of the continue dialog shown at game over. Guest users see only the offline
 * content. Other users see how many orbs a continue costs and how many they own. The owned count
 * is shown in red when it is too small to continue.
 */
using CLViews;
using UnityEngine;

/// <summary>
/// ゲームオーバー時に表示されるコンティニューダイヤログのコンテンツ部分の挙動を管理します。
/// </summary>
public class STGameContinueDialogBodyView : MonoBehaviour
{
    /// <summary>
    /// ダイアログメッセージの表示Text
    /// </summary>
    [SerializeField]
    private CLTextView _messageText = null;

    /// <summary>
    /// 所持オーブ数の表示Text
    /// </summary>
    [SerializeField]
    private CLTextView _orbCountText = null;

    /// <summary>
    /// コンテンツオブジェクト
    /// 所持オーブ数なども含んだダイアログの中身
    /// </summary>
    [SerializeField]
    private GameObject _content = null;

    /// <summary>
    /// オフライン時専用オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject _offlineContent = null;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 表示内容をセットアップします
    /// </summary>
    /// <param name="dialogView"></param>
    public void Setup(CLDialogView dialogView)
    {
        if (STPlayer.instance.isGuestUser)
        {
            // The orb message and the orb count are not set for guest users.
            _content.SetActive(false);
            _offlineContent.SetActive(true);
        }
        else
        {
            // The cost passed here comes from the same GetContinueOrbCount call that is used for
            // the comparison below.
            _messageText.SetText("LOCALIZATION_CONTINUE_DIALOG_MESSAGE", STModelManager<STItemManager>.instance.GetContinueOrbCount());

            var orbCount = STModelManager<STItemManager>.instance.GetItemCount(ItemType.ORB);
            var continueOrbCount = STModelManager<STItemManager>.instance.GetContinueOrbCount();
            // For example, owning 2 orbs when a continue costs 5 shows "<color=red>2</color>".
            // Owning exactly 5 shows the plain number.
            if (orbCount < continueOrbCount)
            {
                _orbCountText.SetText("LOCALIZATION_POSSESSION", string.Format("<color=red>{0}</color>", orbCount));
                return;
            }
            _orbCountText.SetText("LOCALIZATION_POSSESSION", orbCount);
        }
    }
}
