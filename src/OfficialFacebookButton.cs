/*
 * Button callback that opens a fixed external web page in the system browser.
 */
using UnityEngine;

public class OfficialFacebookButton : MonoBehaviour
{
	
	public void OfficialFacebookButtonCallBack()
	{
		Application.OpenURL( "https://social.example/official.page/" );
	}
	
}
