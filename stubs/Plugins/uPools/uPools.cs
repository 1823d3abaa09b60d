// Stand-in for the uPools asset: the game only imports its namespace.
namespace uPools
{
	internal static class PluginsImportOnlyMarker { }
}
