/*
 * Lets the user choose one of four find modes (duplicates, duplicates plus first occurrences,
 * uniques, uniques plus first occurrences) on a wizard page, using radio buttons that each have a
 * clickable description label and an image info tip. The choice is kept in step with
 * owner.Options.FindDataTypeSSR in both directions: a radio change writes the option, and the
 * option is read back into the radios at construction and whenever the tab is given a parent. A
 * RadioButtonsEnum filled in the constructor maps each mode to its radio button. Hooking
 * ParentChanged is deferred through the wizard's async dispatcher.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ObroVik.MSO;

using ValriVia.Templates;
using ValriVia.Templates.CustomControls;

using ValriVia.AdxControls;
using ValriVia.XLDupRemover.Classes;

namespace ValriVia.XLDupRemover
{
    [ComVisible(false)]
    public class SelectDuplicateModeDRTab : CustomTab
    {
        /// <summary>
        /// Wizard whose Options holds the selected mode; both the radio handler and
        /// OnSelectedChange go through it, so it must be set before either can run.
        /// </summary>
        DrwWizard owner;

        /// <summary>
        ///		Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private WizardStepControl wizardStepControl;

        private ValriVia.AdxControls.Label labelFindUniquesAnd1stOccurencesSSRInfo;
        private ValriVia.AdxControls.Label labelFindUniquesSSRInfo;
        private ValriVia.AdxControls.Label labelFindDuplicatesAnd1stOccurencesSSRInfo;
        private ValriVia.AdxControls.Label labelFindDuplicatesSSRInfo;
        private ValriVia.AdxControls.RadioButton radioFindUniquesAnd1stOccurencesSSR;
        private ValriVia.AdxControls.RadioButton radioFindUniquesSSR;
        private ValriVia.AdxControls.RadioButton radioFindDuplicatesAnd1stOccurencesSSR;
        private ValriVia.AdxControls.RadioButton radioFindDuplicatesSSR;
        private ValriVia.AdxControls.Label labelSelectDuplicateMode;
        private InfoTip infoTipDuplicates;
        private InfoTip infoTipDuplicatesAndFirst;
        private InfoTip infoTipUniques;
        private InfoTip infoTipUniquesAndFirst;
        /// <summary>
        /// onRadioFind_CheckedChanged reads Value from this map and OnSelectedChange assigns it, so
        /// every radio wired to CheckedChanged must be one of the four added in the constructor.
        /// </summary>
        readonly RadioButtonsEnum<FindDataTypeSSR, ValriVia.AdxControls.RadioButton> FindDataTypeSSR_RadioButtons
                       = new RadioButtonsEnum<FindDataTypeSSR, ValriVia.AdxControls.RadioButton>();

        public SelectDuplicateModeDRTab(DrwWizard wizard):base(true, 2, 4)
        {
            this.owner = wizard;
            this.ID = 3;

            InitializeComponent();
            // These lines must follow InitializeComponent, because that method creates the info
            // tips and the fields are null before it.
            infoTipDuplicates.SuperTipImageSprite = AddinDPISprites.Duplicate_remover_dupl;
            infoTipDuplicatesAndFirst.SuperTipImageSprite = AddinDPISprites.Duplicate_remover_dupl_1st_occur;
            infoTipUniques.SuperTipImageSprite = AddinDPISprites.Duplicate_remover_uniques;
            infoTipUniquesAndFirst.SuperTipImageSprite = AddinDPISprites.Duplicate_remover_uniques_1st_occur;

            // Initialize runs later through the dispatcher rather than here, so a parent change
            // made before the callback runs is not caught by on_ParentChanged.
            owner.AsyncDispatcher.PostCallback("SelectDuplicateModeDRTab.Initialize", delegate { Initialize(); }, null, 50);

            FindDataTypeSSR_RadioButtons.Add(FindDataTypeSSR.fdsDuplicates, radioFindDuplicatesSSR);
            FindDataTypeSSR_RadioButtons.Add(FindDataTypeSSR.fdsDuplicatesAnd1stOne, radioFindDuplicatesAnd1stOccurencesSSR);
            FindDataTypeSSR_RadioButtons.Add(FindDataTypeSSR.fdsUniques, radioFindUniquesSSR);
            FindDataTypeSSR_RadioButtons.Add(FindDataTypeSSR.fdsUniquesAnd1stOne, radioFindUniquesAnd1stOccurencesSSR);
            
            // The designer checks radioFindDuplicatesSSR before its CheckedChanged handler is
            // attached, so that default never reaches the options. OnSelectedChange then replaces
            // it with the stored mode, and the texts are localized before the labels are shifted.
            applyLanguage();
            OnSelectedChange();
            RelocateManually();
        }

        /// <summary>
        /// Overwrites the designer's English texts. The labels are AutoSize, so their widths follow
        /// the localized strings.
        /// </summary>
        private void applyLanguage()
        {
            labelFindUniquesAnd1stOccurencesSSRInfo.Text = Localization.ui.lblFindUniquesAnd1stOccurencesSSRInfo;
            labelFindUniquesSSRInfo.Text = Localization.ui.lblFindUniquesSSRInfo;
            labelFindDuplicatesAnd1stOccurencesSSRInfo.Text = Localization.ui.lblFindDuplicatesAnd1stOccurencesSSRInfo;
            labelFindDuplicatesSSRInfo.Text = Localization.ui.lblFindDuplicatesSSRInfo;
            radioFindUniquesAnd1stOccurencesSSR.Text = Localization.ui.rbFindUniquesAnd1stOccurencesSSR;
            radioFindUniquesSSR.Text = Localization.ui.rbFindUniquesSSR;
            radioFindDuplicatesAnd1stOccurencesSSR.Text = Localization.ui.rbFindDuplicatesAnd1stOccurencesSSR;
            radioFindDuplicatesSSR.Text = Localization.ui.rbFindDuplicatesSSR;
            labelSelectDuplicateMode.Text = Localization.ui.SelectDuplicateModeSSRRadiobuttonsCaption;
            wizardStepControl.CaptionText = Localization.ui.txtSelectDuplicateModeDR;

        }
        /// <summary>
        /// Shifts only the four description labels sideways: one pixel right at 144 DPI and three
        /// pixels left at 192 DPI, so X 200 becomes 201 or 197. Any other DPI leaves them as laid
        /// out, and the radios and info tips never move.
        /// </summary>
        private void RelocateManually()
        {
            if (DPI == 144)
            {
                labelFindUniquesAnd1stOccurencesSSRInfo.Location = new Point(labelFindUniquesAnd1stOccurencesSSRInfo.Location.X + 1, labelFindUniquesAnd1stOccurencesSSRInfo.Location.Y);
                labelFindUniquesSSRInfo.Location = new Point(labelFindUniquesSSRInfo.Location.X + 1, labelFindUniquesSSRInfo.Location.Y);
                labelFindDuplicatesAnd1stOccurencesSSRInfo.Location = new Point(labelFindDuplicatesAnd1stOccurencesSSRInfo.Location.X + 1, labelFindDuplicatesAnd1stOccurencesSSRInfo.Location.Y);
                labelFindDuplicatesSSRInfo.Location = new Point(labelFindDuplicatesSSRInfo.Location.X + 1, labelFindDuplicatesSSRInfo.Location.Y);
            }
            if (DPI == 192)
            {
                labelFindUniquesAnd1stOccurencesSSRInfo.Location = new Point(labelFindUniquesAnd1stOccurencesSSRInfo.Location.X - 3, labelFindUniquesAnd1stOccurencesSSRInfo.Location.Y);
                labelFindUniquesSSRInfo.Location = new Point(labelFindUniquesSSRInfo.Location.X - 3, labelFindUniquesSSRInfo.Location.Y);
                labelFindDuplicatesAnd1stOccurencesSSRInfo.Location = new Point(labelFindDuplicatesAnd1stOccurencesSSRInfo.Location.X - 3, labelFindDuplicatesAnd1stOccurencesSSRInfo.Location.Y);
                labelFindDuplicatesSSRInfo.Location = new Point(labelFindDuplicatesSSRInfo.Location.X - 3, labelFindDuplicatesSSRInfo.Location.Y);
            }
        }

        /// <summary>
        /// Subscribes on_ParentChanged; each call adds one more handler.
        /// </summary>
        internal override void Initialize()
        {
            this.ParentChanged += new EventHandler(on_ParentChanged);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Adds no page-specific check and returns whatever the base returns.
        /// </summary>
        internal override bool Validate()
        {
            return base.Validate();
        }

        /// <summary>
        /// A null parent means the tab was detached, so nothing is reloaded. On attach, the radios
        /// are refreshed from the options so they show changes made while the tab was away.
        /// </summary>
        private void on_ParentChanged(object sender, EventArgs e)
        {
            if (Parent == null)
                return;
            OnSelectedChange();
        }

        /// <summary>
        /// CheckedChanged fires for the radio being cleared as well as the one being checked, so
        /// this can run twice for one click; each run stores whatever the map reports at that
        /// moment.
        /// </summary>
        private void onRadioFind_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.FindDataTypeSSR = FindDataTypeSSR_RadioButtons.Value;
        }

        internal void OnSelectedChange()
        {
            FindDataTypeSSR_RadioButtons.Value = owner.Options.FindDataTypeSSR;
        }

        /// <summary>
        /// Lets a click on a description act like a click on its radio; checking the radio raises
        /// CheckedChanged, which stores the mode. Senders are compared by reference, and any other
        /// sender changes nothing.
        /// </summary>
        private void onLabelDescription_Clicked(object sender, EventArgs e)
        {
            if (sender == labelFindDuplicatesSSRInfo)
                radioFindDuplicatesSSR.Checked = true;
            if (sender == labelFindDuplicatesAnd1stOccurencesSSRInfo)
                radioFindDuplicatesAnd1stOccurencesSSR.Checked = true;
            if (sender == labelFindUniquesSSRInfo)
                radioFindUniquesSSR.Checked = true;
            if (sender == labelFindUniquesAnd1stOccurencesSSRInfo)
                radioFindUniquesAnd1stOccurencesSSR.Checked = true;
        }


        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components can be null because InitializeComponent never assigns it.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelFindUniquesAnd1stOccurencesSSRInfo = new ValriVia.AdxControls.Label();
            this.labelFindUniquesSSRInfo = new ValriVia.AdxControls.Label();
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo = new ValriVia.AdxControls.Label();
            this.labelFindDuplicatesSSRInfo = new ValriVia.AdxControls.Label();
            this.radioFindUniquesAnd1stOccurencesSSR = new ValriVia.AdxControls.RadioButton();
            this.radioFindUniquesSSR = new ValriVia.AdxControls.RadioButton();
            this.radioFindDuplicatesAnd1stOccurencesSSR = new ValriVia.AdxControls.RadioButton();
            this.radioFindDuplicatesSSR = new ValriVia.AdxControls.RadioButton();
            this.labelSelectDuplicateMode = new ValriVia.AdxControls.Label();
            this.wizardStepControl = new WizardStepControl();
            this.infoTipUniquesAndFirst = new ValriVia.AdxControls.InfoTip();
            this.infoTipUniques = new ValriVia.AdxControls.InfoTip();
            this.infoTipDuplicatesAndFirst = new ValriVia.AdxControls.InfoTip();
            this.infoTipDuplicates = new ValriVia.AdxControls.InfoTip();
            this.SuspendLayout();
            // 
            // labelFindUniquesAnd1stOccurencesSSRInfo
            // 
            this.labelFindUniquesAnd1stOccurencesSSRInfo.AutoSize = true;
            this.labelFindUniquesAnd1stOccurencesSSRInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelFindUniquesAnd1stOccurencesSSRInfo.LabelType = ValriVia.AdxControls.LabelType.hlHint;
            this.labelFindUniquesAnd1stOccurencesSSRInfo.Location = new System.Drawing.Point(167, 294);
            this.labelFindUniquesAnd1stOccurencesSSRInfo.Name = "labelFindUniquesAnd1stOccurencesSSRInfo";
            this.labelFindUniquesAnd1stOccurencesSSRInfo.Size = new System.Drawing.Size(334, 15);
            this.labelFindUniquesAnd1stOccurencesSSRInfo.TabIndex = 18;
            this.labelFindUniquesAnd1stOccurencesSSRInfo.Text = "Find all unique values and the first occurences of the duplicates";
            this.labelFindUniquesAnd1stOccurencesSSRInfo.Click += new System.EventHandler(this.onLabelDescription_Clicked);
            // 
            // labelFindUniquesSSRInfo
            // 
            this.labelFindUniquesSSRInfo.AutoSize = true;
            this.labelFindUniquesSSRInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelFindUniquesSSRInfo.LabelType = ValriVia.AdxControls.LabelType.hlHint;
            this.labelFindUniquesSSRInfo.Location = new System.Drawing.Point(167, 246);
            this.labelFindUniquesSSRInfo.Name = "labelFindUniquesSSRInfo";
            this.labelFindUniquesSSRInfo.Size = new System.Drawing.Size(94, 15);
            this.labelFindUniquesSSRInfo.TabIndex = 17;
            this.labelFindUniquesSSRInfo.Text = "Find uniques only";
            this.labelFindUniquesSSRInfo.Click += new System.EventHandler(this.onLabelDescription_Clicked);
            // 
            // labelFindDuplicatesAnd1stOccurencesSSRInfo
            // 
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.AutoSize = true;
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.LabelType = ValriVia.AdxControls.LabelType.hlHint;
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.Location = new System.Drawing.Point(167, 198);
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.Name = "labelFindDuplicatesAnd1stOccurencesSSRInfo";
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.Size = new System.Drawing.Size(214, 15);
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.TabIndex = 16;
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.Text = "Find all duplicates including the first one";
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.Click += new System.EventHandler(this.onLabelDescription_Clicked);
            // 
            // labelFindDuplicatesSSRInfo
            // 
            this.labelFindDuplicatesSSRInfo.AutoSize = true;
            this.labelFindDuplicatesSSRInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelFindDuplicatesSSRInfo.LabelType = ValriVia.AdxControls.LabelType.hlHint;
            this.labelFindDuplicatesSSRInfo.Location = new System.Drawing.Point(167, 150);
            this.labelFindDuplicatesSSRInfo.Name = "labelFindDuplicatesSSRInfo";
            this.labelFindDuplicatesSSRInfo.Size = new System.Drawing.Size(201, 15);
            this.labelFindDuplicatesSSRInfo.TabIndex = 15;
            this.labelFindDuplicatesSSRInfo.Text = "Find duplicates except for the first one";
            this.labelFindDuplicatesSSRInfo.Click += new System.EventHandler(this.onLabelDescription_Clicked);
            // 
            // radioFindUniquesAnd1stOccurencesSSR
            // 
            this.radioFindUniquesAnd1stOccurencesSSR.AutoSize = true;
            this.radioFindUniquesAnd1stOccurencesSSR.Location = new System.Drawing.Point(149, 274);
            this.radioFindUniquesAnd1stOccurencesSSR.Name = "radioFindUniquesAnd1stOccurencesSSR";
            this.radioFindUniquesAnd1stOccurencesSSR.Size = new System.Drawing.Size(160, 19);
            this.radioFindUniquesAnd1stOccurencesSSR.TabIndex = 13;
            this.radioFindUniquesAnd1stOccurencesSSR.Text = "Uniques + 1st occurrences";
            this.radioFindUniquesAnd1stOccurencesSSR.UseDefaultStyle = true;
            this.radioFindUniquesAnd1stOccurencesSSR.CheckedChanged += new System.EventHandler(this.onRadioFind_CheckedChanged);
            // 
            // radioFindUniquesSSR
            // 
            this.radioFindUniquesSSR.AutoSize = true;
            this.radioFindUniquesSSR.Location = new System.Drawing.Point(149, 226);
            this.radioFindUniquesSSR.Name = "radioFindUniquesSSR";
            this.radioFindUniquesSSR.Size = new System.Drawing.Size(64, 19);
            this.radioFindUniquesSSR.TabIndex = 12;
            this.radioFindUniquesSSR.Text = "Uniques";
            this.radioFindUniquesSSR.UseDefaultStyle = true;
            this.radioFindUniquesSSR.CheckedChanged += new System.EventHandler(this.onRadioFind_CheckedChanged);
            // 
            // radioFindDuplicatesAnd1stOccurencesSSR
            // 
            this.radioFindDuplicatesAnd1stOccurencesSSR.AllowDrop = true;
            this.radioFindDuplicatesAnd1stOccurencesSSR.AutoSize = true;
            this.radioFindDuplicatesAnd1stOccurencesSSR.Location = new System.Drawing.Point(149, 178);
            this.radioFindDuplicatesAnd1stOccurencesSSR.Name = "radioFindDuplicatesAnd1stOccurencesSSR";
            this.radioFindDuplicatesAnd1stOccurencesSSR.Size = new System.Drawing.Size(172, 19);
            this.radioFindDuplicatesAnd1stOccurencesSSR.TabIndex = 11;
            this.radioFindDuplicatesAnd1stOccurencesSSR.Text = "Duplicates + 1st occurrences";
            this.radioFindDuplicatesAnd1stOccurencesSSR.UseDefaultStyle = true;
            this.radioFindDuplicatesAnd1stOccurencesSSR.CheckedChanged += new System.EventHandler(this.onRadioFind_CheckedChanged);
            // 
            // radioFindDuplicatesSSR
            // 
            this.radioFindDuplicatesSSR.AutoSize = true;
            this.radioFindDuplicatesSSR.Checked = true;
            this.radioFindDuplicatesSSR.Location = new System.Drawing.Point(149, 130);
            this.radioFindDuplicatesSSR.Name = "radioFindDuplicatesSSR";
            this.radioFindDuplicatesSSR.Size = new System.Drawing.Size(76, 19);
            this.radioFindDuplicatesSSR.TabIndex = 10;
            this.radioFindDuplicatesSSR.TabStop = true;
            this.radioFindDuplicatesSSR.Text = "Duplicates";
            this.radioFindDuplicatesSSR.UseDefaultStyle = true;
            this.radioFindDuplicatesSSR.CheckedChanged += new System.EventHandler(this.onRadioFind_CheckedChanged);
            // 
            // labelSelectDuplicateMode
            // 
            this.labelSelectDuplicateMode.AutoSize = true;
            this.labelSelectDuplicateMode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectDuplicateMode.LabelType = ValriVia.AdxControls.LabelType.hlLabel;
            this.labelSelectDuplicateMode.Location = new System.Drawing.Point(132, 108);
            this.labelSelectDuplicateMode.Name = "labelSelectDuplicateMode";
            this.labelSelectDuplicateMode.Size = new System.Drawing.Size(26, 15);
            this.labelSelectDuplicateMode.TabIndex = 14;
            this.labelSelectDuplicateMode.Text = "Find:";
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionText = "";
            this.wizardStepControl.CaptionToolTipVisible = false;
            this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
            this.wizardStepControl.Name = "wizardStepControl";
            this.wizardStepControl.PanelType = ValriVia.AdxControls.PanelType.prHeader;
            this.wizardStepControl.Size = new System.Drawing.Size(568, 28);
            this.wizardStepControl.StepText = "";
            this.wizardStepControl.TabIndex = 2;
            this.wizardStepControl.Text = null;
            // 
            // infoTipUniquesAndFirst
            // 
            this.infoTipUniquesAndFirst.AutoSize = true;
            this.infoTipUniquesAndFirst.BindControl = this.labelFindUniquesAnd1stOccurencesSSRInfo;
            this.infoTipUniquesAndFirst.InfoTipType = ValriVia.AdxControls.InfoTipType.itImage;
            this.infoTipUniquesAndFirst.Location = new System.Drawing.Point(505, 294);
            this.infoTipUniquesAndFirst.Name = "infoTipUniquesAndFirst";
            this.infoTipUniquesAndFirst.Size = new System.Drawing.Size(16, 16);
            this.infoTipUniquesAndFirst.SuperTipImage = global::ValriVia.XLDupRemover.AddinImages.duplicate_remover_uniques_1st_occur;
            this.infoTipUniquesAndFirst.TabIndex = 22;
            this.infoTipUniquesAndFirst.TabStop = false;
            // 
            // infoTipUniques
            // 
            this.infoTipUniques.AutoSize = true;
            this.infoTipUniques.BindControl = this.labelFindUniquesSSRInfo;
            this.infoTipUniques.InfoTipType = ValriVia.AdxControls.InfoTipType.itImage;
            this.infoTipUniques.Location = new System.Drawing.Point(265, 246);
            this.infoTipUniques.Name = "infoTipUniques";
            this.infoTipUniques.Size = new System.Drawing.Size(16, 16);
            this.infoTipUniques.SuperTipImage = global::ValriVia.XLDupRemover.AddinImages.duplicate_remover_uniques;
            this.infoTipUniques.TabIndex = 21;
            this.infoTipUniques.TabStop = false;
            // 
            // infoTipDuplicatesAndFirst
            // 
            this.infoTipDuplicatesAndFirst.AutoSize = true;
            this.infoTipDuplicatesAndFirst.BindControl = this.labelFindDuplicatesAnd1stOccurencesSSRInfo;
            this.infoTipDuplicatesAndFirst.InfoTipType = ValriVia.AdxControls.InfoTipType.itImage;
            this.infoTipDuplicatesAndFirst.Location = new System.Drawing.Point(385, 198);
            this.infoTipDuplicatesAndFirst.Name = "infoTipDuplicatesAndFirst";
            this.infoTipDuplicatesAndFirst.Size = new System.Drawing.Size(16, 16);
            this.infoTipDuplicatesAndFirst.SuperTipImage = global::ValriVia.XLDupRemover.AddinImages.duplicate_remover_dupl_1st_occur;
            this.infoTipDuplicatesAndFirst.TabIndex = 20;
            this.infoTipDuplicatesAndFirst.TabStop = false;
            // 
            // infoTipDuplicates
            // 
            this.infoTipDuplicates.AutoSize = true;
            this.infoTipDuplicates.BindControl = this.labelFindDuplicatesSSRInfo;
            this.infoTipDuplicates.InfoTipType = ValriVia.AdxControls.InfoTipType.itImage;
            this.infoTipDuplicates.Location = new System.Drawing.Point(372, 150);
            this.infoTipDuplicates.Name = "infoTipDuplicates";
            this.infoTipDuplicates.Size = new System.Drawing.Size(16, 16);
            this.infoTipDuplicates.SuperTipImage = global::ValriVia.XLDupRemover.AddinImages.duplicate_remover_dupl;
            this.infoTipDuplicates.TabIndex = 19;
            this.infoTipDuplicates.TabStop = false;
            // 
            // SelectDuplicateModeDRTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.infoTipUniquesAndFirst);
            this.Controls.Add(this.infoTipUniques);
            this.Controls.Add(this.infoTipDuplicatesAndFirst);
            this.Controls.Add(this.infoTipDuplicates);
            this.Controls.Add(this.labelFindUniquesAnd1stOccurencesSSRInfo);
            this.Controls.Add(this.labelFindUniquesSSRInfo);
            this.Controls.Add(this.labelFindDuplicatesAnd1stOccurencesSSRInfo);
            this.Controls.Add(this.labelFindDuplicatesSSRInfo);
            this.Controls.Add(this.radioFindUniquesAnd1stOccurencesSSR);
            this.Controls.Add(this.radioFindUniquesSSR);
            this.Controls.Add(this.radioFindDuplicatesAnd1stOccurencesSSR);
            this.Controls.Add(this.radioFindDuplicatesSSR);
            this.Controls.Add(this.labelSelectDuplicateMode);
            this.Controls.Add(this.wizardStepControl);
            this.Name = "SelectDuplicateModeDRTab";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
