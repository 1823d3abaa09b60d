/*
 * Shows one boost option: the boost item image, the number of items it uses and its multiplier.
 * When it is switched on, it reports its magnification id to a listener. STBoostSettingDialogView
 * creates one per option, calls Setup, and puts its Toggle into a shared group, so that group
 * decides which option is on.
 */
using CLViews;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// ブーストアイテムを選択する為に選択肢の挙動を受け持ちます。
/// </summary>
public class STBoostItemChoiceView : MonoBehaviour
{
    /// <summary>
    /// アイテム画像
    /// </summary>
    [SerializeField]
    private CLImageView _itemView = null;

    /// <summary>
    /// 使用する個数
    /// </summary>
    [SerializeField]
    private CLTextView _usedItemCountLabel = null;

    /// <summary>
    /// 倍率表示
    /// </summary>
    [SerializeField]
    private CLTextView _magnificationLebel = null;

    /// <summary>
    /// 使用しない項目
    /// </summary>
    [SerializeField]
    private CLTextView _notUseLabel = null;

    /// <summary>
    /// 倍率
    /// </summary>
    private STBoostMagnification _boostMagnification;

    /// <summary>
    /// 選択ダイアログが選ばれた時に発生するイベント
    /// </summary>
    private UnityAction<int> _onSelectedAction = null;

    /// <summary>
    /// 選択肢を設定します
    /// </summary>
    /// <param name="boostMagnification"></param>
    public void Setup(STBoostMagnification boostMagnification, UnityAction<int> listener = null)
    {
        // Returns before anything is stored if any of these three views is unassigned. The
        // magnification and the listener then stay unset.
        if (_itemView == null || _usedItemCountLabel == null || _magnificationLebel == null)
        {
            return;
        }

        _boostMagnification = boostMagnification;
        // A null listener keeps whatever listener was registered before, instead of clearing it.
        if (listener != null)
        {
            // リスナー登録
            _onSelectedAction = listener;
        }

        // ブーストアイテム情報取得
        var item = STModelManager<STItemMaster>.instance.FindItemById((int)ItemType.BOOST);
        _itemView.SetSprite(item.image);

        // An option that uses no items (consumeCount of 0) hides its count and multiplier labels
        // and is tinted as unavailable. An option that uses items shows both labels and hides the
        // "not used" label instead.
        if (_boostMagnification.consumeCount > 0)
        {
            _usedItemCountLabel.SetText("LOCALIZATION_ITEM_COUNT_TYPE_B", _boostMagnification.consumeCount.ToString());
            _magnificationLebel.SetText("LOCALIZATION_BOOST_MAGNIFICATION", boostMagnification.magnification.ToString());
            _notUseLabel.text.enabled = false;
        }
        else
        {
            _usedItemCountLabel.text.enabled = false;
            _magnificationLebel.text.enabled = false;

            MakeGrayOut();
        }
    }

    /// <summary>
    /// 選択肢をグレーアウトさせます
    /// </summary>
    private void MakeGrayOut()
    {
        // Only the item image is tinted; the labels keep their colors.
        _itemView.image.color = new Color(0.5f, 0.0f, 0.3f);
    }

    /// <summary>
    /// 値が変更された時に呼ばれます
    /// </summary>
    /// <param name="value"></param>
    public void OnValueChanged(bool value)
    {
        // Only a switch to on is reported. Switching off, which happens when another toggle in the
        // group is chosen, sends nothing.
        if (value)
        {
            _onSelectedAction(_boostMagnification.id);
        }
    }

}
