using UnityEngine;
using UnityEngine.Events;
using BestHTTP;
using LitJson;

/// <summary>
/// Master data downloader.
/// </summary>
public class STMasterDataDownloader
{
	private UnityAction _onSuccess;
	private UnityAction _onError;
	private JsonData _downloadedMasterData;

	/// <summary>
	/// Gets the downloaded master data.
	/// </summary>
	/// <value>
	/// The downloaded master data.
	/// </value>
	public JsonData downloadedMasterData { get { return _downloadedMasterData; } }

	/// <summary>
	/// Start the master data downloading.
	/// </summary>
	/// <param name='onSuccess'>
	/// On success.
	/// </param>
	/// <param name='onError'>
	/// On error.
	/// </param>
	public void Download(UnityAction onSuccess, UnityAction onError)
	{
		// The callbacks are kept in fields so the asynchronous handlers below can reach them; a
		// second call before the first finishes replaces them.
		_onSuccess = onSuccess;
		_onError = onError;

		CLHttpRequest request = HttpRequestCreator.RequestGetMasterDataUrl(OnGetUrlSuccess, OnGetUrlError);
		// Retry is turned off so that any failure to fetch the URL goes straight to the error
		// callback.
		request.SetIsRetry(false);
		request.send();
	}

	private void OnGetUrlSuccess(JsonData jd)
	{
		string url = STJsonHelper.getString(jd, "url", string.Empty);
		// A missing or empty "url" in the response counts as a failure, and nothing is downloaded.
		if (string.IsNullOrEmpty(url))
		{
			OnError();
			return;
		}

		DownloadRequest(url);
	}

	private void OnGetUrlError(HTTPRequest request, HTTPResponse response)
	{
		OnError();
	}

	private void DownloadRequest(string url)
	{
		Debug.Log("[STMasterDataDownloader::DownloadRequest] " + url);

		HTTPRequest request = new HTTPRequest(new System.Uri(url), OnMasterDataDownloaded);
		HttpRequestCreator.BeforeSend(request);
		request.Send();
	}

	private void OnMasterDataDownloaded(HTTPRequest request, HTTPResponse response)
	{
		// Occur on error.
		if(HttpRequestCreator.CheckRequestError(request))
		{
			OnError();
			return;
		}

		// The raw text is parsed before it is saved, so malformed data reports an error and is
		// never saved; a failed save also reports an error.
		JsonData parsedMasterData = null;
		try
		{
			parsedMasterData = JsonMapper.ToObject(response.DataAsText);
		}
		catch (System.Exception)
		{
		}
		if (parsedMasterData == null)
		{
			OnError();
			return;
		}

		bool isSaved = NetworkDataParser.SaveMasterDataJson(response.DataAsText);
		if (!isSaved)
		{
			OnError();
			return;
		}
		else
		{
			// The property is only set after a successful save, so callers should read it only
			// from the success callback.
			_downloadedMasterData = parsedMasterData;
		}

		OnSuccess();
	}

	private void OnSuccess()
	{
		if (_onSuccess != null)
		{
			_onSuccess();
		}
	}

	private void OnError()
	{
		if (_onError != null)
		{
			_onError();
		}
	}
}
