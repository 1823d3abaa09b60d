using LitJson;
using UnityEngine;

public class NetworkDataParser{
	
	public static void SendRequestGetMasterData ()
	{
		// マスターデータリクエストを生成
		CLHttpRequest http = HttpRequestConnector.RequestMasterData( CompleteFunc, ErrorFunc);
		// 送信
		http.send();
	}
	
	private static void CompleteFunc(JsonData jd)
	{
		ParseStaticData(JsonMapper.ToJson(jd));
		Debug.Log ("Success Get Master Data !");
	}
	
	private static void ErrorFunc(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
	{
		ParseStaticLocalData ();
		Debug.Log ("Fail Get Local Data !");
	}
	
	public static void ParseStaticLocalData ()
	{
		ParseStaticData (GetLocalJsonData ());
	}

	public static string GetLocalJsonData ()
	{
		string filePath = "Json/stellight_static_data";
		var DataAsset = Resources.Load(filePath) as TextAsset;
		return DataAsset.text;
	}

	public static void ParseStaticData(string json)
	{
		JsonData allData = JsonMapper.ToObject(json);

		Author.ReplaceTableData (allData [Author.TABLE_NAME]);
		Chapter.ReplaceTableData (allData [Chapter.TABLE_NAME]);
		SubChapter.ReplaceTableData (allData [SubChapter.TABLE_NAME]);
		Music.ReplaceTableData (allData [Music.TABLE_NAME]);
		RegularScore.ReplaceTableData (allData [RegularScore.TABLE_NAME]);
		EventScore.ReplaceTableData (allData [EventScore.TABLE_NAME]);
		
		return;
	}

	// ユーザー情報マージ処理
	public static void ParseUserData(string json)
	{
		JsonData allData = JsonMapper.ToObject(json);

		//ユーザー情報
		if(allData[UserModel.TABLE_NAME].Count > 0){
			UserModel.ReplaceTableData(allData [UserModel.TABLE_NAME]);
			UserModel.GetUserData(true);
		}else{
			ParseUserNullData();
		}

		//スコア情報
		if(allData[UserScore.TABLE_NAME].Count > 0){
			Debug.Log ("pass here ReplaceTableData");
			UserScore.ReplaceTableData(allData [UserScore.TABLE_NAME]);
			UserScore.GetDataList(true);
		}else{
			ParseUserScoreNullData();
		}

		//課金情報
		if(allData[UserPaymentModel.TABLE_NAME].Count > 0){
			UserPaymentModel.ReplaceTableData (allData [UserPaymentModel.TABLE_NAME]);
		}
			
		return;
	}

	//初期化用
	public static void ParseUserScoreNullData()
	{
		UserScore.InsertNullDatas ();
		UserScore.GetDataList (true);
	}
	//初期化用
	public static void ParseUserNullData()
	{
		UserModel.InsertNullData ();
		UserModel.GetUserData (true);
	}

}
