// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// editor settings (repository items), editor buttons and the check box painter
// (DevExpress.XtraEditors.Controls, .Repository, .ViewInfo, .Drawing).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder }

    public enum ButtonPredefines { Glyph, Combo }

    public enum CheckStyles { Standard, Radio }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    /// <summary>A button shown at the edge of a button editor; Combo draws a drop-down arrow, Glyph its image.</summary>
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
            : this(kind, string.Empty, -1, true, true, false, ImageLocation.MiddleCenter, null, null, null, null, null, null, false)
        {
        }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip,
            object tag, object superTip, bool enableImageTransparency)
        {
            this.Kind = kind;
            this.Caption = caption;
            this.Width = width;
            this.Enabled = enabled;
            this.Visible = visible;
            this.IsLeft = isLeft;
            this.Image = image;
            this.Shortcut = shortcut;
            this.ToolTip = toolTip;
        }

        internal ButtonPredefines Kind { get; private set; }
        internal string Caption { get; private set; }
        internal int Width { get; private set; }
        internal bool Enabled { get; private set; }
        internal bool Visible { get; private set; }
        internal bool IsLeft { get; private set; }
        internal Image Image { get; private set; }
        internal KeyShortcut Shortcut { get; private set; }
        internal string ToolTip { get; private set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        internal event EventHandler Changed;

        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton button in buttons)
                this.Items.Add(button);
            this.OnChanged();
        }

        protected override void InsertItem(int index, EditorButton item)
        {
            base.InsertItem(index, item);
            this.OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            this.OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            this.OnChanged();
        }

        private void OnChanged()
        {
            if (this.Changed != null)
                this.Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>The items of a combo box; the list is read each time the drop-down opens.</summary>
    public class ComboBoxItemCollection : List<object>
    {
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class CloseUpEventArgs : EventArgs
    {
        internal CloseUpEventArgs(object value, bool acceptValue, PopupCloseMode closeMode)
        {
            this.Value = value;
            this.AcceptValue = acceptValue;
            this.CloseMode = closeMode;
        }

        public object Value { get; set; }

        public bool AcceptValue { get; set; }

        public PopupCloseMode CloseMode { get; private set; }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor. A control owns one; a tree list column shares one with its cells.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public RepositoryItem()
        {
            this.Appearance = new AppearanceObject();
            this.AppearanceFocused = new AppearanceObject();
            this.Appearance.Changed += delegate { this.OnChanged(); };
            this.AutoHeight = true;
        }

        /// <summary>Raised when a setting that the owning control shows has changed.</summary>
        internal event EventHandler Changed;

        public event EventHandler EditValueChanged;

        public AppearanceObject Appearance { get; private set; }

        public AppearanceObject AppearanceFocused { get; private set; }

        public bool AutoHeight { get; set; }

        public string Name { get; set; }

        public virtual BaseEditViewInfo CreateViewInfo()
        {
            return new BaseEditViewInfo(this);
        }

        public virtual BaseEditPainter CreatePainter()
        {
            return new BaseEditPainter();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void RaiseEditValueChanged(object editor)
        {
            if (this.EditValueChanged != null)
                this.EditValueChanged(editor, EventArgs.Empty);
        }

        protected void OnChanged()
        {
            if (this.Changed != null)
                this.Changed(this, EventArgs.Empty);
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = string.Empty;
        private bool autoWidth;
        private CheckStyles checkStyle;

        public RepositoryItemCheckEdit()
        {
            this.RadioGroupIndex = -1;
        }

        public string Caption
        {
            get { return this.caption; }
            set { this.caption = value ?? string.Empty; this.OnChanged(); }
        }

        public bool AutoWidth
        {
            get { return this.autoWidth; }
            set { this.autoWidth = value; this.OnChanged(); }
        }

        public CheckStyles CheckStyle
        {
            get { return this.checkStyle; }
            set { this.checkStyle = value; this.OnChanged(); }
        }

        /// <summary>Radio check edits with the same index in the same container uncheck each other; -1 is no group.</summary>
        public int RadioGroupIndex { get; set; }

        public override BaseEditViewInfo CreateViewInfo()
        {
            return new CheckEditViewInfo(this);
        }

        public override BaseEditPainter CreatePainter()
        {
            return new CheckEditPainter();
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        private TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit()
        {
            this.Buttons = new EditorButtonCollection();
            this.Buttons.Changed += delegate { this.OnChanged(); };
        }

        public EditorButtonCollection Buttons { get; private set; }

        public TextEditStyles TextEditStyle
        {
            get { return this.textEditStyle; }
            set { this.textEditStyle = value; this.OnChanged(); }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox()
        {
            this.Items = new ComboBoxItemCollection();
        }

        public event CloseUpEventHandler CloseUp;

        public event ListBoxDrawItemEventHandler DrawItem;

        public ComboBoxItemCollection Items { get; private set; }

        public bool ImmediatePopup { get; set; }

        internal void RaiseCloseUp(object editor, CloseUpEventArgs e)
        {
            if (this.CloseUp != null)
                this.CloseUp(editor, e);
        }

        internal void RaiseDrawItem(object editor, ListBoxDrawItemEventArgs e)
        {
            if (this.DrawItem != null)
                this.DrawItem(editor, e);
        }
    }

    public class RepositoryItemColorEdit : RepositoryItemButtonEdit
    {
        public DefaultBoolean AllowNullInput { get; set; }

        public HorzAlignment ColorAlignment { get; set; }

        public bool ShowSystemColors { get; set; }

        public bool ShowWebColors { get; set; }
    }

    public class RepositoryItemColorPickEdit : RepositoryItemColorEdit
    {
        private static readonly Color[] standardColors =
        {
            Color.FromArgb(192, 0, 0), Color.Red, Color.FromArgb(255, 192, 0), Color.Yellow, Color.FromArgb(146, 208, 80),
            Color.FromArgb(0, 176, 80), Color.FromArgb(0, 176, 240), Color.FromArgb(0, 112, 192), Color.FromArgb(0, 32, 96),
            Color.FromArgb(112, 48, 160)
        };

        private Color automaticColor = Color.Black;

        public RepositoryItemColorPickEdit()
        {
            this.ThemeColors = new ColorPickEditControl.Matrix<Color>(6, 10);
            this.StandardColors = new ColorPickEditControl.Matrix<Color>(1, 10);
            for (int i = 0; i < standardColors.Length; i++)
                this.StandardColors[0, i] = standardColors[i];
            for (int row = 0; row < 6; row++)
                for (int column = 0; column < 10; column++)
                    this.ThemeColors[row, column] = ControlPaint.Light(standardColors[column], row / 6f);
            this.ShowColorDialog = true;
        }

        /// <summary>The colour of the "automatic" button at the top of the palette.</summary>
        public Color AutomaticColor
        {
            get { return this.automaticColor; }
            set { this.automaticColor = value; this.OnChanged(); }
        }

        public string AutomaticColorButtonCaption { get; set; }

        /// <summary>Whether the palette offers "More colors..." (raising ColorPickDialogShowing and -Closed).</summary>
        public bool ShowColorDialog { get; set; }

        public ColorPickEditControl.Matrix<Color> ThemeColors { get; private set; }

        public ColorPickEditControl.Matrix<Color> StandardColors { get; private set; }

        public bool UseDefaultMode { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
    }

    /// <summary>The editors of a tree list, by object or by the name of their editor.</summary>
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public RepositoryItem Add(string editorName)
        {
            RepositoryItem item;
            switch (editorName)
            {
                case "CheckEdit":
                    item = new RepositoryItemCheckEdit();
                    break;
                default:
                    throw new ArgumentException("Unknown editor: " + editorName, "editorName");
            }
            this.Add(item);
            return item;
        }

        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items)
                this.Add(item);
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>What an editor paints (its value and bounds), measured by CalcViewInfo.</summary>
    public class BaseEditViewInfo : ObjectInfoArgs
    {
        internal BaseEditViewInfo(RepositoryItem item)
        {
            this.Item = item;
        }

        internal RepositoryItem Item { get; private set; }

        public object EditValue { get; set; }

        internal Rectangle ContentRect { get; private set; }

        public virtual void CalcViewInfo(Graphics g)
        {
            this.ContentRect = this.Bounds;
        }

        protected void SetContentRect(Rectangle rect)
        {
            this.ContentRect = rect;
        }
    }

    public class CheckEditViewInfo : BaseEditViewInfo
    {
        internal CheckEditViewInfo(RepositoryItemCheckEdit item)
            : base(item)
        {
        }

        internal bool Checked
        {
            get { return this.EditValue is bool && (bool)this.EditValue; }
        }

        /// <summary>Centres a 13-pixel check glyph in the bounds (smaller bounds give a smaller glyph).</summary>
        public override void CalcViewInfo(Graphics g)
        {
            Rectangle bounds = this.Bounds;
            int size = Math.Min(13, Math.Min(bounds.Width, bounds.Height));
            this.SetContentRect(new Rectangle(bounds.Left + (bounds.Width - size) / 2, bounds.Top + (bounds.Height - size) / 2, size, size));
        }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class ControlGraphicsInfoArgs
    {
        public ControlGraphicsInfoArgs(BaseEditViewInfo viewInfo, GraphicsCache cache, Rectangle bounds)
        {
            this.ViewInfo = viewInfo;
            this.Cache = cache;
        }

        internal BaseEditViewInfo ViewInfo { get; private set; }

        public GraphicsCache Cache { get; private set; }
    }

    /// <summary>Paints an editor's value as text.</summary>
    public class BaseEditPainter
    {
        public virtual void Draw(ControlGraphicsInfoArgs info)
        {
            BaseEditViewInfo viewInfo = info.ViewInfo;
            string text = viewInfo.EditValue == null ? string.Empty : viewInfo.EditValue.ToString();
            AppearanceObject appearance = viewInfo.Item.Appearance;
            Color foreColor = appearance.ForeColor == Color.Empty ? SystemColors.WindowText : appearance.ForeColor;
            info.Cache.DrawString(text, appearance.Font, info.Cache.GetSolidBrush(foreColor), viewInfo.ContentRect, appearance.GetStringFormat());
        }
    }

    /// <summary>Paints a check box (or a radio button) in the checked state of the view info.</summary>
    public class CheckEditPainter : BaseEditPainter
    {
        public override void Draw(ControlGraphicsInfoArgs info)
        {
            CheckEditViewInfo viewInfo = (CheckEditViewInfo)info.ViewInfo;
            Rectangle glyph = viewInfo.ContentRect;
            if (glyph.Width <= 0 || glyph.Height <= 0)
                return;
            ButtonState state = viewInfo.Checked ? ButtonState.Checked : ButtonState.Normal;
            if (((RepositoryItemCheckEdit)viewInfo.Item).CheckStyle == CheckStyles.Radio)
                ControlPaint.DrawRadioButton(info.Cache.Graphics, glyph, state);
            else
                ControlPaint.DrawCheckBox(info.Cache.Graphics, glyph, state | ButtonState.Flat);
        }
    }
}
