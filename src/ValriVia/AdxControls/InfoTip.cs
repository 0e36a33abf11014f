/*
 * Draws a round "i" icon and, while the mouse is over it or over the bound control, shows the tip
 * picture in a borderless form below and to the right of the icon. The icon's own mouse overrides
 * and the bound control's events share two handlers and the popup field: entering creates the form
 * only when a picture exists and none is open, and leaving disposes it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValriVia.Common;
using ValriVia.Styles;

namespace ValriVia.AdxControls
{
    /// <summary>
    /// A small info icon. Hovering it, or the control it is bound to, shows the super tip: a
    /// borderless popup with the tip's picture.
    /// </summary>
    [ComVisible(false)]
    public class InfoTip : Control
    {
        private Control bindControl;
        /// <summary>
        /// Null when no tip is shown; the null check on entering keeps at most one popup open at a
        /// time.
        /// </summary>
        private Form popup;

        public InfoTip()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            Size = new Size(16, 16);
        }

        public InfoTipType InfoTipType { get; set; }

        /// <summary>The control the tip describes; hovering it shows the tip too.</summary>
        public Control BindControl
        {
            get { return bindControl; }
            set
            {
                // The old control is unhooked first, so a rebound or cleared tip stops reacting to
                // the previous control's mouse.
                if (bindControl != null)
                {
                    bindControl.MouseEnter -= onMouseEnter;
                    bindControl.MouseLeave -= onMouseLeave;
                }
                bindControl = value;
                if (bindControl != null)
                {
                    bindControl.MouseEnter += onMouseEnter;
                    bindControl.MouseLeave += onMouseLeave;
                }
            }
        }

        public Image SuperTipImage { get; set; }

        /// <summary>The DPI-aware picture of the tip; it replaces SuperTipImage.</summary>
        public SpriteSet SuperTipImageSprite { get; set; }

        private Image tipImage
        {
            // The sprite, picked for the current DPI, takes precedence over SuperTipImage when
            // both are set. With neither set the result is null and no popup opens.
            get { return SuperTipImageSprite != null ? SuperTipImageSprite.GetImage(DPIUtils.DPI) : SuperTipImage; }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            int size = DPIUtils.GetDPISize(16, DPIUtils.DPI);
            return new Size(size, size);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // One pixel less than the shorter side keeps the circle inside the control. A 16 by 16
            // icon draws a 15-pixel circle with a 7.5-pixel font.
            int size = Math.Min(Width, Height) - 1;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (var brush = new SolidBrush(InfoTipType == InfoTipType.itImage ? Color.FromArgb(0, 114, 198) : Color.FromArgb(120, 120, 120)))
                e.Graphics.FillEllipse(brush, 0, 0, size, size);
            using (var font = new Font("Segoe UI", size * 0.5f, FontStyle.Bold, GraphicsUnit.Pixel))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                e.Graphics.DrawString("i", font, Brushes.White, new RectangleF(0, 0, size, size), format);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            onMouseEnter(this, e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            onMouseLeave(this, e);
        }

        private void onMouseEnter(object sender, EventArgs e)
        {
            Image image = tipImage;
            if (image == null || popup != null)
                return;
            popup = new Form();
            popup.FormBorderStyle = FormBorderStyle.None;
            popup.ShowInTaskbar = false;
            popup.StartPosition = FormStartPosition.Manual;
            popup.BackgroundImage = image;
            popup.ClientSize = image.Size;
            // Converts the point 4 pixels past the icon's bottom-right corner to screen
            // coordinates, so the picture appears next to the icon even when the bound control was
            // hovered.
            popup.Location = PointToScreen(new Point(Width + 4, Height + 4));
            popup.Show();
        }

        private void onMouseLeave(object sender, EventArgs e)
        {
            if (popup == null)
                return;
            popup.Dispose();
            popup = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Goes through the setter, which removes this icon's handlers from the bound
                // control.
                BindControl = null;
                onMouseLeave(this, EventArgs.Empty);
            }
            base.Dispose(disposing);
        }
    }
}
