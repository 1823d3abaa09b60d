/*
 * Shows an item and the player's current count of it. Each view is skipped when it is not
 * assigned.
 */
using UnityEngine;
using CLViews;

public class STUseRuneToCompDialogView : MonoBehaviour
{
	[SerializeField]
	STConsumptionItemCountView _itemView;

	[SerializeField]
	CLTextView _possessionLabel;

	public void Setup(STItem item)
	{
		if (_itemView)
		{
			_itemView.Setup(item);
		}

		if (_possessionLabel)
		{
			_possessionLabel.SetText("LOCALIZATION_POSSESSION", STModelManager<STItemManager>.instance.GetItemCount(item.id));
		}
	}
}
