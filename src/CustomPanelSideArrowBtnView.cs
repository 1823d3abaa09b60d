/*
 * Shows the left and right carousel arrows according to the index: both by default, the right one
 * hidden at or past max, and the left one hidden at or below min. Max is tested first, so with a
 * single skin (min and max both 0) the left arrow stays visible and the right one is hidden.
 */
using UnityEngine;

public class CustomPanelSideArrowBtnView : MonoBehaviour
{
    #region UnityInspector
    [SerializeField]
    GameObject _arrowRightButton;
    [SerializeField]
    GameObject _arrowLeftButton;
    #endregion

	public void UpdateArrowIndex(int index,int min,int max)
	{
        _arrowLeftButton.SetActive(true);
        _arrowRightButton.SetActive(true);
        if (index >= max)
        {
            _arrowLeftButton.SetActive(true);
            _arrowRightButton.SetActive(false);
        }
        else if(index <= min)
        {
            _arrowLeftButton.SetActive(false);
            _arrowRightButton.SetActive(true);
        }
	}
}
