/*
 * Hosts an editor control inside a user control that paints its own one-pixel border and can show
 * two right-docked range buttons. The constructor creates the buttons, then the editor from the
 * overridable CreateEditor, then docks the editor to fill the space the buttons leave. Edits in
 * the editor come out as this control's TextChanged, and focus changes and flag setters rerun
 * updateButtons to decide which buttons show. Text-box-only properties pass through to the editor
 * when it is a System.Windows.Forms.TextBox, and fall back to fixed defaults otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.AdxControls
{
    /// <summary>
    /// A bordered edit box that hosts a text editor and, for range editors, small buttons to take
    /// the sheet selection or to expand the range to its table. An invalid text is shown as a red
    /// border unless ErrorMode is None; AutoResetErrorMode clears it on the next edit.
    /// </summary>
    [ComVisible(false)]
    public class TextBox : UserControl
    {
        private static readonly Color borderColor = Color.FromArgb(171, 173, 179);
        private static readonly Color errorColor = Color.FromArgb(232, 17, 35);
        protected readonly Control editor;
        private readonly System.Windows.Forms.Label buttonSelectRange;
        private readonly System.Windows.Forms.Label buttonExpandRange;
        private bool hasError;
        private bool showButtonsOnlyFocused;
        private bool showSelectRangeButton;
        private bool showExpandRangeButton;

        public TextBox()
        {
            BackColor = SystemColors.Window;
            // The border drawn in OnPaint sits on the outer pixel, and this padding keeps docked
            // children off it.
            Padding = new Padding(3, 3, 2, 2);
            buttonExpandRange = createButton("+", delegate { if (ExpandRangeClick != null) ExpandRangeClick(this, EventArgs.Empty); });
            buttonSelectRange = createButton("...", delegate { if (SelectRangeClick != null) SelectRangeClick(this, EventArgs.Empty); });
            // CreateEditor is virtual and called from this constructor, so an override runs before
            // the subclass's own constructor body and cannot rely on that subclass's fields yet.
            editor = CreateEditor();
            editor.Dock = DockStyle.Fill;
            editor.Font = new Font("Segoe UI", 9F);
            // HasError is cleared before TextChanged is raised, so a handler that finds the new
            // text invalid can set it again and the mark stays.
            editor.TextChanged += delegate
            {
                if (AutoResetErrorMode)
                    HasError = false;
                OnTextChanged(EventArgs.Empty);
            };
            editor.Enter += delegate { updateButtons(); };
            editor.Leave += delegate { updateButtons(); };
            Controls.Add(editor);
            // Bringing the editor to the front makes it the last control to be docked, so Fill
            // takes only the width the visible buttons leave.
            editor.BringToFront();
            // Both show flags start false, so the buttons start hidden.
            updateButtons();
        }

        /// <summary>The hosted editor: a borderless text box here, a combo box in ComboBox.</summary>
        protected virtual Control CreateEditor()
        {
            var textBox = new System.Windows.Forms.TextBox();
            textBox.BorderStyle = BorderStyle.None;
            return textBox;
        }

        private System.Windows.Forms.Label createButton(string text, EventHandler onClick)
        {
            var button = new System.Windows.Forms.Label();
            button.Text = text;
            button.Dock = DockStyle.Right;
            button.Width = 20;
            button.TextAlign = ContentAlignment.MiddleCenter;
            button.Cursor = Cursors.Hand;
            // Stays hidden until updateButtons finds its flag set.
            button.Visible = false;
            button.Click += onClick;
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Null when a subclass's CreateEditor returns another kind of control; the pass-through
        /// properties then use their fallbacks.
        /// </summary>
        private System.Windows.Forms.TextBox textBox
        {
            get { return editor as System.Windows.Forms.TextBox; }
        }

        /// <summary>Raised by the select-range button.</summary>
        internal event EventHandler SelectRangeClick;
        /// <summary>Raised by the expand-range button.</summary>
        internal event EventHandler ExpandRangeClick;

        internal bool ShowSelectRangeButton
        {
            get { return showSelectRangeButton; }
            set
            {
                showSelectRangeButton = value;
                updateButtons();
            }
        }

        internal bool ShowExpandRangeButton
        {
            get { return showExpandRangeButton; }
            set
            {
                showExpandRangeButton = value;
                updateButtons();
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return editor.Text; }
            // Null is stored as an empty string.
            set { editor.Text = value ?? string.Empty; }
        }

        /// <summary>Marks the text as invalid; the border turns red unless ErrorMode is None.</summary>
        internal bool HasError
        {
            get { return hasError; }
            set
            {
                // Setting the same value returns early and skips the repaint.
                if (hasError == value)
                    return;
                hasError = value;
                Invalidate();
            }
        }

        public TextBoxErrorMode ErrorMode { get; set; }
        public bool AutoResetErrorMode { get; set; }

        public bool ShowButtonsOnlyFocused
        {
            get { return showButtonsOnlyFocused; }
            set
            {
                showButtonsOnlyFocused = value;
                updateButtons();
            }
        }

        private void updateButtons()
        {
            // Example: with ShowButtonsOnlyFocused true and the editor not focused, both buttons
            // are hidden whatever their own flags say.
            bool visible = !showButtonsOnlyFocused || editor.Focused;
            buttonSelectRange.Visible = showSelectRangeButton && visible;
            buttonExpandRange.Visible = showExpandRangeButton && visible;
        }

        public int MaxLength
        {
            // Without a text box editor the getter reports 32767 and the setter does nothing.
            get { return textBox != null ? textBox.MaxLength : 32767; }
            set { if (textBox != null) textBox.MaxLength = value; }
        }

        public bool Multiline
        {
            get { return textBox != null && textBox.Multiline; }
            set { if (textBox != null) textBox.Multiline = value; }
        }

        public char PasswordChar
        {
            get { return textBox != null ? textBox.PasswordChar : '\0'; }
            set { if (textBox != null) textBox.PasswordChar = value; }
        }

        public bool ReadOnly
        {
            get { return textBox != null && textBox.ReadOnly; }
            set { if (textBox != null) textBox.ReadOnly = value; }
        }

        public bool ShortcutsEnabled
        {
            // Reports true when there is no text box editor, since there is nothing to turn
            // shortcuts off on.
            get { return textBox == null || textBox.ShortcutsEnabled; }
            set { if (textBox != null) textBox.ShortcutsEnabled = value; }
        }

        public bool AllowOnlyNumbers { get; set; }
        public object NullValue { get; set; }
        public string Placeholder { get; set; }
        public bool UseDefaultStyle { get; set; }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Entering the outer control hands focus on to the editor, so tabbing into the box
            // puts the caret in the editor.
            editor.Focus();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A red border needs both the error mark and an ErrorMode other than None.
            bool error = hasError && ErrorMode != TextBoxErrorMode.None;
            using (var pen = new Pen(error ? errorColor : borderColor))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }
    }
}
