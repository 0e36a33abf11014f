/*
 * A wizard step that lets the user choose between finding values of Table 1 that also exist in
 * Table 2 or values that are only in Table 1, and keeps that choice in step with owner.Options.
 * The constructor maps each FindDataTypeCTR value to a radio button, loads localized texts, copies
 * the stored option into the radios and nudges labels at some DPI settings. Checking a radio
 * writes its value back to the options, and gaining a parent reads it again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ObroVik.MSO;
using ValriVia.XLDupRemover.Localization;
using ValriVia.XLDupRemover.Classes;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValriVia.XLDupRemover {
  [ComVisible(false)]
#pragma warning disable 612 // Legacy
  public partial class SelectDuplicateModeCTTTab : CustomTab {
    private DrwWizard owner;
    
    /// <summary>
    /// Maps each FindDataTypeCTR value to one radio button; Value gets or sets the checked button
    /// through this map, so both Add calls must run before OnSelectedChange.
    /// </summary>
    private readonly RadioButtonsEnum<FindDataTypeCTR, ValriVia.AdxControls.RadioButton> FindDataTypeCTR_RadioButtons = new RadioButtonsEnum<FindDataTypeCTR, ValriVia.AdxControls.RadioButton>();

    public SelectDuplicateModeCTTTab(DrwWizard wizard) : base(true, 3, 5) {
      owner = wizard;

      ID = 3;
      InitializeComponent();

      // Initialize is posted to the wizard's dispatcher instead of being called here, so the
      // ParentChanged handler is attached only when that callback runs.
      owner.AsyncDispatcher.PostCallback("SelectDuplicateModeCTTTab.Initialize", param => Initialize(), null, 50);

      FindDataTypeCTR_RadioButtons.Add(FindDataTypeCTR.fdCTRDuplicates, radioFindDuplicatesCTR);
      FindDataTypeCTR_RadioButtons.Add(FindDataTypeCTR.fdCTRUniques, radioFindUniquesCTR);

      applyLanguage();
      // If this changes which button is checked, CheckedChanged fires and stores the same value
      // back into owner.Options.
      OnSelectedChange();
      RelocateManually();
    }

    private void applyLanguage() {
      this.labelFindUniquesCTRInfo.Text = ui.lblFindUniquesCTRInfo;
      this.labelFindDuplicatesCTRInfo.Text = ui.lblFindDuplicatesCTRInfo;
      this.radioFindUniquesCTR.Text = ui.rbFindUniquesCTR;
      this.radioFindDuplicatesCTR.Text = ui.rbFindDuplicatesCTR;
      this.labelSelectDuplicateMode.Text = ui.SelectDuplicateModeCTRRadiobuttonsCaption;
      this.wizardStepControl.CaptionText = ui.txtSelectDuplicateModeCTT;
    }

    /// <summary>
    /// Moves both description labels from wherever scaling placed them: right 1 pixel at 144 DPI,
    /// left 3 pixels at 192 DPI, and leaves them alone at any other DPI.
    /// </summary>
    private void RelocateManually() {
      if (DPI == 144.0F) {
        labelFindUniquesCTRInfo.Location = new Point(labelFindUniquesCTRInfo.Location.X + 1, labelFindUniquesCTRInfo.Location.Y);
        labelFindDuplicatesCTRInfo.Location = new Point(labelFindDuplicatesCTRInfo.Location.X + 1, labelFindDuplicatesCTRInfo.Location.Y);
      }
      if (DPI == 192.0F) {
        labelFindUniquesCTRInfo.Location = new Point(labelFindUniquesCTRInfo.Location.X - 3, labelFindUniquesCTRInfo.Location.Y);
        labelFindDuplicatesCTRInfo.Location = new Point(labelFindDuplicatesCTRInfo.Location.X - 3, labelFindDuplicatesCTRInfo.Location.Y);
      }
    }

    internal override void Initialize() {
      ParentChanged += new EventHandler(on_ParentChanged);
    }

    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);
    }

    internal override bool Validate() {
      return base.Validate();
    }
    /// <summary>
    /// Detaching is ignored, and each new parent refreshes the radios from owner.Options.
    /// </summary>
    private void on_ParentChanged(object sender, EventArgs e) {
      if (this.Parent == null)
        return;
      OnSelectedChange();
    }

    #region Controls events
    /// <summary>
    /// Both radios share this handler, so it also runs for the button being unchecked; each run
    /// stores whichever value is currently checked.
    /// </summary>
    private void onRadioFind_CheckedChanged(object sender, EventArgs e) {
      owner.Options.FindDataTypeCTR = FindDataTypeCTR_RadioButtons.Value;
    }
    #endregion Controls events

    internal void OnSelectedChange() {
      FindDataTypeCTR_RadioButtons.Value = owner.Options.FindDataTypeCTR;
    }

    /// <summary>
    /// A click on a description label checks its radio, which then updates the options through
    /// onRadioFind_CheckedChanged.
    /// </summary>
    private void onLabelDescription_Click(object sender, EventArgs e) {
      if (sender == labelFindDuplicatesCTRInfo)
        radioFindDuplicatesCTR.Checked = true;
      if (sender == labelFindUniquesCTRInfo)
        radioFindUniquesCTR.Checked = true;
    }
  }
#pragma warning restore 612
}
