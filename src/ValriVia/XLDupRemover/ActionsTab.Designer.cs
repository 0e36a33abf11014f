namespace ValriVia.XLDupRemover {
  public partial class ActionsTab {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing ) {
      if( disposing && ( components != null ) ) {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
		this.wizardStepControl = new ValriVia.Templates.CustomControls.WizardStepControl();
		this.panelGroup = new ValriVia.AdxControls.Panel();
		this.infoTip = new ValriVia.AdxControls.InfoTip();
		this.radioActAddStatusColumn = new ValriVia.AdxControls.RadioButton();
		this.colorPickerDuplicatesColor = new ValriVia.AdxControls.ColorPicker();
		this.radioActDeleteDuplicates = new ValriVia.AdxControls.RadioButton();
		this.radioActMoveDuplicates = new ValriVia.AdxControls.RadioButton();
		this.radioActCopyDuplicates = new ValriVia.AdxControls.RadioButton();
		this.radioActColorDuplicates = new ValriVia.AdxControls.RadioButton();
		this.radioActSelectDuplicates = new ValriVia.AdxControls.RadioButton();
		this.labelActionCaption = new ValriVia.AdxControls.Label();
		this.labelActionWarningText = new ValriVia.AdxControls.Label();
		this.checkBoxCreateBackup = new ValriVia.AdxControls.CheckBox();
		this.panelCopyEntries = new ValriVia.AdxControls.Panel();
		this.textBoxRange = new ValriVia.AdxControls.TextBox();
		this.radioCopyToExistingSheet = new ValriVia.AdxControls.RadioButton();
		this.radioCopyToNewWorkbook = new ValriVia.AdxControls.RadioButton();
		this.radioCopyToNewSheet = new ValriVia.AdxControls.RadioButton();
		this.labelCopyOptionsCaption = new ValriVia.AdxControls.Label();
		this.panelGroup.SuspendLayout();
		this.panelCopyEntries.SuspendLayout();
		this.SuspendLayout();
		// 
		// wizardStepControl
		// 
		this.wizardStepControl.CaptionText = "";
		this.wizardStepControl.CaptionToolTipVisible = false;
		this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
		this.wizardStepControl.Name = "headerToolTip";
		this.wizardStepControl.PanelType = ValriVia.AdxControls.PanelType.Background;
		this.wizardStepControl.Size = new System.Drawing.Size(568, 28);
		this.wizardStepControl.StepText = "";
		this.wizardStepControl.TabIndex = 2;
		this.wizardStepControl.Text = null;
		// 
		// panelGroup
		// 
		this.panelGroup.Controls.Add(this.infoTip);
		this.panelGroup.Controls.Add(this.colorPickerDuplicatesColor);
		this.panelGroup.Controls.Add(this.radioActDeleteDuplicates);
		this.panelGroup.Controls.Add(this.radioActMoveDuplicates);
		this.panelGroup.Controls.Add(this.radioActCopyDuplicates);
		this.panelGroup.Controls.Add(this.radioActAddStatusColumn);
		this.panelGroup.Controls.Add(this.radioActColorDuplicates);
		this.panelGroup.Controls.Add(this.radioActSelectDuplicates);
		this.panelGroup.Controls.Add(this.labelActionCaption);
		this.panelGroup.Location = new System.Drawing.Point(64, 87);
		this.panelGroup.Name = "groupControl2";
		this.panelGroup.PanelType = ValriVia.AdxControls.PanelType.Background;
		this.panelGroup.Size = new System.Drawing.Size(245, 231);
		this.panelGroup.TabIndex = 5;
		this.panelGroup.Text = null;
		// 
		// infoTip
		// 
		this.infoTip.AutoSize = true;
		this.infoTip.BindControl = this.radioActAddStatusColumn;
		this.infoTip.InfoTipType = ValriVia.AdxControls.InfoTipType.SuperTipImage;
		this.infoTip.Location = new System.Drawing.Point(204, 129);
		this.infoTip.Name = "pictureEdit1";
		this.infoTip.Size = new System.Drawing.Size(16, 16);
		this.infoTip.SuperTipImage = global::ValriVia.XLDupRemover.AddinImages.duplicate_remover_status_col;
		this.infoTip.TabIndex = 20;
		this.infoTip.TabStop = false;
		// 
		// radioActAddStatusColumn
		// 
		this.radioActAddStatusColumn.AutoSize = true;
		this.radioActAddStatusColumn.Location = new System.Drawing.Point(21, 127);
		this.radioActAddStatusColumn.Name = "rbActAddStatusColumn";
		this.radioActAddStatusColumn.Size = new System.Drawing.Size(183, 19);
		this.radioActAddStatusColumn.TabIndex = 4;
		this.radioActAddStatusColumn.Text = "# Identify in the Status column";
		this.radioActAddStatusColumn.UseDefaultStyle = true;
		this.radioActAddStatusColumn.CheckedChanged += new System.EventHandler(this.onRadioAction_CheckedChanged);
		// 
		// colorPickerDuplicatesColor
		// 
		this.colorPickerDuplicatesColor.Color = System.Drawing.Color.Empty;
		this.colorPickerDuplicatesColor.Font = new System.Drawing.Font("Segoe UI", 9F);
		this.colorPickerDuplicatesColor.Location = new System.Drawing.Point(157, 65);
		this.colorPickerDuplicatesColor.Name = "edDuplicatesColor";
		this.colorPickerDuplicatesColor.Size = new System.Drawing.Size(64, 24);
		this.colorPickerDuplicatesColor.TabIndex = 2;
		this.colorPickerDuplicatesColor.UseDefaultStyle = true;
		this.colorPickerDuplicatesColor.ColorChanged += new System.EventHandler(this.onColorPickerDuplicatesColor_ColorChanged);
		// 
		// radioActDeleteDuplicates
		// 
		this.radioActDeleteDuplicates.AutoSize = true;
		this.radioActDeleteDuplicates.Checked = true;
		this.radioActDeleteDuplicates.Location = new System.Drawing.Point(21, 37);
		this.radioActDeleteDuplicates.Name = "rbActDeleteDuplicates";
		this.radioActDeleteDuplicates.Size = new System.Drawing.Size(90, 19);
		this.radioActDeleteDuplicates.TabIndex = 0;
		this.radioActDeleteDuplicates.TabStop = true;
		this.radioActDeleteDuplicates.Text = "Delete values";
		this.radioActDeleteDuplicates.UseDefaultStyle = true;
		this.radioActDeleteDuplicates.CheckedChanged += new System.EventHandler(this.onRadioAction_CheckedChanged);
		// 
		// radioActMoveDuplicates
		// 
		this.radioActMoveDuplicates.AutoSize = true;
		this.radioActMoveDuplicates.Location = new System.Drawing.Point(21, 187);
		this.radioActMoveDuplicates.Name = "rbActMoveDuplicates";
		this.radioActMoveDuplicates.Size = new System.Drawing.Size(155, 19);
		this.radioActMoveDuplicates.TabIndex = 6;
		this.radioActMoveDuplicates.Text = "Move to another location";
		this.radioActMoveDuplicates.UseDefaultStyle = true;
		this.radioActMoveDuplicates.CheckedChanged += new System.EventHandler(this.onRadioAction_CheckedChanged);
		// 
		// radioActCopyDuplicates
		// 
		this.radioActCopyDuplicates.AutoSize = true;
		this.radioActCopyDuplicates.Location = new System.Drawing.Point(21, 157);
		this.radioActCopyDuplicates.Name = "rbActCopyDuplicates";
		this.radioActCopyDuplicates.Size = new System.Drawing.Size(153, 19);
		this.radioActCopyDuplicates.TabIndex = 5;
		this.radioActCopyDuplicates.Text = "Copy to another location";
		this.radioActCopyDuplicates.UseDefaultStyle = true;
		this.radioActCopyDuplicates.CheckedChanged += new System.EventHandler(this.onRadioAction_CheckedChanged);
		// 
		// radioActColorDuplicates
		// 
		this.radioActColorDuplicates.AutoSize = true;
		this.radioActColorDuplicates.Location = new System.Drawing.Point(21, 67);
		this.radioActColorDuplicates.Name = "rbActColorDuplicates";
		this.radioActColorDuplicates.Size = new System.Drawing.Size(127, 19);
		this.radioActColorDuplicates.TabIndex = 1;
		this.radioActColorDuplicates.Text = "Highlight with color";
		this.radioActColorDuplicates.UseDefaultStyle = true;
		this.radioActColorDuplicates.CheckedChanged += new System.EventHandler(this.onRadioAction_CheckedChanged);
		this.radioActColorDuplicates.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.onRadioActColorDuplicates_PreviewKeyDown);
		// 
		// radioActSelectDuplicates
		// 
		this.radioActSelectDuplicates.AutoSize = true;
		this.radioActSelectDuplicates.Location = new System.Drawing.Point(21, 97);
		this.radioActSelectDuplicates.Name = "rbActSelectDuplicates";
		this.radioActSelectDuplicates.Size = new System.Drawing.Size(88, 19);
		this.radioActSelectDuplicates.TabIndex = 3;
		this.radioActSelectDuplicates.Text = "Select values";
		this.radioActSelectDuplicates.UseDefaultStyle = true;
		this.radioActSelectDuplicates.CheckedChanged += new System.EventHandler(this.onRadioAction_CheckedChanged);
		// 
		// labelActionCaption
		// 
		this.labelActionCaption.AutoSize = true;
		this.labelActionCaption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.labelActionCaption.LabelType = ValriVia.AdxControls.LabelType.Caption2;
		this.labelActionCaption.Location = new System.Drawing.Point(5, 9);
		this.labelActionCaption.Name = "ActionRadiobuttonsCaption";
		this.labelActionCaption.Size = new System.Drawing.Size(99, 15);
		this.labelActionCaption.TabIndex = 1;
		this.labelActionCaption.Text = "Choose the action:";
		// 
		// labelActionWarningText
		// 
		this.labelActionWarningText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.labelActionWarningText.AutoEllipsis = true;
		this.labelActionWarningText.AutoSize = true;
		this.labelActionWarningText.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
		this.labelActionWarningText.LabelType = ValriVia.AdxControls.LabelType.Caption2;
		this.labelActionWarningText.Location = new System.Drawing.Point(86, 324);
		this.labelActionWarningText.Name = "lblActionWarningText";
		this.labelActionWarningText.Size = new System.Drawing.Size(474, 15);
		this.labelActionWarningText.TabIndex = 0;
		this.labelActionWarningText.Text = "Warning text";
		this.labelActionWarningText.Resize += new System.EventHandler(this.onLabelActionWarningText_Resize);
		// 
		// checkBoxCreateBackup
		// 
		this.checkBoxCreateBackup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.checkBoxCreateBackup.AutoSize = true;
		this.checkBoxCreateBackup.Location = new System.Drawing.Point(85, 352);
		this.checkBoxCreateBackup.Name = "cbWarningCreateBackupWorksheet";
		this.checkBoxCreateBackup.Size = new System.Drawing.Size(226, 19);
		this.checkBoxCreateBackup.TabIndex = 9;
		this.checkBoxCreateBackup.Text = "Create a backup copy of the worksheet";
		this.checkBoxCreateBackup.UseDefaultStyle = true;
		this.checkBoxCreateBackup.CheckedChanged += new System.EventHandler(this.onCheckBoxCreateBackup_CheckedChanged);
		// 
		// panelCopyEntries
		// 
		this.panelCopyEntries.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.panelCopyEntries.Controls.Add(this.textBoxRange);
		this.panelCopyEntries.Controls.Add(this.radioCopyToExistingSheet);
		this.panelCopyEntries.Controls.Add(this.radioCopyToNewWorkbook);
		this.panelCopyEntries.Controls.Add(this.radioCopyToNewSheet);
		this.panelCopyEntries.Controls.Add(this.labelCopyOptionsCaption);
		this.panelCopyEntries.Location = new System.Drawing.Point(315, 87);
		this.panelCopyEntries.Name = "pnlCopyEntriesSSR";
		this.panelCopyEntries.PanelType = ValriVia.AdxControls.PanelType.Background;
		this.panelCopyEntries.Size = new System.Drawing.Size(245, 231);
		this.panelCopyEntries.TabIndex = 7;
		this.panelCopyEntries.Text = null;
		this.panelCopyEntries.VisibleChanged += new System.EventHandler(this.onTextBoxRange_EnabledChanged);
		// 
		// textBoxRange
		// 
		this.textBoxRange.AllowOnlyNumbers = false;
		this.textBoxRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.textBoxRange.AutoResetErrorMode = true;
		this.textBoxRange.ErrorMode = ValriVia.AdxControls.TextBoxErrorMode.CriticalError;
		this.textBoxRange.Location = new System.Drawing.Point(40, 126);
		this.textBoxRange.MaxLength = 32767;
		this.textBoxRange.Multiline = false;
		this.textBoxRange.Name = "edCopyDestRange";
		this.textBoxRange.PasswordChar = '\0';
		this.textBoxRange.Placeholder = null;
		this.textBoxRange.ShowButtonsOnlyFocused = false;
		this.textBoxRange.Size = new System.Drawing.Size(194, 24);
		this.textBoxRange.TabIndex = 4;
		this.textBoxRange.UseDefaultStyle = true;
		this.textBoxRange.EnabledChanged += new System.EventHandler(this.onTextBoxRange_EnabledChanged);
		// 
		// radioCopyToExistingSheet
		// 
		this.radioCopyToExistingSheet.AutoSize = true;
		this.radioCopyToExistingSheet.Location = new System.Drawing.Point(22, 97);
		this.radioCopyToExistingSheet.Name = "rbCopyToExistingSheet";
		this.radioCopyToExistingSheet.Size = new System.Drawing.Size(118, 19);
		this.radioCopyToExistingSheet.TabIndex = 3;
		this.radioCopyToExistingSheet.Text = "&Existing worksheet";
		this.radioCopyToExistingSheet.UseDefaultStyle = true;
		this.radioCopyToExistingSheet.CheckedChanged += new System.EventHandler(this.onRadioCopy_CheckedChanged);
		// 
		// radioCopyToNewWorkbook
		// 
		this.radioCopyToNewWorkbook.AutoSize = true;
		this.radioCopyToNewWorkbook.Location = new System.Drawing.Point(22, 67);
		this.radioCopyToNewWorkbook.Name = "rbCopyToNewWorkbook";
		this.radioCopyToNewWorkbook.Size = new System.Drawing.Size(101, 19);
		this.radioCopyToNewWorkbook.TabIndex = 2;
		this.radioCopyToNewWorkbook.Text = "New &workbook";
		this.radioCopyToNewWorkbook.UseDefaultStyle = true;
		this.radioCopyToNewWorkbook.CheckedChanged += new System.EventHandler(this.onRadioCopy_CheckedChanged);
		// 
		// radioCopyToNewSheet
		// 
		this.radioCopyToNewSheet.AutoSize = true;
		this.radioCopyToNewSheet.Checked = true;
		this.radioCopyToNewSheet.Location = new System.Drawing.Point(22, 37);
		this.radioCopyToNewSheet.Name = "rbCopyToNewSheet";
		this.radioCopyToNewSheet.Size = new System.Drawing.Size(102, 19);
		this.radioCopyToNewSheet.TabIndex = 1;
		this.radioCopyToNewSheet.TabStop = true;
		this.radioCopyToNewSheet.Text = "&New worksheet";
		this.radioCopyToNewSheet.UseDefaultStyle = true;
		this.radioCopyToNewSheet.CheckedChanged += new System.EventHandler(this.onRadioCopy_CheckedChanged);
		// 
		// labelCopyOptionsCaption
		// 
		this.labelCopyOptionsCaption.AutoSize = true;
		this.labelCopyOptionsCaption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.labelCopyOptionsCaption.LabelType = ValriVia.AdxControls.LabelType.Caption2;
		this.labelCopyOptionsCaption.Location = new System.Drawing.Point(6, 9);
		this.labelCopyOptionsCaption.Name = "CopyOptionsRadiobuttonsCaption";
		this.labelCopyOptionsCaption.Size = new System.Drawing.Size(81, 15);
		this.labelCopyOptionsCaption.TabIndex = 0;
		this.labelCopyOptionsCaption.Text = "Copy values to:";
		// 
		// ActionsTab
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.Controls.Add(this.checkBoxCreateBackup);
		this.Controls.Add(this.labelActionWarningText);
		this.Controls.Add(this.panelGroup);
		this.Controls.Add(this.panelCopyEntries);
		this.Controls.Add(this.wizardStepControl);
		this.Name = "ActionsTab";
		this.Load += new System.EventHandler(this.on_Load);
		this.panelGroup.ResumeLayout(false);
		this.panelGroup.PerformLayout();
		this.panelCopyEntries.ResumeLayout(false);
		this.panelCopyEntries.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	private ValriVia.Templates.CustomControls.WizardStepControl wizardStepControl;
	private ValriVia.AdxControls.Panel panelGroup;
	private ValriVia.AdxControls.ColorPicker colorPickerDuplicatesColor;
	private ValriVia.AdxControls.RadioButton radioActDeleteDuplicates;
	private ValriVia.AdxControls.RadioButton radioActMoveDuplicates;
	private ValriVia.AdxControls.RadioButton radioActCopyDuplicates;
	private ValriVia.AdxControls.RadioButton radioActAddStatusColumn;
	private ValriVia.AdxControls.RadioButton radioActColorDuplicates;
	private ValriVia.AdxControls.RadioButton radioActSelectDuplicates;
	private ValriVia.AdxControls.RadioButton radioCopyToExistingSheet;
	private ValriVia.AdxControls.RadioButton radioCopyToNewWorkbook;
	private ValriVia.AdxControls.RadioButton radioCopyToNewSheet;
	private ValriVia.AdxControls.Label labelActionCaption;
	private ValriVia.AdxControls.Label labelCopyOptionsCaption;
	private ValriVia.AdxControls.Label labelActionWarningText;
	private ValriVia.AdxControls.CheckBox checkBoxCreateBackup;
    public ValriVia.AdxControls.Panel panelCopyEntries;
    public ValriVia.AdxControls.TextBox textBoxRange;
	private  ValriVia.AdxControls.InfoTip  infoTip;

    #endregion
  }
}
