using System;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

namespace WordsBrowser.Extensions
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// eventName is the event or field name; the search walks base types, so inherited events
        /// are found too.
        /// </summary>
        public static void ClearEvents(this WebBrowser browser, string eventName) 
        {
            ClearEventField(browser, eventName);
        }

        /// <summary> Очищает событие в компоненте (не в его родителе)  
        /// Посмотрите, что делает метод Remove компоненты System.ComponentModel.EventHandlerList,
        /// по-видимому, он ничего не делет при работе, например, с WebBrowser.WebBrowserEvents: 
        /// он просто получает ссылку на события, при этом никаких обработчиков в нее не попадает, т.к.
        /// сам обработчик компоненты в компоненте не установлен
        /// </summary>
        public static void ClearEventField(object browser, string eventName)
        {
            // Unknown event names do nothing rather than throwing.
            var field = GetEventField(browser.GetType(), eventName);
            if (field == null)
                return;
            
            // A delegate field holds the handlers itself; an EVENT_ key field only names them in
            // the component's Events list, so they are removed there and the key stays.
            if (typeof(Delegate).IsAssignableFrom(field.FieldType))
            {
                field.SetValue(browser, null);
                return;
            }
            var events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(browser, null);
            var key = field.GetValue(browser);
            events.RemoveHandler(key, events[key]);
        }



        /// <summary> http://stackoverflow.com/questions/91778/how-to-remove-all-event-handlers-from-an-event </summary>
        private static FieldInfo GetEventField(Type type, string eventName)
        {
            FieldInfo field = null;
            // Private fields are not returned for base types by GetField, so each base type is
            // checked in turn.
            while (type != null)
            {
                // Find events defined as field
                field = type.GetField(eventName, 
                        BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
                // A field of the event name counts only if it holds a delegate; otherwise the
                // EVENT_ key convention is tried.
                if (field != null && 
                    (field.FieldType == typeof(MulticastDelegate) 
                    || field.FieldType.IsSubclassOf(typeof(MulticastDelegate))))
                    break;
                
                // Find events defined as property { add; remove; }
                field = type.GetField("EVENT_" + eventName.ToUpper(), 
                        BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                    break;
                type = type.BaseType;
            }
            return field;
        }

    }
}
