using UnityEngine;

/// <summary>
/// アイテム表示ビューコンポーネント
/// </summary>
public class STItemView : STSuperItemView {

	/// <summary>
	/// アイテムの数量を表示するテキスト
	/// </summary>
	[SerializeField]
	private CLViews.CLNumberLabelView _countLabel;

	/// <summary>
	/// アイテムの種類とIDを指定してアイテム表示ビューのセットアップを行う
	/// </summary>
	/// <param name="itemKind">アイテムの種類</param>
	/// <param name="itemId">アイテムのID</param>
	public void Setup(STItemKind itemKind, int itemId) {
		// Setup
		int count = -1;
		// Any kind that does not reach a case body returns early, so the count label is left
		// exactly as it was.
		switch (itemKind) {
		case STItemKind.CONSUMPTION_ITEMS:
			// item consumption
			STConsumptionItemCount currentITemConsumption = STModelManager<STItemMaster>.instance.FindConsumptionItemCountById (itemId);
			// The consumption record is dereferenced without a null check, so an unknown
			// consumption id throws here instead of hiding the view.
			STItem item = STModelManager<STItemMaster>.instance.FindItemById (currentITemConsumption.itemId);

			// display item
			if (item == null) {
				// item not found
				gameObject.SetActive (false);
				
			} else {
				// item found
				base.Setup (item);
				// Only consumption items set count; every other kind keeps -1, which hides the
				// count label below.
				count = currentITemConsumption.itemCount;
				
				// item name
				if (this._nameLabel) {
					// The name label is first set by base.Setup and then overwritten with the
					// localized name-and-count text.
					this._nameLabel.SetText ("LOCALIZATION_ITEM_COUNT_TYPE_A", item.name, count);
				}
			}
			break;

		// Skins never call base.Setup, so the image and name are set here directly, and the image
		// view is used without a null check.
		case STItemKind.SKIN:
			// skin
			STCharacterSkin characrerSkin = STModelManager<STSkinMaster>.instance.FindCharacterSkinById(itemId);
			
			// display
			if (characrerSkin == null) {
				// item not found
				gameObject.SetActive (false);

			} else {
				// item name
				if (this._nameLabel) {
					this._nameLabel.SetText ("LOCALIZATION_CHARACTER_SKIN_NAME", characrerSkin.name);
				}
				
				// sprite of item image
				this._itemImage.SetSprite (characrerSkin.thumbnailImage);
			}
			break;

		case STItemKind.ICONS:
			// item icon
			STIcon icon = STModelManager<STIconMaster>.instance.FindIconById(itemId);
			// display item
			if (icon == null)
			{
				// item not found
				gameObject.SetActive(false);
			}
			else
			{
				// item found
				base.Setup(icon);
				
				// item name
				if (this._nameLabel)
				{
					this._nameLabel.SetText("LOCALIZATION_ICON_NAME", icon.name);
				}
			}

			break;

		case STItemKind.HONORARY_TITLES:
			// honorary title
			STHonorary honorary = STModelManager<STHonoraryMaster> .instance.FindHonoraryById(itemId);

			// display
			if (honorary == null)
			{
				// not found
				gameObject.SetActive(false);
				
			}
			else
			{
				// found
				base.Setup(honorary);
				
				// name
				if (this._nameLabel)
				{
					this._nameLabel.SetText("LOCALIZATION_HONORARY_TITLE_NAME", honorary.name);
				}
			}
			break;
		case STItemKind.SUPER:
		default:
			return;
		}

		// item count
		if (count < 0) {
			if (_countLabel != null) {
				_countLabel.gameObject.SetActive(false);
			}
		} else {
			SetupCountLabel(count);
		}
	}

	/// <summary>
	/// 表示される数を指定してアイテムの数量テキストをセットアップする
	/// </summary>
	/// <param name="count">表示される数</param>
	private void SetupCountLabel(int count) {
		// The count label is optional in the prefab; without it the count is just not shown.
		if (_countLabel == null) {
			return;
		}
		// set to label
		_countLabel.SetValue(count, null);
	}
}
