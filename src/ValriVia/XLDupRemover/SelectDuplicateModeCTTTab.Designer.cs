namespace ValriVia.XLDupRemover {
  partial class SelectDuplicateModeCTTTab {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.wizardStepControl = new ValriVia.Templates.CustomControls.WizardStepControl();
      this.labelFindUniquesCTRInfo = new ValriVia.AdxControls.Label();
      this.labelFindDuplicatesCTRInfo = new ValriVia.AdxControls.Label();
      this.radioFindUniquesCTR = new ValriVia.AdxControls.RadioButton();
      this.radioFindDuplicatesCTR = new ValriVia.AdxControls.RadioButton();
      this.labelSelectDuplicateMode = new ValriVia.AdxControls.Label();
      this.SuspendLayout();
      // 
      // wizardStepControl
      // 
      this.wizardStepControl.CaptionText = "Text";
      this.wizardStepControl.CaptionToolTipVisible = false;
      this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
      this.wizardStepControl.Name = "headerToolTip";
      this.wizardStepControl.PanelType = ValriVia.AdxControls.PanelType.Header;
      this.wizardStepControl.Size = new System.Drawing.Size(568, 28);
      this.wizardStepControl.StepText = "";
      this.wizardStepControl.TabIndex = 2;
      this.wizardStepControl.Text = null;
      // 
      // labelFindUniquesCTRInfo
      // 
      this.labelFindUniquesCTRInfo.AutoSize = true;
      this.labelFindUniquesCTRInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelFindUniquesCTRInfo.LabelType = ValriVia.AdxControls.LabelType.Information;
      this.labelFindUniquesCTRInfo.Location = new System.Drawing.Point(167, 198);
      this.labelFindUniquesCTRInfo.Name = "lblFindUniquesCTRInfo";
      this.labelFindUniquesCTRInfo.Size = new System.Drawing.Size(256, 15);
      this.labelFindUniquesCTRInfo.TabIndex = 13;
      this.labelFindUniquesCTRInfo.Text = "Find values that are in Table 1 but NOT in Table 2";
      this.labelFindUniquesCTRInfo.Click += new System.EventHandler(this.onLabelDescription_Click);
      // 
      // labelFindDuplicatesCTRInfo
      // 
      this.labelFindDuplicatesCTRInfo.AutoSize = true;
      this.labelFindDuplicatesCTRInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelFindDuplicatesCTRInfo.LabelType = ValriVia.AdxControls.LabelType.Information;
      this.labelFindDuplicatesCTRInfo.Location = new System.Drawing.Point(167, 150);
      this.labelFindDuplicatesCTRInfo.Name = "lblFindDuplicatesCTRInfo";
      this.labelFindDuplicatesCTRInfo.Size = new System.Drawing.Size(239, 15);
      this.labelFindDuplicatesCTRInfo.TabIndex = 12;
      this.labelFindDuplicatesCTRInfo.Text = "Find values in Table 1 that also exist in Table 2";
      this.labelFindDuplicatesCTRInfo.Click += new System.EventHandler(this.onLabelDescription_Click);
      // 
      // radioFindUniquesCTR
      // 
      this.radioFindUniquesCTR.AutoSize = true;
      this.radioFindUniquesCTR.Location = new System.Drawing.Point(149, 178);
      this.radioFindUniquesCTR.Name = "rbFindUniquesCTR";
      this.radioFindUniquesCTR.Size = new System.Drawing.Size(95, 19);
      this.radioFindUniquesCTR.TabIndex = 10;
      this.radioFindUniquesCTR.Text = "Unique values";
      this.radioFindUniquesCTR.UseDefaultStyle = true;
      this.radioFindUniquesCTR.CheckedChanged += new System.EventHandler(this.onRadioFind_CheckedChanged);
      // 
      // radioFindDuplicatesCTR
      // 
      this.radioFindDuplicatesCTR.AutoSize = true;
      this.radioFindDuplicatesCTR.Checked = true;
      this.radioFindDuplicatesCTR.Location = new System.Drawing.Point(149, 130);
      this.radioFindDuplicatesCTR.Name = "rbFindDuplicatesCTR";
      this.radioFindDuplicatesCTR.Size = new System.Drawing.Size(107, 19);
      this.radioFindDuplicatesCTR.TabIndex = 9;
      this.radioFindDuplicatesCTR.TabStop = true;
      this.radioFindDuplicatesCTR.Text = "Duplicate values";
      this.radioFindDuplicatesCTR.UseDefaultStyle = true;
      this.radioFindDuplicatesCTR.CheckedChanged += new System.EventHandler(this.onRadioFind_CheckedChanged);
      // 
      // labelSelectDuplicateMode
      // 
      this.labelSelectDuplicateMode.AutoSize = true;
      this.labelSelectDuplicateMode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelSelectDuplicateMode.LabelType = ValriVia.AdxControls.LabelType.Normal;
      this.labelSelectDuplicateMode.Location = new System.Drawing.Point(132, 108);
      this.labelSelectDuplicateMode.Name = "SelectDuplicateModeCTRRadiobuttonsCaption";
      this.labelSelectDuplicateMode.Size = new System.Drawing.Size(26, 19);
      this.labelSelectDuplicateMode.TabIndex = 11;
      this.labelSelectDuplicateMode.Text = "Find:";
      // 
      // SelectDuplicateModeCTTTab
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.labelFindUniquesCTRInfo);
      this.Controls.Add(this.labelFindDuplicatesCTRInfo);
      this.Controls.Add(this.radioFindUniquesCTR);
      this.Controls.Add(this.radioFindDuplicatesCTR);
      this.Controls.Add(this.labelSelectDuplicateMode);
      this.Controls.Add(this.wizardStepControl);
      this.Name = "SelectDuplicateModeCTTTab";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private ValriVia.Templates.CustomControls.WizardStepControl wizardStepControl;
    private ValriVia.AdxControls.Label labelFindUniquesCTRInfo;
    private ValriVia.AdxControls.Label labelFindDuplicatesCTRInfo;
    private ValriVia.AdxControls.RadioButton radioFindUniquesCTR;
    private ValriVia.AdxControls.RadioButton radioFindDuplicatesCTR;
    private ValriVia.AdxControls.Label labelSelectDuplicateMode;

  }
}
