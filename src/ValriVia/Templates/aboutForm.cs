/*
 * The about dialogue: product, version, licence state, and the links to the product's site, its
 * purchase page and support.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ValriVia.Templates
{
    public class aboutForm : Form
    {
        public aboutForm(RegistratorInfo info)
        {
            Text = "About " + info.ProductFullName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // A fixed dialogue kept out of the taskbar. With AutoSize and GrowAndShrink, the form
            // takes the size of its panel.
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            // A top-down flow stacks the labels, the links and OK in one column.
            FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
            panel.Controls.Add(new Label { Text = info.ProductFullName, AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
            panel.Controls.Add(new Label { Text = "Version " + info.Version, AutoSize = true });
            // The extra margin above and below sets the licence line apart.
            panel.Controls.Add(new Label { Text = info.LicenceState, AutoSize = true, Margin = new Padding(3, 9, 3, 9) });
            panel.Controls.Add(CreateLink("Visit the product's site", info.SiteUrl));
            panel.Controls.Add(CreateLink("Buy now", info.PurchaseUrl));
            panel.Controls.Add(CreateLink("Contact support", info.SupportMailto));
            panel.Controls.Add(buttonOK);
            Controls.Add(panel);
            // OK answers both Enter and Esc.
            AcceptButton = CancelButton = buttonOK;
        }

        /// <summary>
        /// Opens centred over the given control.
        /// </summary>
        public aboutForm(RegistratorInfo info, Control centerIn)
            : this(info)
        {
            // Manual, because CenterScreen would ignore the Location set below.
            StartPosition = FormStartPosition.Manual;
            Rectangle bounds = centerIn.RectangleToScreen(centerIn.ClientRectangle);
            // Centres on the control's screen rectangle using the form's preferred size. For
            // example, an 800x600 control at (100,50) and a 300x200 form give (350,250).
            Location = new Point(bounds.Left + (bounds.Width - PreferredSize.Width) / 2, bounds.Top + (bounds.Height - PreferredSize.Height) / 2);
        }

        internal static LinkLabel CreateLink(string text, string url)
        {
            LinkLabel link = new LinkLabel { Text = text, AutoSize = true };
            // A new LinkLabel holds one link over its whole text. That link's LinkData carries the
            // address to the click handler.
            link.Links[0].LinkData = url;
            // The address, a web link or a mailto, goes to Process.Start when the link is clicked.
            link.LinkClicked += (sender, e) => Process.Start((string)e.Link.LinkData);
            return link;
        }
    }
}
