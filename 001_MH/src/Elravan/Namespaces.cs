/*
 * Framework namespaces that the game's files import but take nothing from here; declared so the
 * imports resolve.
 */
namespace Elravan.Audio { }
namespace Elravan.Common.Extensions { }
namespace Elravan.Configuration.Defs { }
namespace Elravan.Configuration.StateTypes { }
namespace Elravan.Deffered { }
namespace Elravan.Economy { }
namespace Elravan.EditorShared { }
namespace Elravan.Gui.Pangea { }
namespace Elravan.Gui.Utils { }
namespace Elravan.Gui.Views.Quest.Header { }
namespace Elravan.Logger { }
namespace Elravan.Network.Api { }
namespace Elravan.Network.Communication { }
namespace Elravan.Profiler.Profiler { }
namespace Elravan.SharedLogic.Encryption { }
namespace Elravan.SharedLogic.Social { }
namespace Elravan.Social.Facebook { }
namespace Elravan.Tween { }
namespace SocialNetwork { }
