/*
 * Warnings that the older dialogues ask before they change a worksheet.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.Common.XL
{
    [ComVisible(false)]
    public static class adxExcelWarnings
    {
        /// <summary>
        /// Asks whether to make a backup copy of the worksheet before it is changed: Yes makes one,
        /// No goes on without, Cancel stops. remember tells whether the user ticked not to be asked
        /// again.
        /// </summary>
        public static DialogResult ShowBackupWarning(IWin32Window owner, string caption, ref bool remember)
        {
            using (Form form = new Form())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = form.MinimizeBox = form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
                panel.Controls.Add(new Label { Text = "The changes cannot be undone. Do you want to make a backup copy of the worksheet first?", AutoSize = true, MaximumSize = new Size(360, 0) });
                CheckBox rememberBox = new CheckBox { Text = "Do not ask me again", AutoSize = true, Checked = remember };
                panel.Controls.Add(rememberBox);
                FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true };
                foreach (DialogResult result in new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel })
                    buttons.Controls.Add(new Button { Text = result.ToString(), DialogResult = result });
                panel.Controls.Add(buttons);
                form.Controls.Add(panel);
                form.AcceptButton = (IButtonControl)buttons.Controls[0];
                form.CancelButton = (IButtonControl)buttons.Controls[2];
                DialogResult answer = form.ShowDialog(owner);
                remember = rememberBox.Checked;
                return answer;
            }
        }
    }
}
