/*
 * Native window helpers of the ribbon host: the active window and the screen DPI, answered through
 * Windows Forms and GDI+ so that they also work under Mono.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.NativeMethods
{
    [ComVisible(false)]
    public static class WinAPI
    {
        /// <summary>
        /// Handle of the active window of this application, IntPtr.Zero when none is active.
        /// </summary>
        public static IntPtr GetActiveWindow()
        {
            Form form = Form.ActiveForm;
            return form != null ? form.Handle : IntPtr.Zero;
        }

        /// <summary>
        /// Vertical DPI of the screen (96 at 100 % scaling).
        /// </summary>
        public static int GetSystemDpi()
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                return (int)graphics.DpiY;
        }
    }
}
