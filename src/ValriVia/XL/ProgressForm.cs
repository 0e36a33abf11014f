/*
 * The progress window of a long operation. The work runs while the window is shown, on the thread
 * that opened it (the one that owns the Excel objects); each step it reports moves the bar and lets
 * the window handle its input, so that Cancel can be clicked while the work goes on.
 */
using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.XL
{
    /// <summary>
    /// What the work sees of its progress window: the number of steps it will report, one step at a
    /// time, and whether the user asked to cancel.
    /// </summary>
    [ComVisible(false)]
    public class ProgressValueArgs : EventArgs
    {
        private readonly ProgressBar progressBar;

        internal ProgressValueArgs(ProgressBar progressBar)
        {
            this.progressBar = progressBar;
        }

        public bool Cancel { get; set; }

        public int MaxValue
        {
            get { return progressBar.Maximum; }
            set { progressBar.Maximum = Math.Max(value, 1); }
        }

        public void UpdatePosition()
        {
            if (progressBar.Value < progressBar.Maximum)
                progressBar.Value++;
            Application.DoEvents();
        }
    }

    [ComVisible(false)]
    public class ProgressForm : Form
    {
        private readonly Action<ProgressValueArgs> work;
        private readonly ProgressValueArgs args;
        private readonly Button buttonCancel;
        private ExceptionDispatchInfo failure;
        private bool running;

        private ProgressForm(Action<ProgressValueArgs> work, bool canCancel, string caption)
        {
            this.work = work;
            this.Text = caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(360, 80);

            ProgressBar progressBar = new ProgressBar { Location = new Point(12, 14), Size = new Size(336, 20) };
            this.args = new ProgressValueArgs(progressBar);
            this.buttonCancel = new Button { Text = "Cancel", Location = new Point(273, 46), Enabled = canCancel };
            this.buttonCancel.Click += (sender, e) => requestCancel();
            this.Controls.Add(progressBar);
            this.Controls.Add(this.buttonCancel);
        }

        /// <summary>
        /// Shows the progress window and runs the work in it. Returns OK when the work ran to its end,
        /// Cancel when the user cancelled it; an exception of the work is passed on to the caller.
        /// </summary>
        public static DialogResult DialogExecuteThread(Action<ProgressValueArgs> work, bool canCancel, object owner, string caption)
        {
            using (ProgressForm form = new ProgressForm(work, canCancel, caption))
            {
                DialogResult result = owner is IWin32Window ? form.ShowDialog((IWin32Window)owner) : form.ShowDialog();
                if (form.failure != null)
                    form.failure.Throw();
                return result;
            }
        }

        private void requestCancel()
        {
            this.args.Cancel = true;
            this.buttonCancel.Enabled = false;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.running = true;
            try
            {
                this.work(this.args);
            }
            catch (Exception ex)
            {
                this.failure = ExceptionDispatchInfo.Capture(ex);
            }
            this.running = false;
            this.DialogResult = this.args.Cancel ? DialogResult.Cancel : DialogResult.OK;
        }

        /// <summary>
        /// Closing the window while the work runs asks it to cancel; the window closes when it stops.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.running)
            {
                e.Cancel = true;
                requestCancel();
            }
            base.OnFormClosing(e);
        }
    }
}
