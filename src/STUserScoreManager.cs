/*
 * Keeps the user's best score per score id in a singleton and derives totals and counts from them
 * with plain loops and LINQ Count. The per-difficulty total looks up each score's master record
 * and skips scores with no master record.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class STUserScoreManager : STModelManager<STUserScoreManager> {
	private Dictionary<int, STUserScore> _userScoreMap = new Dictionary<int, STUserScore>();

	//インスタンス
	public STUserScoreManager(){}

	//ユーザースコア情報リストの取得
	public Dictionary<int, STUserScore> userScoreMap {
		get { return _userScoreMap; }
	}

	//ハイスコア情報の登録
	public bool RegisterUserScore(STUserScore score) {
		return Register(_userScoreMap, score.scoreId, score, true);
	}

	//ユーザースコア情報の取得。
	public STUserScore FindUserScore(int scoreId) {
		return FindByKey(_userScoreMap, scoreId, null);
	}
	
	//累計ハイスコアの取得。
	public long GetTotalScore() {
		long score = 0;
		foreach(STUserScore data in _userScoreMap.Values){
			// High scores are summed in a long.
			score += data.highScore;
		}
		return score;
	}

	// 取得したオールパーフェクトのカウント。
	public int GetAllPerfectCount() {
		return _userScoreMap.Count( x => x.Value.isAllperfect );
	}

	// 取得したフルコンボのカウント。
	public int GetFullComboCount() {
		return _userScoreMap.Count( x => x.Value.isFullCombo );
	}
	
	// Sスコアのカウント。
	public int GetScoreRankSCount() {
		return _userScoreMap.Count( x => x.Value.rank == ScoreRank.S );
	}
	
	// クリア回数のカウント。
	public int GetClearCount() {
		// Counts every score whose rank enum value is at least D's value, so the ranks declared
		// after D also count as clears.
		return _userScoreMap.Count( x => (int)x.Value.rank >= (int)ScoreRank.D);
	}
	
	// 難度別の累計ハイスコアの取得。
	public long GetTotalScore(Difficulty difficulty) {
		long score = 0;
		foreach(STUserScore data in _userScoreMap.Values){
			STScore scoreMasterData = STMusicMaster.instance.FindScoreById(data.scoreId);
			// Scores whose master record is missing are left out of the difficulty total.
			if(scoreMasterData != null && scoreMasterData.difficulty == difficulty) {
				score += data.highScore;
			}
		}
		return score;
	}
}
