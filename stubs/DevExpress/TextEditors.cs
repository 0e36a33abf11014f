// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// text, button, combo box and colour editors with their drop-downs (DevExpress.XtraEditors).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { MiddleCenter }

    public enum PopupCloseMode { Normal, Cancel }

    /// <summary>An editor of one value; a change raises its settings' EditValueChanged.</summary>
    public class BaseEdit : Control
    {
        private readonly RepositoryItem item;
        private object editValue;

        internal BaseEdit(RepositoryItem item)
        {
            this.item = item;
        }

        /// <summary>Raised on every change of EditValue; the tree list posts it to its cell.</summary>
        internal event EventHandler ValueChanged;

        internal RepositoryItem Item
        {
            get { return this.item; }
        }

        public object EditValue
        {
            get { return this.editValue; }
            set
            {
                if (object.Equals(this.editValue, value))
                    return;
                this.editValue = value;
                this.OnEditValueChanged();
            }
        }

        protected virtual void OnEditValueChanged()
        {
            if (this.ValueChanged != null)
                this.ValueChanged(this, EventArgs.Empty);
            this.item.RaiseEditValueChanged(this);
        }
    }

    /// <summary>A text box: EditValue is the text, or the value whose text it shows.</summary>
    public class TextEdit : BaseEdit
    {
        private readonly TextBox textBox = new TextBox();
        private bool showingValue;

        public TextEdit()
            : this(new RepositoryItem())
        {
        }

        internal TextEdit(RepositoryItem item)
            : base(item)
        {
            this.textBox.Dock = DockStyle.Fill;
            this.textBox.TextChanged += delegate
            {
                if (!this.showingValue)
                    this.EditValue = this.textBox.Text;
            };
            this.Controls.Add(this.textBox);
            this.Size = new Size(100, this.textBox.PreferredHeight);
        }

        internal TextBox TextBox
        {
            get { return this.textBox; }
        }

        public override string Text
        {
            get { return this.textBox.Text; }
            set { this.EditValue = value; }
        }

        public void SelectAll()
        {
            this.textBox.SelectAll();
        }

        protected override void OnEditValueChanged()
        {
            this.showingValue = true;
            try
            {
                this.textBox.Text = this.EditValue == null ? string.Empty : this.EditValue.ToString();
            }
            finally
            {
                this.showingValue = false;
            }
            base.OnEditValueChanged();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.textBox.Focus();
        }
    }

    /// <summary>A text editor with the buttons of Properties.Buttons at its edge; a click or a button's shortcut key raises ButtonClick.</summary>
    public class ButtonEdit : TextEdit
    {
        private readonly ToolTip toolTip = new ToolTip();

        public ButtonEdit()
            : this(new RepositoryItemButtonEdit())
        {
        }

        internal ButtonEdit(RepositoryItemButtonEdit properties)
            : base(properties)
        {
            properties.Changed += this.Properties_Changed;
            this.TextBox.KeyDown += this.TextBox_KeyDown;
            this.ApplyProperties();
        }

        public event ButtonPressedEventHandler ButtonClick;

        public RepositoryItemButtonEdit Properties
        {
            get { return (RepositoryItemButtonEdit)this.Item; }
        }

        protected virtual void OnButtonClick(EditorButton button)
        {
            if (this.ButtonClick != null)
                this.ButtonClick(this, new ButtonPressedEventArgs());
        }

        private void Properties_Changed(object sender, EventArgs e)
        {
            this.ApplyProperties();
        }

        private void ApplyProperties()
        {
            this.SuspendLayout();
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                if (this.Controls[i] is EditorButtonControl)
                    this.Controls[i].Dispose();
            }
            foreach (EditorButton button in this.Properties.Buttons)
            {
                if (!button.Visible)
                    continue;
                var control = new EditorButtonControl(button);
                control.Dock = button.IsLeft ? DockStyle.Left : DockStyle.Right;
                control.MouseDown += delegate { this.OnButtonClick(control.Button); };
                this.toolTip.SetToolTip(control, button.ToolTip);
                this.Controls.Add(control);
            }
            this.TextBox.BringToFront();
            this.TextBox.ReadOnly = this.Properties.TextEditStyle != TextEditStyles.Standard;
            this.Properties.Appearance.ApplyTo(this.TextBox);
            this.ResumeLayout();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            foreach (EditorButton button in this.Properties.Buttons)
            {
                if (button.Enabled && button.Shortcut != null && button.Shortcut.Key == e.KeyData)
                {
                    e.Handled = true;
                    this.OnButtonClick(button);
                    return;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Properties.Changed -= this.Properties_Changed;
                this.toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>One editor button: a drop-down arrow, or its glyph (or caption).</summary>
        private class EditorButtonControl : Control
        {
            public EditorButtonControl(EditorButton button)
            {
                this.Button = button;
                this.Enabled = button.Enabled;
                this.Width = button.Width > 0 ? Math.Max(button.Width + 6, 16) : 17;
                this.SetStyle(ControlStyles.Selectable, false);
            }

            public EditorButton Button { get; private set; }

            protected override void OnPaint(PaintEventArgs e)
            {
                Rectangle rect = this.ClientRectangle;
                ButtonState state = this.Enabled ? ButtonState.Normal : ButtonState.Inactive;
                if (this.Button.Kind == ButtonPredefines.Combo)
                {
                    ControlPaint.DrawComboButton(e.Graphics, rect, state);
                    return;
                }
                ControlPaint.DrawButton(e.Graphics, rect, state);
                if (this.Button.Image != null)
                {
                    Image image = this.Button.Image;
                    e.Graphics.DrawImage(image, rect.Left + (rect.Width - image.Width) / 2, rect.Top + (rect.Height - image.Height) / 2, image.Width, image.Height);
                }
                else
                {
                    string caption = string.IsNullOrEmpty(this.Button.Caption) ? "..." : this.Button.Caption;
                    TextRenderer.DrawText(e.Graphics, caption, this.Font, rect, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
        }
    }

    /// <summary>A button editor that drops a control below itself; the Combo button or ShowPopup opens it.</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        private ToolStripDropDown popup;
        private PopupCloseMode closeMode;
        private object closeValue;

        internal PopupBaseEdit(RepositoryItemButtonEdit properties)
            : base(properties)
        {
            this.TextBox.MouseDown += delegate
            {
                if (this.Properties.TextEditStyle != TextEditStyles.Standard)
                    this.ShowPopup();
            };
        }

        public void ShowPopup()
        {
            if (this.popup != null)
                return;
            Control content = this.CreatePopupContent();
            if (content == null)
                return;
            this.closeMode = PopupCloseMode.Cancel;
            this.closeValue = this.EditValue;
            var host = new ToolStripControlHost(content);
            host.AutoSize = false;
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.Size = content.Size;
            this.popup = new ToolStripDropDown();
            this.popup.Padding = Padding.Empty;
            this.popup.Items.Add(host);
            this.popup.Closed += this.Popup_Closed;
            this.popup.Show(this, new Point(0, this.Height));
            content.Focus();
        }

        /// <summary>The control the drop-down shows, or null for none.</summary>
        internal virtual Control CreatePopupContent()
        {
            return null;
        }

        /// <summary>Called after the drop-down closed, with how and with which value.</summary>
        internal virtual void OnPopupClosed(PopupCloseMode mode, object value)
        {
        }

        internal void ClosePopup(PopupCloseMode mode, object value)
        {
            this.closeMode = mode;
            this.closeValue = value;
            if (this.popup != null)
                this.popup.Close();
        }

        protected override void OnButtonClick(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.Combo)
                this.ShowPopup();
            base.OnButtonClick(button);
        }

        private void Popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            ToolStripDropDown closed = this.popup;
            this.popup = null;
            closed.Closed -= this.Popup_Closed;
            this.BeginInvokeIfCreated(closed.Dispose);
            this.OnPopupClosed(this.closeMode, this.closeValue);
        }

        private void BeginInvokeIfCreated(Action action)
        {
            if (this.IsHandleCreated)
                this.BeginInvoke(action);
            else
                action();
        }
    }

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        internal ListBoxDrawItemEventArgs(GraphicsCache cache, AppearanceObject appearance, Rectangle bounds, object item, DrawItemState state)
        {
            this.Cache = cache;
            this.Appearance = appearance;
            this.Bounds = bounds;
            this.Item = item;
            this.State = state;
        }

        public GraphicsCache Cache { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        public Rectangle Bounds { get; private set; }

        public object Item { get; private set; }

        public DrawItemState State { get; private set; }

        public bool Handled { get; set; }
    }

    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    /// <summary>
    /// A drop-down list of Properties.Items. Closing it raises Properties.CloseUp, whose handler may
    /// change or refuse the value; an accepted value becomes EditValue.
    /// </summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        public ComboBoxEdit()
            : this(new RepositoryItemComboBox())
        {
        }

        internal ComboBoxEdit(RepositoryItemComboBox properties)
            : base(properties)
        {
        }

        public new RepositoryItemComboBox Properties
        {
            get { return (RepositoryItemComboBox)this.Item; }
        }

        public int SelectedIndex
        {
            get { return this.Properties.Items.IndexOf(this.EditValue); }
            set { this.EditValue = value < 0 ? null : this.Properties.Items[value]; }
        }

        internal override Control CreatePopupContent()
        {
            var list = new ListBox();
            list.DrawMode = DrawMode.OwnerDrawFixed;
            list.IntegralHeight = false;
            list.Font = this.Font;
            list.ItemHeight = this.Font.Height + 4;
            list.Items.AddRange(this.Properties.Items.ToArray());
            list.SelectedIndex = this.SelectedIndex;
            list.Size = new Size(this.Width, Math.Max(1, Math.Min(list.Items.Count, 8)) * list.ItemHeight + 4);
            list.DrawItem += this.List_DrawItem;
            list.MouseClick += delegate
            {
                if (list.SelectedIndex >= 0)
                    this.ClosePopup(PopupCloseMode.Normal, list.SelectedItem);
            };
            list.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter && list.SelectedIndex >= 0)
                    this.ClosePopup(PopupCloseMode.Normal, list.SelectedItem);
                else if (e.KeyCode == Keys.Escape)
                    this.ClosePopup(PopupCloseMode.Cancel, this.EditValue);
            };
            return list;
        }

        internal override void OnPopupClosed(PopupCloseMode mode, object value)
        {
            var e = new CloseUpEventArgs(value, mode != PopupCloseMode.Cancel, mode);
            this.Properties.RaiseCloseUp(this, e);
            if (e.AcceptValue)
                this.EditValue = e.Value;
        }

        private void List_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;
            ListBox list = (ListBox)sender;
            bool selected = (e.State & DrawItemState.Selected) != 0;
            var appearance = new AppearanceObject();
            appearance.Combine(this.Properties.Appearance);
            if (!appearance.HasFont)
                appearance.Font = list.Font;
            using (var cache = new GraphicsCache(e.Graphics))
            {
                object item = list.Items[e.Index];
                var args = new ListBoxDrawItemEventArgs(cache, appearance, e.Bounds, item, selected ? DrawItemState.Selected : DrawItemState.None);
                this.Properties.RaiseDrawItem(this, args);
                if (args.Handled)
                    return;
                e.DrawBackground();
                cache.DrawString(item == null ? string.Empty : item.ToString(), appearance.Font,
                    cache.GetSolidBrush(selected ? SystemColors.HighlightText : SystemColors.WindowText), e.Bounds, appearance.GetStringFormat());
            }
        }
    }

    public class ColorPickEditTooltipShowingEventArgs : EventArgs
    {
        internal ColorPickEditTooltipShowingEventArgs(Color color)
        {
            this.Color = color;
            this.TitleText = color.IsKnownColor ? color.Name : string.Format("R {0}, G {1}, B {2}", color.R, color.G, color.B);
        }

        public Color Color { get; private set; }

        public string TitleText { get; set; }

        public string ContentText { get; set; }
    }

    public class ColorPickDialogShowingEventArgs : EventArgs
    {
        internal ColorPickDialogShowingEventArgs(Form form)
        {
            this.Form = form;
        }

        public Form Form { get; private set; }
    }

    public class ColorPickDialogClosedEventArgs : EventArgs
    {
    }

    /// <summary>A colour editor: EditValue is a Color, shown as a swatch.</summary>
    public class ColorEdit : PopupBaseEdit
    {
        internal ColorEdit(RepositoryItemColorEdit properties)
            : base(properties)
        {
            this.TextBox.Visible = false;
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public event EventHandler ColorChanged;

        public new RepositoryItemColorEdit Properties
        {
            get { return (RepositoryItemColorEdit)this.Item; }
        }

        public Color Color
        {
            get { return this.EditValue is Color ? (Color)this.EditValue : Color.Empty; }
            set { this.EditValue = value; }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            this.Invalidate();
            if (this.ColorChanged != null)
                this.ColorChanged(this, EventArgs.Empty);
        }

        internal override void OnPopupClosed(PopupCloseMode mode, object value)
        {
            if (mode != PopupCloseMode.Cancel && value is Color)
                this.Color = (Color)value;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.ShowPopup();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle swatch = Rectangle.Inflate(this.DisplayRectangle, -3, -3);
            foreach (Control control in this.Controls)
            {
                if (control.Visible && control.Dock == DockStyle.Right)
                    swatch.Width = Math.Min(swatch.Width, control.Left - 3 - swatch.Left);
                else if (control.Visible && control.Dock == DockStyle.Left)
                    swatch = Rectangle.FromLTRB(Math.Max(swatch.Left, control.Right + 3), swatch.Top, swatch.Right, swatch.Bottom);
            }
            if (swatch.Width <= 0 || swatch.Height <= 0)
                return;
            using (var brush = new SolidBrush(this.Color == Color.Empty ? this.BackColor : this.Color))
                e.Graphics.FillRectangle(brush, swatch);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
        }
    }

    /// <summary>
    /// A colour editor whose drop-down is a palette: the automatic colour, the theme colours, the
    /// standard colours and, with Properties.ShowColorDialog, "More colors...".
    /// </summary>
    public class ColorPickEdit : ColorEdit
    {
        private readonly ToolTip toolTip = new ToolTip();

        public ColorPickEdit()
            : base(new RepositoryItemColorPickEdit())
        {
        }

        public event EventHandler<ColorPickEditTooltipShowingEventArgs> TooltipShowing;

        public event EventHandler<ColorPickDialogShowingEventArgs> ColorPickDialogShowing;

        public event EventHandler<ColorPickDialogClosedEventArgs> ColorPickDialogClosed;

        public new RepositoryItemColorPickEdit Properties
        {
            get { return (RepositoryItemColorPickEdit)this.Item; }
        }

        public bool ShowToolTips { get; set; }

        internal override Control CreatePopupContent()
        {
            var palette = new ColorPickEditControl(this.Properties);
            palette.ColorClick += (sender, e) => this.ClosePopup(PopupCloseMode.Normal, palette.HotColor);
            palette.MoreColorsClick += delegate
            {
                this.ClosePopup(PopupCloseMode.Cancel, this.Color);
                this.ShowColorDialog();
            };
            palette.HotColorChanged += delegate { this.ShowColorTip(palette); };
            return palette;
        }

        private void ShowColorTip(ColorPickEditControl palette)
        {
            string text = null;
            if (this.ShowToolTips && palette.HotColor != Color.Empty)
            {
                var e = new ColorPickEditTooltipShowingEventArgs(palette.HotColor);
                if (this.TooltipShowing != null)
                    this.TooltipShowing(this, e);
                text = string.IsNullOrEmpty(e.ContentText) ? e.TitleText : e.TitleText + Environment.NewLine + e.ContentText;
            }
            this.toolTip.SetToolTip(palette, text);
        }

        /// <summary>
        /// "More colors...": ColorPickDialogShowing gets the dialog form before it is shown (a handler may
        /// close it in its Load); once shown, the form asks for a colour with the system colour dialog.
        /// ColorPickDialogClosed follows.
        /// </summary>
        private void ShowColorDialog()
        {
            using (var form = new Form())
            {
                form.Text = "Colors";
                form.FormBorderStyle = FormBorderStyle.None;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.Size = new Size(1, 1);
                if (this.ColorPickDialogShowing != null)
                    this.ColorPickDialogShowing(this, new ColorPickDialogShowingEventArgs(form));
                form.Shown += delegate
                {
                    using (var dialog = new ColorDialog())
                    {
                        dialog.Color = this.Color;
                        if (dialog.ShowDialog(form) == DialogResult.OK)
                            this.Color = dialog.Color;
                    }
                    form.Close();
                };
                form.ShowDialog(this.FindForm());
            }
            if (this.ColorPickDialogClosed != null)
                this.ColorPickDialogClosed(this, new ColorPickDialogClosedEventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>The palette of a colour pick editor.</summary>
    public class ColorPickEditControl : Control
    {
        private const int Cell = 14;
        private const int Gap = 3;
        private readonly RepositoryItemColorPickEdit properties;
        private Color hotColor = Color.Empty;

        internal ColorPickEditControl(RepositoryItemColorPickEdit properties)
        {
            this.properties = properties;
            this.BackColor = SystemColors.Window;
            int columns = Math.Max(properties.ThemeColors.ColumnCount, properties.StandardColors.ColumnCount);
            int rows = properties.ThemeColors.RowCount + properties.StandardColors.RowCount;
            int height = Gap + this.ButtonHeight + Gap + rows * (Cell + Gap) + Gap;
            if (properties.ShowColorDialog)
                height += this.ButtonHeight + Gap;
            this.Size = new Size(Gap + columns * (Cell + Gap), height);
        }

        internal event EventHandler ColorClick;

        internal event EventHandler MoreColorsClick;

        internal event EventHandler HotColorChanged;

        internal Color HotColor
        {
            get { return this.hotColor; }
        }

        private int ButtonHeight
        {
            get { return this.Font.Height + 6; }
        }

        private Rectangle AutomaticRect
        {
            get { return new Rectangle(Gap, Gap, this.Width - 2 * Gap, this.ButtonHeight); }
        }

        private Rectangle MoreColorsRect
        {
            get { return new Rectangle(Gap, this.Height - Gap - this.ButtonHeight, this.Width - 2 * Gap, this.ButtonHeight); }
        }

        /// <summary>The colour at a point (the automatic button gives AutomaticColor), or Empty.</summary>
        private Color ColorAt(Point point)
        {
            if (this.AutomaticRect.Contains(point))
                return this.properties.AutomaticColor;
            int top = this.AutomaticRect.Bottom + Gap;
            foreach (Matrix<Color> matrix in new[] { this.properties.ThemeColors, this.properties.StandardColors })
            {
                for (int row = 0; row < matrix.RowCount; row++)
                    for (int column = 0; column < matrix.ColumnCount; column++)
                        if (CellRect(top, row, column).Contains(point))
                            return matrix[row, column];
                top += matrix.RowCount * (Cell + Gap);
            }
            return Color.Empty;
        }

        private static Rectangle CellRect(int top, int row, int column)
        {
            return new Rectangle(Gap + column * (Cell + Gap), top + row * (Cell + Gap), Cell, Cell);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Color color = this.ColorAt(e.Location);
            if (color == this.hotColor)
                return;
            this.hotColor = color;
            this.Invalidate();
            if (this.HotColorChanged != null)
                this.HotColorChanged(this, EventArgs.Empty);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (this.properties.ShowColorDialog && this.MoreColorsRect.Contains(e.Location))
            {
                if (this.MoreColorsClick != null)
                    this.MoreColorsClick(this, EventArgs.Empty);
                return;
            }
            this.hotColor = this.ColorAt(e.Location);
            if (this.hotColor != Color.Empty && this.ColorClick != null)
                this.ColorClick(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle automatic = this.AutomaticRect;
            ControlPaint.DrawButton(g, automatic, ButtonState.Flat);
            using (var brush = new SolidBrush(this.properties.AutomaticColor))
                g.FillRectangle(brush, automatic.Left + 3, automatic.Top + 3, Cell, automatic.Height - 6);
            TextRenderer.DrawText(g, this.properties.AutomaticColorButtonCaption ?? "Automatic", this.Font,
                Rectangle.FromLTRB(automatic.Left + Cell + 6, automatic.Top, automatic.Right, automatic.Bottom), SystemColors.ControlText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            int top = automatic.Bottom + Gap;
            foreach (Matrix<Color> matrix in new[] { this.properties.ThemeColors, this.properties.StandardColors })
            {
                for (int row = 0; row < matrix.RowCount; row++)
                {
                    for (int column = 0; column < matrix.ColumnCount; column++)
                    {
                        Rectangle cell = CellRect(top, row, column);
                        using (var brush = new SolidBrush(matrix[row, column]))
                            g.FillRectangle(brush, cell);
                        g.DrawRectangle(matrix[row, column] == this.hotColor ? SystemPens.Highlight : SystemPens.ControlDark, cell);
                    }
                }
                top += matrix.RowCount * (Cell + Gap);
            }
            if (this.properties.ShowColorDialog)
            {
                ControlPaint.DrawButton(g, this.MoreColorsRect, ButtonState.Flat);
                TextRenderer.DrawText(g, "More colors...", this.Font, this.MoreColorsRect, SystemColors.ControlText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
            }
        }

        /// <summary>A fixed grid of values, indexed [row, column].</summary>
        public class Matrix<T>
        {
            private readonly T[,] cells;

            internal Matrix(int rowCount, int columnCount)
            {
                this.cells = new T[rowCount, columnCount];
            }

            public int RowCount
            {
                get { return this.cells.GetLength(0); }
            }

            public int ColumnCount
            {
                get { return this.cells.GetLength(1); }
            }

            public T this[int row, int column]
            {
                get { return this.cells[row, column]; }
                set { this.cells[row, column] = value; }
            }
        }
    }
}
