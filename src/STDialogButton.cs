/*
 * Dialog button that can swap its plain label for a consumable item icon plus a count message.
 * Setup does nothing unless both the item view and count text are assigned; a missing label object
 * is just skipped.
 */
using CLViews;
using UnityEngine;

public class STDialogButton : MonoBehaviour
{
	[SerializeField] private GameObject              _buttonTextObject;
	[SerializeField] private STConsumptionItemCountView _itemView;
	[SerializeField] private CLDialogButtonType      _buttonType;
	[SerializeField] private CLTextView              _countText;
    
	public CLDialogButtonType buttonType { get { return _buttonType; } }

	public STConsumptionItemCountView itemView { get { return _itemView; } }

	public CLTextView countText { get { return _countText; } }

	public void Setup(STItem item, string message = "")
	{
		if (_itemView == null || _countText == null) {
			return;
		}

		if (_buttonTextObject != null) {
			_buttonTextObject.SetActive(false);
		}

		_itemView.gameObject.SetActive(true);
		_itemView.Setup(item);

		_countText.gameObject.SetActive(true);
		_countText.SetText(message);
	}
}
