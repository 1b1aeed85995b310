/*
 * Namespaces of the game's own that its files import but take nothing from; declared so the
 * imports resolve.
 */
namespace Evtedor.AppState { }
namespace Evtedor.Gui.Popups { }
namespace Evtedor.Utility.Definitions { }
namespace Evtedor.Configuration.Defs { }
namespace Evtedor.Configuration.StateTypes { }
namespace Evtedor.SharedLogic.Query { }
namespace Evtedor.Mellano.Requests { }
namespace evtedor.slapi.staticData { }
