// Stand-in for PSLib's event helper, which is not to be had: written from its two callers,
// which strip a shared port object of every handler before subscribing their own.
using System;
using System.Reflection;

namespace PSLib
{
    public static class cEventHelper
    {
        /// <summary>
        /// Clears the delegate field behind every field-like event of the object and its bases.
        /// </summary>
        public static void RemoveAllEventHandlers(object obj)
        {
            const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                foreach (EventInfo ev in t.GetEvents(Flags))
                {
                    FieldInfo field = t.GetField(ev.Name, Flags);
                    if (field != null)
                        field.SetValue(obj, null);
                }
            }
        }
    }
}
