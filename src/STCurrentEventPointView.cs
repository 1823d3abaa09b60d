/*
 * Shows the player's current event point total and the event's point image. Each part is set only
 * if its reference is assigned, so a prefab can omit either.
 */
using UnityEngine;
using CLViews;

public class STCurrentEventPointView : MonoBehaviour
{
    [SerializeField]
    CLNumberLabelView _currentEventPointLabel;

    [SerializeField]
    STAssetBundleImageView _eventPointImage;

    public void Setup(int currentEventPoint, STAssetBundleImageModel imageModel)
    {
        if(_currentEventPointLabel != null)
        {
            _currentEventPointLabel.SetValue(currentEventPoint);
        }

        if(_eventPointImage != null)
        {
            _eventPointImage.Setup(imageModel);
        }
    }
}
