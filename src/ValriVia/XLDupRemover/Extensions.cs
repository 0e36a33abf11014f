/*
 * Extension helpers that read or write non-public instance fields and properties by reflection,
 * invoke non-public methods, and send or post a window message given as a WinAPI message enum.
 */
using System;
using System.Reflection;

using ValriVia.Common.Windows;

namespace ValriVia.XLDupRemover
{
    static class Extensions
    {
        /// <summary>
        /// The name is looked up on the runtime type with NonPublic and Instance only, so public
        /// fields and private fields declared on base classes are not found; a missing name makes
        /// GetField return null and the call throws NullReferenceException.
        /// </summary>
        public static void SetField(this object obj, string fieldName, object value)
        {
            obj.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obj, value);
        }

        public static object GetField(this object obj, string fieldName)
        {
            return obj.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        /// <summary>
        /// The same lookup rules as the field helpers apply to properties, including the null
        /// result and exception for a missing or public name.
        /// </summary>
        public static object GetProperty(this object obj, string propertyName)
        {
            return obj.GetType().GetProperty(propertyName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj, null);
        }

        public static void SetProperty(this object obj, string propertyName, object value)
        {
            obj.GetType().GetProperty(propertyName, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obj, value, null);
        }

        public static object InvokeMethod(this object obj, string methodName, params object[] args)
        {
            // InvokeMember throws MissingMethodException when no non-public instance method
            // matches the name and argument types.
            return obj.GetType().InvokeMember(methodName, BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.Instance, null, obj, args);
        }

        /// <summary>
        /// The message enum is the receiver, so a call reads as message.Send(hwnd, wParam, lParam);
        /// Send narrows the result to int, while Post discards it.
        /// </summary>
        public static int Send(this WinAPI.Messages msg, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            return (int)WinAPI.SendMessage(hwnd, (int)msg, wParam, lParam);
        }

        public static void Post(this WinAPI.Messages msg, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            WinAPI.PostMessage(hwnd, (int)msg, wParam, lParam);
        }
    }
}
