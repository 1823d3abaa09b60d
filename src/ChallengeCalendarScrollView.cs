/*
 * Adds one calendar view per month to a grid, going back from the current month, then centers on
 * the current month through a zero-delay Invoke.
 */
using UnityEngine;

public class ChallengeCalendarScrollView : MonoBehaviour
{
    private const int CREATE_MONTH_COUNT = 2;

    [SerializeField]
    private GameObject _calenderPrefab;

    [SerializeField]
    private UICenterOnChild _centerOnChild;

    [SerializeField]
    private UIGrid _grid;

    public void SetUp(DailyChallengeResultListModel dataList)
    {
        var currentDataTime = CLTime.TimeManager.GetCurrent();
        int year = currentDataTime.Year;
        int month = currentDataTime.Month;
        for (int i = 0; i < CREATE_MONTH_COUNT; i++)
        {
            var obj = NGUITools.AddChild(_grid.gameObject, _calenderPrefab);
            var calendarView = obj.transform.GetComponent<ChallengeCalendarView>();
            var createMonth = new System.DateTime(year, month, 1);
            calendarView.SetUp(dataList, createMonth);
            // Moving each new view to the front keeps the months in date order, so the current
            // month, which is created first, ends up as the last child.
            obj.transform.SetSiblingIndex(0);

            // Steps back one month, wrapping January of a year to December of the previous year.
            year = month == 1 ? year - 1 : year;
            month = month == 1 ? 12 : month - 1;
        }

        Invoke("CenterOnThisMonth", 0);
    }

    /// <summary>
    /// Takes the grid's last child, expected to be the current month because each earlier month was
    /// moved to index 0.
    /// </summary>
    private void CenterOnThisMonth()
    {
        var view = _grid.GetChild(_grid.transform.childCount - 1);
        _centerOnChild.CenterOn(view);
    }
}
