/*
 * Shows a player's best result for one song: the high score, a rank icon, the rank title's
 * brightness and a badge for all-perfect, full combo or simply played. Setup looks the result up
 * by id. When none exists or its rank is NONE, it falls back to the default display, with a
 * placeholder score, a dimmed title, a hidden rank icon and the unplayed sprite. Every serialized
 * field is optional and is only touched when assigned.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ユーザー個人の楽曲結果詳細ビューコンポーネント
/// </summary>
public class STUserScoreContainerView : MonoBehaviour {
    /// <summary>
    /// ランクアイコン
    /// </summary>
    [SerializeField]
    protected Image _rankImage;

    /// <summary>
    /// ハイスコアのテキスト
    /// </summary>
    [SerializeField]
    protected CLViews.CLTextView _hiscoreText;

    /// <summary>
    /// ランクの称号
    /// </summary>
    [SerializeField]
    protected CLViews.CLTextView _rankTitle;

    /// <summary>
    /// フルコンボ表示ビュー
    /// </summary>
    [SerializeField]
    protected CLViews.CLImageView _fullComboView;

    /// <summary>
    /// フルコンボスプライト
    /// </summary>
    [SerializeField]
    protected Sprite _fullComboSprite;

    /// <summary>
    ///  オールパーフェクト
    /// </summary>
    [SerializeField]
    protected Sprite _allPerfectSprite;

    /// <summary>
    /// プレイ済みスプライト
    /// </summary>
    [SerializeField]
    protected Sprite _playedSprite;

    /// <summary>
    /// 未プレイ済みスプライト
    /// </summary>
    [SerializeField]
    protected Sprite _defaultSprite;

    /// <summary>
    /// 楽曲スコア
    /// </summary>
    protected STUserScore _userScore;

    private void Start() {
    }

    /// <summary>
    /// ユーザ楽曲結果IDを指定して、個人の楽曲結果詳細ビュー内の表示を行う
    /// </summary>
    /// <param name="scoreId">ユーザ楽曲結果のID</param>
    /// <param name="defaultScoreValue">ハイスコアの初期値（デフォルト"0000000"）</param>
    public virtual void Setup(int scoreId, string defaultScoreValue = "0000000") {
        // Kept in _userScore, which is null when no result is found.
        _userScore = STModelManager<STUserScoreManager>.instance.FindUserScore(scoreId);
        // 楽曲情報なし
        if (_userScore == null) {
            SetupDefaultDisplay(defaultScoreValue);
            return;
        } else if (_userScore.rank == ScoreRank.NONE) {
            // A stored result with rank NONE is shown the same as no result at all.
            SetupDefaultDisplay(defaultScoreValue);
            return;
        }

        // ハイスコア
        if (this._hiscoreText) {
            // D7 pads to seven digits: 12345 shows 0012345, matching the length of the default
            // placeholder.
            this._hiscoreText.SetText(_userScore.highScore.ToString("D7"));
        }

        if (this._rankImage) {
            Sprite rank = STUserScore.GetRankSprite(_userScore.rank);
            // When the rank has no sprite, the icon is hidden and the rank title's color is left
            // as it was.
            if (rank == null) {
                _rankImage.enabled = false;
            } else {
                _rankImage.enabled = true;
                _rankImage.sprite = rank;
                if (_rankTitle) {
                    // Full opacity here, against 0.3 alpha in the default display.
                    _rankTitle.text.color = new Color(1f, 1f, 1f, 1f);
                }
            }
        }

        if (this._fullComboView) {
            // Reactivated in case an earlier default display hid it.
            this._fullComboView.gameObject.SetActive(true);

            // The order picks the best badge: all-perfect before full combo before played, each
            // only if its sprite is set; with none of them, the badge is hidden.
            if (_userScore.isAllperfect && _allPerfectSprite != null) {
                // オールパーフェクト表示
                _fullComboView.SetSprite(_allPerfectSprite);
            } else if (_userScore.isFullCombo && _fullComboSprite != null) {
                // フルコンボ表示
                _fullComboView.SetSprite(_fullComboSprite);
            } else if (_playedSprite) {
                // 通常プレイ済み
                _fullComboView.SetSprite(_playedSprite);
            } else {
                // こっちには来ない予定
                _fullComboView.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 楽曲結果がない場合の初期表示
    /// </summary>
    /// <param name="defaultScoreValue">ハイスコアの初期値（デフォルト"0000000"）</param>
    private void SetupDefaultDisplay(string defaultScoreValue = "0000000") {
        if (this._hiscoreText) {
            this._hiscoreText.SetText(defaultScoreValue);
        }
        if (_rankTitle) {
            // Alpha 0.3 dims the title to show that no result exists.
            _rankTitle.text.color = new Color(1f, 1f, 1f, 0.3f);
        }
        if (_rankImage) {
            _rankImage.enabled = false;
        }
        if (this._fullComboView) {
            if (_defaultSprite) {
                // デフォルトスプライト
                _fullComboView.SetSprite(_defaultSprite);
            } else {
                // デフォルトスプライトがなければ表示しない
                _fullComboView.gameObject.SetActive(false);
            }
        }
    }
}
