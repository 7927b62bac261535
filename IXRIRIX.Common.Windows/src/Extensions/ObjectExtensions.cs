/*
 * Clears a field-like event by setting its backing delegate field to null, found by searching the
 * object's type and then its base types.
 */
using System;
using System.Reflection;

namespace IXRIRIX.Common.Windows.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>Removes every handler of the event <paramref name="eventName"/> (a field-like event) of the object.</summary>
        public static void ClearEvents(this object o, string eventName)
        {
            // The search climbs the base types because DeclaredOnly only finds a private backing
            // field on the class that declares it.
            for (var type = o.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null && typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(o, null);
                    return;
                }
            }
        }
    }
}
