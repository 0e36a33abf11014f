using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ValriVia.AdxControls
{
    /// <summary>
    /// A label with font and colour presets. Its text may hold the markup &lt;b&gt; and
    /// &lt;/b&gt;, which is drawn as bold runs. A label anchored on both sides wraps to its width
    /// and grows in height when it auto-sizes.
    /// </summary>
    [ComVisible(false)]
    public class Label : System.Windows.Forms.Label
    {
        private static readonly Regex tags = new Regex(@"<(/?)b>", RegexOptions.IgnoreCase);
        private string markup = string.Empty;
        private LabelType labelType = LabelType.Default;

        public Label()
        {
            this.Font = new Font("Segoe UI", 9F);
        }

        /// <summary>
        /// The base label hides AutoSizeMode; GrowOnly keeps an auto-sized label from shrinking.
        /// </summary>
        [Browsable(true)]
        public AutoSizeMode AutoSizeMode
        {
            get { return GetAutoSizeMode(); }
            set { SetAutoSizeMode(value); }
        }

        public LabelType LabelType
        {
            get { return labelType; }
            set
            {
                labelType = value;
                switch (value)
                {
                    case LabelType.Caption:
                    case LabelType.Caption2:
                        this.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
                        this.ForeColor = Color.FromArgb(38, 38, 38);
                        break;
                    case LabelType.Content:
                    case LabelType.Information:
                        this.Font = new Font("Segoe UI", 9F);
                        this.ForeColor = Color.FromArgb(68, 68, 68);
                        break;
                    case LabelType.hlHint:
                        this.Font = new Font("Segoe UI", 8.25F);
                        this.ForeColor = Color.FromArgb(110, 110, 110);
                        this.Cursor = Cursors.Hand;
                        break;
                    case LabelType.hlLabel:
                        this.Font = new Font("Segoe UI", 9F);
                        this.ForeColor = Color.FromArgb(0, 102, 204);
                        this.Cursor = Cursors.Hand;
                        break;
                    case LabelType.StandardBlack:
                        this.Font = new Font("Segoe UI", 9F);
                        this.ForeColor = Color.Black;
                        break;
                    default:
                        this.Font = new Font("Segoe UI", 9F);
                        this.ForeColor = SystemColors.ControlText;
                        break;
                }
            }
        }

        /// <summary>
        /// The text with its markup. The base label keeps the plain text, so sizing and
        /// accessibility see no tags.
        /// </summary>
        public override string Text
        {
            get { return markup; }
            set
            {
                markup = value ?? string.Empty;
                base.Text = tags.Replace(markup, string.Empty);
                Invalidate();
            }
        }

        private bool hasMarkup
        {
            get { return tags.IsMatch(markup); }
        }

        private bool wrapsToWidth
        {
            get
            {
                return (Anchor & (AnchorStyles.Left | AnchorStyles.Right)) == (AnchorStyles.Left | AnchorStyles.Right)
                    || Dock == DockStyle.Fill || Dock == DockStyle.Top || Dock == DockStyle.Bottom;
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            if (!wrapsToWidth || Width <= 0)
                return base.GetPreferredSize(proposedSize);
            // Wraps to the current width, so only the height follows the text.
            Size size = TextRenderer.MeasureText(base.Text, hasMarkup ? new Font(Font, FontStyle.Bold) : Font,
                new Size(Width - Padding.Horizontal, int.MaxValue), TextFormatFlags.WordBreak);
            return new Size(Width, size.Height + Padding.Vertical);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!hasMarkup)
            {
                base.OnPaint(e);
                return;
            }
            using (var bold = new Font(Font, FontStyle.Bold))
            using (var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                drawRuns(e.Graphics, bold, brush);
        }

        /// <summary>
        /// Lays the text out word by word, in bold between &lt;b&gt; and &lt;/b&gt;, starting a new
        /// line where a word does not fit.
        /// </summary>
        private void drawRuns(Graphics g, Font bold, Brush brush)
        {
            var format = StringFormat.GenericTypographic;
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            float x = Padding.Left, y = Padding.Top, lineHeight = Font.GetHeight(g);
            float right = ClientSize.Width - Padding.Right;
            bool isBold = false;
            int position = 0;
            // The closing tag added at the end ends the last run.
            foreach (Match tag in tags.Matches(markup + "</b>"))
            {
                string run = markup.Substring(position, tag.Index - position);
                foreach (string word in Regex.Split(run, @"(?<=\s)"))
                {
                    if (word.Length == 0)
                        continue;
                    Font font = isBold ? bold : Font;
                    float width = g.MeasureString(word, font, PointF.Empty, format).Width;
                    if (x + width > right && x > Padding.Left)
                    {
                        x = Padding.Left;
                        y += lineHeight;
                    }
                    g.DrawString(word, font, brush, x, y, format);
                    x += width;
                }
                position = tag.Index + tag.Length;
                isBold = tag.Groups[1].Value.Length == 0;
            }
        }
    }
}
