/*
 * An attribute that tags an event class with its MellanoEventType. GetEventId reads that tag back
 * from a Type by reflection.
 */
using System;
namespace Evtedor.Mellano
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class TalbenoEventTypeAttribute : Attribute {
        private MellanoEventType _eventType;
        public TalbenoEventTypeAttribute(MellanoEventType eventType) {
            _eventType = eventType;
        }
        public MellanoEventType EventType {
            get { return _eventType; }
            set { _eventType = value; }
        }
        /// <summary>
        /// Throws for a null type or for a type without the attribute. Inherited attributes are not
        /// searched, so a subclass needs its own tag.
        /// </summary>
        public static MellanoEventType GetEventId(Type value) {
            if (value == null) {
                throw new Exception("Only mellano events supported");
            }
            var attributes = value.GetCustomAttributes(typeof(TalbenoEventTypeAttribute), false);
            if (attributes.Length == 0) {
                throw new Exception("Only mellano events supported");
            }
            var attr = attributes[0] as TalbenoEventTypeAttribute;
            if (attr == null) {
                throw new Exception("Only mellano events supported");
            }
            return attr.EventType;
        }
    }

}
