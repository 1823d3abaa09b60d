/*
 * Holds title, subtitle, body, type and date_time strings plus an integer revision.
 */
using UnityEngine;

public class NewsModel
{
	public string title;
	public string subtitle;
	public string body;
	public string type;
	public string date_time;
	public int revision;
}
