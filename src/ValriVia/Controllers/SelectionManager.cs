using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.Controllers
{
    /// <summary>
    /// Lets a floating form follow the sheet selection: while it is enabled and the form is
    /// shown, it asks its listeners a few times a second to look at the selection.
    /// </summary>
    [ComVisible(false)]
    public class SelectionManager : IDisposable
    {
        private readonly Form form;
        private readonly Timer timer;
        private bool enabled;

        public SelectionManager(Form form)
        {
            this.form = form;
            timer = new Timer();
            timer.Interval = 250;
            timer.Tick += delegate { CheckSelection(); };
            form.VisibleChanged += delegate { timer.Enabled = enabled && form.Visible; };
        }

        /// <summary>Raised, while enabled, each time the selection should be looked at.</summary>
        internal event EventHandler SelectionCheck;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                timer.Enabled = value && form.Visible;
            }
        }

        internal void CheckSelection()
        {
            if (enabled && SelectionCheck != null)
                SelectionCheck(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
