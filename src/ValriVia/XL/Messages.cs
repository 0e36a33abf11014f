/*
 * The add-in's message boxes: the product's icon and caption on a modal box that shows the kind
 * of message (warning or information), its text and the buttons asked for. The box
 * is a form of the add-in, so it lives in Application.OpenForms while it waits for an answer.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.XL
{
    [ComVisible(false)]
    public static class Messages
    {
        public static DialogResult ShowWarning(Icon icon, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return show(null, icon, text, caption, buttons, SystemIcons.Warning);
        }

        public static DialogResult ShowWarning(IWin32Window owner, Icon icon, string text, string caption)
        {
            return show(owner, icon, text, caption, MessageBoxButtons.OK, SystemIcons.Warning);
        }

        public static DialogResult ShowInformation(Icon icon, string text, string caption)
        {
            return show(null, icon, text, caption, MessageBoxButtons.OK, SystemIcons.Information);
        }

        public static DialogResult ShowInformation(IWin32Window owner, Icon icon, string text, string caption)
        {
            return show(owner, icon, text, caption, MessageBoxButtons.OK, SystemIcons.Information);
        }

        private static DialogResult show(IWin32Window owner, Icon icon, string text, string caption, MessageBoxButtons buttons, Icon kind)
        {
            using (MessageForm form = new MessageForm(icon, text, caption, buttons, kind))
            {
                // Without a window of its own (no host window, or a host without handles) the box is
                // owned by the active form of the add-in, as a message box would be.
                if (owner == null || owner.Handle == IntPtr.Zero)
                    return form.ShowDialog();
                return form.ShowDialog(owner);
            }
        }

        /// <summary>
        /// The box itself, with OK or with Yes and No.
        /// </summary>
        internal sealed class MessageForm : Form
        {
            public MessageForm(Icon icon, string text, string caption, MessageBoxButtons buttons, Icon kind)
            {
                this.Text = caption;
                if (icon != null)
                    this.Icon = icon;
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                this.MinimizeBox = false;
                this.MaximizeBox = false;
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.CenterScreen;
                this.AutoSize = true;
                this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                this.Padding = new Padding(12);

                TableLayoutPanel layout = new TableLayoutPanel();
                layout.AutoSize = true;
                layout.ColumnCount = 2;
                layout.RowCount = 2;
                layout.Controls.Add(new PictureBox { Image = kind.ToBitmap(), Size = kind.Size, Margin = new Padding(0, 0, 12, 12) }, 0, 0);
                layout.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(420, 0), Margin = new Padding(0, 0, 0, 12) }, 1, 0);

                FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
                buttonPanel.AutoSize = true;
                buttonPanel.Anchor = AnchorStyles.Right;
                DialogResult[] results = buttons == MessageBoxButtons.YesNo ? new[] { DialogResult.Yes, DialogResult.No } : new[] { DialogResult.OK };
                Button[] answers = new Button[results.Length];
                for (int i = 0; i < results.Length; i++)
                {
                    answers[i] = new Button { Text = results[i].ToString(), DialogResult = results[i] };
                    buttonPanel.Controls.Add(answers[i]);
                }
                layout.Controls.Add(buttonPanel, 0, 1);
                layout.SetColumnSpan(buttonPanel, 2);
                this.Controls.Add(layout);

                this.AcceptButton = answers[0];
                this.CancelButton = answers[results.Length - 1];
            }
        }
    }
}
