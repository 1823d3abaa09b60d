using UnityEngine;

/// <summary>
/// ユーザーニックネーム＋クラスを表示するビュー
/// </summary>
public class STNicknameWithClassView : STNicknameView {
	
	/// <summary>
	/// ユーザークラスビューコンポーネント
	/// </summary>
	[SerializeField]
	private STClassViewController _ClassView;
	
	/// <summary>
	/// ユーザークラスビューの取得と設定
	/// </summary>
	/// <value>ユーザークラスビュー</value>
	public STClassViewController ClassView
	{
		get
		{
			return _ClassView;
		}

		set
		{
			_ClassView = value;
		}
	}
	
	/// <summary>
	/// ユーザデータのマスタを指定して、ユーザーニックネーム＋クラスを表示するビューのセットアップを行う
	/// </summary>
	/// <param name="user">ユーザーマスタ</param>
	public override void Setup(STUserData user) {
		// The nickname is set first, then the class display is driven by the user's rating.
		base.Setup(user);
		if (_ClassView) {
			_ClassView.Setup(user.rating);
		}
	}

	/// <summary>
	/// レーティング値を指定して、ユーザーニックネーム＋クラスを表示するビュー内に新しいクラスの表示のアップデートを行う
	/// </summary>
	/// <param name="rating">レーティング値</param>
	public void UpdateClassView(int rating)
	{
		// Rebuilds only the class display for a new rating and leaves the nickname as it is.
		if (_ClassView) {
			_ClassView.Setup(rating);
		}
	}
}
