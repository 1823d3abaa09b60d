/*
 * Builds the boost-setting dialog. It creates one STBoostItemChoiceView per magnification, in
 * ascending id order, and joins them all to one ToggleGroup. The option whose id matches the saved
 * STOptionHelper.SelectedBoostMagnification starts switched on. The listener is handed to every
 * option and receives the id of whichever one is chosen.
 */
using CLViews;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// ブーストアイテムの設定ダイアログの挙動を担当する
/// </summary>
public class STBoostSettingDialogView : MonoBehaviour
{
    /// <summary>
    /// 使用アイテム数、倍率を設定する
    /// </summary>
    [SerializeField]
    private GameObject _boostItemChoicePrefab = null;

    /// <summary>
    /// 選択肢をないにできない様にするトグルグループ
    /// </summary>
    [SerializeField]
    private ToggleGroup _toggleGroup = null;

    /// <summary>
    /// 選択肢の親オブジェクト
    /// </summary>
    [SerializeField]
    private CLHorizontalListView _parent = null;

    /// <summary>
    /// 設定を選択します
    /// </summary>
    /// <param name="boostMagnificationList">表示する倍率リスト</param>
    /// <param name="listener"></param>
    public void Setup(List<STBoostMagnification> boostMagnificationList, UnityAction<int> listener = null)
    {
        // An empty list, a missing toggle group or a missing parent list view ends setup before
        // any option is created.
        if (boostMagnificationList.Count <= 0)
        {
            return;
        }

        if (_toggleGroup == null)
        {
            return;
        }

        if (_parent == null)
        {
            return;
        }

        // 並び替え
        boostMagnificationList.Sort((a, b) => (a.id - b.id));

        // This sorts the caller's own list in place. For example, ids 3, 1, 2 become 1, 2, 3 and
        // are shown left to right in that order.
        foreach (var data in boostMagnificationList)
        {
            var g = Instantiate(_boostItemChoicePrefab);
            _parent.AddChild(g);
            g.GetComponent<STBoostItemChoiceView>().Setup(data, listener);
            g.GetComponent<Toggle>().group = _toggleGroup;

            // If no id matches the saved setting, every toggle starts off.
            if (STOptionHelper.SelectedBoostMagnification == data.id)
            {
                g.GetComponent<Toggle>().isOn = true;
            }
        }
    }
}
