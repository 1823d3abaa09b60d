/*
 * Shows or hides staff-only UI based on a flag returned by the server. Start asks the server
 * whether the saved user is staff, and ReceiveStaffFlag sets the static is_staff from the reply
 * and toggles the staff object. Because the flag is static it carries across scene loads, and
 * buttons can also flip it locally.
 */
using UnityEngine;
using BestHTTP;


public class StaffManager : MonoBehaviour {

	public static bool is_staff = false;
	public GameObject staffObject;
	public GameObject staffPanel;
	public UILabel staffButton;


	void Start(){
		JudgeStaffRequest ();
		// BestHTTP sends asynchronously, so this first pass uses the earlier value.
		// ReceiveStaffFlag updates it when the reply arrives.
		if(is_staff){
			staffObject.SetActive (true);
		}else{
			staffObject.SetActive (false);
		}
	}

	//ユーザーが運営メンバーか監査するリクエスト送信
	private void JudgeStaffRequest()
	{
		//if you are online
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			//　URL
			string url = "api/judge_staff/";
			HTTPRequest request = new HTTPRequest(new System.Uri(NetworkConstants.LOCAL_HOST_NAME + url),HTTPMethods.Post, ReceiveStaffFlag);

			// Sends the CSRF token saved in PlayerPrefs both as a cookie and as the X-CSRFToken
			// header.
			request.Cookies.Add(new  BestHTTP.Cookies.Cookie("csrftoken", PlayerPrefs.GetString(NetworkConstants.CSRFTOKEN)));
			request.AddHeader("X-CSRFToken", PlayerPrefs.GetString(NetworkConstants.CSRFTOKEN));

			request.AddField("username",PlayerPrefs.GetString(NetworkConstants.USERNAME));
			request.Send();

		}
		else
		{
			// When offline, no request is sent and is_staff keeps its current value.
			Debug.Log("インターネットに接続してください。");
		}
	}


	//リクエストが完了したときに呼び出されるコールバック　サーバーチェックが通ったらis_staffをオン。
	private void ReceiveStaffFlag(HTTPRequest request, HTTPResponse response)
	{
		Debug.Log(request.State);
		switch (request.State)
		{
		case HTTPRequestStates.Finished:
			if (response.StatusCode < 400 ) 
			{
				Debug.Log ("is_staff = "+is_staff);
				// Only a body of exactly "True" counts as staff. Any other text, including "true",
				// clears the flag.
				is_staff = response.DataAsText =="True"? true : false;
				staffObject.SetActive (is_staff);
				if(is_staff){
					staffButton.text = "is_staff";
					Debug.Log ("is_staff = "+is_staff);
				}else{
					staffButton.text ="not_staff";
				}
			}
			else
			{
				Debug.Log("クライアントエラーもしくはサーバーエラーです。");

			}
			break;
		// Error, abort and timeout states change nothing, so is_staff stays as it was.
		case HTTPRequestStates.Error:
			break;
		case HTTPRequestStates.Aborted:
			break;
		case HTTPRequestStates.ConnectionTimedOut:
			break;

		case HTTPRequestStates.TimedOut:
			break;
		}
	}

	/// <summary>
	/// Posts to the switch endpoint with the same cookie, header and username, and handles the
	/// reply in ReceiveStaffFlag.
	/// </summary>
	public void SwitchStaffRequest(){
		//　URL
		string url = "api/swich_staff/";
		HTTPRequest request = new HTTPRequest(new System.Uri(NetworkConstants.LOCAL_HOST_NAME + url),HTTPMethods.Post, ReceiveStaffFlag);

		request.Cookies.Add(new  BestHTTP.Cookies.Cookie("csrftoken", PlayerPrefs.GetString(NetworkConstants.CSRFTOKEN)));
		request.AddHeader("X-CSRFToken", PlayerPrefs.GetString(NetworkConstants.CSRFTOKEN));

		request.AddField("username",PlayerPrefs.GetString(NetworkConstants.USERNAME));
		request.Send();
	}

	private void CompletedSwichStaff(HTTPRequest request, HTTPResponse response){

		is_staff = response.DataAsText =="True"? true: false;
		JudgeStaffRequest ();

	}



	public void SwichAutoPerfect(){

		AutoPerfectSwitcher.s_isAutoPerfect =! AutoPerfectSwitcher.s_isAutoPerfect;
	}

	public void CloseStaffPanel(){
		staffPanel.SetActive (false);
	}

	public void OpenStaffPanel(){
		if(is_staff){
			staffPanel.SetActive(true);
		}else{
			// A non-staff user gets a switch request instead of the panel. The reply updates the
			// flag and the staff object but does not open the panel.
			SwitchStaffRequest();
		}
	}


	/// <summary>
	/// Flips the flag locally without contacting the server.
	/// </summary>
	public void SwichIsStaff(){
		is_staff =! is_staff;
		if(is_staff){
			staffObject.SetActive (true);
		}else{
			staffObject.SetActive (false);
		}

	}
}
