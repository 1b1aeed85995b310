/*
 * A string event bus: gameplay code raises named moments ("Kill", "Shoot", "StartMission", ...)
 * and listeners such as the tutorial and offers react to the names they know.
 */
using System;

namespace MH.Trigger
{
    public class TriggerManager
    {
        public event Action<string> OnTrigger = t => { };

        public void Trigger(string triggerType)
        {
            OnTrigger(triggerType);
        }
    }
}
