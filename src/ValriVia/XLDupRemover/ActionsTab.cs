/*
 * Lets the user pick what happens to the duplicates found (select, color, copy, delete, move or a
 * status column) and, for copy or move, where the values go. Two radio-button maps link the UI to
 * the owner wizard's shared Options. doSelectedChange loads Options into the controls and lays out
 * the action list. Each user change writes back to Options and calls refreshControlsOnActionsPage,
 * which sets visibility, warning text, enabled states and the owner's SelectionManager. Validate
 * calls OnSelectedChanging, which sets or clears the copy destination on owner.ActionProcess
 * before the base check runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using ValriVia.Controllers;
using ValriVia.Templates;
using ValriVia.Templates.CustomControls;
using ValriVia.Common;
using ValriVia.XLDupRemover.Localization;
using ValriVia.XLDupRemover.Actions;
using ValriVia.XLDupRemover.Classes;

using XL = Microsoft.Office.Interop.Excel;

namespace ValriVia.XLDupRemover
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ActionsTab : CustomTab
    {
        /// <summary>
        /// Owning wizard; its Options object is the state this page reads on entry and writes on
        /// every change.
        /// </summary>
        DrwWizard owner;
        public RangeWrapper rangeWrapper;

        /// <summary>
        /// Pairs each copy option with its radio button. Value is read in the handlers to store the
        /// choice and set in doSelectedChange to restore it.
        /// </summary>
        readonly RadioButtonsEnum<CopyOption, AdxControls.RadioButton> copyOption_RadioButtons = new RadioButtonsEnum<CopyOption, AdxControls.RadioButton>();
        /// <summary>
        /// Same pairing for the six actions, including the Move and Delete buttons, which
        /// doSelectedChange may hide.
        /// </summary>
        readonly RadioButtonsEnum<ProcessAction, AdxControls.RadioButton> processAction_RadioButtons = new RadioButtonsEnum<ProcessAction, AdxControls.RadioButton>();

        /// <summary>
        /// InitializeComponent must run before the maps are filled, because they hold the
        /// designer's controls. doSelectedChange must run after the maps are filled, because it
        /// sets their Value. Initialize is posted to the owner's AsyncDispatcher instead of being
        /// called here.
        /// </summary>
        public ActionsTab(DrwWizard wizard, int steps)
            : base(true, steps, steps)
        {
            this.owner = wizard;
            this.ID = 5;
            InitializeComponent();

            owner.AsyncDispatcher.PostCallback("ActionsTab.Initialize", param =>
            {
                this.Initialize();
            }, null, 50);

            processAction_RadioButtons.Add(ProcessAction.daSelect, radioActSelectDuplicates);
            processAction_RadioButtons.Add(ProcessAction.daColor, radioActColorDuplicates);
            processAction_RadioButtons.Add(ProcessAction.daCopy, radioActCopyDuplicates);
            processAction_RadioButtons.Add(ProcessAction.daDelete, radioActDeleteDuplicates);
            processAction_RadioButtons.Add(ProcessAction.daMove, radioActMoveDuplicates);
            processAction_RadioButtons.Add(ProcessAction.daAddStatusColumn, radioActAddStatusColumn);

            copyOption_RadioButtons.Add(CopyOption.coNewWorksheet, radioCopyToNewSheet);
            copyOption_RadioButtons.Add(CopyOption.coNewWorkbook, radioCopyToNewWorkbook);
            copyOption_RadioButtons.Add(CopyOption.coExistingWorksheet, radioCopyToExistingSheet);

            applyLanguage(steps);
            doSelectedChange();
        }

        /// <summary>
        /// Replaces the designer's placeholder texts with localized strings. The info tip image
        /// depends on whether the wizard searches a single range.
        /// </summary>
        private void applyLanguage(int steps)
        {
            this.radioActDeleteDuplicates.Text = XLDupRemover.Localization.ui.rbActDeleteDuplicates;
            this.radioActMoveDuplicates.Text = XLDupRemover.Localization.ui.rbActMoveDuplicates;
            this.radioActCopyDuplicates.Text = XLDupRemover.Localization.ui.rbActCopyDuplicates;
            this.radioActAddStatusColumn.Text = XLDupRemover.Localization.ui.rbActAddStatusColumn;
            this.radioActColorDuplicates.Text = XLDupRemover.Localization.ui.rbActColorDuplicates;
            this.radioActSelectDuplicates.Text = XLDupRemover.Localization.ui.rbActSelectDuplicates;
            this.labelActionCaption.Text = XLDupRemover.Localization.ui.ActionRadiobuttonsCaption;
            this.labelActionWarningText.Text = XLDupRemover.Localization.ui.lblActionWarningText;
            this.checkBoxCreateBackup.Text = Templates.Localization.ui.CheckBoxBackup;
            this.radioCopyToExistingSheet.Text = XLDupRemover.Localization.ui.rbCopyToExistingSheet;
            this.radioCopyToNewWorkbook.Text = XLDupRemover.Localization.ui.rbCopyToNewWorkbook;
            this.radioCopyToNewSheet.Text = XLDupRemover.Localization.ui.rbCopyToNewSheet;
            this.labelCopyOptionsCaption.Text = XLDupRemover.Localization.ui.CopyOptionsRadiobuttonsCaption;

            wizardStepControl.CaptionText = XLDupRemover.Localization.ui.txtActions;

            if (owner.Options.SearchSingleRange)
                infoTip.SuperTipImageSprite = AddinDPISprites.Duplicate_remover_status_col;
            else
                infoTip.SuperTipImageSprite = AddinDPISprites.Compare_two_tables_status_col;
        }

        /// <summary>
        /// Subscribes to ParentChanged and also calls the handler once, so the controls refresh
        /// even if the page is already parented.
        /// </summary>
        internal override void Initialize()
        {
            this.ParentChanged += on_ParentChanged;
            this.on_ParentChanged(this, new EventArgs());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Sets or clears the copy destination before base validation runs.
        /// </summary>
        internal override bool Validate()
        {
            OnSelectedChanging();
            return base.Validate();
        }

        System.Drawing.Icon getIcon()
        {
            return owner.Options.SearchSingleRange ? AddinImages.duplicate_remover_all_16_64 : AddinImages.compare_tables_all_16_64;
        }

        /// <summary>
        /// A null Parent means the page was removed, so nothing is refreshed.
        /// </summary>
        private void on_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent == null)
                return;
            this.doSelectedChange();
        }

        /// <summary>
        /// When FindDuplicatesMode is off, Move and Delete are hidden and the remaining buttons
        /// move up one row. Unscaled y values: color 37, select 67, status 97, copy 127. With
        /// Delete shown: delete 37, color 67, select 97, status 127, copy 157, move 187, which
        /// matches the designer layout. Every coordinate passes through GetDPISize.
        /// </summary>
        private void doSelectedChange()
        {
            colorPickerDuplicatesColor.Color = owner.Options.Color;

            radioActMoveDuplicates.Visible = owner.Options.FindDuplicatesMode;
            radioActDeleteDuplicates.Visible = owner.Options.FindDuplicatesMode;

            processAction_RadioButtons.Value = owner.Options.ProcessAction;
            copyOption_RadioButtons.Value = owner.Options.CopyOption;
            // Row spacing: 30 unscaled pixels, scaled to the current DPI.
            int deltaHeight = Common.DPIUtils.GetDPISize(30, DPI);
            if (!radioActMoveDuplicates.Visible)
            {
                // The color picker sits beside the color button, so it moves with it: 35 here, 65
                // when Delete takes the top row.
                Point p_delCol = new Point(Common.DPIUtils.GetDPISize(157, DPI),
                                          Common.DPIUtils.GetDPISize(35, DPI));
                Point p_col = new Point(Common.DPIUtils.GetDPISize(21, DPI), Common.DPIUtils.GetDPISize(37, DPI));

                this.radioActColorDuplicates.Location = p_col;
                this.colorPickerDuplicatesColor.Location = p_delCol;

                p_col = new Point(p_col.X, p_col.Y + deltaHeight);
                this.radioActSelectDuplicates.Location = p_col;

                p_col = new Point(p_col.X, p_col.Y + deltaHeight);
                this.radioActAddStatusColumn.Location = p_col;

                p_col = new Point(p_col.X, p_col.Y + deltaHeight);
                this.radioActCopyDuplicates.Location = p_col;

                p_col = new Point(p_col.X, p_col.Y + deltaHeight);
                // Move is still positioned here although it is hidden in this branch.
                this.radioActMoveDuplicates.Location = p_col;
            }
            else
            {
                Point p_delCol = new Point(Common.DPIUtils.GetDPISize(157, DPI),
                                           Common.DPIUtils.GetDPISize(65, DPI));
                Point p_col = new Point(Common.DPIUtils.GetDPISize(21, DPI), Common.DPIUtils.GetDPISize(37, DPI));


                this.radioActDeleteDuplicates.Location = p_col;

                p_col = new Point(p_col.X, p_col.Y + deltaHeight);
                this.colorPickerDuplicatesColor.Location = p_delCol;

                this.radioActColorDuplicates.Location = p_col;

                p_col = new Point(p_col.X, p_col.Y + deltaHeight);
                this.radioActSelectDuplicates.Location = p_col;

                p_col = new Point(p_col.X, p_col.Y + deltaHeight);
                this.radioActAddStatusColumn.Location = p_col;

                p_col = new Point(p_col.X, p_col.Y + deltaHeight);
                this.radioActCopyDuplicates.Location = p_col;

                p_col = new Point(p_col.X, p_col.Y + deltaHeight);
                this.radioActMoveDuplicates.Location = p_col;
            }

            // The copy destination buttons stack at unscaled y 37, 67 and 97 with the same
            // spacing.
            Point p_copyOptions = new Point(Common.DPIUtils.GetDPISize(21, DPI),
                                            Common.DPIUtils.GetDPISize(37, DPI));
            this.radioCopyToNewSheet.Location = p_copyOptions;

            p_copyOptions = new Point(p_copyOptions.X, p_copyOptions.Y + deltaHeight);
            this.radioCopyToNewWorkbook.Location = p_copyOptions;

            p_copyOptions = new Point(p_copyOptions.X, p_copyOptions.Y + deltaHeight);
            this.radioCopyToExistingSheet.Location = p_copyOptions;

            refreshControlsOnActionsPage();
        }

        /// <summary>
        /// A destination range is attached and validated only for copy or move to an existing
        /// worksheet. The range comes from the owner's action selector, and validation gets the
        /// wizard type and the mode-specific icon. Any other combination sets CopyDestRangeItem to
        /// null.
        /// </summary>
        internal void OnSelectedChanging()
        {
            var ap = owner.ActionProcess;
            if ((owner.Options.ProcessAction == ProcessAction.daCopy || owner.Options.ProcessAction == ProcessAction.daMove) && owner.Options.CopyOption == CopyOption.coExistingWorksheet)
            {
                ap.CopyDestRangeItem = owner.selectRangeControllerItemAction;
                ap.ValidateCopyDestRange(owner.WizardType, getIcon());
            }
			else
                ap.CopyDestRangeItem = null;
        }

        /// <summary>
        /// Recomputes everything derived from the current radio states. It is called after each
        /// action or copy option change and at the end of doSelectedChange.
        /// </summary>
        private void refreshControlsOnActionsPage()
        {
            colorPickerDuplicatesColor.Enabled = radioActColorDuplicates.Checked;

            labelCopyOptionsCaption.Text = radioActMoveDuplicates.Checked ? XLDupRemover.Localization.ui.CaptionCopyOptions_Move : XLDupRemover.Localization.ui.CaptionCopyOptions_Copy;

            panelCopyEntries.Visible = radioActCopyDuplicates.Checked || radioActMoveDuplicates.Checked;
            // If a backup is already chosen, both the warning and the backup checkbox stay hidden.
            if (owner.Options.BackupChecked)
            {
                labelActionWarningText.Visible = false;
                checkBoxCreateBackup.Visible = false;
            }
            else
            {
                checkBoxCreateBackup.Checked = owner.Options.BackupChecked;
                // A warning appears for color, delete, move, and copy to an existing worksheet.
                // Select, status column and copy to a new sheet or workbook show none, and the
                // label text is left unchanged.
                labelActionWarningText.Visible = (radioActColorDuplicates.Checked || 
                                                  radioActDeleteDuplicates.Checked || 
                                                  radioActMoveDuplicates.Checked ||
                                                  (radioActCopyDuplicates.Checked && radioCopyToExistingSheet.Checked));
                checkBoxCreateBackup.Visible = labelActionWarningText.Visible;
                if (radioActColorDuplicates.Checked)
                {
                    labelActionWarningText.Text = XLDupRemover.Localization.messages.msgWarningBeforeColorAction;
                }
                else if (radioActDeleteDuplicates.Checked)
                {
                    labelActionWarningText.Text = XLDupRemover.Localization.messages.msgWarningBeforeDeleteAction;
                }
                else if (radioActMoveDuplicates.Checked)
                {
                    labelActionWarningText.Text = XLDupRemover.Localization.messages.msgWarningBeforeMoveAction;
                }
                else if (radioActCopyDuplicates.Checked && radioCopyToExistingSheet.Checked)
                {
                    labelActionWarningText.Text = XLDupRemover.Localization.messages.msgWarningBeforeCopyToExistingWorksheet;
                }
            }

            // The destination range box is usable only while the Existing worksheet button is both
            // enabled and checked.
            textBoxRange.Enabled = radioCopyToExistingSheet.Enabled && radioCopyToExistingSheet.Checked;

            UpdateSelectionManager();
        }

        /// <summary>
        /// Copies the backup choice to the search-mode tab's checkbox so both pages show the same
        /// state.
        /// </summary>
        private void onCheckBoxCreateBackup_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.BackupChecked = (sender as AdxControls.CheckBox).Checked;
            owner.GetSearchModeTab().checkBoxBackup.Checked = owner.Options.BackupChecked;
        }

        /// <summary>
        /// Handles a change on any action button and stores whichever value the map now reports as
        /// checked.
        /// </summary>
        private void onRadioAction_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.ProcessAction = processAction_RadioButtons.Value;
            refreshControlsOnActionsPage();
        }

        private void onRadioCopy_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.CopyOption = copyOption_RadioButtons.Value;
            refreshControlsOnActionsPage();
        }

        private void onColorPickerDuplicatesColor_ColorChanged(object sender, EventArgs e)
        {
            owner.Options.Color = colorPickerDuplicatesColor.Color;
        }

        private void on_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Also wired to panelCopyEntries.VisibleChanged, so showing or hiding the copy panel
        /// re-evaluates the selection manager too.
        /// </summary>
        private void onTextBoxRange_EnabledChanged(object sender, EventArgs e)
        {
            UpdateSelectionManager();
        }

        /// <summary>
        /// The owner's SelectionManager is enabled only when the range box is enabled and the
        /// action is copy or move.
        /// </summary>
        private void UpdateSelectionManager()
        {
            owner.SelectionManager.Enabled = textBoxRange.Enabled && (radioActCopyDuplicates.Checked || radioActMoveDuplicates.Checked);
        }

        /// <summary>
        /// Keeps the backup checkbox 13 DPI-scaled pixels below the warning label whenever the
        /// label's size changes.
        /// </summary>
        private void onLabelActionWarningText_Resize(object sender, EventArgs e)
        {
            checkBoxCreateBackup.Location = new Point(checkBoxCreateBackup.Location.X,
                                                      labelActionWarningText.Location.Y + labelActionWarningText.Height + ValriVia.Common.DPIUtils.GetDPISize(13, DPI));
        }
		/// <summary>
		/// Pressing Down on the color button marks the key as input and moves focus straight to the
		/// Select button.
		/// </summary>
		private void onRadioActColorDuplicates_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.Down)
			{
				e.IsInputKey = true;
				radioActSelectDuplicates.Focus();
			}
		}
	}
}
