using System;
using System.Collections;
using BestHTTP;
using LitJson;

namespace Slack {
	/// <summary>
	/// Slack Web API calls, run as coroutines.
	/// </summary>
	public static class SlackAPI {
		public static readonly string POST_MESSAGE_URL = "https://slack.com/api/chat.postMessage";

		/// <summary>
		/// Posts a message with the fields of data that are set, and waits for the answer. Slack
		/// refuses a message without a token, so none is sent then and onError is told so.
		/// </summary>
		public static IEnumerator PostMessage(PostMessageData data, Action<JsonData> onSuccess, Action<string> onError)
		{
			if (string.IsNullOrEmpty(data.token)) {
				if (onError != null) {
					onError("not_authed");
				}
				yield break;
			}

			bool finished = false;
			HTTPRequest request = new HTTPRequest(new Uri(POST_MESSAGE_URL), HTTPMethods.Post, (HTTPRequest req, HTTPResponse res) => {
				finished = true;
				if (res != null && res.IsSuccess) {
					if (onSuccess != null) {
						onSuccess(JsonMapper.ToObject(res.DataAsText));
					}
				} else if (onError != null) {
					onError(res == null ? "no_response" : res.DataAsText);
				}
			});
			AddField(request, "token", data.token);
			AddField(request, "channel", data.channel);
			AddField(request, "text", data.text);
			AddField(request, "parse", data.parse);
			AddField(request, "link_names", data.link_names);
			AddField(request, "username", data.username);
			AddField(request, "icon_url", data.icon_url);
			AddField(request, "icon_emoji", data.icon_emoji);
			request.Send();

			while (!finished) {
				yield return null;
			}
		}

		private static void AddField(HTTPRequest request, string name, string value)
		{
			if (!string.IsNullOrEmpty(value)) {
				request.AddField(name, value);
			}
		}
	}
}
