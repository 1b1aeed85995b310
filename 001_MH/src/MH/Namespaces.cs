/*
 * Namespaces of the game's own that its screens import but take nothing from; declared so the
 * imports resolve.
 */
namespace MH.Analytics { }
namespace MH.Buildings { }
namespace MH.Fortumo { }
namespace MH.GUI.Common.Globals { }
namespace MH.GUI.Description { }
namespace MH.Gui { }
namespace MH.Manager { }
namespace MH.Missions { }
namespace MH.Ui.ModalWindow { }
namespace MH.Unlockables { }
namespace MH.WeaponPanel.Sound { }
