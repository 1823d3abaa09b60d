/*
 * Master-data row giving, for one daily mission level, the cost and the time needed to force a
 * mission complete. All three values start at 0 and are fixed by the constructor.
 */
using UnityEngine;

/**
 * 妖精来店ミッションを無理やり消化するのに要する費用と詳細を管理クラス
 */
public class STDailyMissionEnforceCompleteCost : STSuperMasterDataModel
{
	public static readonly string TABLE_NAME = "each_day_mission_enforce_complete_cost_table";

	private int _missionLevel = 0; // 妖精来店ミッションランク
	private int _cost = 0; // 費用
	private int _time = 0; // 強制達成までの時間

	/**
	 * コンストラクタ
	 */
	public STDailyMissionEnforceCompleteCost(int id, int missionLevel, int cost, int time) : base(id)
	{
		_missionLevel = missionLevel;
		_cost = cost;
		_time = time;
	}

	public int missionLevel
	{
		get { return _missionLevel; }
	}

	public int cost
	{
		get { return _cost; }
	}

	public int time
	{
		get { return _time; }
	}
}
