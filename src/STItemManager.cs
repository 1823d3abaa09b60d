using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-player item counts keyed by item id, with one shared instance from STModelManager.
/// </summary>
public class STItemManager : STModelManager<STItemManager> {
	// アイテムカウント [ key:アイテムID / value:数量 ]
	private Dictionary<int, int> _itemCounts = new Dictionary<int, int>();

	//// Member Method ////

	// インスタンス //
	public STItemManager() {
	}

	// アイテムカウントテーブル //
	public Dictionary<int, int> itemCounts {
		get { return _itemCounts; }
	}

	// アイテムのもち数をクリアする //
	public void Clear() {
		_itemCounts.Clear();
	}

	// アイテムのもち数を設定する //
	public void SetItemCount(int itemId, int num) {
		if (_itemCounts.ContainsKey(itemId))
		{
			_itemCounts[itemId] = num;
		}
		else
		{
			_itemCounts.Add(itemId, num);
		}
	}

	/// <summary>
	/// アイテムDICTに同一アイテムに数量加算する。
	/// </summary>
	/// <param name="itemId">Item identifier.</param>
	public void AddItemCount(ItemType itemId, int num, bool showToast = false) {
		AddItemCount((int)itemId, num, showToast);
	}

	/// <summary>
	/// アイテムDICTに同一アイテムに数量加算する。
	/// </summary>
	/// <param name="itemId">Item identifier.</param>
	public void AddItemCount(int itemId, int num, bool showToast = false) {
		//経験値アイテム
		if (itemId == (int)ItemType.PLAYER_EXP) {
			AddPlayerExpItem(num);
		} else {
			// An id seen for the first time is stored with num; the count UI refresh and the
			// toast then run as for any other id.
			if (!_itemCounts.ContainsKey(itemId))
			{
				_itemCounts.Add(itemId, num);
				STRootSceneManager.Instance.userInformationController.UpdateItemCount();
			}
			else
			{
				_itemCounts[itemId] += num;
				STRootSceneManager.Instance.userInformationController.UpdateItemCount();
			}
		}

		// The toast is skipped when the master has no entry for the id.
		if (showToast) {
			STItem itemData = STItemMaster.instance.FindItemById(itemId);
			if (itemData == null) {
				return;
			}
			string itemName = itemData.name;
			CLToastController.instance.ShowToast("LOCALIZATION_GET_MULTIPLE_ITEM", new object[] {num, itemName});
		}
	}

	/// <summary>
	/// 消費アイテムidから付与
	/// </summary>
	/// <param name="itemCountId">Item count identifier.</param>
	public void AddItemByItemCountId(int itemCountId, bool showToast = true) {
		STConsumptionItemCount consumptionItem = STItemMaster.instance.FindConsumptionItemCountById(itemCountId);
		STItem itemData = STItemMaster.instance.FindItemById(consumptionItem.itemId);
		// An item missing from the master grants nothing and shows no toast.
		if (itemData == null) {
			return;
		}
		// Passes no showToast here, so the only toast is the one shown below.
		AddItemCount(consumptionItem.itemId, consumptionItem.itemCount);
		STRootSceneManager.Instance.userInformationController.UpdateItemCount();

		if (showToast) {
			string itemName = itemData.name;
			CLToastController.instance.ShowToast("LOCALIZATION_GET_MULTIPLE_ITEM", new object[] {consumptionItem.itemCount, itemName});
		}
	}

	//消費アイテムのidListから複数個付与
	public void AddItemByItemCountIdList(List<int> itemCountIdList, bool showToast = true) {
		if (itemCountIdList.Count == 0) {
			return;
		}
		string message = string.Empty;
		foreach (int itemCountId in itemCountIdList) {
			STConsumptionItemCount consumptionItem = STItemMaster.instance.FindConsumptionItemCountById(itemCountId);
			STItem itemData = STItemMaster.instance.FindItemById(consumptionItem.itemId);
			// An unknown item stops the whole loop, so earlier rows stay granted, later ones are
			// not, and no toast is shown.
			if (itemData == null) {
				return;
			}
			AddItemCount(consumptionItem.itemId, consumptionItem.itemCount);
			STRootSceneManager.Instance.userInformationController.UpdateItemCount();

			if (showToast) {
				if (message.Length > 0) {
					message = message + "\n";
				}
				// The localized text is formatted with the name first and the count second, while
				// the single-grant toast passes the count first.
				message = message + string.Format(CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_GET_MULTIPLE_ITEM"), itemData.name, consumptionItem.itemCount);
			}
		}
		if (showToast) {
			CLToastController.instance.ShowToast(message);
		}
	}

	/// <summary>
	/// アイテムの所持数を習得する。
	/// </summary>
	/// <returns>The item count.</returns>
	/// <param name="itemId">Item identifier.</param>
	public int GetItemCount(ItemType itemId) {
		return GetItemCount((int)itemId);
	}
	/// <summary>
	/// アイテムの所持数を習得する。
	/// </summary>
	/// <returns>The item count.</returns>
	/// <param name="itemId">Item identifier.</param>
	public int GetItemCount(int itemId) {
		if (_itemCounts.ContainsKey(itemId))
		{
			return _itemCounts[itemId];
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// 指定した数量以上のアイテムをもっているか
	/// True = 足りている
	/// False = たりない
	/// </summary>
	/// <returns><c>true</c>, if needed item was ised, <c>false</c> otherwise.</returns>
	/// <param name="itemId">Item identifier.</param>
	public bool IsEnoughItem(int itemId, int num) {
		int exitingNum = GetItemCount(itemId);
		return exitingNum >= num;
	}

	private void AddPlayerExpItem(int count) {
		STPlayer.instance.AddPlayerExp(count, true);
	}

	public int GetContinueOrbCount() {
		// The server config value is used when present; otherwise 50.
		return STServerConfigManager.instance.GetInt(STServerConfigConstants.GAME_CONTINUE_COST, 50);
	}
}
