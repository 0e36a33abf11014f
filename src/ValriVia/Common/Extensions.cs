/*
 * Reflection helpers that read, write or call non-public instance members of any object by name,
 * looked up on the object's runtime type.
 */
using System.Runtime.InteropServices;
using System.Reflection;

namespace ValriVia.Common
{
    [ComVisible(false)]
    static class Extensions
    {
        public static void SetField(this object obj, string fieldName, object value)
        {
            // Only non-public fields visible on the runtime type are found, so private fields of
            // base classes are not. An unknown name makes GetField return null, and the SetValue
            // call then throws.
            obj.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(obj, value);
        }

        public static object GetField(this object obj, string fieldName)
        {
            return obj.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }

        public static object GetProperty(this object obj, string propertyName)
        {
            // Unlike the other helpers, a missing property yields null here instead of an
            // exception.
            var property = obj.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.NonPublic);
            if (property != null)
            {
                return property.GetValue(obj, null);
            }
            return null;
        }

        public static void SetProperty(this object obj, string propertyName, object value)
        {
            obj.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(obj, value, null);
        }

        public static object InvokeMethod(this object obj, string methodName, params object[] args)
        {
            // InvokeMember binds the given arguments against the non-public instance overloads of
            // that name.
            var result = obj.GetType().InvokeMember(methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, obj, args);
            return result;
        }

    }
}
