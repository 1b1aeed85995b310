/*
 * Forwards the configured trigger type to the injected TriggerManager when Trigger is called. The
 * manager is injected at Start, so Start must run before Trigger.
 */
namespace UnityEngine.UI
{
    using UnityDI;

    public class TriggerSender : MonoBehaviour
    {
        [SerializeField]
        string _triggerType;

        [Dependency]
        MH.Trigger.TriggerManager _triggerManager;

        void Start()
        {
            MH.ContainerHolder.Container.BuildUp<TriggerSender>(this);
        }

        public void Trigger()
        {
            _triggerManager.Trigger(_triggerType);
        }
    }
}
