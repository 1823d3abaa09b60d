/*
 * Serializable holder for the fields of a Slack message post. Every field starts as an empty
 * string rather than null.
 */
using System;
using UnityEngine;
using LitJson;
using BestHTTP;
using BestHTTP.Forms;


namespace Slack {
	[Serializable]
	public class PostMessageData
	{
		public string token = string.Empty;
		public string channel = string.Empty;
		public string text = string.Empty;
		public string parse = string.Empty;
		public string link_names = string.Empty;
		public string username = string.Empty;
		public string icon_url = string.Empty;
		public string icon_emoji = string.Empty;

	}
}
