// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// appearance settings, tooltips and the graphics helpers (DevExpress.Utils, DevExpress.Utils.Drawing).
// Appearances are settings that the controls keep; they are not painted.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { False }

    public enum HorzAlignment { Near, Center, Far }

    public enum VertAlignment { Top, Center }

    public enum WordWrap { Wrap, NoWrap }

    /// <summary>Colours, font and text layout of an element; the font is the default one until set.</summary>
    public class AppearanceObject
    {
        private Font font;

        public AppearanceObject()
        {
            this.Options = new AppearanceOptions();
            this.TextOptions = new TextOptions();
        }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public Font Font
        {
            get { return this.font ?? Control.DefaultFont; }
            set { this.font = value; }
        }

        public AppearanceOptions Options { get; private set; }

        public TextOptions TextOptions { get; private set; }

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
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    /// <summary>A key that presses an editor button (the editors here take no shortcut keys).</summary>
    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
        }
    }

    /// <summary>A tip: the object it is about and its text.</summary>
    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text)
        {
        }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public Control SelectedControl { get; private set; }

        public Point ControlMousePosition { get; private set; }

        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>The tips of a form's controls; this stand-in shows none, so GetActiveObjectInfo is not raised.</summary>
    public class ToolTipController : Component
    {
        public ToolTipController(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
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

    /// <summary>The bounds of something a painter draws.</summary>
    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
    }

    public abstract class ObjectPainter
    {
        public abstract void DrawObject(ObjectInfoArgs e);
    }
}
