using UnityEngine;

/// <summary>
/// ユーザーニックネーム表示ビュー
/// </summary>
public class STNicknameView : MonoBehaviour {
	/// <summary>
	/// ニックネームのテキストコンポーネント
	/// </summary>
	[SerializeField]
	private CLViews.CLTextView _nicknameLabel;

	/// <summary>
	/// ニックネームのテキストビューの取得と設定
	/// </summary>
	/// <value>ニックネームのテキスト</value>
	public CLViews.CLTextView nicknameLabel
	{
		get
		{
			return _nicknameLabel;
		}

		set
		{
			_nicknameLabel = value;
		}
	}

	/// <summary>
	/// ユーザデータのマスタを指定して、ユーザーニックネーム表示ビューのセットアップを行う
	/// </summary>
	/// <param name="user">ユーザーマスタ</param>
	public virtual void Setup(STUserData user)
	{
		// user is used without a null check.
		Setup(user.nickname);
	}
	
	/// <summary>
	/// ユーザーのニックネームを指定して、ユーザーニックネーム表示ビューのセットアップを行う
	/// </summary>
	/// <param name="userName">ユーザーニックネーム</param>
	public virtual void Setup(string userName)
	{
		// The label is optional; without it, setup does nothing.
		if(_nicknameLabel)
		{
			_nicknameLabel.SetText(userName);
		}
	}
}
