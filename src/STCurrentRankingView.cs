/*
 * Renders a ranking value: 0 shows "-", ranks 1 to 3 switch on a medal object and hide the text,
 * higher ranks show text such as "12th", and negative values show "???".
 */
using UnityEngine;
using CLViews;

public class STCurrentRankingView : MonoBehaviour {

    [SerializeField]
    CLTextView _currentRankingView;

    [SerializeField]
    GameObject _first;
    [SerializeField]
    GameObject _second;
    [SerializeField]
    GameObject _third;

    public void Setup(int currentRanking)
    {
        // Only the text view is null-checked, so the medal objects must be assigned for ranks 1 to
        // 3. The event screen passes -1 during aggregation, which lands in the "???" branch.
        if(_currentRankingView == null) return;

        if(currentRanking == 0)
        {
            _currentRankingView.SetText("-");
            return;
        }
        else if(currentRanking > 0)
        {
            if(currentRanking == 1)
            {
                _first.SetActive(true);
                _currentRankingView.gameObject.SetActive(false);
            }
            else if(currentRanking == 2)
            {
                _second.SetActive(true);
                _currentRankingView.gameObject.SetActive(false);
            }
            else if(currentRanking == 3)
            {
                _third.SetActive(true);
                _currentRankingView.gameObject.SetActive(false);
            }
            else
            {
                _currentRankingView.SetText(currentRanking.ToString() + "th");
            }
        }
        else if(currentRanking < 0)
        {
            _currentRankingView.SetText("???");
        }
    }
}
