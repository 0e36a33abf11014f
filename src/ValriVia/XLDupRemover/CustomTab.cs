/*
 * Base user control for the wizard's tab pages. It keeps a DPI value and, when built with the
 * three-argument constructor, a StepsPainter that redraws on each DPI change and on every paint
 * outside design mode. Subclasses override the virtual Initialize, Validate and IsPopupActive
 * hooks, whose defaults do nothing, return true and return false.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ValriVia.Common;
using System;

namespace ValriVia.XLDupRemover
{
    [ToolboxItem(false), System.Runtime.InteropServices.ComVisible(false)]
    public class CustomTab : UserControl
    {
        /// <summary>
        /// -1 marks "not set"; while it holds, the DPI getter reports DPIUtils.DPI converted to
        /// int.
        /// </summary>
        private int dpi = -1;
        private float dpiFactor = 1.0f;
        private StepsPainter stepsPainter;
        private IContainer components;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int DPI
        {
            get
            {
                return dpi == -1 ? Convert.ToInt32(DPIUtils.DPI) : dpi;
            }
            set
            {
                // Assigning the current value returns at once, so neither the painter update,
                // OnDPIChanged nor the repaint runs.
                if (dpi == value)
                    return;

                dpi = value;
                // stepsPainter stays null when only the parameterless constructor ran.
                if (stepsPainter != null)
                    stepsPainter.UpdateDPI();
                OnDPIChanged();
                Invalidate();
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public float DPIFactor
        {
            get
            {
                return dpiFactor;
            }
            set
            {
                if (dpiFactor == value)
                    return;
                dpiFactor = value;
            }
        }
        protected virtual void OnDPIChanged()
        {
        }

        public CustomTab()
        {
            InitializeComponent();
            SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// this() runs InitializeComponent and enables ResizeRedraw before the painter receives
        /// this control.
        /// </summary>
        public CustomTab(bool headerLineVisible, int headerLineStep, int steps): this()
        {
            stepsPainter = new StepsPainter(this, headerLineStep, steps, headerLineVisible);
        }
        internal virtual void Initialize()
        {
        }
        /// <summary>
        /// SearchModeTab's override ends by returning this value once all its checks have passed.
        /// </summary>
        internal virtual bool Validate()
        {
            return true;
        }
        internal virtual bool IsPopupActive()
        {
            return false;
        }
        public int ID { get; set; }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            // In the designer the painter is skipped, so only the base painting appears.
            if (DesignMode)
                return;
            if (stepsPainter != null)
                stepsPainter.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CustomTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "CustomTab";
            this.Size = new System.Drawing.Size(604, 436);
            this.ResumeLayout(false);

        }

#endregion
    }
}
