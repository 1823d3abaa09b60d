/*
 * Serializable request fields for deleting a message: token, message timestamp, channel and
 * as_user.
 */
using System;
using System.Net.Security;
using UnityEngine;

namespace Slack {
	[Serializable]
	public class DeleteMessageData {
		public string token   = "YOUR_SLACK_TOKEN";
		public string ts      = string.Empty;
		public string channel = string.Empty;
		public string as_user = string.Empty;
	}
}
