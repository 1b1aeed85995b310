/*
 * Holds the game's one dependency container. Every [Dependency] field is filled from it through
 * BuildUp, and every Resolve goes to it; it lives for the whole run and is emptied by ClearAll on
 * a full restart.
 */
using UnityDI;

namespace MH
{
    public static class ContainerHolder
    {
        private static readonly Container _container = new Container();

        public static Container Container
        {
            get { return _container; }
        }
    }
}
