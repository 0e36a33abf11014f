/*
 * The Windows API calls the add-in makes. Where it runs under Mono there is no kernel32, so the
 * locale comes from the runtime; the message and window calls go to user32 and are not reached there.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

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

        /// <summary>
        /// A window's rectangle in screen coordinates.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

        /// <summary>
        /// The class name of a window ("XLMAIN" for Excel's main window).
        /// </summary>
        public static string GetClassName(IntPtr hWnd)
        {
            StringBuilder className = new StringBuilder(256);
            GetClassName(hWnd, className, className.Capacity);
            return className.ToString();
        }

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowEx(IntPtr hWndParent, IntPtr hWndChildAfter, string className, IntPtr windowName);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll")]
        public static extern IntPtr GetFocus();

        [DllImport("user32.dll")]
        public static extern IntPtr SetFocus(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool EnableWindow(IntPtr hWnd, bool enable);
    }
}
