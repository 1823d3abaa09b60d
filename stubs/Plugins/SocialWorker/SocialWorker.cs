// Stand-in for SocialWorker: nothing is posted; a result callback hears that the app is not available.
using System;

namespace SWorker
{
	public enum SocialWorkerResult { Success, NotAvailable, Error }

	public static class SocialWorker
	{
		public static void PostTwitter(string message, string url, string imagePath, Action<SocialWorkerResult> onResult = null)
		{
			if (onResult != null) onResult(SocialWorkerResult.NotAvailable);
		}
	}
}
