/*
 * Button callback that opens a fixed external page, with a language query, in the browser.
 */
using UnityEngine;

public class OfficialTwitterButton : MonoBehaviour
{
	public void OfficialTwitterButtonCallBack()
	{
		Application.OpenURL( "https://microblog.example/official_info?lang=ja" );
	}
}
