/*
 * Wizard step 1, where the user picks the table to search or, in two-table mode, the first table.
 * The constructor wires images and the backup checkbox, then applyLanguage picks captions from
 * owner.Options.SearchSingleRange. Initialize hooks ParentChanged; once the tab has a parent, a
 * callback posted through owner.AsyncDispatcher runs the first-time setup in OnSelectedChange,
 * later only refreshes the label, and then enables the owner's SelectionManager. Validate stores
 * the backup choice in owner.Options, checks the chosen range through owner.ActionProcess, and
 * reports problems by throwing EAdxExcelAddinWarning.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Microsoft.Office.Interop.Excel;
using ValriVia.XLDupRemover.Classes;
using ValriVia.XLDupRemover.Localization;
using ValriVia.Templates.CustomControls;
using ValriVia.Common;
using ValriVia.AdxControls;
using ValriVia.Templates.Localization;

using ValriVia.XL;
using ValriVia.Controllers;

namespace ValriVia.XLDupRemover
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SearchModeTab : CustomTab
    {
        /// <summary>
        /// The wizard supplies the options, action process, selection manager and dispatcher that
        /// every method here reads.
        /// </summary>
        DrwWizard owner;
        /// <summary>
        /// Stays false until the first deferred callback runs; it decides between full setup and a
        /// label refresh.
        /// </summary>
        private bool initialized;
        public RangeWrapper rangeWrapper;
        private System.ComponentModel.IContainer components;
        private ValriVia.Templates.CustomControls.WizardStepControl wizardStepControl;
        private ValriVia.AdxControls.Label labelSelectDataRange;
        private ValriVia.AdxControls.Label labelAutoSelectTable;
        private ValriVia.AdxControls.Panel panelTip;
        private ValriVia.AdxControls.PictureBox pictureTip;
        internal ValriVia.AdxControls.CheckBoxBackup checkBoxBackup;
        public ValriVia.AdxControls.TextBox textBoxRange;

        /// <summary>
        /// base(true, 1, steps) creates the StepsPainter with the header line visible and the
        /// header line step set to 1.
        /// </summary>
        public SearchModeTab(DrwWizard wizard, int steps) : base(true, 1, steps)
        {
            owner = wizard;

            ID = 1;
            InitializeComponent();
            
            // Replaces the designer's true: workbook auto-backup is offered only when the add-in
            // and AutoBackup.Settings both enable it.
            checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && AutoBackup.Settings.Enabled;
            wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Duplicate_remover_step_1;
            pictureTip.ImageSprite = DPISprites.TipSmallBlue;

            initialized = false;

            // Must follow InitializeComponent, because it writes text into the controls created
            // there.
            applyLanguage(steps);
        }
        void applyLanguage(int steps)
        {
            checkBoxBackup.Text = Templates.Localization.ui.CheckBoxBackup;
            labelSelectDataRange.Text = XLDupRemover.Localization.ui.lblSelectDataRange;

            // Single-range search and two-table comparison use different caption, tooltip image
            // and tip text.
            if (owner.Options.SearchSingleRange)
            {
                wizardStepControl.CaptionText = XLDupRemover.Localization.ui.txtSearchMode;
                wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Duplicate_remover_step_1;
                labelAutoSelectTable.Text = XLDupRemover.Localization.ui.AutoSelectTableTipLabel;
            }
            else
            {
                wizardStepControl.CaptionText = XLDupRemover.Localization.ui.txtSelectRanges1CTT;
                wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Compare_two_tables_step_1;
                labelAutoSelectTable.Text = XLDupRemover.Localization.ui.AutoSelectTableTipLabelCTT;
            }
        }
        /// <summary>
        /// Called on every SettingsChanged and again at the start of Validate, so the options hold
        /// the checkbox state even if no event fired.
        /// </summary>
        void setBackupSettings()
        {
            owner.Options.BackupChecked = checkBoxBackup.Checked;
            owner.Options.BackupAction = checkBoxBackup.Action;
        }
        internal override void Initialize()
        {
            // The handler is also called directly, so a tab that already has a parent still gets
            // its deferred setup.
            ParentChanged += on_ParentChanged;
            on_ParentChanged(null, null);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        
        internal override bool Validate()
        {
            setBackupSettings();
            // Both start as null so the finally block releases only the ranges actually obtained.
            Range firstCell = null, dataRange = null;

            try
            {
                if (owner.Options.SearchSingleRange)
                {
                    // The range is fetched before the validity test, so it is released in the
                    // finally block even when the warning is thrown.
                    firstCell = owner.ActionProcess.SourceSSR.Item.GetRange();
                    if (!owner.ActionProcess.SourceSSR.Item.Valid || null == firstCell)
                        throw new EAdxExcelAddinWarning(Templates.Localization.messages.WarningSelectValidRange);
                    dataRange = owner.ActionProcess.SourceSSR.Item.GetDataRange();

                    // The worksheet holding the selection is activated only when the selection is
                    // not empty.
                    if (!owner.ActionProcess.SourceSSR.Item.IsEmptyRange())
                    {
                        owner.ActionProcess.SourceSSR.Item.SelectedRange.ActivateWorksheet();
                    }

                    owner.ActionProcess.ValidateSourceRange(firstCell);
                    
                    // A range that holds a query table is rejected only on Excel version 11 with a
                    // build below 8000; otherwise it passes.
                    if (adxRangeUtils.HasQueryTable(firstCell))
                    {
                        if (adxExcelUtils.Application.appVersion == ExcelVersion.xlVer11 &&
                            (adxExcelUtils.Application.Build < 8000))
                        {
                                throw new EAdxExcelAddinWarning(XLDupRemover.Localization.messages.msgWarningQueryTableInRange);
                        }
                    }
                }
                else
                {
                    // Two-table mode repeats the single-range checks on FirstSourceCTR and adds an
                    // outline check.
                    firstCell = owner.ActionProcess.FirstSourceCTR.Item.GetRange();
                    if (!owner.ActionProcess.FirstSourceCTR.Item.Valid || null == firstCell)
                        throw new EAdxExcelAddinWarning(Templates.Localization.messages.WarningSelectValidRange);
                    dataRange = owner.ActionProcess.FirstSourceCTR.Item.GetDataRange();

                    if (!owner.ActionProcess.FirstSourceCTR.Item.IsEmptyRange())
                    {
                        owner.ActionProcess.FirstSourceCTR.Item.SelectedRange.ActivateWorksheet();
                    }

                    owner.ActionProcess.ValidateSourceRange(firstCell);
                    if (adxRangeUtils.HasQueryTable(firstCell))
                    {
                        if (adxExcelUtils.Application.appVersion == ExcelVersion.xlVer11 &&
                            (adxExcelUtils.Application.Build < 8000))
                        {
                            throw new EAdxExcelAddinWarning(XLDupRemover.Localization.messages.msgWarningQueryTableInRange);
                        }
                    }

                    // A first table whose rows are outlined is rejected; the message includes the
                    // short product name.
                    if (adxRangeUtils.IsRowsOutlined(firstCell))
                        throw new EAdxExcelAddinWarning(String.Format(XLDupRemover.Localization.messages.msgWarningTable1HasOutline, AddinManager.CaptionProductNameShort));
                }
            }
            finally
            {
                // The COM references are released whether validation passed or threw, and the
                // locals are cleared afterwards.
                if (null != firstCell)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(firstCell);
                firstCell = null;
                if (null != dataRange)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(dataRange);
                dataRange = null;
            }

            // A failed check never reaches this line, because failures surface as exceptions
            // rather than as false.
            return base.Validate();
        }

        void on_ParentChanged(object sender, EventArgs e)
        {
            // A tab removed from its parent schedules nothing.
            if (Parent == null)
                return;
            owner.AsyncDispatcher.PostCallback("SearchModeTab.OnParentChanged", delegate(object param)
            {
                if (!initialized)
                    OnSelectedChange();
                else
                    enableSheetsSelectSearchMode();
                
                initialized = true;

                // Runs after either branch, so selection tracking starts only once this tab's
                // setup is done.
                owner.SelectionManager.Enabled = true;

            }, null, 20);
        }

        /// <summary>
        /// Reverses setBackupSettings by loading the checkbox from owner.Options, and makes
        /// SourceSSR.Item default to the master range controller item when it is null.
        /// </summary>
        internal void OnSelectedChange()
        {
            enableSheetsSelectSearchMode();

            checkBoxBackup.Checked = owner.Options.BackupChecked;
            checkBoxBackup.Action = owner.Options.BackupAction;

            if (owner.ActionProcess.SourceSSR.Item == null) owner.ActionProcess.SourceSSR.Item = owner.selectRangeControllerItemMaster;

            // For the four fast-step wizard types, an empty source item is reset with null.
            if (owner.WizardType == xdrWizardType.FastStepDuplicatesAnd1stOccurences ||
              owner.WizardType == xdrWizardType.FastStepSearchForDuplicates ||
              owner.WizardType == xdrWizardType.FastStepSearchForUniques ||
              owner.WizardType == xdrWizardType.FastStepUniquesAnd1stOccurences)
            {
                if (owner.ActionProcess.SourceSSR.Item.IsEmptyRange()) owner.ActionProcess.SourceSSR.Item.Reset(null);
            }
        }
        /// <summary>
        /// The tip panel is visible only while the master controller's range is a single cell; the
        /// COM range is released in every case.
        /// </summary>
        internal void UpdateTipState()
        {
            Range selectedCell = null;
            try
            {   
                selectedCell = owner.selectRangeControllerItemMaster.GetRange();
                panelTip.Visible = selectedCell != null && adxRangeUtils.IsSingleCellRange(selectedCell);
            }
            finally
            {
                if (selectedCell != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(selectedCell);
                selectedCell = null;
            }            
        }
        /// <summary>
        /// Called on first setup and again on each later reparenting, so the label follows the
        /// current search mode.
        /// </summary>
        void enableSheetsSelectSearchMode()
        {
            if(owner.Options.SearchSingleRange)
                labelSelectDataRange.Text = XLDupRemover.Localization.ui.CaptionSelectDataRangeSSR;
            else
                labelSelectDataRange.Text = XLDupRemover.Localization.ui.CaptionSelectDataRangeCTR;
        }

        /// <summary>
        /// Raised by the checkbox when its checked state or action changes.
        /// </summary>
        void onCheckBoxBackup_SettingsChanged(object sender, System.EventArgs e)
        {
            setBackupSettings();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

#region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchModeTab));
            this.checkBoxBackup = new ValriVia.AdxControls.CheckBoxBackup();
            this.labelSelectDataRange = new ValriVia.AdxControls.Label();
            this.panelTip = new ValriVia.AdxControls.Panel();
            this.labelAutoSelectTable = new ValriVia.AdxControls.Label();
            this.pictureTip = new ValriVia.AdxControls.PictureBox();
            this.textBoxRange = new ValriVia.AdxControls.TextBox();
            this.wizardStepControl = new ValriVia.Templates.CustomControls.WizardStepControl();
            this.panelTip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureTip)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.Action = ValriVia.AdxControls.AutoBackupActions.BackupWorksheet;
            this.checkBoxBackup.Checked = false;
            this.checkBoxBackup.EnableWorkbookAutoBackup = true;
            this.checkBoxBackup.Location = new System.Drawing.Point(126, 220);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(81, 19);
            this.checkBoxBackup.TabIndex = 11;
            this.checkBoxBackup.Text = "Create a backup copy of the worksheet";
            this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.onCheckBoxBackup_SettingsChanged);
            // 
            // labelSelectDataRange
            // 
            this.labelSelectDataRange.AutoSize = true;
            this.labelSelectDataRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectDataRange.LabelType = ValriVia.AdxControls.LabelType.Content;
            this.labelSelectDataRange.Location = new System.Drawing.Point(127, 156);
            this.labelSelectDataRange.Name = "labelSelectDataRange";
            this.labelSelectDataRange.Size = new System.Drawing.Size(90, 15);
            this.labelSelectDataRange.TabIndex = 9;
            this.labelSelectDataRange.Text = "Select your table:";
            // 
            // panelTip
            // 
            this.panelTip.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelTip.Controls.Add(this.labelAutoSelectTable);
            this.panelTip.Controls.Add(this.pictureTip);
            this.panelTip.Location = new System.Drawing.Point(124, 270);
            this.panelTip.Name = "panelTip";
            this.panelTip.PanelType = ValriVia.AdxControls.PanelType.Transparent;
            this.panelTip.Size = new System.Drawing.Size(339, 60);
            this.panelTip.TabIndex = 12;
            this.panelTip.Visible = false;
            // 
            // labelAutoSelectTable
            // 
            this.labelAutoSelectTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelAutoSelectTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAutoSelectTable.LabelType = ValriVia.AdxControls.LabelType.Content;
            this.labelAutoSelectTable.Location = new System.Drawing.Point(20, 0);
            this.labelAutoSelectTable.Name = "labelAutoSelectTable";
            this.labelAutoSelectTable.Size = new System.Drawing.Size(319, 60);
            this.labelAutoSelectTable.TabIndex = 4;
            this.labelAutoSelectTable.Text = "<b>TIP.</b> Before the next start of the Duplicate Remover, just select a cell within your main table, and the whole table will be selected automatically.";
            // 
            // pictureTip
            // 
            this.pictureTip.BackColor = System.Drawing.Color.Transparent;
            this.pictureTip.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureTip.Image = ((System.Drawing.Image)(resources.GetObject("pictureTip.Image")));
            this.pictureTip.Location = new System.Drawing.Point(0, 0);
            this.pictureTip.Name = "pictureTip";
            this.pictureTip.Size = new System.Drawing.Size(20, 60);
            this.pictureTip.TabIndex = 0;
            this.pictureTip.TabStop = false;
            // 
            // textBoxRange
            // 
            this.textBoxRange.AllowOnlyNumbers = false;
            this.textBoxRange.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxRange.AutoResetErrorMode = true;
            this.textBoxRange.AutoScroll = false;
            this.textBoxRange.ErrorMode = ValriVia.AdxControls.TextBoxErrorMode.None;
            this.textBoxRange.Location = new System.Drawing.Point(127, 182);
            this.textBoxRange.MaxLength = 32767;
            this.textBoxRange.Multiline = false;
            this.textBoxRange.Name = "textBoxRange";
            this.textBoxRange.NullValue = null;
            this.textBoxRange.PasswordChar = '\0';
            this.textBoxRange.Placeholder = null;
            this.textBoxRange.ReadOnly = false;
            this.textBoxRange.ShortcutsEnabled = true;
            this.textBoxRange.ShowButtonsOnlyFocused = false;
            this.textBoxRange.Size = new System.Drawing.Size(350, 24);
            this.textBoxRange.TabIndex = 10;
            this.textBoxRange.UseDefaultStyle = true;
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionSuperToolTipImage = AddinImages.duplicate_remover_step_1;
            this.wizardStepControl.CaptionText = "";
            this.wizardStepControl.CaptionToolTipVisible = true;
            this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
            this.wizardStepControl.Name = "wizardStepControl";
            this.wizardStepControl.PanelType = ValriVia.AdxControls.PanelType.Transparent;
            this.wizardStepControl.Size = new System.Drawing.Size(568, 28);
            this.wizardStepControl.StepText = "";
            this.wizardStepControl.TabIndex = 2;
            this.wizardStepControl.TabStop = false;
            // 
            // SearchModeTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelTip);
            this.Controls.Add(this.checkBoxBackup);
            this.Controls.Add(this.textBoxRange);
            this.Controls.Add(this.labelSelectDataRange);
            this.Controls.Add(this.wizardStepControl);
            this.Name = "SearchModeTab";
            this.panelTip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureTip)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

#endregion
    }
}
