/*
 * Namespaces of the game's own that the mission scripts import but take nothing from; declared so
 * the imports resolve.
 */
namespace Shared { }
namespace Hints { }
namespace Evtedor.UI { }
namespace Evtedor.UI.Tweens { }
namespace Evtedor.GameMode { }
namespace Evtedor.Recorder { }
namespace Evtedor.UnityLogic { }
namespace MH.UI { }
namespace MH.UI.EndlessMode { }
namespace MH.AbilitySystem { }
namespace MH.Common { }
