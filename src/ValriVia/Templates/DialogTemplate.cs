/*
 * The frame of the older dialogues: an inner panel for the dialogue's own controls above a bottom
 * bar with the about, help, support and activate links at the left and OK and Cancel at the
 * right. A link or OK raises its Adx*Click event; Cancel closes the form by its DialogResult.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace ValriVia.Templates
{
    public class DialogTemplate : UserControl
    {
        /// <summary>
        /// The signature of the five Adx*Click events. Each is raised with this control as sender
        /// and empty args.
        /// </summary>
        public delegate void ClickEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Kept so the Show*Button setters can hide or show them. The About link is not stored, so
        /// nothing here can hide it.
        /// </summary>
        private readonly LinkLabel linkHelp, linkSupport, linkActivate;
        /// <summary>
        /// Each field holds the last value given to its setter. Until a setter runs, its link is
        /// visible whatever the field holds.
        /// </summary>
        private BarItemVisibility showHelp, showSupport, showActivate;

        public event ClickEventHandler AdxOkClick;
        public event ClickEventHandler AdxAboutClick;
        public event ClickEventHandler AdxHelpClick;
        public event ClickEventHandler AdxSupportClick;
        public event ClickEventHandler AdxActivateClick;

        public DialogTemplate()
        {
            // Takes the space above the bottom bar. Callers put the dialogue's own controls in it.
            InnerPanel = new PanelControl { Dock = DockStyle.Fill, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder };
            // With DialogResult OK, a click on OK also closes a modally shown host form with OK,
            // besides raising AdxOkClick.
            ButtonOK = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Margin = new Padding(6, 3, 0, 3) };
            ButtonCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Margin = new Padding(6, 3, 0, 3) };
            // Cancel gets no handler: only its DialogResult acts.
            ButtonOK.Click += (sender, e) => raise(AdxOkClick);

            // Docked right and auto-sized, so the buttons keep their width while the link row
            // takes the rest.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false };
            buttons.Controls.AddRange(new Control[] { ButtonOK, ButtonCancel });
            FlowLayoutPanel links = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Padding = new Padding(0, 8, 0, 0) };
            // Each link gets a lambda that returns the event's current delegate. Handlers added
            // after construction are then still reached, where the event's value read now would be
            // null.
            links.Controls.AddRange(new Control[]
            {
                createLink("About", () => AdxAboutClick), linkHelp = createLink("Help", () => AdxHelpClick),
                linkSupport = createLink("Support", () => AdxSupportClick), linkActivate = createLink("Activate", () => AdxActivateClick)
            });
            // The bar's height is the OK button's height plus the 6-pixel padding above and below.
            Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = ButtonOK.Height + 12, Padding = new Padding(6) };
            bottom.Controls.AddRange(new Control[] { links, buttons });
            // InnerPanel is docked Fill and the bar Bottom, so the panel takes whatever is left
            // above the bar.
            Controls.AddRange(new Control[] { InnerPanel, bottom });
            // There is no bottom padding, so the bar sits flush with the lower edge.
            Padding = new Padding(6, 6, 6, 0);
        }

        public PanelControl InnerPanel { get; private set; }
        public SimpleButton ButtonOK { get; private set; }
        public SimpleButton ButtonCancel { get; private set; }

        public bool EnableOkButton
        {
            get { return ButtonOK.Enabled; }
            set { ButtonOK.Enabled = value; }
        }

        public string TextOkButton
        {
            get { return ButtonOK.Text; }
            set { ButtonOK.Text = value; }
        }

        public BarItemVisibility ShowHelpButton
        {
            get { return showHelp; }
            // Stores the value and shows the link only for Always; any other value hides it.
            set { linkHelp.Visible = (showHelp = value) == BarItemVisibility.Always; }
        }

        public BarItemVisibility ShowSupportButton
        {
            get { return showSupport; }
            set { linkSupport.Visible = (showSupport = value) == BarItemVisibility.Always; }
        }

        /// <summary>
        /// The frame offers no options link; the dialogues that set this keep it hidden.
        /// </summary>
        public BarItemVisibility ShowOptionsButton { get; set; }

        public BarItemVisibility ShowActivateButton
        {
            get { return showActivate; }
            set { linkActivate.Visible = (showActivate = value) == BarItemVisibility.Always; }
        }

        private LinkLabel createLink(string text, Func<ClickEventHandler> handler)
        {
            LinkLabel link = new LinkLabel { Text = text, AutoSize = true };
            // handler() is read when the link is clicked, not when the link is created.
            link.LinkClicked += (sender, e) => raise(handler());
            return link;
        }

        private void raise(ClickEventHandler handler)
        {
            // Nothing happens when no one has subscribed.
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
