using System;

namespace CLTime {
	/// <summary>
	/// Client clock corrected by the server. lagSeconds is the server's "difference_time" (client
	/// time minus server time), so the corrected now is the local time shifted back by it.
	/// </summary>
	public static class TimeManager {
		public static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static int lagSeconds = 0;

		/// <summary>
		/// Local time shifted back by lagSeconds, the server's idea of now in local time.
		/// </summary>
		public static DateTime GetCurrent() {
			return DateTime.Now.AddSeconds(-lagSeconds);
		}

		/// <summary>
		/// The client's own Unix time in seconds, without the lag correction; it is sent as
		/// client_time so the server can work out the difference.
		/// </summary>
		public static double GetTimeStamp() {
			return (DateTime.UtcNow - UNIX_EPOCH).TotalSeconds;
		}
	}
}
