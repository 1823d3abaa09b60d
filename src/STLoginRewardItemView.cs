/*
 * Sets up one login-reward cell from the first item-count id of the reward: it looks up that count
 * entry and its item, passes the item and amount to the base reward view, and labels the cell with
 * the day.
 */
using CLViews;
using UnityEngine;

public class STLoginRewardItemView : STBaseRewardItemView
{
	private void Start()
	{
	}

	public void Setup(STLoginReward model, bool isReceived)
	{
		// A reward with no item-count ids leaves the cell unset, and an unknown item logs an error
		// and hides the cell.
		if (model.itemCountIdList.Count == 0)
		{
			return;
		}
		int key = model.itemCountIdList[0];
		STConsumptionItemCount consumptionItemCount = STModelManager<STItemMaster>.instance.FindConsumptionItemCountById(key);
		STItem item = STModelManager<STItemMaster>.instance.FindItemById(consumptionItemCount.itemId);
		if (item == null)
		{
			Debug.LogError(string.Concat(new object[]
			{
				"Item data (id = ",
				consumptionItemCount.itemId,
				") is Null !!! ( itemCountId = ",
				consumptionItemCount.id,
				")"
			}));
			base.gameObject.SetActive(false);
			return;
		}
		base.Setup(item, consumptionItemCount.itemCount, isReceived, true);
		this._dayLabel.SetText("LOCALIZATION_DAY_AT", new object[]
		{
			model.day
		});
	}

	[SerializeField]
	private CLTextView _dayLabel;
}
