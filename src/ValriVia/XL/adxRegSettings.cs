/*
 * The add-in's options in the current user's registry (under Mono the registry is kept in files in
 * the user's profile). Flags and numbers are stored as DWORD values; a value that is missing or
 * of another kind reads as the caller's default.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace ValriVia.XL
{
    [ComVisible(false)]
    public static class adxRegSettings
    {
        private const string RootKey = @"Software\ValriVia";

        /// <summary>
        /// AppOptions also saves from its finalizer, on the finalizer thread, and Mono's file-backed
        /// registry fails when two threads open and close one key at the same time.
        /// </summary>
        private static readonly object registryLock = new object();

        /// <summary>
        /// The key, relative to HKEY_CURRENT_USER, under which a product keeps its options.
        /// </summary>
        public static string GetOptionsRegistryKey(string productName, string subKey)
        {
            string key = RootKey + @"\" + productName;
            return String.IsNullOrEmpty(subKey) ? key : key + @"\" + subKey;
        }

        public static bool RegGetBoolValue(string key, string name, bool defaultValue)
        {
            return RegGetIntValue(key, name, defaultValue ? 1 : 0) != 0;
        }

        public static int RegGetIntValue(string key, string name, int defaultValue)
        {
            lock (registryLock)
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(key))
                {
                    object value = regKey != null ? regKey.GetValue(name) : null;
                    return value is int ? (int)value : defaultValue;
                }
        }

        public static void RegSetBoolValue(string key, string name, bool value)
        {
            RegSetIntValue(key, name, value ? 1 : 0);
        }

        public static void RegSetIntValue(string key, string name, int value)
        {
            lock (registryLock)
                using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(key))
                    regKey.SetValue(name, value, RegistryValueKind.DWord);
        }
    }
}
