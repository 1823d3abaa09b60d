// Namespaces of the game's own framework that files import but take nothing from by name in this
// project: declared here, empty, so that their using directives resolve.
namespace CLUI { }
namespace CLTypes { }
namespace CLDefine { }
namespace CLDB { }
namespace CLSound { }
namespace CLAPI { }
namespace CLLocalization { }
namespace CLDialogSystem { }
namespace CLNetworks { }
namespace CLWebViews { }
namespace CLNetwork.HttpRequest { }
namespace CLNetwork.Parser { }
namespace STCommon { }
namespace GameDataConstants { }
namespace ApiRequestParameter { }
namespace ApiHandleConstants { }
namespace Message { }
namespace System.EnumExtend { }
