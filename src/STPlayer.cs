/*
 * Holds the current player's state as a lazily created, replaceable singleton: profile data, owned
 * honoraries, icons and skins, and daily counters. Changes to rank, exp, nickname and rating go
 * through STPlayerData and then notify analytics or refresh the user-information display via
 * STRootSceneManager. AddPlayerExp drives level-ups from STUserMaster exp thresholds and stops at
 * its max rank.
 */
using UnityEngine;
using DALTETEC.Auth;
using System.Collections.Generic;

public class STPlayer
{
	private static STPlayer _instance;
	private STPlayerData _playerData;
	/// <summary>
	/// Starts true, so the player counts as a guest until something sets it false.
	/// </summary>
	private bool _isGuestUser = true; //ゲストでプレイしているかどうかフラグ


	//----------------------------------------
	private int _maxFriendCount;
	private int _applyForFriendCount;
	private Dictionary<int,STHonorary> _userHonoraryList = new Dictionary<int,STHonorary>();//所持している勲章リスト
	private Dictionary<int,STIcon>     _userIconList     = new Dictionary<int,STIcon>();//所持しているアイコンリスト
	private List<int> _userCharacterSkinList = new List<int>();//所持しているキャラスキンリスト
	//----------------------------------------

	//----------------------------------------
	private int _dailyPlayCount;
	private int _receivedPlayRewardCount;
	//----------------------------------------


	public STPlayer(){}
	/// <summary>
	/// Created on first read. The setter can replace the instance, and assigning null makes the
	/// next read build a fresh empty player.
	/// </summary>
	public static STPlayer instance{

		get{
			if(_instance==null){
				_instance = new STPlayer();
			}
			return _instance;
		}
		set{
			_instance = value;
		}
	}

	public STPlayerData playerData{
		get{ return _playerData;}
		set{ _playerData = value;}
	}

	public bool isGuestUser{
		get{ return _isGuestUser;}
		set{ _isGuestUser =value;}
	}

	public int maxFriendCount{
		get{ return _maxFriendCount;}
		set{ _maxFriendCount = value;}
	}
	public int applyForFriendCount{
		get{ return _applyForFriendCount;}
		set{ _applyForFriendCount = value;}
	}


	//所持勲章リスト
	public Dictionary<int,STHonorary> userHonoraryList{
		get{ return _userHonoraryList;}
		set{ _userHonoraryList = value;}
	}
	public void RegisterUserHonorary(int honoraryId){
		// Indexer assignment overwrites, so registering the same id twice keeps one entry, holding
		// whatever the master lookup returns for that id.
		_userHonoraryList[honoraryId] = STModelManager<STHonoraryMaster>.instance.FindHonoraryById(honoraryId);
	}
	//所持アイコンリスト
	public Dictionary<int,STIcon> userIconList{
		get{ return _userIconList;}
		set{ _userIconList = value;}
	}
	public void RegisterUserIcon(int iconId){
		_userIconList[iconId] = STModelManager<STIconMaster>.instance.FindIconById(iconId);
	}

	//所持キャラスキンリスト
	public List<int> userCharacterSkinList{
		get{ return _userCharacterSkinList;}
		set{ _userCharacterSkinList = value;}
	}
	//総合獲得点
	public int totalScore {
		get{ return 0;}
	}

	//本日のプレイ回数
	public int dailyPlayCount
	{
		get { return this._dailyPlayCount; }
		set { this._dailyPlayCount = value; }
	}
	//本日のプレイ報酬受取回数
	public int receivedPlayRewardCount
	{
		get { return this._receivedPlayRewardCount; }
		set { this._receivedPlayRewardCount = value; }
	}

	/// <summary>
	/// 名前変更
	/// </summary>
	public void SetNickname(string nickname)
	{
		// Requires playerData to be set. The whole player data is pushed to the user-information
		// controller after the change.
		this._playerData.ChangeNickname(nickname);

		SingletonMonoBehaviour<STRootSceneManager>.Instance.userInformationController.UpdateUserDataModel(this._playerData);
	}

	/// <summary>
	/// ランクとExpを変更
	/// </summary>
	/// <param name="rank">Rank.</param>
	/// <param name="exp">Exp.</param>
	public void SetRank(int rank, int exp)
	{
		// Analytics gets the rank only when it differs from the stored rank, so repeating the same
		// rank sends nothing; exp is written either way.
		if(this._playerData.rank != rank) {
			SingletonMonoBehaviour<STAnalyticsController>.Instance.SendPlayerRank(rank);
			this._playerData.ChangeRank(rank);
		}

		this._playerData.ChangeExp(exp);

		SingletonMonoBehaviour<STRootSceneManager>.Instance.userInformationController.UpdateUserDataModel(this._playerData);
	}

	/// <summary>
	/// レーティングを変更
	/// </summary>
	/// <param name="rating">Rating.</param>
	public void SetPlayerRating(int rating)
	{
		// Sends the rating to analytics on every call and refreshes no display, unlike SetNickname
		// and SetRank.
		SingletonMonoBehaviour<STAnalyticsController>.Instance.SendRating(rating);
		this._playerData.ChangeRating(rating);
	}
		
	/// <summary>
	/// SNS連携がなくゲストでプレイするモードにセットアップ
	/// </summary>
	public void SetupGuestMode()
	{
		this._isGuestUser = true;
		string username = STUserHelper.GetUserName();
		// The guest profile has the device user name, nickname Guest, rank 0 and favorite music 1,
		// with zero rating, play count, exp and character id.
		STPlayerData playerData = new STPlayerData(username,"Guest",0,1,0,string.Empty,0,0,0);
		this._playerData=playerData;
	}

	/// <summary>
	/// プレイヤーの現在の戦闘力を取得
	/// </summary>
	/// <returns>戦闘力.</returns>
	public int GetCurrentTotalPower()
	{
		int totalpower = 0;

		//ゲストモードの場合
		if(isGuestUser)
		{
			// Guests use a server-configured power with 1000 as the fallback; signed-in players
			// take it from their current character.
			totalpower = STServerConfigManager.instance.GetInt(STServerConfigConstants.GUEST_CHARACTER_TOTAL_POWER,1000);
		}
		//ユーザー
		else
		{
			STUserCharacter userCharacter = STModelManager<STCharacterManager>.instance.GetCurrentUserCharacter();
			totalpower = userCharacter.GetTotalPower();
		}
		return totalpower;
	}

	public STClass GetCurrentClassMaster()
	{
		return STModelManager<STClassMaster>.instance.GetRankByRating (playerData.rating);
	}

	/// <summary>
	/// プレイヤーの経験値を加算する処理
	/// </summary>
	/// <param name="add">Add.</param>
	public void AddPlayerExp(int add, bool showRankUpAnimation = true)
	{
		// Rankup
		bool isRankUp = false;
		int necessaryExp = this.GetNecessaryExpToNextLevel();
		int currentExp = this.GetCurrentExp();
		int diff = necessaryExp - currentExp;

		// Each pass spends the exp still missing for the current rank. With 100 needed, 40 held
		// and add 150, diff is 60: the rank rises, exp resets to 0 and add becomes 90. The loop
		// then recomputes diff for the new rank; if that rank needs 200, the loop ends and exp
		// becomes 90.
		while (diff <= add )
		{
			bool result=RankUp();
			if(result)
			{
				isRankUp = true;
				add -= diff;
				this._playerData.ChangeExp(0);
				// Reaching max rank throws away leftover exp, so exp stays 0 at the top.
				if (this._playerData.rank >= STModelManager<STUserMaster>.instance.maxRank) {
					add = 0;
					break;
				}
				// プレイヤー経験値をExpTableから取得
				necessaryExp = this.GetNecessaryExpToNextLevel();
				currentExp = this.GetCurrentExp();
				diff = necessaryExp - currentExp;
			}
			else
			{
				//最大ランク
				this._playerData.ChangeExp(0);
				add = 0;
				break;
			}
		}
		this._playerData.ChangeExp(this._playerData.exp + add);

		if(showRankUpAnimation)
		{

			if(isRankUp){
				SingletonMonoBehaviour<STRootSceneManager>.Instance.ShowPlayerLevelUpScene(this._playerData.rank);
			}
		}
		// The user-information refresh runs whether or not a rank was gained or the animation
		// shown.
		SingletonMonoBehaviour<STRootSceneManager>.Instance.UpdateUserInformationPlayerData();
	}
	/// <summary>
	/// 次のプレイヤーレベルまでに必要な経験値を取得する
	/// </summary>
	/// <returns>The necessary exp to next level.</returns>
	public int GetNecessaryExpToNextLevel()
	{
		// -1 signals that no player data is loaded.
		if (this._playerData == null) {
			return -1;
		}
		int necessaryExp = STModelManager<STUserMaster>.instance.GetNecessaryExp(this._playerData.rank);

		return necessaryExp;
	}
	/// <summary>
	/// 現在のプレイヤー経験値を返す
	/// </summary>
	/// <returns>The current exp.</returns>
	public int GetCurrentExp()
	{
		if (this._playerData == null) {
			return -1;
		}
		return this._playerData.exp;
	}
	/// <summary>
	/// ランクアップ処理
	/// </summary>
	/// <returns>ランクアップ成功時にtrue</returns>
	private bool RankUp ()
	{
		if (this._playerData.rank>= STModelManager<STUserMaster>.instance.maxRank) {
			Debug.LogWarning("[STPlayer::RankUp] Already max rank!!!");
			return false;
		}
		//ランクアップさせます
		this._playerData.ChangeRank(this._playerData.rank+1);
		SingletonMonoBehaviour<STAnalyticsController>.Instance.SendPlayerRank(this._playerData.rank);

		return true;
	}
	/// <summary>
	/// プレイヤーのランクを習得する
	/// </summary>
	public int GetPlayerRank()
	{
		return this._playerData.rank;
	}
}
