/*
 * Makes the game's screens: the screen type's prefab, found through the map and loaded through the
 * resource system, is instantiated and its controller returned. A type with no prefab path gives
 * null, which leaves the manager to make a bare screen.
 */
using System;
using Elravan.Gui;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Evtedor.Gui
{
    public class GameGuiFactory : IGuiFactory
    {
        private readonly BasicResourceSystem _resources;
        private readonly GuiMap _map;

        public GameGuiFactory(BasicResourceSystem resources, GuiMap map)
        {
            _resources = resources;
            _map = map;
        }

        public GuiControllerBase Create(Type guiType)
        {
            var path = _map.GetPrefabPath(guiType);
            if (path == null)
            {
                return null;
            }
            var prefab = _resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Debug.LogError("No prefab for " + guiType.Name + " at " + path);
                return null;
            }
            var go = (GameObject)Object.Instantiate(prefab);
            go.name = guiType.Name;
            if (go.GetComponent<RectTransform>() == null)
            {
                go.AddComponent<RectTransform>();
            }
            return go.GetComponent(guiType) as GuiControllerBase;
        }
    }
}
