/*
 * Extends the shared user profile with play count, exp and the selected character id. STPlayer
 * changes exp and rank during exp gains. The current icon is resolved from the inherited icon id
 * through STIconMaster.
 */
using DALTETEC.Auth;
using TinyORM;

///<summary>
///
/// USERテーブル
///
///</summary>
public class STPlayerData : STUserData
{
	public static readonly string TABLE_NAME = "user_table";



	private int _playcount;
	private int _exp;

	private int _currentCharacterId;

	public STPlayerData(string username,string nickname,int rank,int favoriteMusic,int rating,string shortDescription,int playcount,int exp,int currentCharacterId)
		:base(username,nickname,rank,favoriteMusic,rating,shortDescription)
	{
		this._playcount = playcount;
		this._exp = exp;
		this._currentCharacterId = currentCharacterId;
	}
	/// <summary>
	/// ユーザの大会参加数を返します。
	/// </summary>
	public int playcount
	{
		get{ return this._playcount; }
	}
	/// <summary>
	/// プレイ回数追加
	/// </summary>
	public void AddPlayCount()
	{
		this._playcount ++;
	}

	public int exp
	{
		get{ return this._exp; }
	}
	/// <summary>
	/// Sets exp directly with no range check. STPlayer passes 0 after each rank-up and the leftover
	/// amount afterwards.
	/// </summary>
	public void ChangeExp(int exp)
	{
		this._exp = exp;
	}

	public int currentCharacterId
	{
		get{ return this._currentCharacterId; }
		set{ this._currentCharacterId = value; }
	}

	/// <summary>
	/// 現在登録しているアイコンを返す
	/// </summary>
	/// <returns>アイコン情報</returns>
	public STIcon GetCurrentIcon()
	{
		STIcon icon = STModelManager<STIconMaster>.instance.FindIconById(this.iconId);
		return icon;
	}
}
