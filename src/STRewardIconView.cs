/*
 * Shows a reward item's image and switches on the completion mark when isComplete is true. A false
 * value never hides a mark that is already shown.
 */
using UnityEngine;
using CLViews;

public class STRewardIconView : MonoBehaviour
{
    [SerializeField]
    STItemView _itemImage;

    [SerializeField]
    CLImageView _completeImage;

    public void Setup(STItemKind itemKind, int itemId, bool isComplete = false)
    {
        if(_itemImage != null)
        {
            _itemImage.Setup(itemKind, itemId);
        }

        if(_completeImage != null)
        {
            if(isComplete) _completeImage.gameObject.SetActive(true);
        }
    }
}
