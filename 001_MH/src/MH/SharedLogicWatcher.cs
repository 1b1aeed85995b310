/*
 * Base of the managers that follow the shared logic's state: once the shared logic is handed in it
 * reads the state (OnSharedLogicSet), and after every shared-logic command it compares
 * (OnCommandExecuted). When nothing has handed the shared logic in yet, it is taken from the
 * container, so a manager follows it however it was registered.
 */
using Evtedor.SharedLogic;
using UnityDI;

namespace MH
{
    public abstract class SharedLogicWatcher
    {
        protected ISharedLogic _sharedLogic;

        [Dependency]
        public ISharedLogic SharedLogic
        {
            get { Watch(); return _sharedLogic; }
            set
            {
                if (_sharedLogic == value || value == null)
                    return;
                if (_sharedLogic != null)
                    _sharedLogic.CommandExecuted -= OnCommandExecuted;
                _sharedLogic = value;
                _sharedLogic.CommandExecuted += OnCommandExecuted;
                OnSharedLogicSet();
            }
        }

        protected void Watch()
        {
            if (_sharedLogic == null)
            {
                SharedLogic = ContainerHolder.Container.Resolve<ISharedLogic>();
            }
        }

        protected abstract void OnSharedLogicSet();

        protected abstract void OnCommandExecuted();
    }
}
