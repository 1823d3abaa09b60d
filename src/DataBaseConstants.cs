/*
 * Collects, as static readonly strings, the column names used for music and score records, the SQL
 * that creates the event score table and two key strings, so other code can refer to them by name
 * instead of repeating literals. The class only exposes values and has no behaviour of its own.
 */
using UnityEngine;

/*
	ゲームで利用するデータベースの定数をまとめたクラス。
 */
public class DataBaseConstants : MonoBehaviour {

	// テーブル文字列
	public static readonly string MUSICID  = "id";
	public static readonly string CHAPTER = "chapter";
	public static readonly string DISPLAYNAME  = "displayName";
	public static readonly string COMPOSER  = "composer";
	public static readonly string LENGTH  = "length";
	public static readonly string BPM  = "bpm";
	public static readonly string DISPLAYBPM  = "displayBpm";
	public static readonly string CONSTELLATION  = "constellation";
	public static readonly string PREVIEWSTARTTIME  = "previewStartTime";
	public static readonly string PREVIEWENDTIME  = "previewEndTime";
	public static readonly string FILENAME = "filename";
	public static readonly string MUSICPLAYID = "musicPlayID";
	public static readonly string GAMEINDEX = "GameIndex";
	public static readonly string SCOREID = "scoreID"; 
	public static readonly string TEMPO = "tempo"; 
	public static readonly string LOCALDBKEY = "YOUR_LOCAL_DB_KEY";
	/// <summary>
	/// IF NOT EXISTS lets this statement run on every launch without error, leaving an existing
	/// table and its rows unchanged.
	/// </summary>
	public static readonly string CREATE_EVENT_SCORE_TABLE = "CREATE TABLE IF NOT EXISTS event_score_table (id INTEGER PRIMARY KEY, music INTEGER, difficulty TEXT, level INTEGER, event_music INTEGER)";  
	public static readonly string DECRYPT_SCORE_KEY = "YOUR_DECRYPT_SCORE_KEY";  
}
