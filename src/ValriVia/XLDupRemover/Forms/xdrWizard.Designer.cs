namespace ValriVia.XLDupRemover.Forms
{
    internal partial class xdrWizard : DevExpress.XtraEditors.XtraForm
    {
        private const int WM_ACTIVATEAPP = 28;
        private const int WorkbookImageIndex = 0;
        private const int WorksheetImageIndex = 1;
        private const int MAX_SHOWED_KEY_COLUMNS_COUNT = 10;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraTab.XtraTabControl pcMain;
        private DevExpress.XtraTab.XtraTabPage tsWelcome;
        private DevExpress.XtraTab.XtraTabPage tsSearchMode;
        private DevExpress.XtraEditors.PanelControl pnlCommand;
        private DevExpress.XtraEditors.SimpleButton btnStop;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraEditors.SimpleButton btnBack;
        private DevExpress.XtraEditors.SimpleButton btnFinish;
        private DevExpress.XtraTab.XtraTabPage tsSelectRangesCTR;
        private DevExpress.XtraTab.XtraTabPage tsSelectDuplicateModeSSR;
        private DevExpress.XtraTab.XtraTabPage tsSelectDuplicateModeCTR;
        private DevExpress.XtraTab.XtraTabPage tsKeyColumnsCTR;
        private DevExpress.XtraTab.XtraTabPage tsKeyColumnsSSR;
        private DevExpress.XtraTab.XtraTabPage tsActions;
        private DevExpress.XtraTab.XtraTabPage tsFinish;
        private DevExpress.XtraEditors.PanelControl WelcomeMainPanel;
        private DevExpress.XtraEditors.PanelControl FinishMainPanel;
        private DevExpress.XtraEditors.LabelControl lblFinishHeader;
        private DevExpress.XtraEditors.LabelControl WelcomeAddinInfoLabel;
        private System.Windows.Forms.LinkLabel lblHomePage;
        private DevExpress.XtraEditors.LabelControl WelcomeHomePageCaption;
        private DevExpress.XtraEditors.LabelControl WelcomeVersionCaption;
        private DevExpress.XtraEditors.LabelControl WelcomeSupportPageCaption;
        private DevExpress.XtraEditors.LabelControl WelcomeCopyrightLabel;
        private System.Windows.Forms.LinkLabel lblSupportPage;
        private DevExpress.XtraEditors.LabelControl lblVersion;
        private DevExpress.XtraEditors.LabelControl lblSelectDataRange;
        private DevExpress.XtraEditors.ButtonEdit edSourceRange;
        private DevExpress.XtraEditors.LabelControl lblSelectSecondRange;
        private DevExpress.XtraEditors.ButtonEdit edSecondRangeCTR;
        private DevExpress.XtraEditors.LabelControl SelectDuplicateModeSSRRadiobuttonsCaption;
        private DevExpress.XtraEditors.LabelControl SelectDuplicateModeCTRRadiobuttonsCaption;
        private DevExpress.XtraEditors.CheckEdit rbFindUniquesAnd1stOccurencesSSR;
        private DevExpress.XtraEditors.CheckEdit rbFindUniquesSSR;
        private DevExpress.XtraEditors.CheckEdit rbFindDuplicatesAnd1stOccurencesSSR;
        private DevExpress.XtraEditors.CheckEdit rbFindDuplicatesSSR;
        private DevExpress.XtraEditors.CheckEdit rbFindUniquesCTR;
        private DevExpress.XtraEditors.CheckEdit rbFindDuplicatesCTR;
        private DevExpress.XtraTreeList.TreeList tblKeyColumnsSSR;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CheckboxColumnSSR;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn NamesColumnSSR;
        private DevExpress.XtraTreeList.Columns.TreeListColumn FirstRangeRowContentSSR;
        private DevExpress.XtraEditors.LabelControl lblSelectedCountSSR;
        private DevExpress.XtraEditors.LabelControl SelectedCountSSRCaption;
        private DevExpress.XtraEditors.CheckEdit cbDataRangeHasHeaderSSR;
        private DevExpress.XtraEditors.CheckEdit cbIgnoreEmptyValuesSSR;
        private DevExpress.XtraEditors.CheckEdit cbSecondRangeHasHeaderCTR;
        private DevExpress.XtraEditors.CheckEdit cbIgnoreEmptyValuesCTR;
        private DevExpress.XtraEditors.CheckEdit cbFirstRangeHasHeaderCTR;
        private DevExpress.XtraEditors.LabelControl lblSelectedCountCTR;
        private DevExpress.XtraEditors.LabelControl SelectedCountCTRCaption;
        private DevExpress.XtraEditors.SimpleButton btnClearAllCTR;
        private DevExpress.XtraEditors.SimpleButton btnAutoDetectKeyColumnsCTR;
        private DevExpress.XtraTreeList.TreeList tblKeyColumnsCTR;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCheckboxColumnCTR;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFirstRangeColumnCTR;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFirstRangeRowContentCTR;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSecondRangeColumnCTR;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox secondRangeColumnsComboBox;
        private DevExpress.XtraEditors.GroupControl rgActionWarning;
        private DevExpress.XtraEditors.LabelControl lblActionWarningText;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.CheckEdit rbActDeleteDuplicates;
        private DevExpress.XtraEditors.CheckEdit rbActMoveDuplicates;
        private DevExpress.XtraEditors.CheckEdit rbActCopyDuplicates;
        private DevExpress.XtraEditors.CheckEdit rbActAddStatusColumn;
        private DevExpress.XtraEditors.CheckEdit rbActColorDuplicates;
        private DevExpress.XtraEditors.CheckEdit rbActSelectDuplicates;
        private DevExpress.XtraEditors.LabelControl ActionRadiobuttonsCaption;
        private DevExpress.XtraEditors.LabelControl lblFinishMessage;
        private DevExpress.XtraEditors.GroupControl gbCurrentSettings;
        private DevExpress.XtraEditors.LabelControl lblSingleRangeAction;
        private DevExpress.XtraEditors.LabelControl lblSingleRangeKeyColumns;
        private DevExpress.XtraEditors.LabelControl lblComparedColumns;
        private DevExpress.XtraTreeList.TreeList trSecondRange;
        private DevExpress.XtraTreeList.Columns.TreeListColumn sheetsTreeColumn;
        private DevExpress.XtraEditors.PanelControl pnlRegistrationInfo;
        private DevExpress.XtraEditors.LabelControl lblRegInfo4;
        private DevExpress.XtraEditors.LabelControl WelcomeLicenseNoCaption;
        private DevExpress.XtraEditors.LabelControl lblRegInfo2;
        private DevExpress.XtraEditors.LabelControl WelcomeLicensedToCaption;
        private DevExpress.XtraEditors.PanelControl pnlTrialInfo;
        private DevExpress.XtraEditors.SimpleButton WelcomeBuyNowButton;
        private DevExpress.XtraEditors.SimpleButton WelcomeEnterCodeButton;
        private DevExpress.XtraEditors.LabelControl WelcomeClickNextButtonLabel;
        private DevExpress.XtraEditors.LabelControl WelcomeTrialInfoLabel;
        private System.Windows.Forms.ImageList imlWorksheetsTree16x16;
        private DevExpress.XtraEditors.PanelControl pnlCopyEntriesSSR;
        private DevExpress.XtraEditors.ButtonEdit edCopyDestRange;
        private DevExpress.XtraEditors.CheckEdit rbCopyToExistingSheet;
        private DevExpress.XtraEditors.CheckEdit rbCopyToNewWorkbook;
        private DevExpress.XtraEditors.CheckEdit rbCopyToNewSheet;
        private DevExpress.XtraEditors.LabelControl CopyOptionsRadiobuttonsCaption;
        private DevExpress.XtraEditors.LabelControl AddinNameLabel;
        private DevExpress.XtraEditors.PanelControl StepNamesPanel;
        private DevExpress.XtraEditors.LabelControl FinishStepLabel;
        private DevExpress.XtraEditors.LabelControl ActionsStepLabel;
        private DevExpress.XtraEditors.LabelControl KeyColumnsStepLabel;
        private DevExpress.XtraEditors.LabelControl SelectDuplicateModeStepLabel;
        private DevExpress.XtraEditors.LabelControl SelectRangesCTRStepLabel;
        private DevExpress.XtraEditors.LabelControl SearchModeStepLabel;
        private DevExpress.XtraEditors.LabelControl WelcomeStepLabel;
        private DevExpress.XtraEditors.PanelControl CurrentStepIndicatorImagePanel;
        private System.Windows.Forms.PictureBox CurrentStepIndicatorImage;
        private System.Windows.Forms.Panel WelcomeTitlePanel;
        private System.Windows.Forms.PictureBox WelcomeTitleImage;
        private DevExpress.XtraEditors.LabelControl WelcomeTitleLabel;
        private System.Windows.Forms.Panel SearchModeTitlePanel;
        private System.Windows.Forms.PictureBox SearchModeTitleImage;
        private DevExpress.XtraEditors.LabelControl SearchModeTitleLabel;
        private DevExpress.XtraEditors.PanelControl AutoSelectTableTipPanel;
        private DevExpress.XtraEditors.LabelControl AutoSelectTableTipLabel;
        private System.Windows.Forms.PictureBox AutoSelectTableTipImage;
        private DevExpress.XtraEditors.PanelControl SearchModeMainPanel;
        private DevExpress.XtraEditors.PanelControl SelectRangesCTRMainPanel;
        private DevExpress.XtraEditors.PanelControl SelectDuplicateModeSSRMainPanel;
        private DevExpress.XtraEditors.PanelControl SelectDuplicateModeCTRMainPanel;
        private DevExpress.XtraEditors.PanelControl KeyColumnsCTRMainPanel;
        private DevExpress.XtraEditors.PanelControl KeyColumnsSSRMainPanel;
        private DevExpress.XtraEditors.PanelControl ActionsMainPanel;
        private System.Windows.Forms.Panel SelectRangesCTRTitlePanel;
        private DevExpress.XtraEditors.LabelControl SelectRangesCTRTitleLabel;
        private System.Windows.Forms.PictureBox SelectRangesCTRTitleImage;
        private System.Windows.Forms.Panel SelectDuplicateModeSSRTitlePanel;
        private DevExpress.XtraEditors.LabelControl SelectDuplicateModeSSRTitleLabel;
        private System.Windows.Forms.PictureBox SelectDuplicateModeSSRTitleImage;
        private System.Windows.Forms.Panel SelectDuplicateModeCTRTitlePanel;
        private DevExpress.XtraEditors.LabelControl SelectDuplicateModeCTRTitleLabel;
        private System.Windows.Forms.PictureBox SelectDuplicateModeCTRTitleImage;
        private System.Windows.Forms.Panel KeyColumnsCTRTitlePanel;
        private DevExpress.XtraEditors.LabelControl KeyColumnsCTRTitleLabel;
        private System.Windows.Forms.PictureBox KeyColumnsCTRTitleImage;
        private System.Windows.Forms.Panel KeyColumnsSSRTitlePanel;
        private DevExpress.XtraEditors.LabelControl KeyColumnsSSRTitleLabel;
        private System.Windows.Forms.PictureBox KeyColumnsSSRTitleImage;
        private System.Windows.Forms.Panel ActionsTitlePanel;
        private DevExpress.XtraEditors.LabelControl ActionsTitleLabel;
        private System.Windows.Forms.PictureBox ActionsTitleImage;
        private DevExpress.XtraEditors.PanelControl KeyColumnsSSRTablePanel;
        private DevExpress.XtraEditors.PanelControl KeyColumnsCTRTablePanel;
        private DevExpress.XtraEditors.PanelControl pnlActionProgress;
        private DevExpress.XtraEditors.LabelControl lblRowsCount;
        private DevExpress.XtraEditors.LabelControl lblRowsCountLabel;
        private DevExpress.XtraEditors.ProgressBarControl pbSearch;
        private DevExpress.XtraBars.StandaloneBarDockControl footerBarDockControl;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        public DevExpress.XtraBars.BarManager addinBarManager;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem btnAbout;
        private DevExpress.XtraBars.BarButtonItem btnHelp;
        private DevExpress.XtraBars.BarButtonItem btnSupport;
        private DevExpress.XtraBars.BarButtonItem btnOptions;
        private DevExpress.XtraBars.BarButtonItem btnReg;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraEditors.LabelControl lblFindDuplicatesSSRInfo;
        private DevExpress.XtraEditors.LabelControl lblFindUniquesAnd1stOccurencesSSRInfo;
        private DevExpress.XtraEditors.LabelControl lblFindUniquesSSRInfo;
        private DevExpress.XtraEditors.LabelControl lblFindDuplicatesAnd1stOccurencesSSRInfo;
        private DevExpress.XtraEditors.LabelControl lblFindUniquesCTRInfo;
        private DevExpress.XtraEditors.LabelControl lblFindDuplicatesCTRInfo;
        private DevExpress.XtraEditors.PanelControl pnlMainLeft;
        private System.Windows.Forms.Panel pnlNavigation;
        private DevExpress.XtraEditors.CheckEdit cbCreateBackupWorksheet;
        private DevExpress.XtraEditors.CheckEdit cbWarningCreateBackupWorksheet;
        private ValriVia.CustomEditors.ADXColorPickEdit edDuplicatesColor;
        private DevExpress.Utils.ToolTipController toolTipController1;

        private readonly xdrWizard.SameNameColumns sameNameColumns;
        private readonly System.Collections.Generic.Dictionary<DevExpress.XtraTab.XtraTabPage, System.Windows.Forms.Control> arrTabPageLabels;
        protected readonly ValriVia.XLDupRemover.Actions.ActionProcess ActionProcess;
        public readonly AppOptions Options;
        private System.EventHandler btnNextClickHandler;
        private System.EventHandler btnBackClickHandler;
        private System.EventHandler btnFinishClickHandler;
        private static xdrWizard activeForm;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit headerCheckEditSSR;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
