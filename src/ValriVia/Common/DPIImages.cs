using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.Common
{
    /// <summary>
    /// Pictures that come as one strip for each DPI, drawn in code for the system DPI.
    /// </summary>
    [ComVisible(false)]
    public static class DPIImages
    {
        private static Image checkbox;

        /// <summary>
        /// The check box strip: the box up, focused and pressed, then the check mark, each square
        /// 13 pixels at 96 DPI with one pixel around it.
        /// </summary>
        public static Image exCheckbox
        {
            get
            {
                if (checkbox == null)
                {
                    int size = DPIUtils.DPI >= 192 ? 26 : DPIUtils.DPI >= 144 ? 20 : DPIUtils.DPI >= 120 ? 17 : 13;
                    Bitmap strip = new Bitmap(4 * (size + 1) + 1, size + 2);
                    using (Graphics g = Graphics.FromImage(strip))
                    {
                        ControlPaint.DrawCheckBox(g, 1, 1, size, size, ButtonState.Flat);
                        ControlPaint.DrawCheckBox(g, size + 2, 1, size, size, ButtonState.Normal);
                        ControlPaint.DrawCheckBox(g, 2 * (size + 1) + 1, 1, size, size, ButtonState.Pushed);
                        ControlPaint.DrawMenuGlyph(g, 3 * (size + 1) + 1, 1, size, size, MenuGlyph.Checkmark);
                    }
                    checkbox = strip;
                }
                return checkbox;
            }
        }
    }
}
