/*
 * Fills one ranking row with rank, player rank, nickname, description, points, icon and honorary
 * title. Ranks 1 to 3 show medal objects, and the local player's own row gets a tinted background.
 */
using CLViews;
using UnityEngine;
using UnityEngine.UI;

public class STRankingDataView : MonoBehaviour
{
    [SerializeField] private Image _background;
    [SerializeField] private CLTextView _rankText;
    [SerializeField] private CLTextView _playerRankText;
    [SerializeField] private CLTextView _nicknameText;
    [SerializeField] private CLTextView _shortDescriptionText;
    [SerializeField] private CLTextView _pointText;
    [SerializeField] private STIconView _iconView;
    [SerializeField] private STHonoraryView _honoraryView;

    [SerializeField] private GameObject _first;
    [SerializeField] private GameObject _second;
    [SerializeField] private GameObject _third;

    public void Setup(STRankingData data)
    {
        // Every rank gets a th suffix, so 4 gives 4th. For ranks 1 to 3 the text is still set but
        // hidden, and the medal object is shown instead.
        _rankText.SetText(data.rank + "th");
        if (data.rank == 1)
        {
            _first.SetActive(true);
            _rankText.gameObject.SetActive(false);
        }
        else if (data.rank == 2)
        {
            _second.SetActive(true);
            _rankText.gameObject.SetActive(false);
        }
        else if (data.rank == 3)
        {
            _third.SetActive(true);
            _rankText.gameObject.SetActive(false);
        }

        _playerRankText.SetText("Rank " + data.playerRank);
        _nicknameText.SetText(data.nickname);
        _shortDescriptionText.SetText(data.description);
        _pointText.SetText(data.point + " P");
        _iconView.Setup(data.iconId);
        _honoraryView.Setup(data.honoraryTitleId);
        
        // Rows are matched to the local player by username; other rows keep their background as it
        // is.
        if (data.username == STPlayer.instance.playerData.username)
        {
            ChangeColor();
        }
    }

    private void ChangeColor()
    {
        if (_background != null)
        {
            // The tint is bluish with alpha 128/255, about half opaque.
            _background.color = new Color(113 / 255f, 113 / 255f, 200 / 255f, 128 / 255f);
        }
        
    }
}
