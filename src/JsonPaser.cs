/*
 * Loads an encrypted chart file, decrypts it, and turns its JSON into the note list and song
 * latency used for play. Both AddNotesListWithScore overloads use ReadScoreText, which looks in
 * the downloaded cache before the bundled StreamingAssets copy. They then parse the same text
 * twice, once for the notes and once for the latency. The first overload writes into DataManager's
 * shared play data; the second writes into the play data passed in.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;

public class JsonPaser
{
	/// <summary> プレイするmusicScoreのNotesListを作る </summary>
	public static bool AddNotesListWithScore(Score score)
	{
		var readText = ReadScoreText(score.GetScoreJsonFileName(), string.Empty);
		// A missing file leaves the play data untouched and returns false.
		if (readText == null) {
			return false;
		}

		// strings -> notesList
		DataManager.GetInstance ().playData.NotesList = ParseScoreData (readText);
		DataManager.GetInstance ().playData.SongLatency = ParseSongLatency (readText);

		return true;
	}

	/// <summary> STのプレイデータにscoreのNotesListを作る。folderPathが空なら既定のServerDatabaseから読む </summary>
	public static bool AddNotesListWithScore(STPlayData playData, STScore score, string folderPath)
	{
		var readText = ReadScoreText(score.GetScoreJsonFileName(), folderPath);
		if (readText == null) {
			return false;
		}

		playData.NotesList = ParseScoreData (readText);
		playData.SongLatency = ParseSongLatency (readText);

		return true;
	}

	/// <summary> 譜面ファイルを読んで復号した文字列を返す。無ければnull </summary>
	private static string ReadScoreText(string filename, string folderPath)
	{
		var fileCachedPath = Application.persistentDataPath + "/ServerDatabase/" + filename;
		var fileStreamingPath = Application.streamingAssetsPath + "/ServerDatabase/" + filename;
		if (!string.IsNullOrEmpty (folderPath)) {
			// folderPath is joined to the file name with no separator, so it must end with one;
			// both candidate paths then point at the same file.
			fileCachedPath = fileStreamingPath = folderPath + filename;
		}

		// キャッシュファイルが有ったらそれを読み込む、無かったらレガシーモードで読み込む
		if (!File.Exists (fileCachedPath)) 
		{
			fileCachedPath = fileStreamingPath;
			// Paths containing "://" cannot be checked with File.Exists, so they are left to the
			// WWW load below.
			if (!fileCachedPath.Contains ("://")) {
				// ローカルファイルに存在しなかったら終了
				if (!File.Exists (fileCachedPath)) {
					Debug.Log (fileCachedPath + "がありません。");
					return null;
				}
			}
		}


		var readText = string.Empty;
		// ファイル読み込み
		if (fileCachedPath.Contains ("://")) {
			using (WWW www = new WWW(fileCachedPath)) {
				// Spins until the download finishes, blocking the calling thread.
				while(!www.isDone){ }
				if (string.IsNullOrEmpty (www.text)) {
					Debug.Log (fileCachedPath + "がありません。");
					return null;
				}
				readText = www.text;
			}
		} else {
			try { 
				using(StreamReader reader = new StreamReader(fileCachedPath,false)) {
					readText = reader.ReadToEnd();
					
				}

			}catch(System.Exception){
				// Makes a second attempt with File.ReadAllText when the StreamReader throws.
				readText = File.ReadAllText (fileCachedPath);
			}

		}

		var assignKey = DataBaseConstants.DECRYPT_SCORE_KEY;

		// 復号化
		readText = Encryption.Decrypt(readText, assignKey);
		
		Debug.Log("jsonText = " + readText);

		return readText;
	}
	
	/// <summary> jsonをパースしてNotesListを作る </summary>
	public static List<NoteVariables> ParseScoreData(string jsonText)
	{
		var notesList = new List<NoteVariables>();
		
		JsonData aJsonData = JsonMapper.ToObject(jsonText);
		
		var notesListCount = aJsonData["NotesList"].Count;
		for(int i = 0; i < notesListCount; i++)
		{
			var note = aJsonData["NotesList"][i];

			NoteVariables noteVariables;
			noteVariables = new NoteVariables ();

			noteVariables.noteID = (int)note ["ID"];
			noteVariables.arrivedFrame = (int)note ["ComeFrame"];
			noteVariables.guidPositionNum = (int)note ["Type"];
			noteVariables.swipeType = (int)note ["SwipeType"];
			if(note.Keys.Contains("FlickType"))
			{
				noteVariables.flickType = (int)note ["FlickType"];
			}
			noteVariables.isHoldEnd = (int)note ["IsHoldEnd"];
			noteVariables.holdStart = (int)note ["HoldStart"];
			noteVariables.noteType = (NoteVariables.NoteType)(int)note ["NoteType"];

			// notesList gains exactly one entry per iteration, so notesList[i-1] is always the
			// note just before this one.
			if (i > 0) 
			{
				// At the same frame, DOUBLE is kept only when both neighbours are DOUBLE. A DOUBLE
				// followed by a SINGLE at the same frame turns the earlier note into SINGLE, and a
				// SINGLE followed by a DOUBLE turns the later note into SINGLE.
				if (noteVariables.arrivedFrame == notesList[i-1].arrivedFrame) 
				{
					var prevNote = notesList[i-1];
					if (prevNote.noteType == NoteVariables.NoteType.DOUBLE 
					    && noteVariables.noteType != NoteVariables.NoteType.DOUBLE) 
					{
						prevNote.noteType = NoteVariables.NoteType.SINGLE;

						// The changed copy is stored back at i-1 so that the list holds the new
						// type.
						notesList[i-1] = prevNote;

					} else if (prevNote.noteType != NoteVariables.NoteType.DOUBLE 
					           && noteVariables.noteType == NoteVariables.NoteType.DOUBLE) {

						noteVariables.noteType = NoteVariables.NoteType.SINGLE;
					}
				}
			}

			// キーノートのタイミングを決める(2種類)
			noteVariables.noteArriveTime = DataUtility.GetArriveTimeWithArriveFrame (noteVariables.arrivedFrame);
			if (noteVariables.noteType != NoteVariables.NoteType.SWIPE) 
			{
				// The start time is the arrive time minus the travel time: with an arrive time of
				// 5.0 and a noteMovingTime of 1.2 it would be 3.8. SWIPE notes subtract
				// swipeNoteMoveAnimationTime instead.
				noteVariables.noteStartTime = noteVariables.noteArriveTime - GameSceneConstants.noteMovingTime;
			} else 
			{
				noteVariables.noteStartTime = noteVariables.noteArriveTime - GameSceneConstants.swipeNoteMoveAnimationTime;
			}

			if(noteVariables.noteType == NoteVariables.NoteType.SCRATCH)
			{
			}
			notesList.Add(noteVariables);
		}
		
		return notesList;
	}

	public static float ParseSongLatency(string jsonText)
	{
		JsonData aJsonData = JsonMapper.ToObject(jsonText);
		return (float)(double)aJsonData["songLatency"];
	}
}
