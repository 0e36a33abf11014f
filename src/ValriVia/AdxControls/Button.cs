using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValriVia.Common;
using ValriVia.Styles;

namespace ValriVia.AdxControls
{
    /// <summary>
    /// A push button that can be the form's Accept or Cancel button. A NoSystem button raises
    /// only Click and leaves the form open, whatever DialogResult it holds; the other types
    /// close the form with their DialogResult as a system button does.
    /// </summary>
    [ComVisible(false)]
    public class Button : System.Windows.Forms.Button
    {
        private ButtonType buttonType = ButtonType.System;
        private DialogResult dialogResult = DialogResult.None;
        private SpriteSet imageSprite;
        private ToolTip toolTip;

        public Button()
        {
            this.Font = new Font("Segoe UI", 9F);
        }

        public ButtonType ButtonType
        {
            get { return buttonType; }
            set
            {
                buttonType = value;
                FlatStyle = value == ButtonType.Flat || value == ButtonType.SplitButton ? FlatStyle.Flat : FlatStyle.Standard;
                base.DialogResult = value == ButtonType.NoSystem ? DialogResult.None : dialogResult;
            }
        }

        public override DialogResult DialogResult
        {
            get { return dialogResult; }
            set
            {
                dialogResult = value;
                base.DialogResult = buttonType == ButtonType.NoSystem ? DialogResult.None : value;
            }
        }

        /// <summary>The DPI-aware image; it replaces Image.</summary>
        [DefaultValue(null)]
        public SpriteSet ImageSprite
        {
            get { return imageSprite; }
            set
            {
                imageSprite = value;
                if (value != null)
                    Image = value.GetImage(DPIUtils.DPI);
            }
        }

        public SpriteSet DisabledImageSprite { get; set; }
        public Image DisabledImage { get; set; }
        /// <summary>A number shown on the button; -1 shows none.</summary>
        public int Badge { get; set; }
        public Image BadgeImage { get; set; }
        public Image DisabledBadgeImage { get; set; }
        public Padding BadgePaddings { get; set; }
        public bool DisableTableStyle { get; set; }
        /// <summary>Draws a drop-down arrow at the right of a split button.</summary>
        public bool WithArrow { get; set; }

        public void SetTooltip(string text)
        {
            if (toolTip == null)
                toolTip = new ToolTip();
            toolTip.SetToolTip(this, text);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (buttonType == ButtonType.SplitButton && WithArrow)
            {
                int x = Width - DPIUtils.GetDPISize(12, DPIUtils.DPI), y = Height / 2 - 1;
                pevent.Graphics.FillPolygon(SystemBrushes.ControlText,
                    new[] { new Point(x - 3, y), new Point(x + 4, y), new Point(x, y + 4) });
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && toolTip != null)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
