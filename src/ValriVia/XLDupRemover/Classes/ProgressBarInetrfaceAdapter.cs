/*
 * Exposes a WinForms ProgressBar through IProgressControl, so progress can be reported without
 * depending on the control type. Each member forwards directly to the wrapped bar, with Position
 * mapped to the bar's Value; the adapter keeps no state beyond that reference.
 */
using System.Windows.Forms;
using ValriVia.XLDupRemover.Classes;

namespace ValriVia.XLDupRemover.Classes
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class ProgressBarInetrfaceAdapter : IProgressControl
    {
        private System.Windows.Forms.ProgressBar progressBar;

        public ProgressBarInetrfaceAdapter(System.Windows.Forms.ProgressBar AProgressBar)
        {
            progressBar = AProgressBar;
        }

        #region IProgressControl Members

        public int Minimum
        {
            get
            {
                return progressBar.Minimum;
            }
            set
            {
                progressBar.Minimum = value;
            }
        }

        public int Maximum
        {
            get
            {
                return progressBar.Maximum;
            }
            set
            {
                progressBar.Maximum = value;
            }
        }

        public int Position
        {
            get
            {
                return progressBar.Value;
            }
            set
            {
                // ProgressBar rejects a Value outside Minimum..Maximum with
                // ArgumentOutOfRangeException, so set the range first.
                progressBar.Value = value;
            }
        }
        
        public int Step
        {
            get
            {
                return progressBar.Step;
            }
            set
            {
                progressBar.Step = value;
            }
        }

        public void PerformStep()
        {
            // Adds Step to Value but stops at Maximum: at 95 with Step 10 and Maximum 100 the bar
            // ends at 100.
            progressBar.PerformStep();
        }

        #endregion

    }
}
