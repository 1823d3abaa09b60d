/*
 * Builds the play data for one song and chart and keeps it as the current play data, which can
 * also be pushed onto a stack. Creation resets the data, sets the music, score and mode, and loads
 * the notes from the score. It then copies the song, notes and latency into a new PlayData held by
 * DataManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class STPlayDataManager {
	//現在のプレイデータ
	private STPlayData _currentPlayData = null;
	// ストアプレイデータ
	private Stack<STPlayData> _playDataStack = new Stack<STPlayData>();

	//インスタンス
	private static readonly STPlayDataManager _instance = new STPlayDataManager();
	public static STPlayDataManager instance {
		get { return _instance; }
	}

	//プレイデータを返す
	public STPlayData currentPlayData {
		get { return _currentPlayData; }
	}

	/// <summary>
	/// 現在のプレイ情報を作成する。
	/// </summary>
	/// <returns>データの作成に成功したかどうか。</returns>
	/// <param name="playMode">プレイモード</param>
	/// <param name="music">プレイする楽曲</param>
	/// <param name="score">プレイスコア</param>
	public bool CreatePlayData(PlayMode playMode, STMusic music, STScore score) {
		//　現在のプレイ情報を更新
		_currentPlayData = new STPlayData();
		// The data is reset before the music, score and mode are set on it.
		_currentPlayData.ResetData();

		_currentPlayData.music = music;
		_currentPlayData.score = score;
		_currentPlayData.SetPlayMode(playMode);

		//　楽曲情報、スコア情報を更新
		DataUtility.SettingConstantsData(music);
		// If the notes fail to load, an error dialog is shown and false is returned. The new
		// current play data stays in place, and DataManager's play data is not replaced.
		bool result = JsonPaser.AddNotesListWithScore(_currentPlayData, score, string.Empty);
		if (!result) {
			CLDialogController.Instance.ShowOkDialog("LOCALIZATION_ERROR", "LOCALIZATION_SCORE_LOAD_FAILED");
			return false;
		}
		// ゲームシーンの旧クラス (GameSceneManager, NoteCreator...) はDataManagerのplayDataから曲と譜面を読む
		PlayData playData = DataManager.GetInstance().playData = new PlayData();
		// The song is looked up again by the same id in the Music data used by the game scene.
		playData.music = Music.GetDataWithId(music.id);
		playData.NotesList = _currentPlayData.NotesList;
		playData.SongLatency = _currentPlayData.SongLatency;
		return true;
	}

	/// <summary>
	/// 現在のプレイデータをスタックに積む
	/// </summary>
	public void PushCurrentPlayData() {
		if (_currentPlayData == null) {
			return;
		}
		// Only a non-null current play data is pushed.
		_playDataStack.Push(_currentPlayData);
	}

}
