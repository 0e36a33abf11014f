/*
 * Builds the last page of the duplicate-processing wizard: a summary of the chosen action and key
 * columns, and a live count of processed rows. The constructor takes the owning wizard, creates
 * the controls, sets localized captions, schedules Initialize through the wizard's dispatcher and
 * subscribes to two ActionProcess events. OnSelectedChange picks the source range according to the
 * SearchSingleRange option and passes it to fillSingleRangeInfoCaptions, which formats the action
 * sentence and the key column list. The BeforeStart and ProcessRows handlers then keep the
 * rows-count label current while processing runs.
 */
namespace ValriVia.XLDupRemover
{
    using ValriVia.Controllers;
    using ValriVia.AdxControls;
    using ValriVia.Templates.CustomControls;
    using ValriVia.XL;
    using ValriVia.XLDupRemover.Actions;

    using System;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Excel = Microsoft.Office.Interop.Excel;

    [ComVisible(false)]
    public class FinishTab : CustomTab
    {
        /// <summary>
        /// Wizard that owns this page; it supplies Options, ActionProcess, AsyncDispatcher and
        /// KeyPreview, and is set once in the constructor.
        /// </summary>
        private DrwWizard owner;

        private System.ComponentModel.IContainer components;
        private WizardStepControl wizardStepControl;
        private ValriVia.AdxControls.Label labelRowsCount;
        private ValriVia.AdxControls.Label labelRowsCountLabel;
        private ProgressBar progressSearch;
        private ValriVia.AdxControls.Label labelComparedColumns;
        private ValriVia.AdxControls.Label labelSingleRangeKeyColumns;
        private ValriVia.AdxControls.Label labelSingleRangeAction;
        private ValriVia.AdxControls.Label labelFinishMessage;
        private ValriVia.AdxControls.Label labelCurrentSettings;

        public FinishTab(DrwWizard wizard, int steps) : base(true, steps, steps)
        {
            this.owner = wizard;
            this.ID = 6;

            this.InitializeComponent();
            // Initialize is posted to the wizard's dispatcher under a named key with an argument
            // of 50 rather than called here; in this class Initialize has an empty body.
            this.owner.AsyncDispatcher.PostCallback("FinishTab.Initialize", (param) =>
            {
                this.Initialize();
            }, null, 50);
            this.applyLanguage();

            // Both handlers write to labels, so they are attached only after InitializeComponent
            // has created those controls.
            this.owner.ActionProcess.BeforeStart += new ActionProcess.ActionProcessEvent(onActionProcess_BeforeStart);
            this.owner.ActionProcess.ProcessRows += new ActionProcess.ActionProcessEvent(onActionProcess_ProcessRows);
        }

        private void applyLanguage()
        {
            this.labelRowsCount.Text = Localization.ui.lblRowsCount;
            this.labelRowsCountLabel.Text = Localization.ui.lblRowsCountLabel;
            this.labelCurrentSettings.Text = Localization.ui.gbCurrentSettings;
            this.labelComparedColumns.Text = Localization.ui.lblComparedColumns;
            this.labelSingleRangeKeyColumns.Text = Localization.ui.lblSingleRangeKeyColumns;
            this.labelSingleRangeAction.Text = Localization.ui.lblSingleRangeAction;
            this.labelFinishMessage.Text = Localization.ui.lblFinishMessage;

            this.wizardStepControl.CaptionText = Localization.ui.txtFinish;
            // Clearing StepText hides the "Step 1 of 1:" text set by InitializeComponent.
            this.wizardStepControl.StepText = "";
        }
        #region Wizard base methods
        internal override void Initialize()
        {
        }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        internal override bool Validate()
        {
            return base.Validate();
        }
        #endregion

        /// <summary>
        /// Fills the settings summary from SourceSSR when a single range is searched, otherwise
        /// from FirstSourceCTR.
        /// </summary>
        internal void OnSelectedChange()
        {
            var actionProcess = this.owner.ActionProcess;

            if (this.owner.Options.SearchSingleRange)
            {
                fillSingleRangeInfoCaptions(actionProcess.SourceSSR);
            }
            else
            {
                fillSingleRangeInfoCaptions(actionProcess.FirstSourceCTR);
            }
        }

        /// <summary>
        /// Writes the action sentence and the numbered key column list for rangeSource into the two
        /// summary labels; both labels change only if every step before them succeeds.
        /// </summary>
        private void fillSingleRangeInfoCaptions(xlRange rangeSource)
        {
            var actionProcess = this.owner.ActionProcess;

            var captionActionLabel = string.Empty;
            var captionCopyToLabel = string.Empty;
            var captionKeyColumnsLabel = string.Empty;

            // Declared outside the try so the finally block can release the COM range even when
            // formatting throws.
            Excel.Range checkedDataRange = null;
            try
            {
                checkedDataRange = rangeSource.Item.GetDataRange();

                // Each case looks up a format string in ACTION_FINALPAGE_MESSAGES by action,
                // filling {0} with FindDataTypeName and {1} with the local address; copy and move
                // also fill {2} with the destination. An action with no case leaves the caption
                // empty.
                switch (this.owner.Options.ProcessAction)
                {
                    case ProcessAction.daSelect:
                        captionActionLabel = string.Format
                        (
                            Consts.ACTION_FINALPAGE_MESSAGES[this.owner.Options.ProcessAction],
                            this.owner.Options.FindDataTypeName,
                            checkedDataRange.GetLocalAddress()
                        );
                        break;
                    case ProcessAction.daColor:

                        captionActionLabel = string.Format
                        (
                            Consts.ACTION_FINALPAGE_MESSAGES[this.owner.Options.ProcessAction],
                            this.owner.Options.FindDataTypeName,
                            checkedDataRange.GetLocalAddress()
                        );
                        break;
                    case ProcessAction.daCopy:

                        // An existing worksheet destination is shown by the full address of the
                        // chosen range; any other copy option is shown by its label from
                        // COPYOPTIONS_LABELS.
                        if (this.owner.Options.CopyOption == CopyOption.coExistingWorksheet)
                        {
                            captionCopyToLabel = actionProcess.CopyDestRangeItem.SelectedRange.FullAddress;
                        }
                        else
                        {
                            captionCopyToLabel = Consts.COPYOPTIONS_LABELS[this.owner.Options.CopyOption];
                        }

                        captionActionLabel = string.Format
                        (
                            Consts.ACTION_FINALPAGE_MESSAGES[this.owner.Options.ProcessAction],
                            this.owner.Options.FindDataTypeName,
                            checkedDataRange.GetLocalAddress(),
                            captionCopyToLabel
                        );
                        break;
                    case ProcessAction.daDelete:

                        captionActionLabel = string.Format
                        (
                            Consts.ACTION_FINALPAGE_MESSAGES[this.owner.Options.ProcessAction],
                            this.owner.Options.FindDataTypeName,
                            checkedDataRange.GetLocalAddress()
                        );
                        break;
                    case ProcessAction.daMove:

                        if (this.owner.Options.CopyOption == CopyOption.coExistingWorksheet)
                        {
                            captionCopyToLabel = actionProcess.CopyDestRangeItem.SelectedRange.FullAddress;
                        }
                        else
                        {
                            captionCopyToLabel = Consts.COPYOPTIONS_LABELS[this.owner.Options.CopyOption];
                        }

                        captionActionLabel = string.Format
                        (
                            Consts.ACTION_FINALPAGE_MESSAGES[this.owner.Options.ProcessAction],
                            this.owner.Options.FindDataTypeName,
                            checkedDataRange.GetLocalAddress(),
                            captionCopyToLabel
                        );
                        break;

                    case ProcessAction.daAddStatusColumn:

                        captionActionLabel = string.Format
                        (
                            Consts.ACTION_FINALPAGE_MESSAGES[this.owner.Options.ProcessAction],
                            this.owner.Options.FindDataTypeName,
                            checkedDataRange.GetLocalAddress()
                        );
                        break;
                }

                var keyColumns = rangeSource.KeyColumns;
                
                List<string> keyColumnsLines = new List<string>();
                // Adds at most maxColumnCount lines, numbered from 1, each with the key column's
                // name.
                for (int i = 0; i < keyColumns.Count; i++)
                {
                    if (i > maxColumnCount - 1)
                    {
                        break;
                    }

                    keyColumnsLines.Add(string.Format("  {0}. {1}", i + 1, keyColumns[i].Name));
                }

                if (keyColumns.Count > maxColumnCount)
                {
                    keyColumnsLines[keyColumnsLines.Count - 2] = "···";
                    keyColumnsLines[keyColumnsLines.Count - 1] = string.Format(Localization.ui.msgTotalKeyColumnsInfoLineFormat, rangeSource.KeyColumns.Count);
                }

                // AppendLine ends every line with a newline, the last one included; with no key
                // columns the label text becomes empty.
                StringBuilder sb = new StringBuilder();
                foreach (var line in keyColumnsLines)
                {
                    sb.AppendLine(line);
                }
                captionKeyColumnsLabel = sb.ToString();
                
                this.labelSingleRangeAction.Text = captionActionLabel;
                this.labelSingleRangeKeyColumns.Text = captionKeyColumnsLabel;
            }
            finally
            {
                // Releases the COM reference obtained from GetDataRange so Excel does not keep the
                // range object alive.
                if (checkedDataRange != null)
                {
                    Marshal.ReleaseComObject(checkedDataRange);
                }
                checkedDataRange = null;
            }
        }

        /// <summary>
        /// Prepares the page when processing starts: turns off the wizard's KeyPreview and hides
        /// the separate caption label in both modes. Only in multi-range mode is the count label
        /// shown, reset to the caption followed by 0.
        /// </summary>
        private void onActionProcess_BeforeStart(ActionProcess Sender)
        {
            this.owner.KeyPreview = false;

            if (this.owner.Options.SearchSingleRange)
            {
                this.labelRowsCountLabel.Visible = false;
                this.labelRowsCount.Visible = false;
            }
            else
            {
                this.labelRowsCountLabel.Visible = false;
                this.labelRowsCount.Visible = true;

                this.labelRowsCount.Text = Localization.ui.CaptionRowsCount + " " + 0.ToString();
            }
        }

        /// <summary>
        /// Updates the count text on each ProcessRows event. The width is read before the text
        /// changes, and any change in width is subtracted from X so the right edge stays put; for
        /// example, 96 to 110 pixels moves the label 14 pixels left.
        /// </summary>
        private void onActionProcess_ProcessRows(ActionProcess Sender)
        {
            int w = this.labelRowsCount.Size.Width;
            this.labelRowsCount.Text = Localization.ui.CaptionRowsCount + " " + Sender.ProcessedRowsCount.ToString();
            this.labelRowsCount.Location = new Point(this.labelRowsCount.Location.X - (this.labelRowsCount.Size.Width - w), this.labelRowsCount.Location.Y);
        }

        /// <summary>
        /// Disposes the designer component container, when there is one, before the base class
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Upper bound on lines in the key column list, the two summary lines included when columns
        /// are cut off.
        /// </summary>
        private const int maxColumnCount = 7;
        
        /// <summary>
        /// Creates and positions the page's controls; the texts assigned here are replaced by
        /// applyLanguage and fillSingleRangeInfoCaptions at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressSearch = new System.Windows.Forms.ProgressBar();
            this.labelRowsCount = new ValriVia.AdxControls.Label();
            this.labelRowsCountLabel = new ValriVia.AdxControls.Label();
            this.labelComparedColumns = new ValriVia.AdxControls.Label();
            this.labelSingleRangeKeyColumns = new ValriVia.AdxControls.Label();
            this.labelSingleRangeAction = new ValriVia.AdxControls.Label();
            this.labelFinishMessage = new ValriVia.AdxControls.Label();
            this.wizardStepControl = new ValriVia.Templates.CustomControls.WizardStepControl();
            this.labelCurrentSettings = new ValriVia.AdxControls.Label();
            this.SuspendLayout();
            // 
            // pbSearch
            // 
            this.progressSearch.Location = new System.Drawing.Point(18, 108);
            this.progressSearch.Name = "pbSearch";
            this.progressSearch.Size = new System.Drawing.Size(538, 23);
            this.progressSearch.TabIndex = 14;
            // 
            // lblRowsCount
            // 
            this.labelRowsCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelRowsCount.LabelType = ValriVia.AdxControls.LabelType.StandardBlack;
            this.labelRowsCount.Location = new System.Drawing.Point(460, 78);
            this.labelRowsCount.Name = "lblRowsCount";
            this.labelRowsCount.Size = new System.Drawing.Size(96, 15);
            this.labelRowsCount.TabIndex = 16;
            this.labelRowsCount.Text = "Rows processed: 0";
            // 
            // lblRowsCountLabel
            // 
            this.labelRowsCountLabel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelRowsCountLabel.LabelType = ValriVia.AdxControls.LabelType.StandardBlack;
            this.labelRowsCountLabel.Location = new System.Drawing.Point(319, 78);
            this.labelRowsCountLabel.Name = "lblRowsCountLabel";
            this.labelRowsCountLabel.Size = new System.Drawing.Size(87, 15);
            this.labelRowsCountLabel.TabIndex = 15;
            this.labelRowsCountLabel.Text = "Rows processed:";
            this.labelRowsCountLabel.Visible = false;
            // 
            // lblComparedColumns
            // 
            this.labelComparedColumns.AutoSize = true;
            this.labelComparedColumns.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelComparedColumns.LabelType = ValriVia.AdxControls.LabelType.StandardBlack;
            this.labelComparedColumns.Location = new System.Drawing.Point(36, 227);
            this.labelComparedColumns.Margin = new System.Windows.Forms.Padding(0);
            this.labelComparedColumns.Name = "lblComparedColumns";
            this.labelComparedColumns.Size = new System.Drawing.Size(108, 19);
            this.labelComparedColumns.TabIndex = 2;
            this.labelComparedColumns.Text = "Compared columns:";
            // 
            // lblSingleRangeKeyColumns
            // 
            this.labelSingleRangeKeyColumns.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSingleRangeKeyColumns.LabelType = ValriVia.AdxControls.LabelType.StandardBlack;
            this.labelSingleRangeKeyColumns.Location = new System.Drawing.Point(36, 245);
            this.labelSingleRangeKeyColumns.Name = "lblSingleRangeKeyColumns";
            this.labelSingleRangeKeyColumns.Size = new System.Drawing.Size(520, 119);
            this.labelSingleRangeKeyColumns.TabIndex = 1;
            this.labelSingleRangeKeyColumns.Text = "   Key column 1 \r\n" +
            "   Key column 2 \r\n" +
            "   Key column 3 \r\n" +
            "   Key column 4 \r\n" +
            "...\r\n" +
            "Total - 8 Columns";
            // 
            // lblSingleRangeAction
            // 
            this.labelSingleRangeAction.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSingleRangeAction.LabelType = ValriVia.AdxControls.LabelType.StandardBlack;
            this.labelSingleRangeAction.Location = new System.Drawing.Point(36, 191);
            this.labelSingleRangeAction.Name = "lblSingleRangeAction";
            this.labelSingleRangeAction.Size = new System.Drawing.Size(520, 22);
            this.labelSingleRangeAction.TabIndex = 0;
            this.labelSingleRangeAction.Text = "Select duplicates from [RANGE]\r\n" +
            "\r\n";
            // 
            // lblFinishMessage
            // 
            this.labelFinishMessage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelFinishMessage.LabelType = ValriVia.AdxControls.LabelType.StandardBlack;
            this.labelFinishMessage.Location = new System.Drawing.Point(18, 78);
            this.labelFinishMessage.Name = "lblFinishMessage";
            this.labelFinishMessage.Size = new System.Drawing.Size(164, 15);
            this.labelFinishMessage.TabIndex = 6;
            this.labelFinishMessage.Text = "To stop searching, click \"Stop\".";
            // 
            // wizardStepControl
            //
            this.wizardStepControl.CaptionText = "Processing...";
            this.wizardStepControl.CaptionToolTipVisible = false;
            this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
            this.wizardStepControl.Name = "headerToolTip";
            this.wizardStepControl.Size = new System.Drawing.Size(568, 28);
            this.wizardStepControl.StepText = "Step 1 of 1:";
            this.wizardStepControl.TabIndex = 2;
            // 
            // gbCurrentSettings
            // 
            this.labelCurrentSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelCurrentSettings.LabelType = ValriVia.AdxControls.LabelType.StandardBlack;
            this.labelCurrentSettings.Location = new System.Drawing.Point(18, 159);
            this.labelCurrentSettings.Name = "gbCurrentSettings";
            this.labelCurrentSettings.Size = new System.Drawing.Size(124, 17);
            this.labelCurrentSettings.TabIndex = 17;
            this.labelCurrentSettings.Text = "Your current settings:";
            // 
            // FinishTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelCurrentSettings);
            this.Controls.Add(this.labelComparedColumns);
            this.Controls.Add(this.progressSearch);
            this.Controls.Add(this.labelSingleRangeKeyColumns);
            this.Controls.Add(this.labelSingleRangeAction);
            this.Controls.Add(this.labelRowsCount);
            this.Controls.Add(this.labelRowsCountLabel);
            this.Controls.Add(this.labelFinishMessage);
            this.Controls.Add(this.wizardStepControl);
            this.Name = "FinishTab";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
