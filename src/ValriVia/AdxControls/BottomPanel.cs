using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.AdxControls
{
    /// <summary>
    /// The footer of a wizard: at the left a bar menu with the help, support and about links, at
    /// the right the buttons the form adds. A help link asks the form for its page through
    /// AdxHelpLinkNeeded and opens it; support and about use the licence information the panel
    /// is given.
    /// </summary>
    [ComVisible(false)]
    public class BottomPanel : Panel
    {
        private readonly FlowLayoutPanel barMenu;
        private readonly LinkLabel linkHelp;
        private readonly LinkLabel linkF1;
        private readonly LinkLabel linkSupport;
        private readonly LinkLabel linkAbout;
        private bool showBarMenu = true;

        public BottomPanel()
        {
            barMenu = new FlowLayoutPanel();
            barMenu.AutoSize = true;
            barMenu.WrapContents = false;
            barMenu.BackColor = Color.Transparent;
            barMenu.Location = new Point(12, 16);
            linkHelp = addLink("Help", delegate { openHelp(HelpActionSource.HelpDialog); });
            linkF1 = addLink("F1", delegate { RaiseF1Click(); });
            linkSupport = addLink("Support", delegate { openSupport(); });
            linkAbout = addLink("About", delegate { showAbout(); });
            Controls.Add(barMenu);
        }

        private LinkLabel addLink(string text, LinkLabelLinkClickedEventHandler onClick)
        {
            var link = new LinkLabel();
            link.AutoSize = true;
            link.Text = text;
            link.Font = new Font("Segoe UI", 9F);
            link.LinkBehavior = LinkBehavior.HoverUnderline;
            link.LinkClicked += onClick;
            barMenu.Controls.Add(link);
            return link;
        }

        /// <summary>Raised when a help link needs its page; the handler sets Link.</summary>
        public event EventHandler<HelpLinkNeededEventArgs> AdxHelpLinkNeeded;

        /// <summary>The bar menu is hidden while the wizard runs its job.</summary>
        public bool ShowBarMenu
        {
            get { return showBarMenu; }
            set
            {
                showBarMenu = value;
                barMenu.Visible = value;
            }
        }

        public bool ShowHelpButton
        {
            get { return linkHelp.Visible; }
            set { linkHelp.Visible = value; }
        }

        public bool ShowF1Button
        {
            get { return linkF1.Visible; }
            set { linkF1.Visible = value; }
        }

        /// <summary>Moves the bar menu right, in pixels at 96 DPI.</summary>
        public int AdditionalLeftIndent
        {
            get { return barMenu.Left - 12; }
            set { barMenu.Left = 12 + value; }
        }

        /// <summary>The registration and trial information the about and support links use.</summary>
        public ValriVia.XL.AdxThreadInfoProperties ThreadInfoProperties { get; set; }

        public bool ShowAboutButton
        {
            get { return linkAbout.Visible; }
            set { linkAbout.Visible = value; }
        }

        public bool ShowSupportButton
        {
            get { return linkSupport.Visible; }
            set { linkSupport.Visible = value; }
        }

        public bool AutoCheckThreatInfo { get; set; }
        public bool NeverShowActivateButton { get; set; }
        public bool ShowActivateButton { get; set; }
        public bool ShowCollectionHelp { get; set; }
        public bool ShowHomeButton { get; set; }
        public bool ShowLogoButton { get; set; }
        public bool ShowNoticeButton { get; set; }
        public bool ShowOptionsButton { get; set; }

        /// <summary>
        /// Opens the help page for the current step, as the F1 link does.
        /// </summary>
        public void RaiseF1Click()
        {
            openHelp(HelpActionSource.F1);
        }

        private void openHelp(HelpActionSource source)
        {
            var args = new HelpLinkNeededEventArgs(source);
            if (AdxHelpLinkNeeded != null)
                AdxHelpLinkNeeded(this, args);
            if (!string.IsNullOrEmpty(args.Link))
                openLink(args.Link);
        }

        /// <summary>The about dialogue, with the product's registration and trial state.</summary>
        private void showAbout()
        {
            using (var info = new ValriVia.XLDupRemover.AdxThreadInfo(ThreadInfoProperties))
                info.ShowAboutForm(false, FindForm());
        }

        /// <summary>A mail to support, with the product and host versions filled in.</summary>
        private void openSupport()
        {
            using (var info = new ValriVia.XLDupRemover.AdxThreadInfo(ThreadInfoProperties))
                openLink(info.GenerateSupportMail());
        }

        private static void openLink(string link)
        {
            try
            {
                Process.Start(link);
            }
            catch (Exception)
            {
                // No browser or mail program is registered for the link; there is nothing to open.
            }
        }
    }
}
