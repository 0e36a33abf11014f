/*
 * Draws a wizard step's heading itself: a grey step prefix, then the caption in bold dark text,
 * both on one line and centred in height, with an info tip child control placed just after the
 * caption. Setting CaptionText or StepText stores the value with null turned into empty, moves the
 * tip and repaints. Resizing or a font change also moves the tip. The tip's visibility and
 * pictures pass straight through to the tip. Placing the tip and painting measure the text the
 * same way: the prefix in the control's font and the caption in a bold copy of it.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValriVia.AdxControls;
using ValriVia.Styles;

namespace ValriVia.Templates.CustomControls
{
    /// <summary>
    /// The title strip of a wizard step: the step text ("Step 1 of 4:") and the caption, on the
    /// background of its PanelType, with an info icon after the caption whose super tip shows
    /// the step's picture.
    /// </summary>
    [ComVisible(false)]
    public class WizardStepControl : AdxControls.Panel
    {
        /// <summary>
        /// Created once in the constructor and reached only through the pass-through properties
        /// below.
        /// </summary>
        private readonly InfoTip captionTip;
        private string captionText = string.Empty;
        private string stepText = string.Empty;

        public WizardStepControl()
        {
            // Paints into an off-screen buffer first, so redrawing the two text runs does not
            // flicker.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            captionTip = new InfoTip();
            captionTip.InfoTipType = InfoTipType.SuperTipImage;
            // Stays hidden until a caller sets CaptionToolTipVisible.
            captionTip.Visible = false;
            Controls.Add(captionTip);
            BackColor = Color.Transparent;
            // Setting Font raises OnFontChanged, which places the tip while both texts are still
            // empty.
            Font = new Font("Segoe UI", 12F);
        }

        public string CaptionText
        {
            get { return captionText; }
            set
            {
                // Null becomes empty, so stepPrefix and the text measuring never see null.
                captionText = value ?? string.Empty;
                // The caption's width decides where the tip goes, so the tip is moved before the
                // repaint.
                layoutTip();
                Invalidate();
            }
        }

        public string StepText
        {
            get { return stepText; }
            set
            {
                stepText = value ?? string.Empty;
                layoutTip();
                Invalidate();
            }
        }

        public bool CaptionToolTipVisible
        {
            get { return captionTip.Visible; }
            set { captionTip.Visible = value; }
        }

        public Image CaptionSuperToolTipImage
        {
            get { return captionTip.SuperTipImage; }
            set { captionTip.SuperTipImage = value; }
        }

        /// <summary>The DPI-aware picture of the super tip; it replaces CaptionSuperToolTipImage.</summary>
        public SpriteSet CaptionSuperToolTipImageSprite
        {
            get { return captionTip.SuperTipImageSprite; }
            set { captionTip.SuperTipImageSprite = value; }
        }

        private string stepPrefix
        {
            // An empty step text adds no space; "Step 1 of 4:" becomes "Step 1 of 4: ", so the
            // caption starts one space later.
            get { return stepText.Length == 0 ? string.Empty : stepText + " "; }
        }

        /// <summary>Puts the info icon right after the caption, centred in height.</summary>
        private void layoutTip()
        {
            // Prefix width plus bold caption width, as OnPaint lays them out. For example, a 90 px
            // prefix and a 150 px caption put the tip at x = 242; in a 40 px strip a 16 px tip
            // gets y = 12.
            int textWidth = TextRenderer.MeasureText(stepPrefix, Font).Width
                            + TextRenderer.MeasureText(captionText, new Font(Font, FontStyle.Bold)).Width;
            // Size.Empty asks the tip for its size with no limit.
            captionTip.Size = captionTip.GetPreferredSize(Size.Empty);
            captionTip.Location = new Point(textWidth + 2, (Height - captionTip.Height) / 2);
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            layoutTip();
        }

        protected override void OnFontChanged(System.EventArgs e)
        {
            base.OnFontChanged(e);
            layoutTip();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding;
            Size step = TextRenderer.MeasureText(stepPrefix, Font, Size, flags);
            // The prefix box is exactly its measured width, so the caption's box starts where the
            // prefix ends.
            TextRenderer.DrawText(e.Graphics, stepPrefix, Font, new Rectangle(0, 0, step.Width, Height), Color.FromArgb(110, 110, 110), flags);
            // The caption gets the rest of the width and ends in an ellipsis when it is too long.
            // The bold font is disposed after drawing.
            using (var bold = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, captionText, bold, new Rectangle(step.Width, 0, Width - step.Width, Height),
                    Color.FromArgb(38, 38, 38), flags | TextFormatFlags.EndEllipsis);
        }
    }
}
