/*
 * Fills the profile screen from an STPlayerData. The base STUserDetailView gets the player data
 * together with the icon and honorary master records looked up by id. Each optional text field is
 * written only when it is assigned in the inspector. Full-combo and clear counts are shown as
 * achieved over a total derived from the music master. The back button forwards to
 * STRootSceneManager.
 */
using UnityEngine;
using CLViews;

public class STProfileUIView : STUserDetailView
{
	// キャラクター関係
	[SerializeField] private STUserCharacterPowerView	_characterView;
	[SerializeField] private CLViews.CLTextView			_UserIdText;

	// 選曲
	[SerializeField] private CLViews.CLTextView			_FavoriteMusicText;

	// 紹介文
	[SerializeField] private CLViews.CLTextView			_ShortDiscriptionText;

	// フルコンボ数
	[SerializeField] private CLViews.CLTextView			_FullComboText;

	// クリア数
	[SerializeField] private CLViews.CLTextView			_ClearCountText;

	// サイドメニュー関連
	[SerializeField] private CLViews.CLButtonView	_sideMenuButton;
	[SerializeField] private ProfileSideMenuView	_sideMenuView;


	public void Setup( STPlayerData playerData )
	{
		// プレイヤー情報設定
		base.Setup( 	playerData, 
						STModelManager<STIconMaster>.instance.FindIconById(playerData.iconId), 
						STModelManager<STHonoraryMaster>.instance.FindHonoraryById(playerData.honoraryId) );


		// ユーザID表示
		if (_UserIdText)
		{
			string displayUserName = playerData.username.ToString();
			// Usernames shorter than nine characters are shown as they are. Otherwise the first
			// nine characters are split into three groups of three, so 123456789 is shown as "123
			// 456 789".
			if (displayUserName.Length < 9)
			{
				_UserIdText.SetText(displayUserName);
			}
			else
			{
				_UserIdText.SetText(displayUserName.Substring(0,3) + " " + displayUserName.Substring(3,3) + " " + displayUserName.Substring(6,3));
			}	
		}

		// 選曲
		if(_FavoriteMusicText)
		{
			_FavoriteMusicText.SetText(STModelManager<STMusicMaster>.instance.GetMusicNameById(playerData.favoriteMusic));	
		}

		// ひとことコメント
		if(_ShortDiscriptionText)
		{
			_ShortDiscriptionText.SetText(playerData.shortDescription);
		}

		// '0 / 31'
		int totalMusicCount = STModelManager<STMusicMaster>.instance.musicList.Count * 3;
		totalMusicCount += STScore.GetSpecialScoreCount();

		if(_FullComboText)
		{
			int fullComboCount = STModelManager<STUserScoreManager>.instance.GetFullComboCount();
			_FullComboText.SetText(fullComboCount + " / " + totalMusicCount);
		}

		if(_ClearCountText)
		{
			int clearCount = STModelManager<STUserScoreManager>.instance.GetClearCount();
			_ClearCountText.SetText(clearCount + " / " + totalMusicCount);
		}

		// キャラクター
		if(_characterView)
		{
			_characterView.Setup( STModelManager<STCharacterManager>.instance.GetCurrentUserCharacter() );
		}
	}

	/// <summary>
	/// 戻るボタンが押されたとき
	/// </summary>
	public void OnClickBackButton()
	{
		STRootSceneManager.Instance.OnClickBackButton();
	}
}
