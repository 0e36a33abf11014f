// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// the button, combo box and colour editors (DevExpress.XtraEditors).
// The combo box and colour editors keep their value and show no drop-down.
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

    public enum PopupCloseMode { Cancel }

    /// <summary>An editor of one value.</summary>
    public class BaseEdit : Control
    {
        public virtual object EditValue { get; set; }
    }

    /// <summary>A text box with the buttons of Properties.Buttons at its right; a click on one raises ButtonClick.</summary>
    public class ButtonEdit : BaseEdit
    {
        private readonly TextBox textBox = new TextBox();

        public ButtonEdit()
        {
            this.Properties = new RepositoryItemButtonEdit();
            this.textBox.Dock = DockStyle.Fill;
            this.Controls.Add(this.textBox);
        }

        public event ButtonPressedEventHandler ButtonClick;

        public RepositoryItemButtonEdit Properties { get; private set; }

        public override object EditValue
        {
            get { return this.textBox.Text; }
            set { this.textBox.Text = Convert.ToString(value); }
        }

        public override string Text
        {
            get { return this.textBox.Text; }
            set { this.textBox.Text = value; }
        }

        public void SelectAll()
        {
            this.textBox.SelectAll();
        }

        /// <summary>Adds the buttons, which the designer describes after making the editor.</summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            foreach (EditorButton editorButton in this.Properties.Buttons)
            {
                Button button = new Button();
                button.Dock = DockStyle.Right;
                button.Width = this.Height;
                button.Image = editorButton.Image;
                button.Click += delegate
                {
                    if (this.ButtonClick != null)
                        this.ButtonClick(this, new ButtonPressedEventArgs());
                };
                this.Controls.Add(button);
            }
            this.textBox.BringToFront();
        }
    }

    /// <summary>A choice among Properties.Items: EditValue is the item chosen.</summary>
    public class ComboBoxEdit : BaseEdit
    {
        public ComboBoxEdit()
        {
            this.Properties = new RepositoryItemComboBox();
        }

        public RepositoryItemComboBox Properties { get; private set; }

        public int SelectedIndex
        {
            get { return this.Properties.Items.IndexOf(this.EditValue); }
            set { this.EditValue = value < 0 ? null : this.Properties.Items[value]; }
        }

        /// <summary>The stand-in shows no drop-down list.</summary>
        public void ShowPopup()
        {
        }
    }

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public GraphicsCache Cache { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        public Rectangle Bounds { get; private set; }

        public object Item { get; private set; }

        public DrawItemState State { get; private set; }

        public bool Handled { get; set; }
    }

    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    public class ColorPickEditTooltipShowingEventArgs : EventArgs
    {
        public Color Color { get; private set; }

        public string TitleText { get; set; }

        public string ContentText { get; set; }
    }

    public class ColorPickDialogShowingEventArgs : EventArgs
    {
        public Form Form { get; private set; }
    }

    public class ColorPickDialogClosedEventArgs : EventArgs
    {
    }

    /// <summary>A colour editor: EditValue is a Color.</summary>
    public class ColorEdit : BaseEdit
    {
        private Color color;

        public event EventHandler ColorChanged;

        public override object EditValue
        {
            get { return this.Color; }
            set { this.Color = value is Color ? (Color)value : Color.Empty; }
        }

        public Color Color
        {
            get { return this.color; }
            set
            {
                this.color = value;
                if (this.ColorChanged != null)
                    this.ColorChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>A colour editor whose palette is in Properties; it shows no palette, tips nor colour dialog.</summary>
    public class ColorPickEdit : ColorEdit
    {
        public ColorPickEdit()
        {
            this.Properties = new RepositoryItemColorPickEdit();
        }

        public event EventHandler<ColorPickEditTooltipShowingEventArgs> TooltipShowing;

        public event EventHandler<ColorPickDialogShowingEventArgs> ColorPickDialogShowing;

        public event EventHandler<ColorPickDialogClosedEventArgs> ColorPickDialogClosed;

        public RepositoryItemColorPickEdit Properties { get; private set; }

        public bool ShowToolTips { get; set; }
    }

    /// <summary>The palette of a colour pick editor; the stand-in keeps its grid of colours and draws none.</summary>
    public static class ColorPickEditControl
    {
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
