/*
 * Previews spending a chosen number of character-exp items inside a dialog. The count selector
 * calls OnCountChanged, which projects the new level and exp, updates the gauge and labels, and
 * prices the count in runes. It enables the OK button only when the player holds enough runes.
 * Setup must run first, because it caches the item, the master and the button that these steps
 * read.
 */
using UnityEngine;
using UnityEngine.UI;
using CLViews;

public class STCharacterExpDialogBodyView : MonoBehaviour
{
    [SerializeField]
	private STItemCountSelectorView _itemCountSelector;

    [SerializeField]
    private STGaugeValueAnimator _expGaugeView;

	[SerializeField]
	private CLNumberLabelView _runeCountText;

	[SerializeField]
	private CLTextView _currentLevelText;

	[SerializeField]
	private CLTextView _levelText;

	private STUserCharacter _userCharacter;
	private STCharacter _master;
	private CLButtonView _okButton;
	private int _count;

	private int _tempExp;
	private int _tempLevel;

	private STCharacterExpItem _useItem;

	/// <summary>
	/// The character scene reads this when the power-up button is tapped, to decide how many items
	/// to send.
	/// </summary>
	public int count {
		get {
			return _count;
		}
	}

	public void Setup(STUserCharacter character, CLButtonView okButton)
	{
		_okButton = okButton;
		_userCharacter = character;

		_useItem = STModelManager<STItemMaster>.instance.FindCharacterExpItem (STCharacterExpItem.CharacterExpItemType.NORMAL);
		
			_master = STModelManager<STCharacterMaster>.instance.FindCharacterById(character.characterId);
		
		_currentLevelText.SetText(_userCharacter.level.ToString());
		
		_itemCountSelector.Setup (4 ,1, this.GetMaxExpItemCount (), 1);
		_itemCountSelector.SetOnValueChangedListener(OnCountChanged);
		// The handler runs once by hand so the labels and button match the initial count. The
		// FinishAnimation calls then snap both views to their end values.
		OnCountChanged (_itemCountSelector.currentCount);
        _runeCountText.FinishAnimation();
        _expGaugeView.FinishAnimation();
	}

	
	
    private void OnCountChanged (int count)
	{
		_count = count;

		int itemExp = _useItem.increment * count;

		// Projects the level and exp from the current values plus count times the item's
		// increment.
		_master.CalcExpAndLevel(_userCharacter.level, _userCharacter.exp, count * _useItem.increment, out _tempLevel, out _tempExp);

		int levelMexExp = _master.GetMaxExp (_tempLevel);

		_expGaugeView.gauge.SetMax(levelMexExp);

        _expGaugeView.SetValueWithAnimation(_tempExp);

		_levelText.SetText(_tempLevel.ToString());
		// The level label takes the highlight color only when the projected level is above the
		// current one.
		if (_tempLevel > _userCharacter.level) {
			_levelText.text.color = new Color (0.44f, 1f, 0.81f);
		} else {
			_levelText.text.color = Color.white;
		}

        STCharacterExpItem useItem = STModelManager<STItemMaster>.instance.FindCharacterExpItem(STCharacterExpItem.CharacterExpItemType.NORMAL);
		if (useItem == null) {
            _runeCountText.text.color = Color.red;
            _okButton.SetEnable (false);
            return;
        }

		int itemCost = useItem.cost;

		// The rune price is count times item cost, e.g. 3 items at cost 50 show 150. OK is enabled
		// only if that many runes are held.
		_runeCountText.SetValue(_count * itemCost);

        if(STModelManager<STItemManager>.instance.IsEnoughItem((int)ItemType.RUNE, _count * itemCost))
		{
			_runeCountText.text.color = Color.white;
            _okButton.SetEnable (true);
        }
        else
        {
            _runeCountText.text.color = Color.red;
            _okButton.SetEnable (false);
        }
	}

	private int GetMaxExpItemCount()
	{
        //ルーンの所持量
        int runeCount = STModelManager<STItemManager>.instance.GetItemCount(ItemType.RUNE);
		if (runeCount == 0) {
			return 0;
		}
        //ルーンによるレベルアップ限界値
        int runeMaxCount = runeCount / _useItem.cost;
        //最大レベルまで必要な経験値
		int necessaryExp = _master.GetNecessaryExpToMaxLevel (_userCharacter.level, _userCharacter.exp);
		if (necessaryExp <= 0) {
			return 0;
		}
        // The cap is the smaller of the items needed to reach max level and the items the runes
        // can buy. For example, needing 250 exp at 100 each gives 250/100+1 = 3, while 500 runes
        // at cost 200 buy 2, so 2 is returned.
        int max = necessaryExp / _useItem.increment + 1;
        return max <= runeMaxCount ? max : runeMaxCount;
	}
}
