/*
 * Declares a component whose only method, a private response handler, is empty.
 */
using UnityEngine;
using LitJson;
using BestHTTP;


public class RequestMasterDataController : MonoBehaviour {

	private void RecieveMasterData(HTTPRequest request, HTTPResponse response)
	{
	}
}
