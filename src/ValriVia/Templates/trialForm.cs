/*
 * The trial dialogue: tells an unlicensed copy its trial state and where to buy a licence.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ValriVia.Templates
{
    public class trialForm : Form
    {
        public trialForm(RegistratorInfo info)
        {
            Text = info.ProductFullName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            // With DialogResult Cancel, closing by this button reports Cancel to a ShowDialog
            // caller.
            Button buttonClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
            panel.Controls.Add(new Label { Text = info.ProductFullName, AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
            // The licence state text: registered, days of trial left, or trial over.
            panel.Controls.Add(new Label { Text = info.LicenceState, AutoSize = true, Margin = new Padding(3, 9, 3, 3) });
            // The buy prompt appears only for an unlicensed copy. The licence state line above is
            // always shown.
            if (!info.Licensed)
                panel.Controls.Add(new Label { Text = "To go on using it, buy a licence.", AutoSize = true, Margin = new Padding(3, 3, 3, 9) });
            // The links reuse aboutForm.CreateLink, with Buy now first here.
            panel.Controls.Add(aboutForm.CreateLink("Buy now", info.PurchaseUrl));
            panel.Controls.Add(aboutForm.CreateLink("Visit the product's site", info.SiteUrl));
            panel.Controls.Add(aboutForm.CreateLink("Contact support", info.SupportMailto));
            panel.Controls.Add(buttonClose);
            Controls.Add(panel);
            // Close answers both Enter and Esc.
            AcceptButton = CancelButton = buttonClose;
        }
    }
}
