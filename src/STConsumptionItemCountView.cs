/*
 * Shows a consumption item through the base item view, plus a count label that turns negative
 * counts into zero.
 */
using UnityEngine;
using STCommon;
using CLViews;

public class STConsumptionItemCountView : STSuperItemView
{
    [SerializeField] private CLTextView _countLabel = null;

    public void Setup(STItem consumptionItem)
    {
        base.Setup(consumptionItem);

        // Without a count, the label is hidden.
        if (_countLabel != null)
        {
            _countLabel.gameObject.SetActive(false);
        }
    }

    public void Setup(STItem consumptionItem, int count)
    {
        base.Setup(consumptionItem);

        if (_countLabel)
        {
            // Negative counts display as 0, so -3 shows "0".
            if (count < 0)
            {
                count = 0;
            }
            _countLabel.SetText(count.ToString());
        }
    }

    public void SetCount(int count)
    {
        if (count < 0)
        {
            count = 0;
        }
        _countLabel.SetText(count.ToString());
    }
}
