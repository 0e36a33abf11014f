using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValriVia.Common;
using ValriVia.Controllers;

namespace ValriVia.AdxHelper
{
    /// <summary>
    /// Base of the add-in's floating dialogs: a form shown over the host window, which follows
    /// the sheet selection through its SelectionManager while a range box wants it, and tells
    /// its subclasses when the DPI of its screen changes.
    /// </summary>
    [ComVisible(false)]
    public class FloatingForm : Form
    {
        private readonly SelectionManager selectionManager;

        public FloatingForm()
        {
            DPI = DPIUtils.DPI;
            DPIFactor = DPI / 96f;
            selectionManager = new SelectionManager(this);
            FormsManager.Register(this);
        }

        public int DPI { get; set; }
        public float DPIFactor { get; set; }
        public bool HasShadow { get; set; }
        public bool Flat { get; set; }
        public bool EnableDock { get; set; }

        /// <summary>Passes the sheet selection to the range boxes while it is enabled.</summary>
        public SelectionManager SelectionManager
        {
            get { return selectionManager; }
        }

        protected virtual void OnBeforeDPIChanged()
        {
        }

        protected virtual void OnDPIChanged(int dpi, float dpiFactor)
        {
        }

        /// <summary>
        /// Checks the DPI of the screen the form is on, after it is shown or moved, and tells
        /// the subclass when it differs from the one the form was laid out for.
        /// </summary>
        private void checkDPI()
        {
            int dpi;
            using (Graphics g = CreateGraphics())
                dpi = (int)Math.Round(g.DpiX);
            if (dpi == DPI)
                return;
            OnBeforeDPIChanged();
            DPI = dpi;
            DPIFactor = dpi / 96f;
            OnDPIChanged(dpi, DPIFactor);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            checkDPI();
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            if (Visible && IsHandleCreated)
                checkDPI();
        }

        /// <summary>
        /// Shows the form modally over the host window given by its handle (none for
        /// IntPtr.Zero) and returns how it was closed; centerOnOwner places it over that window.
        /// </summary>
        public DialogResult ShowDialogEx(IntPtr ownerWindow, bool centerOnOwner)
        {
            if (ownerWindow == IntPtr.Zero)
            {
                StartPosition = FormStartPosition.CenterScreen;
                return ShowDialog();
            }
            var owner = new NativeWindow();
            owner.AssignHandle(ownerWindow);
            try
            {
                StartPosition = centerOnOwner ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                return ShowDialog(owner);
            }
            finally
            {
                owner.ReleaseHandle();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                selectionManager.Dispose();
                FormsManager.Unregister(this);
            }
            base.Dispose(disposing);
        }
    }
}
