/*
 * Lets the user pick how many of an owned item to use, stepping between a minimum and a cap
 * limited by the amount owned. Setup reads the item and its possession count, computes the bounds
 * and the starting value, and fills the labels. The button handlers then move the count and report
 * each change through OnChanged to the count text and the single registered listener.
 */
using UnityEngine;
using UnityEngine.UI;
using CLViews;
using UnityEngine.Events;
using STCommon;

public class STItemCountSelectorView : MonoBehaviour
{
    [SerializeField] private STConsumptionItemCountView _itemView;
    [SerializeField] private CLSimpleButtonView _plusButton;
    [SerializeField] private CLSimpleButtonView _minusButton;
    [SerializeField] private CLSimpleButtonView _maxButton;
    [SerializeField] private CLSimpleButtonView _minButton;
    [SerializeField] private CLTextView _countText;
    [SerializeField] private CLTextView _maxCountText;
    private UnityAction<int> _onValueChanged;
    private int _minCount = 0;
    private int _maxCount = 0;
    private int _possession;
    private int _currentCount;
    private int _itemId = -1;
    private int _countStep = 1;

    public int currentCount
    {
        get { return _currentCount; }
    }

    public void Setup(int itemId, int minCount = 0, int maxCount = 0, int countStep = 1)
    {
        _itemId = itemId;
        _countStep = countStep;

        STItem item = STModelManager<STItemMaster>.instance.FindItemById(itemId);
        _possession = STModelManager<STItemManager>.instance.GetItemCount(itemId);

        if (item != null) {
            _itemView.Setup(item, _possession);
        }

        // A minCount of zero or less keeps the existing minimum, which is 0 on the first setup.
        if (minCount > 0)
        {
            _minCount = minCount;
        }

        // Caps the maximum at the amount owned, then raises it to the minimum if the requested
        // maxCount was below that minimum. For example, maxCount 10, possession 5 and minCount 2
        // give a cap of 5.
        _maxCount = maxCount <= _possession ? maxCount : _possession;
        _maxCount = maxCount >= _minCount ? _maxCount : _minCount;

        if (_maxCountText)
        {
            _maxCountText.SetText(_maxCount.ToString());
        }

        // Starts at the minimum, or at the owned amount if fewer than the minimum are owned.
        _currentCount = _possession >= _minCount ? _minCount : _possession;

        if (_countText)
        {
            _countText.SetText(_currentCount.ToString());
        }
    }

    public void SetOnValueChangedListener(UnityAction<int> listener)
    {
        _onValueChanged = listener;
    }

    public void OnPlusButtonClick()
    {
        // Each step must stay within both the cap and the amount owned.
        if (_maxCount < _currentCount + _countStep)
        {
            return;
        }

        if (_possession < _currentCount + _countStep)
        {
            return;
        }

        _currentCount += _countStep;

        OnChanged();
    }

    public void OnMinusButtonClick()
    {
        if (_minCount > _currentCount - _countStep)
        {
            return;
        }

        _currentCount -= _countStep;

        OnChanged();
    }

    public void OnMaxButtonClick()
    {
        _currentCount = _maxCount;

        if (_currentCount > 0)
        {
            // Rounds the maximum down to a multiple of the step, so a max of 7 with a step of 3
            // gives 6.
            _currentCount -= _maxCount % _countStep;
        }

        OnChanged();
    }

    public void OnMinButtonClick()
    {
        _currentCount = _possession >= _minCount ? _minCount : _possession;

        OnChanged();
    }

    private void OnChanged()
    {
        _countText.SetText(_currentCount.ToString());

        if (_onValueChanged != null)
            _onValueChanged(_currentCount);
    }
}
