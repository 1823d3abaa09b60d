// Stand-in for the IGAWorks AdBrix plugin (Android): nothing is sent.
namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		public static void InitPlugin() { }

		public static class Adbrix
		{
			public static void firstTimeExperience(string userActivity) { }
		}
	}
}
