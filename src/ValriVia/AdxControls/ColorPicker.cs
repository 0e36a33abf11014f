/*
 * Shows a colour as a filled swatch on a button and lets the user change it in the standard colour
 * dialog. Every change goes through the Color setter, which stores the colour, repaints and raises
 * ColorChanged only when the value differs, whether it comes from the dialog or from RGBString.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.AdxControls
{
    /// <summary>
    /// A button showing a colour swatch; a click opens the colour dialog, and a picked colour
    /// raises ColorChanged.
    /// </summary>
    [ComVisible(false)]
    public class ColorPicker : System.Windows.Forms.Button
    {
        private Color color = Color.Empty;

        public event EventHandler ColorChanged;

        public Color Color
        {
            get { return color; }
            set
            {
                if (color == value)
                    return;
                color = value;
                Invalidate();
                if (ColorChanged != null)
                    ColorChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>The colour as "R, G, B"; empty for no colour.</summary>
        public string RGBString
        {
            get { return color.IsEmpty ? string.Empty : string.Format("{0}, {1}, {2}", color.R, color.G, color.B); }
            set
            {
                if (string.IsNullOrEmpty(value))
                    return;
                string[] parts = value.Split(',');
                // Needs at least three comma-separated integers from 0 to 255. int.Parse accepts
                // the spaces the getter writes, so "255, 0, 0" reads back as opaque red.
                Color = Color.FromArgb(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
            }
        }

        public bool UseDefaultStyle { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (var dialog = new ColorDialog())
            {
                dialog.Color = color;
                dialog.FullOpen = true;
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                    Color = dialog.Color;
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            // The swatch is inset 4 pixels: on a 75 by 23 button it is Rectangle(4, 4, 66, 14).
            // With no colour it is filled with BackColor, so it looks blank.
            var swatch = new Rectangle(4, 4, Width - 9, Height - 9);
            using (var brush = new SolidBrush(color.IsEmpty ? BackColor : color))
                pevent.Graphics.FillRectangle(brush, swatch);
            pevent.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
        }
    }
}
