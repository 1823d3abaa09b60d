/*
 * Builds HTTP requests for the daily mission endpoints: one fetches mission information, one posts
 * a score for one mission, and one fetches results. Each factory passes the caller's complete and
 * error delegates straight to CLHttpRequest and returns the request without sending it; callers
 * then call send, as other code here does.
 */
using BestHTTP;

public class DailyMissionConnector
{
	//デイリーミッション情報リクエストを生成
	public static CLHttpRequest GetDailyMissionInformationRequest (ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// 取得リクエストを生成
		CLHttpRequest http = CLHttpRequest.GET (NetworkConstants.DAILY_MISSION_INFORMATION
			                    , (jd) => {
				// Empty parse step, so any handling of the response is left to the complete
				// delegate.
				return;
			}
			, complete
			, error
			, false
			, null
		);
		
		// リクエストを返す
		return http;
	}

	//スコアを上げるリクエスト
	public static CLHttpRequest SendDailyMissionScoreRequest (int dailyMissionID, int score, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// 送信リクエストを生成
		CLHttpRequest http = CLHttpRequest.POST (NetworkConstants.SEND_DAILY_MISSION_SCORE, (jd) => {
			return;
		}, complete, error, false, null);
		
		// Both numbers go into the JSON body as strings, so mission 7 with score 1500 posts
		// daily_mission_id "7" and score "1500".
		JSONObject jo = new JSONObject ();

		jo.AddField ("daily_mission_id", dailyMissionID.ToString());
		jo.AddField ("score", score.ToString());

		http.setPostData (jo);
		
		// リクエストを返す
		return http;
	}

	//デイリーミッションのリザルトを取得リクエストを生成
	public static CLHttpRequest GetDailyMissionResultRequest (ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// 取得リクエストを生成
		CLHttpRequest http = CLHttpRequest.GET (NetworkConstants.DAILY_MISSION_RESULT
		                    , (jd) => {
			return;
		}
		, complete
			, error
			, false
			, null
		);
		
		// リクエストを返す
		return http;
	}
}
