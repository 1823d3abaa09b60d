/*
 * Fills three score-screen labels from shared singletons: the current play's music name, the
 * author name looked up from that music's author id, and a target line. Guest users get a
 * localized network-connection message instead of the target percentage. Setup reads the current
 * play data, so it must run after that data is set.
 */
using UnityEngine;

public class BoarderScoreParent : MonoBehaviour
{
	[SerializeField]
	private UILabel _musicNameLabel;

	/// <summary>
	/// 編曲・作曲者表示ラベル
	/// </summary>
	[SerializeField]
	private UILabel _composerLabel;

	/// <summary>
	/// 目標達成率表示ラベル
	/// </summary>
	[SerializeField]
	private UILabel _targetScorelabel;

	public void Setup()
	{
		string successPercentage = string.Empty;

		//ゲストユーザ
		if(STPlayer.instance.isGuestUser)
		{
			successPercentage = Localization.Get("LOCALIZATION_GAMESTART_NETWORK_CONNECTION");
		}
		//SNSログイン済み
		else
		{
			// "f1" keeps one decimal place, so a target of 75 is shown as 75.0 after the localized
			// prefix and two spaces.
			successPercentage = Localization.Get("LOCALIZATION_TARGET_PERCENTAGE")+"  "+DataManager.targetPercentage.ToString("f1");
		}
		STMusic currentMusic = STPlayDataManager.instance.currentPlayData.music;

		Debug.Log ("score animationのmusic  = "+currentMusic.name);
		Debug.Log ("score animation composername is = "+	STModelManager<STAuthorMaster>.instance.GetAuthorNameById(currentMusic.author));
		Debug.Log ("target score is = "+successPercentage); 
		
		_musicNameLabel.text = currentMusic.name;
		_composerLabel.text = STModelManager<STAuthorMaster>.instance.GetAuthorNameById(currentMusic.author);
		_targetScorelabel.text = successPercentage;
	}
}
