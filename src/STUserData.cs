/*
 * Plain profile record shared by players: user name, nickname, rank, rating, favorite music, short
 * description, and honorary and icon ids. Values are set in the constructor and changed only
 * through the Change methods, and none of those methods validate input. Honorary and icon ids are
 * not constructor parameters; they start at 1 and are protected so subclasses can reach them.
 */
using TinyORM;



public class STUserData 
{

	private string _username;

	private string _nickname;

	private int _rank;

	private int _rating;
	private int _favoriteMusic;

	/// <summary>
	/// These defaults of 1 apply to every new profile, including guests, until ChangeHonoraryId or
	/// ChangeIconId is called.
	/// </summary>
	protected int _honoraryId = 1;
	protected int _iconId = 1;

	private string _shortDescription;

	public STUserData (string username,string nickname,int rank,int favoriteMusic,int rating,string shortDescription)
	{	
		this._username = username;
		this._nickname = nickname;
		this._rank = rank;
		this._favoriteMusic = favoriteMusic;
		this._rating = rating;
		this._shortDescription = shortDescription;
	}
	/// <summary>
	/// ユーザ名(SNS名)を返します。
	/// </summary>
	public string username
	{
		get{ return this._username; }
	}
	/// <summary>
	/// ニックネームを返します。
	/// </summary>
	public string nickname
	{
		get{ return this._nickname; }
	}

	public void ChangeNickname(string nickname)
	{
		this._nickname = nickname;
	}
	/// <summary>
	/// ランクを返します。
	/// </summary>
	public int rank
	{
		get{ return this._rank; }
	}

	/// <summary>
	/// Rank is stored as given. STPlayer raises it one step at a time and compares it against the
	/// master's max rank.
	/// </summary>
	public void ChangeRank(int rank)
	{
		this._rank = rank;
	}
	/// <summary>
	/// レーティング点を返します。
	/// </summary>
	public int rating
	{
		get{ return this._rating; }
	}

	public void ChangeRating(int rating)
	{
		this._rating = rating;
	}

	public int favoriteMusic
	{
		get{ return this._favoriteMusic; }
	}
	/// <summary>
	/// お気に入りの曲変更
	/// </summary>
	public void ChangeFavoriteMusic(int favoriteMusic)
	{
		this._favoriteMusic = favoriteMusic;
	}
	/// <summary>
	/// 勲章ID
	/// </summary>
	public int honoraryId
	{
		get{ return this._honoraryId; }
	}
	/// <summary>
	/// 勲章変更
	/// </summary>
	public void ChangeHonoraryId(int honoraryId)
	{
		this._honoraryId = honoraryId;
	}
	/// <summary>
	/// アイコンID
	/// </summary>
	public int iconId
	{
		get{ return this._iconId; }
	}

	/// <summary>
	/// アイコン変更
	/// </summary>
	public void ChangeIconId(int iconId)
	{
		this._iconId = iconId;
	}
	/// <summary>
	/// ひとこと登録
	/// </summary>
	public string shortDescription
	{
		get{ return this._shortDescription; }
	}
	/// <summary>
	/// ひとこと変更
	/// </summary>
	public void ChangeShortDescription(string shortDescription)
	{
		this._shortDescription = shortDescription;
	}

}
