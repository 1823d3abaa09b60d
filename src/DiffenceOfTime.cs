using System;

/// <summary>
/// Time left until a moment, measured against the server-corrected clock.
/// </summary>
public static class DiffenceOfTime
{
	/// <summary>
	/// "hh:mm:ss" until future (hours can pass 24); a moment already past gives "00:00:00".
	/// </summary>
	public static string DifferFromFuture(DateTime future)
	{
		TimeSpan span = future - CLTime.TimeManager.GetCurrent();
		if (span < TimeSpan.Zero)
		{
			span = TimeSpan.Zero;
		}
		return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)span.TotalHours, span.Minutes, span.Seconds);
	}
}
