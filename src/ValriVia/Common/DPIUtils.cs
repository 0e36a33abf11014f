using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.Common
{
    /// <summary>
    /// Screen DPI and scaling of the 96-DPI pixel sizes the designers use.
    /// </summary>
    [ComVisible(false)]
    public static class DPIUtils
    {
        private static int dpi = -1;

        /// <summary>
        /// The system DPI, read once from the screen; 96 when it cannot be read.
        /// </summary>
        public static int DPI
        {
            get
            {
                if (dpi == -1)
                {
                    try
                    {
                        using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                            dpi = (int)Math.Round(g.DpiX);
                    }
                    catch (Exception)
                    {
                        dpi = 96;
                    }
                }
                return dpi;
            }
        }

        /// <summary>
        /// Scales a size given at 96 DPI to the given DPI, e.g. 24 at 144 DPI gives 36.
        /// </summary>
        public static int GetDPISize(int size, int dpi)
        {
            return (int)Math.Round(size * dpi / 96.0);
        }

        /// <summary>
        /// Scales a size given at 96 DPI to the system DPI.
        /// </summary>
        public static int GetSizeFromDpiInt(int size)
        {
            return GetDPISize(size, DPI);
        }

        /// <summary>
        /// Short ribbon tab names are used only when the host window is too narrow for the long
        /// ones at a high DPI; the window's width tells.
        /// </summary>
        public static bool IsShortRibbonTabNames(IntPtr windowHandle)
        {
            if (windowHandle == IntPtr.Zero)
                return false;
            Control window = Control.FromHandle(windowHandle);
            return window != null && window.Width < GetDPISize(1000, DPI);
        }

        /// <summary>
        /// Hands a new DPI to a control and everything inside it: a step tab or a floating form
        /// takes the factor first and then the DPI, whose setter repaints.
        /// </summary>
        public static void ResetDPI(this Control control, int dpi, float dpiFactor)
        {
            var tab = control as ValriVia.XLDupRemover.CustomTab;
            if (tab != null)
            {
                tab.DPIFactor = dpiFactor;
                tab.DPI = dpi;
            }
            var form = control as ValriVia.AdxHelper.FloatingForm;
            if (form != null)
            {
                form.DPIFactor = dpiFactor;
                form.DPI = dpi;
            }
            foreach (Control child in control.Controls)
                child.ResetDPI(dpi, dpiFactor);
        }
    }
}
