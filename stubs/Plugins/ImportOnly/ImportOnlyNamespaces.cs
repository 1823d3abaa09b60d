// Stand-in for namespaces that game files import but use nothing from: each holds only a marker, so the imports compile.
namespace Deer { internal static class PluginsImportOnlyMarker { } }
namespace TinyORM { internal static class PluginsImportOnlyMarker { } }
namespace DALTETEC.Auth { internal static class PluginsImportOnlyMarker { } }
namespace UCMiner { internal static class PluginsImportOnlyMarker { } }
namespace CommonWindow { internal static class PluginsImportOnlyMarker { } }
namespace AssetBundles { internal static class PluginsImportOnlyMarker { } }
namespace HTTP { internal static class PluginsImportOnlyMarker { } }
