/*
 * Maps each screen type to the resource path of its prefab: "Gui/" and the type's name, for every
 * screen class of the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using MH;

namespace Evtedor.Gui
{
    public class GuiMap
    {
        public const string Folder = "Gui/";

        private readonly Dictionary<Type, string> _paths;

        public GuiMap()
        {
            _paths = typeof(GuiController).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(GuiControllerBase).IsAssignableFrom(t))
                .ToDictionary(t => t, t => Folder + t.Name);
        }

        /// <summary>
        /// The prefab path of the screen type, or null for a type that is no screen of the game.
        /// </summary>
        public string GetPrefabPath(Type guiType)
        {
            string path;
            return _paths.TryGetValue(guiType, out path) ? path : null;
        }
    }
}
