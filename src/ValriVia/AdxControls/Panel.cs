/*
 * Sets a panel's background from a preset and draws a border or a bottom line to match it. The
 * PanelType setter picks the back colour and OnPaint adds the lines on top of the base paint.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.AdxControls
{
    /// <summary>
    /// A panel with a background preset: Transparent and NoHeader show the parent's background,
    /// Flat draws a thin border, the header types a light band with a line under it.
    /// </summary>
    [ComVisible(false)]
    public class Panel : System.Windows.Forms.Panel
    {
        private static readonly Color headerBackColor = Color.FromArgb(240, 244, 248);
        private static readonly Color lineColor = Color.FromArgb(214, 214, 214);
        private PanelType panelType = PanelType.Background;

        public Panel()
        {
            // SupportsTransparentBackColor lets the setter assign Color.Transparent, which a plain
            // control refuses; ResizeRedraw repaints the whole panel on a resize, so the lines
            // follow the new edges.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
        }

        public PanelType PanelType
        {
            get { return panelType; }
            set
            {
                panelType = value;
                // The other presets, such as Background and Flat, keep whatever BackColor is
                // already set, including one left by an earlier preset.
                if (value == PanelType.Transparent || value == PanelType.NoHeader)
                    BackColor = Color.Transparent;
                else if (value == PanelType.Header || value == PanelType.prHeader || value == PanelType.Feature)
                    BackColor = headerBackColor;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(lineColor))
            {
                // Width - 1 and Height - 1 keep the one-pixel right and bottom edges inside the
                // client area.
                if (panelType == PanelType.Flat)
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                else if (panelType == PanelType.Header || panelType == PanelType.prHeader || panelType == PanelType.Feature)
                    e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
            }
        }
    }
}
