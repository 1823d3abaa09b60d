/*
 * Extends the nickname-and-class view into a user profile card with the user id, icon, honorary
 * title and rank. Setup first runs the inherited setup, which writes the nickname and, if a class
 * view is set, the class from the rating. It then fills each extra field that has an assigned
 * view. The icon and title are passed in separately and are not read from the user data.
 */
using UnityEngine;

/// <summary>
/// ユーザー詳細ビューコンポーネント
/// </summary>
public class STUserDetailView : STNicknameWithClassView {
    /// <summary>
    /// ユーザーIDのテキストビュー
    /// </summary>
    [SerializeField]
    private CLViews.CLTextView _userIdText;

    /// <summary>
    /// 称号ビュー
    /// </summary>
    [SerializeField]
    private STHonoraryView _honoraryView;

    /// <summary>
    /// アイコンビュー
    /// </summary>
    [SerializeField]
    private STIconView _iconView;

    /// <summary>
    /// ランクのテキストビュー
    /// </summary>
    [SerializeField]
    private CLViews.CLTextView _rankLabel;

    /// <summary>
    /// ユーザーIDのテキストビューの取得と設定
    /// </summary>
    /// <value>ユーザーIDのテキストビュー</value>
    public CLViews.CLTextView userIdText {
        get {
            return this._userIdText;
        }
        set {
            this._userIdText = value;
        }
    }

    /// <summary>
    /// 称号ビューの取得と設定
    /// </summary>
    /// <value>称号ビュー</value>
    public STHonoraryView honoraryView {
        get {
            return this._honoraryView;
        }
        set {
            this._honoraryView = value;
        }
    }

    /// <summary>
    /// アイコンビューの取得と設定
    /// </summary>
    /// <value>アイコンビュー</value>
    public STIconView iconView {
        get {
            return this._iconView;
        }
        set {
            this._iconView = value;
        }
    }

    /// <summary>
    /// ランクのテキストビューの取得と設定
    /// </summary>
    /// <value>ランクのテキストビュー</value>
    public CLViews.CLTextView rankLabel {
        get {
            return this._rankLabel;
        }
        set {
            this._rankLabel = value;
        }
    }

    /// <summary>
    /// ユーザーマスタ、アイコン、称号を指定して、ユーザー詳細ビューのセットアップを行う
    /// </summary>
    /// <param name="userDataModel">ユーザーのデータマスタ</param>
    /// <param name="currentIcon">アイコンのマスタ</param>
    /// <param name="honorary">称号のマスタ</param>
    public virtual void Setup(STUserData userDataModel, STIcon currentIcon, STHonorary honorary) {
        // Reads the user's nickname and rating, so userDataModel must not be null.
        base.Setup(userDataModel);
        if (this._userIdText) {
            // The id label shows the account's username field.
            this._userIdText.SetText(userDataModel.username);
        }
        if (this._iconView) {
            // The icon and title views receive the given objects as they are, null included; this
            // view does no lookup of its own.
            this._iconView.Setup(currentIcon);
        }
        if (this._honoraryView) {
            this._honoraryView.Setup(honorary);
        }
        if (this._rankLabel) {
            // Rank is shown as its plain ToString text.
            this._rankLabel.SetText(userDataModel.rank.ToString());
        }
    }
}
