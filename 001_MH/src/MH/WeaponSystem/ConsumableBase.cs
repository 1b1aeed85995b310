/*
 * Base for one-off consumables: the constructor injects ISharedLogic and stores the id, Def looks
 * the definition up by that id on each access, and subclasses implement Execute.
 */
using Evtedor.SharedLogic;
using evtedor.slapi.defTypes;
using UnityDI;

namespace MH.WeaponSystem
{
    public abstract class ConsumableBase
    {
        private string _id;

        [Dependency]
        private ISharedLogic _sharedLogic;

        protected ConsumableBase(string id)
        {
            ContainerHolder.Container.BuildUp(this);
            _id = id;
        }

        protected ConsumableDef Def
        {
            get { return _sharedLogic.Defs.consumables[_id]; }
        }

        public abstract void Execute();
    }
}
