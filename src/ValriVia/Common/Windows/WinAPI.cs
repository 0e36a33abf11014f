/*
 * The Windows API calls the add-in makes. Where it runs under Mono there is no kernel32, so the
 * locale comes from the runtime; the message calls go to user32 and are not reached there.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace ValriVia.Common.Windows
{
    [ComVisible(false)]
    public static class WinAPI
    {
        /// <summary>
        /// Window message identifiers.
        /// </summary>
        public enum Messages
        {
        }

        /// <summary>
        /// The locale identifier of the current user.
        /// </summary>
        public static int GetUserDefaultLCID()
        {
            return CultureInfo.CurrentCulture.LCID;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
