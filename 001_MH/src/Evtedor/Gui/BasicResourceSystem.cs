/*
 * Loads the GUI prefabs from the game's resources.
 */
using UnityEngine;

namespace Evtedor.Gui
{
    public class BasicResourceSystem
    {
        public T Load<T>(string path) where T : Object
        {
            return Resources.Load<T>(path);
        }
    }
}
