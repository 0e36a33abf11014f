// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// appearance objects, tooltips and the graphics helpers (DevExpress.Utils, DevExpress.Utils.Drawing).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum HorzAlignment { Default, Near, Center, Far }

    public enum VertAlignment { Default, Top, Center }

    public enum WordWrap { Default, Wrap, NoWrap }

    /// <summary>Colours, font and text layout of a painted element. Owners listen to Changed and repaint.</summary>
    public class AppearanceObject
    {
        private Color backColor = Color.Empty;
        private Color foreColor = Color.Empty;
        private Font font;

        public AppearanceObject()
        {
            this.Options = new AppearanceOptions();
            this.TextOptions = new TextOptions(this);
        }

        internal event EventHandler Changed;

        public Color BackColor
        {
            get { return this.backColor; }
            set { this.backColor = value; this.OnChanged(); }
        }

        public Color ForeColor
        {
            get { return this.foreColor; }
            set { this.foreColor = value; this.OnChanged(); }
        }

        public Font Font
        {
            get { return this.font ?? Control.DefaultFont; }
            set { this.font = value; this.OnChanged(); }
        }

        public AppearanceOptions Options { get; private set; }

        public TextOptions TextOptions { get; private set; }

        internal bool HasFont
        {
            get { return this.font != null; }
        }

        public StringFormat GetStringFormat()
        {
            StringFormat format = new StringFormat();
            HorzAlignment h = this.TextOptions.HAlignment;
            format.Alignment = h == HorzAlignment.Center ? StringAlignment.Center : h == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            format.LineAlignment = this.TextOptions.VAlignment == VertAlignment.Top ? StringAlignment.Near : StringAlignment.Center;
            if (this.TextOptions.WordWrap == WordWrap.NoWrap)
                format.FormatFlags |= StringFormatFlags.NoWrap;
            return format;
        }

        /// <summary>The alignment of TextOptions as a WinForms content alignment (top left when not set).</summary>
        internal ContentAlignment GetContentAlignment()
        {
            int column = this.TextOptions.HAlignment == HorzAlignment.Center ? 1 : this.TextOptions.HAlignment == HorzAlignment.Far ? 2 : 0;
            int row = this.TextOptions.VAlignment == VertAlignment.Center ? 1 : 0;
            return (ContentAlignment)(1 << (row * 4 + column));
        }

        /// <summary>Copies the values set on another appearance over this one.</summary>
        internal void Combine(AppearanceObject source)
        {
            if (source.BackColor != Color.Empty)
                this.backColor = source.BackColor;
            if (source.ForeColor != Color.Empty)
                this.foreColor = source.ForeColor;
            if (source.HasFont)
                this.font = source.font;
        }

        /// <summary>Puts the colours and font that are set onto a control.</summary>
        internal void ApplyTo(Control control)
        {
            if (this.backColor != Color.Empty)
                control.BackColor = this.backColor;
            if (this.foreColor != Color.Empty)
                control.ForeColor = this.foreColor;
            if (this.font != null)
                control.Font = this.font;
        }

        internal void OnChanged()
        {
            if (this.Changed != null)
                this.Changed(this, EventArgs.Empty);
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseImage { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        private readonly AppearanceObject owner;
        private HorzAlignment hAlignment;
        private VertAlignment vAlignment;
        private WordWrap wordWrap;

        internal TextOptions(AppearanceObject owner)
        {
            this.owner = owner;
        }

        public HorzAlignment HAlignment
        {
            get { return this.hAlignment; }
            set { this.hAlignment = value; this.owner.OnChanged(); }
        }

        public VertAlignment VAlignment
        {
            get { return this.vAlignment; }
            set { this.vAlignment = value; this.owner.OnChanged(); }
        }

        public WordWrap WordWrap
        {
            get { return this.wordWrap; }
            set { this.wordWrap = value; this.owner.OnChanged(); }
        }
    }

    /// <summary>A key that presses an editor button.</summary>
    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
            this.Key = key;
        }

        internal Keys Key { get; private set; }
    }

    /// <summary>A tip: the object it is about and the text to show.</summary>
    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text)
        {
            this.Text = text;
        }

        internal string Text { get; private set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        internal ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point position)
        {
            this.SelectedControl = control;
            this.ControlMousePosition = position;
        }

        public Control SelectedControl { get; private set; }

        public Point ControlMousePosition { get; private set; }

        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>
    /// Shows the tips of the controls it is given: while the mouse moves over such a control it asks
    /// GetActiveObjectInfo which tip belongs to the point, and shows that text.
    /// </summary>
    public class ToolTipController : Component
    {
        private readonly ToolTip toolTip = new ToolTip();
        private readonly List<Control> controls = new List<Control>();
        private string shownText;

        public ToolTipController(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        internal void Attach(Control control)
        {
            if (this.controls.Contains(control))
                return;
            this.controls.Add(control);
            control.MouseMove += this.Control_MouseMove;
            control.MouseLeave += this.Control_MouseLeave;
        }

        internal void Detach(Control control)
        {
            if (this.controls.Remove(control))
            {
                control.MouseMove -= this.Control_MouseMove;
                control.MouseLeave -= this.Control_MouseLeave;
            }
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, e.Location);
            if (this.GetActiveObjectInfo != null)
                this.GetActiveObjectInfo(this, args);
            string text = args.Info != null ? args.Info.Text : null;
            if (text == this.shownText)
                return;
            this.shownText = text;
            if (string.IsNullOrEmpty(text))
                this.toolTip.Hide(control);
            else
                this.toolTip.Show(text, control, e.X + 12, e.Y + 18);
        }

        private void Control_MouseLeave(object sender, EventArgs e)
        {
            this.shownText = null;
            this.toolTip.Hide((Control)sender);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Control control in this.controls.ToArray())
                    this.Detach(control);
                this.toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>A Graphics with the brushes made for it, freed on Dispose (the Graphics stays its owner's).</summary>
    public class GraphicsCache : IDisposable
    {
        private readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();

        public GraphicsCache(Graphics graphics)
        {
            this.Graphics = graphics;
        }

        internal Graphics Graphics { get; private set; }

        public SolidBrush GetSolidBrush(Color color)
        {
            SolidBrush brush;
            if (!this.brushes.TryGetValue(color, out brush))
            {
                brush = new SolidBrush(color);
                this.brushes.Add(color, brush);
            }
            return brush;
        }

        public void FillRectangle(Brush brush, Rectangle rect)
        {
            this.Graphics.FillRectangle(brush, rect);
        }

        public void DrawString(string text, Font font, Brush brush, Rectangle rect, StringFormat format)
        {
            this.Graphics.DrawString(text, font, brush, rect, format);
        }

        public void Dispose()
        {
            foreach (SolidBrush brush in this.brushes.Values)
                brush.Dispose();
            this.brushes.Clear();
        }
    }

    /// <summary>What a painter draws: the bounds, and the Graphics it draws on.</summary>
    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }

        internal Graphics Graphics { get; set; }
    }

    public abstract class ObjectPainter
    {
        public abstract void DrawObject(ObjectInfoArgs e);
    }
}
