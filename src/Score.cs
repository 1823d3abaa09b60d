/*
 * Base for chart data whose music, difficulty and level are read from the underlying row, with
 * static helpers on top. The helpers turn a difficulty code into a display word, count songs that
 * have a special chart, and find a chart by id across the regular and event tables. Subclasses
 * supply the chart file name.
 */
using System.Collections.Generic;
using System.Text;

public abstract class Score : CommonModel
{
	public const string DIFFICULTY_EASY 		= "E";
	public const string DIFFICULTY_NOMAL 		= "N";
	public const string DIFFICULTY_HARD 		= "H";
	public const string DIFFICULTY_EXTRA_HARD 	= "EH";
	public const string DIFFICULTY_SPECIAL		= "SP";

	private static Dictionary<string, int> ma;
	
	protected Score()
	{
	}
	
	#region -Accessor-

	/// <summary>
	/// 楽曲ID
	/// </summary>
	public int music
	{
		get {return this.GetInt("music");}
	}
	
	/// <summary>
	/// 難易度
	/// </summary>
	public string difficulty
	{
		get {return this.GetString("difficulty");}
	}
	
	/// <summary>
	/// レベル
	/// </summary>
	public int level
	{
		get {return this.GetInt("level");}
	}
	#endregion
	
	#region -Method-
	
	/// <summary>
	/// 難易度を文字列に変換する
	/// </summary>
	public static string GetDifficulty(string difficulty)
	{
		string  retStr = string.Empty;
		
		// Codes must match exactly and are case-sensitive: "EH" gives ExtraHard, while "eh", null
		// or any other code falls through to the empty string.
		switch(difficulty) {
			case DIFFICULTY_EASY:
				retStr = "Easy";
				break;
			
			case DIFFICULTY_NOMAL:
				retStr = "Normal";
				break;
			
			case DIFFICULTY_HARD:
				retStr = "Hard";
				break;
			
			case DIFFICULTY_EXTRA_HARD:
				retStr = "ExtraHard";
				break;
			
			case DIFFICULTY_SPECIAL:
				retStr = "Special";
				break;
			
			default:
				retStr = string.Empty;
				break;
		}
		
		return retStr;
	}
	
	/// <summary>
	/// SPの数を取得
	/// </summary>            
	public static int GetSpecialScoreCount()
	{
		int count = 0;
		
		foreach( Music music in Music.GetDataList() ) {
			if( music.scoreDict.ContainsKey( DIFFICULTY_SPECIAL ) ) {
				count++;
			}
		}
		
		return count;
	}

	public static Score GetScoreWithId(int id)
	{
		// Regular charts are searched first, so when both tables hold the same id the regular one
		// is returned.
		Score score = RegularScore.GetDataWithId(id);

		if (score == null) {
			score = EventScore.GetDataWithId(id);
		}

		return score;
	}

	public abstract string GetScoreJsonFileName();

	#endregion
}
