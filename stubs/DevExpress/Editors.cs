// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// forms, panels, labels, buttons, check edits and progress bars (DevExpress.XtraEditors).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            this.Appearance = new AppearanceObject();
            this.Appearance.Changed += delegate { this.Appearance.ApplyTo(this); };
        }

        public AppearanceObject Appearance { get; private set; }

        public ImageLayout BackgroundImageLayoutStore
        {
            get { return this.BackgroundImageLayout; }
            set { this.BackgroundImageLayout = value; }
        }

        public Image BackgroundImageStore
        {
            get { return this.BackgroundImage; }
            set { this.BackgroundImage = value; }
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle;

        public PanelControl()
        {
            this.Appearance = new AppearanceObject();
            this.Appearance.Changed += delegate { this.Appearance.ApplyTo(this); };
            this.LookAndFeel = new UserLookAndFeel();
            this.BorderStyle = BorderStyles.Default;
        }

        public AppearanceObject Appearance { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public new BorderStyles BorderStyle
        {
            get { return this.borderStyle; }
            set
            {
                this.borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A panel with its Text as a caption bar.</summary>
    public class GroupControl : PanelControl
    {
        public GroupControl()
        {
            this.AppearanceCaption = new AppearanceObject();
            this.AppearanceCaption.Changed += delegate { this.Invalidate(); };
            this.ResizeRedraw = true;
        }

        public AppearanceObject AppearanceCaption { get; private set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Font font = this.AppearanceCaption.HasFont ? this.AppearanceCaption.Font : this.Font;
            Rectangle caption = new Rectangle(0, 0, this.ClientSize.Width, font.Height + 6);
            e.Graphics.FillRectangle(SystemBrushes.Control, caption);
            Color foreColor = this.AppearanceCaption.ForeColor == Color.Empty ? this.ForeColor : this.AppearanceCaption.ForeColor;
            TextRenderer.DrawText(e.Graphics, this.Text, font, Rectangle.Inflate(caption, -4, 0), foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>A label that sizes itself to its text unless AutoSizeMode is None; with AllowHtmlString it shows &lt;b&gt; as bold.</summary>
    public class LabelControl : Label
    {
        private static readonly Regex htmlTokens = new Regex(@"(<b>|</b>|\r\n|\n| )", RegexOptions.IgnoreCase);
        private LabelAutoSizeMode autoSizeMode;
        private bool allowHtmlString;

        public LabelControl()
        {
            this.Appearance = new AppearanceObject();
            this.Appearance.Changed += delegate
            {
                this.Appearance.ApplyTo(this);
                this.TextAlign = this.Appearance.GetContentAlignment();
                this.Invalidate();
            };
            this.AutoSize = true;
        }

        public AppearanceObject Appearance { get; private set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return this.autoSizeMode; }
            set
            {
                this.autoSizeMode = value;
                this.AutoSize = value != LabelAutoSizeMode.None;
            }
        }

        public bool AllowHtmlString
        {
            get { return this.allowHtmlString; }
            set { this.allowHtmlString = value; this.Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!this.allowHtmlString)
            {
                base.OnPaint(e);
                return;
            }
            Rectangle area = new Rectangle(this.Padding.Left, this.Padding.Top,
                this.ClientSize.Width - this.Padding.Horizontal, this.ClientSize.Height - this.Padding.Vertical);
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;
            using (Font bold = new Font(this.Font, FontStyle.Bold))
            {
                int x = area.Left;
                int y = area.Top;
                bool isBold = false;
                foreach (string token in htmlTokens.Split(this.Text ?? string.Empty))
                {
                    string tag = token.ToLowerInvariant();
                    if (tag == "<b>" || tag == "</b>")
                    {
                        isBold = tag == "<b>";
                        continue;
                    }
                    if (token == "\n" || token == "\r\n")
                    {
                        x = area.Left;
                        y += this.Font.Height;
                        continue;
                    }
                    if (token.Length == 0 || (token == " " && x == area.Left))
                        continue;
                    Font font = isBold ? bold : this.Font;
                    Size size = TextRenderer.MeasureText(e.Graphics, token, font, Size.Empty, flags);
                    if (x + size.Width > area.Right && x > area.Left)
                    {
                        x = area.Left;
                        y += this.Font.Height;
                        if (token == " ")
                            continue;
                    }
                    TextRenderer.DrawText(e.Graphics, token, font, new Point(x, y), this.Enabled ? this.ForeColor : SystemColors.GrayText, flags);
                    x += size.Width;
                }
            }
        }
    }

    public class BaseButton : Button
    {
        private ToolTipController toolTipController;

        public ToolTipController ToolTipController
        {
            get { return this.toolTipController; }
            set
            {
                if (this.toolTipController != null)
                    this.toolTipController.Detach(this);
                this.toolTipController = value;
                if (value != null)
                    value.Attach(this);
            }
        }
    }

    public class SimpleButton : BaseButton
    {
        private ToolTip toolTip;
        private string toolTipText;

        public string ToolTip
        {
            get { return this.toolTipText; }
            set
            {
                this.toolTipText = value;
                if (this.toolTip == null)
                    this.toolTip = new ToolTip();
                this.toolTip.SetToolTip(this, value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.toolTip != null)
                this.toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A check box whose caption and look come from Properties. With CheckStyle Radio it is a radio button:
    /// checking it unchecks the radio check edits of the same RadioGroupIndex in the same container.
    /// </summary>
    public class CheckEdit : CheckBox
    {
        private readonly RepositoryItemCheckEdit properties = new RepositoryItemCheckEdit();

        public CheckEdit()
        {
            this.properties.Changed += delegate { this.ApplyProperties(); };
            this.ApplyProperties();
        }

        public RepositoryItemCheckEdit Properties
        {
            get { return this.properties; }
        }

        public object EditValue
        {
            get { return this.Checked; }
            set { this.Checked = value is bool && (bool)value; }
        }

        public override string Text
        {
            get { return base.Text; }
            set { this.properties.Caption = value; }
        }

        private bool IsRadio
        {
            get { return this.properties.CheckStyle == CheckStyles.Radio; }
        }

        private void ApplyProperties()
        {
            base.Text = this.properties.Caption;
            this.AutoSize = this.properties.AutoWidth;
            this.AutoCheck = !this.IsRadio;
            this.properties.Appearance.ApplyTo(this);
            this.Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            if (this.IsRadio)
                this.Checked = true;
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            int group = this.properties.RadioGroupIndex;
            if (this.Checked && this.IsRadio && group >= 0 && this.Parent != null)
            {
                foreach (Control control in this.Parent.Controls)
                {
                    CheckEdit other = control as CheckEdit;
                    if (other != null && other != this && other.IsRadio && other.properties.RadioGroupIndex == group)
                        other.Checked = false;
                }
            }
            this.properties.RaiseEditValueChanged(this);
            base.OnCheckedChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!this.IsRadio)
            {
                base.OnPaint(e);
                return;
            }
            this.OnPaintBackground(e);
            const int size = 13;
            Rectangle glyph = new Rectangle(this.Padding.Left, (this.Height - size) / 2, size, size);
            ControlPaint.DrawRadioButton(e.Graphics, glyph, this.Checked ? ButtonState.Checked : ButtonState.Normal);
            Rectangle text = new Rectangle(glyph.Right + 3, 0, Math.Max(0, this.Width - glyph.Right - 3), this.Height);
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, text, this.Enabled ? this.ForeColor : SystemColors.GrayText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.WordBreak);
            if (this.Focused && this.ShowFocusCues)
                ControlPaint.DrawFocusRectangle(e.Graphics, text);
        }
    }

    public class ProgressBarControl : ProgressBar
    {
        private readonly RepositoryItemProgressBar properties = new RepositoryItemProgressBar();

        public ProgressBarControl()
        {
            this.properties.Changed += delegate { this.properties.Appearance.ApplyTo(this); };
        }

        public RepositoryItemProgressBar Properties
        {
            get { return this.properties; }
        }
    }
}
