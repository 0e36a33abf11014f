using System;


using Excel = Microsoft.Office.Interop.Excel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using System.Drawing;
using Microsoft.Office.Core;
using System.Windows.Forms;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using System.Collections.Generic;
using XLDupRemover.Properties;
using Excelx = Microsoft.Office.Interop.Excel;
namespace XLDupRemover.Forms {
	public partial class xdrWizard: DevExpress.XtraEditors.XtraForm {
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XLDupRemover.Forms.xdrWizard));
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			this.sheetsTreeColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.pcMain = new DevExpress.XtraTab.XtraTabControl();
			this.tsWelcome = new DevExpress.XtraTab.XtraTabPage();
			this.WelcomeMainPanel = new DevExpress.XtraEditors.PanelControl();
			this.lblVersion = new DevExpress.XtraEditors.LabelControl();
			this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
			this.lblCopyright = new DevExpress.XtraEditors.LabelControl();
			this.lblSupportPage = new System.Windows.Forms.LinkLabel();
			this.lblHomePage = new System.Windows.Forms.LinkLabel();
			this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
			this.pnlRegistrationInfo = new DevExpress.XtraEditors.PanelControl();
			this.lblRegInfo4 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl36 = new DevExpress.XtraEditors.LabelControl();
			this.lblRegInfo2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl33 = new DevExpress.XtraEditors.LabelControl();
			this.pnlTrialInfo = new DevExpress.XtraEditors.PanelControl();
			this.lblClickNextButton = new DevExpress.XtraEditors.LabelControl();
			this.lblTrialInfo = new DevExpress.XtraEditors.LabelControl();
			this.btnEnterCode = new DevExpress.XtraEditors.SimpleButton();
			this.btnBuyNow = new DevExpress.XtraEditors.SimpleButton();
			this.WelcomeTitlePanel = new System.Windows.Forms.Panel();
			this.WelcomeTitleImage = new System.Windows.Forms.PictureBox();
			this.WelcomeTitleLabel = new DevExpress.XtraEditors.LabelControl();
			this.tsSearchMode = new DevExpress.XtraTab.XtraTabPage();
			this.SearchModeMainPanel = new DevExpress.XtraEditors.PanelControl();
			this.AutoSelectTableTipPanel = new DevExpress.XtraEditors.PanelControl();
			this.AutoSelectTableTipLabel = new DevExpress.XtraEditors.LabelControl();
			this.AutoSelectTableTipImage = new System.Windows.Forms.PictureBox();
			this.rbSearchCompareTwoLists = new DevExpress.XtraEditors.CheckEdit();
			this.rbSearchSingleRange = new DevExpress.XtraEditors.CheckEdit();
			this.edSourceRange = new DevExpress.XtraEditors.ButtonEdit();
			this.lblSelectDataRange = new DevExpress.XtraEditors.LabelControl();
			this.lblSelectSearchMode = new DevExpress.XtraEditors.LabelControl();
			this.SearchModeTitlePanel = new System.Windows.Forms.Panel();
			this.SearchModeTitleLabel = new DevExpress.XtraEditors.LabelControl();
			this.SearchModeTitleImage = new System.Windows.Forms.PictureBox();
			this.tsSelectRangesCTR = new DevExpress.XtraTab.XtraTabPage();
			this.SelectRangesCTRMainPanel = new DevExpress.XtraEditors.PanelControl();
			this.trSecondRange = new DevExpress.XtraTreeList.TreeList();
			this.imlWorksheetsTree16x16 = new System.Windows.Forms.ImageList(this.components);
			this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
			this.edSecondRangeCTR = new DevExpress.XtraEditors.ButtonEdit();
			this.SelectRangesCTRTitlePanel = new System.Windows.Forms.Panel();
			this.SelectRangesCTRTitleLabel = new DevExpress.XtraEditors.LabelControl();
			this.SelectRangesCTRTitleImage = new System.Windows.Forms.PictureBox();
			this.tsSelectDuplicateModeSSR = new DevExpress.XtraTab.XtraTabPage();
			this.SelectDuplicateModeSSRMainPanel = new DevExpress.XtraEditors.PanelControl();
			this.lblFindUniquesAnd1stOccurencesSSRInfo = new DevExpress.XtraEditors.LabelControl();
			this.lblFindUniquesSSRInfo = new DevExpress.XtraEditors.LabelControl();
			this.lblFindDuplicatesAnd1stOccurencesSSRInfo = new DevExpress.XtraEditors.LabelControl();
			this.lblFindDuplicatesSSRInfo = new DevExpress.XtraEditors.LabelControl();
			this.rbFindUniquesAnd1stOccurencesSSR = new DevExpress.XtraEditors.CheckEdit();
			this.rbFindUniquesSSR = new DevExpress.XtraEditors.CheckEdit();
			this.rbFindDuplicatesAnd1stOccurencesSSR = new DevExpress.XtraEditors.CheckEdit();
			this.rbFindDuplicatesSSR = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
			this.SelectDuplicateModeSSRTitlePanel = new System.Windows.Forms.Panel();
			this.SelectDuplicateModeSSRTitleLabel = new DevExpress.XtraEditors.LabelControl();
			this.SelectDuplicateModeSSRTitleImage = new System.Windows.Forms.PictureBox();
			this.tsSelectDuplicateModeCTR = new DevExpress.XtraTab.XtraTabPage();
			this.SelectDuplicateModeCTRMainPanel = new DevExpress.XtraEditors.PanelControl();
			this.lblFindUniquesCTRInfo = new DevExpress.XtraEditors.LabelControl();
			this.lblFindDuplicatesCTRInfo = new DevExpress.XtraEditors.LabelControl();
			this.rbFindUniquesCTR = new DevExpress.XtraEditors.CheckEdit();
			this.rbFindDuplicatesCTR = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
			this.SelectDuplicateModeCTRTitlePanel = new System.Windows.Forms.Panel();
			this.SelectDuplicateModeCTRTitleLabel = new DevExpress.XtraEditors.LabelControl();
			this.SelectDuplicateModeCTRTitleImage = new System.Windows.Forms.PictureBox();
			this.tsKeyColumnsCTR = new DevExpress.XtraTab.XtraTabPage();
			this.KeyColumnsCTRMainPanel = new DevExpress.XtraEditors.PanelControl();
			this.KeyColumnsCTRTablePanel = new DevExpress.XtraEditors.PanelControl();
			this.tblKeyColumnsCTR = new DevExpress.XtraTreeList.TreeList();
			this.colCheckboxColumnCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.colFirstRangeColumnCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colFirstRangeRowContentCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colSecondRangeColumnCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.secondRangeColumnsComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.cbSecondRangeHasHeaderCTR = new DevExpress.XtraEditors.CheckEdit();
			this.cbIgnoreEmptyValuesCTR = new DevExpress.XtraEditors.CheckEdit();
			this.cbIgnoreExtraSpacesCTR = new DevExpress.XtraEditors.CheckEdit();
			this.cbFirstRangeHasHeaderCTR = new DevExpress.XtraEditors.CheckEdit();
			this.lblSelectedCountCTR = new DevExpress.XtraEditors.LabelControl();
			this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
			this.lblTotalCountCTR = new DevExpress.XtraEditors.LabelControl();
			this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
			this.btnClearAllCTR = new DevExpress.XtraEditors.SimpleButton();
			this.btnSelectAllCTR = new DevExpress.XtraEditors.SimpleButton();
			this.KeyColumnsCTRTitlePanel = new System.Windows.Forms.Panel();
			this.KeyColumnsCTRTitleLabel = new DevExpress.XtraEditors.LabelControl();
			this.KeyColumnsCTRTitleImage = new System.Windows.Forms.PictureBox();
			this.tsKeyColumnsSSR = new DevExpress.XtraTab.XtraTabPage();
			this.KeyColumnsSSRMainPanel = new DevExpress.XtraEditors.PanelControl();
			this.KeyColumnsSSRTablePanel = new DevExpress.XtraEditors.PanelControl();
			this.tblKeyColumnsSSR = new DevExpress.XtraTreeList.TreeList();
			this.CheckboxColumnSSR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.NamesColumnSSR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.FirstRangeRowContentSSR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.cbIgnoreEmptyValuesSSR = new DevExpress.XtraEditors.CheckEdit();
			this.cbIgnoreExtraSpacesSSR = new DevExpress.XtraEditors.CheckEdit();
			this.cbDataRangeHasHeaderSSR = new DevExpress.XtraEditors.CheckEdit();
			this.lblSelectedCountSSR = new DevExpress.XtraEditors.LabelControl();
			this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
			this.lblTotalCountSSR = new DevExpress.XtraEditors.LabelControl();
			this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
			this.btnClearAllSSR = new DevExpress.XtraEditors.SimpleButton();
			this.btnSelectAllSSR = new DevExpress.XtraEditors.SimpleButton();
			this.KeyColumnsSSRTitlePanel = new System.Windows.Forms.Panel();
			this.KeyColumnsSSRTitleLabel = new DevExpress.XtraEditors.LabelControl();
			this.KeyColumnsSSRTitleImage = new System.Windows.Forms.PictureBox();
			this.tsActions = new DevExpress.XtraTab.XtraTabPage();
			this.ActionsMainPanel = new DevExpress.XtraEditors.PanelControl();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.cmbDuplicatesColor = new DevExpress.XtraEditors.ComboBoxEdit();
			this.rbActDeleteDuplicates = new DevExpress.XtraEditors.CheckEdit();
			this.rbActMoveDuplicates = new DevExpress.XtraEditors.CheckEdit();
			this.rbActCopyDuplicates = new DevExpress.XtraEditors.CheckEdit();
			this.rbActAddStatusColumn = new DevExpress.XtraEditors.CheckEdit();
			this.rbActColorDuplicates = new DevExpress.XtraEditors.CheckEdit();
			this.rbActSelectDuplicates = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl32 = new DevExpress.XtraEditors.LabelControl();
			this.rgActionWarning = new DevExpress.XtraEditors.GroupControl();
			this.lblActionWarningText = new DevExpress.XtraEditors.LabelControl();
			this.pnlCopyEntriesSSR = new DevExpress.XtraEditors.PanelControl();
			this.edCopyDestRange = new DevExpress.XtraEditors.ButtonEdit();
			this.rbCopyToExistingSheet = new DevExpress.XtraEditors.CheckEdit();
			this.rbCopyToNewWorkbook = new DevExpress.XtraEditors.CheckEdit();
			this.rbCopyToNewSheet = new DevExpress.XtraEditors.CheckEdit();
			this.lblCopyOptions = new DevExpress.XtraEditors.LabelControl();
			this.ActionsTitlePanel = new System.Windows.Forms.Panel();
			this.ActionsTitleLabel = new DevExpress.XtraEditors.LabelControl();
			this.ActionsTitleImage = new System.Windows.Forms.PictureBox();
			this.tsFinish = new DevExpress.XtraTab.XtraTabPage();
			this.FinishMainPanel = new DevExpress.XtraEditors.PanelControl();
			this.pnlActionProgress = new DevExpress.XtraEditors.PanelControl();
			this.lblRowsCount = new DevExpress.XtraEditors.LabelControl();
			this.lblRowsCountLabel = new DevExpress.XtraEditors.LabelControl();
			this.pbSearch = new DevExpress.XtraEditors.ProgressBarControl();
			this.gbCurrentSettings = new DevExpress.XtraEditors.GroupControl();
			this.labelControl34 = new DevExpress.XtraEditors.LabelControl();
			this.lblSingleRangeKeyColumns = new DevExpress.XtraEditors.LabelControl();
			this.lblSingleRangeAction = new DevExpress.XtraEditors.LabelControl();
			this.lblFinishMessage = new DevExpress.XtraEditors.LabelControl();
			this.lblFinishHeader = new DevExpress.XtraEditors.LabelControl();
			this.pnlCommand = new DevExpress.XtraEditors.PanelControl();
			this.footerBarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl();
			this.btnBack = new DevExpress.XtraEditors.SimpleButton();
			this.btnStop = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnNext = new DevExpress.XtraEditors.SimpleButton();
			this.btnFinish = new DevExpress.XtraEditors.SimpleButton();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.addinBarManager = new DevExpress.XtraBars.BarManager(this.components);
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.btnAbout = new DevExpress.XtraBars.BarButtonItem();
			this.btnHelp = new DevExpress.XtraBars.BarButtonItem();
			this.btnSupport = new DevExpress.XtraBars.BarButtonItem();
			this.btnOptions = new DevExpress.XtraBars.BarButtonItem();
			this.btnReg = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
			this.AddinNameLabel = new DevExpress.XtraEditors.LabelControl();
			this.StepNamesPanel = new DevExpress.XtraEditors.PanelControl();
			this.FinishStepLabel = new DevExpress.XtraEditors.LabelControl();
			this.ActionsStepLabel = new DevExpress.XtraEditors.LabelControl();
			this.KeyColumnsStepLabel = new DevExpress.XtraEditors.LabelControl();
			this.SelectDuplicateModeStepLabel = new DevExpress.XtraEditors.LabelControl();
			this.SelectRangesCTRStepLabel = new DevExpress.XtraEditors.LabelControl();
			this.SearchModeStepLabel = new DevExpress.XtraEditors.LabelControl();
			this.WelcomeStepLabel = new DevExpress.XtraEditors.LabelControl();
			this.CurrentStepIndicatorImagePanel = new DevExpress.XtraEditors.PanelControl();
			this.CurrentStepIndicatorImage = new System.Windows.Forms.PictureBox();
			this.FacebookLikeUsBanner = new ValriVia.Templates.bnrFacebook();
			((System.ComponentModel.ISupportInitialize)(this.pcMain)).BeginInit();
			this.pcMain.SuspendLayout();
			this.tsWelcome.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.WelcomeMainPanel)).BeginInit();
			this.WelcomeMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlRegistrationInfo)).BeginInit();
			this.pnlRegistrationInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlTrialInfo)).BeginInit();
			this.pnlTrialInfo.SuspendLayout();
			this.WelcomeTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.WelcomeTitleImage)).BeginInit();
			this.tsSearchMode.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SearchModeMainPanel)).BeginInit();
			this.SearchModeMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipPanel)).BeginInit();
			this.AutoSelectTableTipPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbSearchCompareTwoLists.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbSearchSingleRange.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edSourceRange.Properties)).BeginInit();
			this.SearchModeTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SearchModeTitleImage)).BeginInit();
			this.tsSelectRangesCTR.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SelectRangesCTRMainPanel)).BeginInit();
			this.SelectRangesCTRMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trSecondRange)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edSecondRangeCTR.Properties)).BeginInit();
			this.SelectRangesCTRTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SelectRangesCTRTitleImage)).BeginInit();
			this.tsSelectDuplicateModeSSR.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SelectDuplicateModeSSRMainPanel)).BeginInit();
			this.SelectDuplicateModeSSRMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbFindUniquesAnd1stOccurencesSSR.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbFindUniquesSSR.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbFindDuplicatesAnd1stOccurencesSSR.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbFindDuplicatesSSR.Properties)).BeginInit();
			this.SelectDuplicateModeSSRTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SelectDuplicateModeSSRTitleImage)).BeginInit();
			this.tsSelectDuplicateModeCTR.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SelectDuplicateModeCTRMainPanel)).BeginInit();
			this.SelectDuplicateModeCTRMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbFindUniquesCTR.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbFindDuplicatesCTR.Properties)).BeginInit();
			this.SelectDuplicateModeCTRTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SelectDuplicateModeCTRTitleImage)).BeginInit();
			this.tsKeyColumnsCTR.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.KeyColumnsCTRMainPanel)).BeginInit();
			this.KeyColumnsCTRMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.KeyColumnsCTRTablePanel)).BeginInit();
			this.KeyColumnsCTRTablePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tblKeyColumnsCTR)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.secondRangeColumnsComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSecondRangeHasHeaderCTR.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIgnoreEmptyValuesCTR.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIgnoreExtraSpacesCTR.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFirstRangeHasHeaderCTR.Properties)).BeginInit();
			this.KeyColumnsCTRTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.KeyColumnsCTRTitleImage)).BeginInit();
			this.tsKeyColumnsSSR.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.KeyColumnsSSRMainPanel)).BeginInit();
			this.KeyColumnsSSRMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.KeyColumnsSSRTablePanel)).BeginInit();
			this.KeyColumnsSSRTablePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tblKeyColumnsSSR)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIgnoreEmptyValuesSSR.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIgnoreExtraSpacesSSR.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDataRangeHasHeaderSSR.Properties)).BeginInit();
			this.KeyColumnsSSRTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.KeyColumnsSSRTitleImage)).BeginInit();
			this.tsActions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ActionsMainPanel)).BeginInit();
			this.ActionsMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbDuplicatesColor.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbActDeleteDuplicates.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbActMoveDuplicates.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbActCopyDuplicates.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbActAddStatusColumn.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbActColorDuplicates.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbActSelectDuplicates.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgActionWarning)).BeginInit();
			this.rgActionWarning.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlCopyEntriesSSR)).BeginInit();
			this.pnlCopyEntriesSSR.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edCopyDestRange.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbCopyToExistingSheet.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbCopyToNewWorkbook.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbCopyToNewSheet.Properties)).BeginInit();
			this.ActionsTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ActionsTitleImage)).BeginInit();
			this.tsFinish.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FinishMainPanel)).BeginInit();
			this.FinishMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlActionProgress)).BeginInit();
			this.pnlActionProgress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCurrentSettings)).BeginInit();
			this.gbCurrentSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlCommand)).BeginInit();
			this.pnlCommand.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.addinBarManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.StepNamesPanel)).BeginInit();
			this.StepNamesPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImagePanel)).BeginInit();
			this.CurrentStepIndicatorImagePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImage)).BeginInit();
			this.SuspendLayout();
			// 
			// sheetsTreeColumn
			// 
			this.sheetsTreeColumn.Caption = "Select worksheet";
			this.sheetsTreeColumn.FieldName = "treeListColumn2";
			this.sheetsTreeColumn.MinWidth = 55;
			this.sheetsTreeColumn.Name = "sheetsTreeColumn";
			this.sheetsTreeColumn.OptionsColumn.AllowMove = false;
			this.sheetsTreeColumn.OptionsColumn.AllowSort = false;
			this.sheetsTreeColumn.OptionsColumn.ReadOnly = true;
			this.sheetsTreeColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
			this.sheetsTreeColumn.Visible = true;
			this.sheetsTreeColumn.VisibleIndex = 0;
			this.sheetsTreeColumn.Width = 93;
			// 
			// pcMain
			// 
			this.pcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pcMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pcMain.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pcMain.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Left;
			this.pcMain.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Vertical;
			this.pcMain.Location = new System.Drawing.Point(160, 9);
			this.pcMain.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.pcMain.LookAndFeel.UseDefaultLookAndFeel = false;
			this.pcMain.MultiLine = DevExpress.Utils.DefaultBoolean.False;
			this.pcMain.Name = "pcMain";
			this.pcMain.SelectedTabPage = this.tsWelcome;
			this.pcMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
			this.pcMain.Size = new System.Drawing.Size(427, 367);
			this.pcMain.TabIndex = 0;
			this.pcMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tsWelcome,
            this.tsSearchMode,
            this.tsSelectRangesCTR,
            this.tsSelectDuplicateModeSSR,
            this.tsSelectDuplicateModeCTR,
            this.tsKeyColumnsCTR,
            this.tsKeyColumnsSSR,
            this.tsActions,
            this.tsFinish});
			this.pcMain.Selected += new DevExpress.XtraTab.TabPageEventHandler(this.pcMain_Selected);
			this.pcMain.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.pcMain_SelectedPageChanging);
			this.pcMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.pcMain_SelectedPageChanged);
			// 
			// tsWelcome
			// 
			this.tsWelcome.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Window;
			this.tsWelcome.Appearance.PageClient.Options.UseBackColor = true;
			this.tsWelcome.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tsWelcome.Controls.Add(this.WelcomeMainPanel);
			this.tsWelcome.Controls.Add(this.WelcomeTitlePanel);
			this.tsWelcome.Name = "tsWelcome";
			this.tsWelcome.Size = new System.Drawing.Size(427, 367);
			this.tsWelcome.Text = "Welcome";
			// 
			// WelcomeMainPanel
			// 
			this.WelcomeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.WelcomeMainPanel.Controls.Add(this.lblVersion);
			this.WelcomeMainPanel.Controls.Add(this.labelControl21);
			this.WelcomeMainPanel.Controls.Add(this.labelControl20);
			this.WelcomeMainPanel.Controls.Add(this.labelControl19);
			this.WelcomeMainPanel.Controls.Add(this.lblCopyright);
			this.WelcomeMainPanel.Controls.Add(this.lblSupportPage);
			this.WelcomeMainPanel.Controls.Add(this.lblHomePage);
			this.WelcomeMainPanel.Controls.Add(this.labelControl17);
			this.WelcomeMainPanel.Controls.Add(this.pnlRegistrationInfo);
			this.WelcomeMainPanel.Controls.Add(this.pnlTrialInfo);
			this.WelcomeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WelcomeMainPanel.Location = new System.Drawing.Point(0, 60);
			this.WelcomeMainPanel.Name = "WelcomeMainPanel";
			this.WelcomeMainPanel.Size = new System.Drawing.Size(427, 307);
			this.WelcomeMainPanel.TabIndex = 1;
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(80, 281);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(16, 13);
			this.lblVersion.TabIndex = 8;
			this.lblVersion.Text = "3.0";
			// 
			// labelControl21
			// 
			this.labelControl21.Location = new System.Drawing.Point(16, 246);
			this.labelControl21.Name = "labelControl21";
			this.labelControl21.Size = new System.Drawing.Size(55, 13);
			this.labelControl21.TabIndex = 7;
			this.labelControl21.Text = "Homepage:";
			// 
			// labelControl20
			// 
			this.labelControl20.Location = new System.Drawing.Point(16, 281);
			this.labelControl20.Name = "labelControl20";
			this.labelControl20.Size = new System.Drawing.Size(39, 13);
			this.labelControl20.TabIndex = 6;
			this.labelControl20.Text = "Version:";
			// 
			// labelControl19
			// 
			this.labelControl19.Location = new System.Drawing.Point(16, 263);
			this.labelControl19.Name = "labelControl19";
			this.labelControl19.Size = new System.Drawing.Size(42, 13);
			this.labelControl19.TabIndex = 5;
			this.labelControl19.Text = "Support:";
			// 
			// lblCopyright
			// 
			this.lblCopyright.Location = new System.Drawing.Point(16, 229);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(210, 13);
			this.lblCopyright.TabIndex = 4;
			this.lblCopyright.Text = "Copyright © 2002 - {0} Ixnenex";
			// 
			// lblSupportPage
			// 
			this.lblSupportPage.AutoSize = true;
			this.lblSupportPage.BackColor = System.Drawing.Color.Transparent;
			this.lblSupportPage.Location = new System.Drawing.Point(77, 263);
			this.lblSupportPage.Name = "lblSupportPage";
			this.lblSupportPage.Size = new System.Drawing.Size(172, 13);
			this.lblSupportPage.TabIndex = 3;
			this.lblSupportPage.TabStop = true;
			this.lblSupportPage.Text = "http://www.ixnenex.example/support/";
			this.lblSupportPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHomePage_LinkClicked);
			// 
			// lblHomePage
			// 
			this.lblHomePage.AutoSize = true;
			this.lblHomePage.BackColor = System.Drawing.Color.Transparent;
			this.lblHomePage.Location = new System.Drawing.Point(77, 246);
			this.lblHomePage.Name = "lblHomePage";
			this.lblHomePage.Size = new System.Drawing.Size(127, 13);
			this.lblHomePage.TabIndex = 2;
			this.lblHomePage.TabStop = true;
			this.lblHomePage.Text = "http://www.ixnenex.example";
			this.lblHomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHomePage_LinkClicked);
			// 
			// labelControl17
			// 
			this.labelControl17.Appearance.Options.UseTextOptions = true;
			this.labelControl17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.labelControl17.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.labelControl17.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.labelControl17.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl17.Location = new System.Drawing.Point(16, 9);
			this.labelControl17.Name = "labelControl17";
			this.labelControl17.Size = new System.Drawing.Size(396, 120);
			this.labelControl17.TabIndex = 1;
			this.labelControl17.Text = resources.GetString("labelControl17.Text");
			// 
			// pnlRegistrationInfo
			// 
			this.pnlRegistrationInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlRegistrationInfo.Controls.Add(this.lblRegInfo4);
			this.pnlRegistrationInfo.Controls.Add(this.labelControl36);
			this.pnlRegistrationInfo.Controls.Add(this.lblRegInfo2);
			this.pnlRegistrationInfo.Controls.Add(this.labelControl33);
			this.pnlRegistrationInfo.Location = new System.Drawing.Point(0, 132);
			this.pnlRegistrationInfo.Name = "pnlRegistrationInfo";
			this.pnlRegistrationInfo.Size = new System.Drawing.Size(319, 90);
			this.pnlRegistrationInfo.TabIndex = 9;
			this.pnlRegistrationInfo.Visible = false;
			// 
			// lblRegInfo4
			// 
			this.lblRegInfo4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblRegInfo4.Appearance.Options.UseFont = true;
			this.lblRegInfo4.Appearance.Options.UseTextOptions = true;
			this.lblRegInfo4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblRegInfo4.Location = new System.Drawing.Point(16, 66);
			this.lblRegInfo4.Name = "lblRegInfo4";
			this.lblRegInfo4.Size = new System.Drawing.Size(91, 13);
			this.lblRegInfo4.TabIndex = 3;
			this.lblRegInfo4.Text = "0000000000000";
			// 
			// labelControl36
			// 
			this.labelControl36.Location = new System.Drawing.Point(16, 50);
			this.labelControl36.Name = "labelControl36";
			this.labelControl36.Size = new System.Drawing.Size(50, 13);
			this.labelControl36.TabIndex = 2;
			this.labelControl36.Text = "License #:";
			// 
			// lblRegInfo2
			// 
			this.lblRegInfo2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblRegInfo2.Appearance.Options.UseFont = true;
			this.lblRegInfo2.Appearance.Options.UseTextOptions = true;
			this.lblRegInfo2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblRegInfo2.Location = new System.Drawing.Point(16, 26);
			this.lblRegInfo2.Name = "lblRegInfo2";
			this.lblRegInfo2.Size = new System.Drawing.Size(84, 13);
			this.lblRegInfo2.TabIndex = 1;
			this.lblRegInfo2.Text = "UNREGISTERED";
			// 
			// labelControl33
			// 
			this.labelControl33.Location = new System.Drawing.Point(16, 10);
			this.labelControl33.Name = "labelControl33";
			this.labelControl33.Size = new System.Drawing.Size(127, 13);
			this.labelControl33.TabIndex = 0;
			this.labelControl33.Text = "This product is licensed to:";
			// 
			// pnlTrialInfo
			// 
			this.pnlTrialInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlTrialInfo.Controls.Add(this.lblClickNextButton);
			this.pnlTrialInfo.Controls.Add(this.lblTrialInfo);
			this.pnlTrialInfo.Controls.Add(this.btnEnterCode);
			this.pnlTrialInfo.Controls.Add(this.btnBuyNow);
			this.pnlTrialInfo.Location = new System.Drawing.Point(0, 132);
			this.pnlTrialInfo.Name = "pnlTrialInfo";
			this.pnlTrialInfo.Size = new System.Drawing.Size(319, 90);
			this.pnlTrialInfo.TabIndex = 10;
			this.pnlTrialInfo.Visible = false;
			// 
			// lblClickNextButton
			// 
			this.lblClickNextButton.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblClickNextButton.Appearance.Options.UseFont = true;
			this.lblClickNextButton.Location = new System.Drawing.Point(16, 38);
			this.lblClickNextButton.Name = "lblClickNextButton";
			this.lblClickNextButton.Size = new System.Drawing.Size(193, 13);
			this.lblClickNextButton.TabIndex = 3;
			this.lblClickNextButton.Text = "Click on the \"Next\" button to start";
			// 
			// lblTrialInfo
			// 
			this.lblTrialInfo.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
			this.lblTrialInfo.Appearance.Options.UseFont = true;
			this.lblTrialInfo.Location = new System.Drawing.Point(16, 17);
			this.lblTrialInfo.Name = "lblTrialInfo";
			this.lblTrialInfo.Size = new System.Drawing.Size(228, 16);
			this.lblTrialInfo.TabIndex = 2;
			this.lblTrialInfo.Text = "Fully Functional trial version: X days left";
			// 
			// btnEnterCode
			// 
			this.btnEnterCode.Location = new System.Drawing.Point(165, 62);
			this.btnEnterCode.Name = "btnEnterCode";
			this.btnEnterCode.Size = new System.Drawing.Size(120, 25);
			this.btnEnterCode.TabIndex = 1;
			this.btnEnterCode.Text = "Acti&vate the add-in...";
			this.btnEnterCode.Click += new System.EventHandler(this.btnEnterCode_Click);
			// 
			// btnBuyNow
			// 
			this.btnBuyNow.Location = new System.Drawing.Point(16, 62);
			this.btnBuyNow.Name = "btnBuyNow";
			this.btnBuyNow.Size = new System.Drawing.Size(120, 25);
			this.btnBuyNow.TabIndex = 0;
			this.btnBuyNow.Text = "&Buy now";
			this.btnBuyNow.Click += new System.EventHandler(this.btnBuyNow_Click);
			// 
			// WelcomeTitlePanel
			// 
			this.WelcomeTitlePanel.BackgroundImage = global::XLDupRemover.Properties.Resources.header_bg;
			this.WelcomeTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.WelcomeTitlePanel.Controls.Add(this.WelcomeTitleImage);
			this.WelcomeTitlePanel.Controls.Add(this.WelcomeTitleLabel);
			this.WelcomeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.WelcomeTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.WelcomeTitlePanel.Name = "WelcomeTitlePanel";
			this.WelcomeTitlePanel.Size = new System.Drawing.Size(427, 60);
			this.WelcomeTitlePanel.TabIndex = 7;
			// 
			// WelcomeTitleImage
			// 
			this.WelcomeTitleImage.BackColor = System.Drawing.Color.Transparent;
			this.WelcomeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
			this.WelcomeTitleImage.Image = global::XLDupRemover.Properties.Resources.dre_32_wiz;
			this.WelcomeTitleImage.Location = new System.Drawing.Point(367, 0);
			this.WelcomeTitleImage.Margin = new System.Windows.Forms.Padding(0);
			this.WelcomeTitleImage.Name = "WelcomeTitleImage";
			this.WelcomeTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
			this.WelcomeTitleImage.Size = new System.Drawing.Size(60, 60);
			this.WelcomeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.WelcomeTitleImage.TabIndex = 4;
			this.WelcomeTitleImage.TabStop = false;
			// 
			// WelcomeTitleLabel
			// 
			this.WelcomeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.WelcomeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.WelcomeTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
			this.WelcomeTitleLabel.Appearance.Options.UseBackColor = true;
			this.WelcomeTitleLabel.Appearance.Options.UseFont = true;
			this.WelcomeTitleLabel.Appearance.Options.UseTextOptions = true;
			this.WelcomeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.WelcomeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.WelcomeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.WelcomeTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.WelcomeTitleLabel.Name = "WelcomeTitleLabel";
			this.WelcomeTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
			this.WelcomeTitleLabel.Size = new System.Drawing.Size(367, 60);
			this.WelcomeTitleLabel.TabIndex = 1;
			this.WelcomeTitleLabel.Text = "Duplicate Remover for Excel";
			// 
			// tsSearchMode
			// 
			this.tsSearchMode.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tsSearchMode.Controls.Add(this.SearchModeMainPanel);
			this.tsSearchMode.Controls.Add(this.SearchModeTitlePanel);
			this.tsSearchMode.Name = "tsSearchMode";
			this.tsSearchMode.Size = new System.Drawing.Size(427, 367);
			this.tsSearchMode.Text = "Step 1";
			// 
			// SearchModeMainPanel
			// 
			this.SearchModeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.SearchModeMainPanel.Controls.Add(this.AutoSelectTableTipPanel);
			this.SearchModeMainPanel.Controls.Add(this.rbSearchCompareTwoLists);
			this.SearchModeMainPanel.Controls.Add(this.rbSearchSingleRange);
			this.SearchModeMainPanel.Controls.Add(this.edSourceRange);
			this.SearchModeMainPanel.Controls.Add(this.lblSelectDataRange);
			this.SearchModeMainPanel.Controls.Add(this.lblSelectSearchMode);
			this.SearchModeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SearchModeMainPanel.Location = new System.Drawing.Point(0, 60);
			this.SearchModeMainPanel.Name = "SearchModeMainPanel";
			this.SearchModeMainPanel.Size = new System.Drawing.Size(427, 307);
			this.SearchModeMainPanel.TabIndex = 9;
			// 
			// AutoSelectTableTipPanel
			// 
			this.AutoSelectTableTipPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.AutoSelectTableTipPanel.Appearance.Options.UseBackColor = true;
			this.AutoSelectTableTipPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.AutoSelectTableTipPanel.Controls.Add(this.AutoSelectTableTipLabel);
			this.AutoSelectTableTipPanel.Controls.Add(this.AutoSelectTableTipImage);
			this.AutoSelectTableTipPanel.Location = new System.Drawing.Point(78, 204);
			this.AutoSelectTableTipPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.AutoSelectTableTipPanel.LookAndFeel.UseDefaultLookAndFeel = false;
			this.AutoSelectTableTipPanel.Name = "AutoSelectTableTipPanel";
			this.AutoSelectTableTipPanel.Size = new System.Drawing.Size(270, 52);
			this.AutoSelectTableTipPanel.TabIndex = 7;
			this.AutoSelectTableTipPanel.Visible = false;
			// 
			// AutoSelectTableTipLabel
			// 
			this.AutoSelectTableTipLabel.AllowHtmlString = true;
			this.AutoSelectTableTipLabel.Appearance.Options.UseTextOptions = true;
			this.AutoSelectTableTipLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.AutoSelectTableTipLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.AutoSelectTableTipLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.AutoSelectTableTipLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AutoSelectTableTipLabel.Location = new System.Drawing.Point(16, 0);
			this.AutoSelectTableTipLabel.Name = "AutoSelectTableTipLabel";
			this.AutoSelectTableTipLabel.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.AutoSelectTableTipLabel.Size = new System.Drawing.Size(254, 52);
			this.AutoSelectTableTipLabel.TabIndex = 4;
			this.AutoSelectTableTipLabel.Text = "<b>TIP.</b> Before the next start of the Duplicate Remover, just select a cell w" +
			"ithin your main table," +
			"\r\nand the whole table will be selected automatically.";
			// 
			// AutoSelectTableTipImage
			// 
			this.AutoSelectTableTipImage.BackColor = System.Drawing.Color.Transparent;
			this.AutoSelectTableTipImage.Dock = System.Windows.Forms.DockStyle.Left;
			this.AutoSelectTableTipImage.Image = global::XLDupRemover.Properties.Resources.tip;
			this.AutoSelectTableTipImage.Location = new System.Drawing.Point(0, 0);
			this.AutoSelectTableTipImage.Name = "AutoSelectTableTipImage";
			this.AutoSelectTableTipImage.Size = new System.Drawing.Size(16, 52);
			this.AutoSelectTableTipImage.TabIndex = 0;
			this.AutoSelectTableTipImage.TabStop = false;
			// 
			// rbSearchCompareTwoLists
			// 
			this.rbSearchCompareTwoLists.Location = new System.Drawing.Point(78, 105);
			this.rbSearchCompareTwoLists.Name = "rbSearchCompareTwoLists";
			this.rbSearchCompareTwoLists.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.rbSearchCompareTwoLists.Properties.Appearance.Options.UseFont = true;
			this.rbSearchCompareTwoLists.Properties.AutoWidth = true;
			this.rbSearchCompareTwoLists.Properties.Caption = "Compare two tables (lists, ranges)";
			this.rbSearchCompareTwoLists.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbSearchCompareTwoLists.Properties.RadioGroupIndex = 101;
			this.rbSearchCompareTwoLists.Size = new System.Drawing.Size(214, 18);
			this.rbSearchCompareTwoLists.TabIndex = 1;
			this.rbSearchCompareTwoLists.TabStop = false;
			this.rbSearchCompareTwoLists.CheckedChanged += new System.EventHandler(this.SelectSearchMode_CheckedChanged);
			// 
			// rbSearchSingleRange
			// 
			this.rbSearchSingleRange.EditValue = true;
			this.rbSearchSingleRange.Location = new System.Drawing.Point(78, 78);
			this.rbSearchSingleRange.Name = "rbSearchSingleRange";
			this.rbSearchSingleRange.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.rbSearchSingleRange.Properties.Appearance.Options.UseFont = true;
			this.rbSearchSingleRange.Properties.AutoWidth = true;
			this.rbSearchSingleRange.Properties.Caption = "Search in a single table";
			this.rbSearchSingleRange.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbSearchSingleRange.Properties.RadioGroupIndex = 101;
			this.rbSearchSingleRange.Size = new System.Drawing.Size(150, 18);
			this.rbSearchSingleRange.TabIndex = 0;
			this.rbSearchSingleRange.CheckedChanged += new System.EventHandler(this.SelectSearchMode_CheckedChanged);
			// 
			// edSourceRange
			// 
			this.edSourceRange.EditValue = "";
			this.edSourceRange.Location = new System.Drawing.Point(78, 166);
			this.edSourceRange.Name = "edSourceRange";
			this.edSourceRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 11, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::XLDupRemover.Properties.Resources.selectRangeNEW, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4), serializableAppearanceObject1, "Press F4 to display a simple dialog box that will help you select the range need" +
			"ed.", null, null)});
			this.edSourceRange.Size = new System.Drawing.Size(270, 22);
			this.edSourceRange.TabIndex = 2;
			this.edSourceRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RangeInputbox_ButtonClick);
			// 
			// lblSelectDataRange
			// 
			this.lblSelectDataRange.Location = new System.Drawing.Point(78, 147);
			this.lblSelectDataRange.Name = "lblSelectDataRange";
			this.lblSelectDataRange.Size = new System.Drawing.Size(85, 13);
			this.lblSelectDataRange.TabIndex = 2;
			this.lblSelectDataRange.Text = "Select your table:";
			// 
			// lblSelectSearchMode
			// 
			this.lblSelectSearchMode.Location = new System.Drawing.Point(78, 57);
			this.lblSelectSearchMode.Name = "lblSelectSearchMode";
			this.lblSelectSearchMode.Size = new System.Drawing.Size(116, 13);
			this.lblSelectSearchMode.TabIndex = 1;
			this.lblSelectSearchMode.Text = "Select the search mode:";
			// 
			// SearchModeTitlePanel
			// 
			this.SearchModeTitlePanel.BackgroundImage = global::XLDupRemover.Properties.Resources.header_bg;
			this.SearchModeTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.SearchModeTitlePanel.Controls.Add(this.SearchModeTitleLabel);
			this.SearchModeTitlePanel.Controls.Add(this.SearchModeTitleImage);
			this.SearchModeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.SearchModeTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.SearchModeTitlePanel.Name = "SearchModeTitlePanel";
			this.SearchModeTitlePanel.Size = new System.Drawing.Size(427, 60);
			this.SearchModeTitlePanel.TabIndex = 8;
			// 
			// SearchModeTitleLabel
			// 
			this.SearchModeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.SearchModeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.SearchModeTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
			this.SearchModeTitleLabel.Appearance.Options.UseBackColor = true;
			this.SearchModeTitleLabel.Appearance.Options.UseFont = true;
			this.SearchModeTitleLabel.Appearance.Options.UseTextOptions = true;
			this.SearchModeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.SearchModeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.SearchModeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.SearchModeTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.SearchModeTitleLabel.Name = "SearchModeTitleLabel";
			this.SearchModeTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
			this.SearchModeTitleLabel.Size = new System.Drawing.Size(367, 60);
			this.SearchModeTitleLabel.TabIndex = 1;
			this.SearchModeTitleLabel.Text = "Select the search mode";
			// 
			// SearchModeTitleImage
			// 
			this.SearchModeTitleImage.BackColor = System.Drawing.Color.Transparent;
			this.SearchModeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
			this.SearchModeTitleImage.Image = global::XLDupRemover.Properties.Resources.dre_32_wiz;
			this.SearchModeTitleImage.Location = new System.Drawing.Point(367, 0);
			this.SearchModeTitleImage.Margin = new System.Windows.Forms.Padding(0);
			this.SearchModeTitleImage.Name = "SearchModeTitleImage";
			this.SearchModeTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
			this.SearchModeTitleImage.Size = new System.Drawing.Size(60, 60);
			this.SearchModeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.SearchModeTitleImage.TabIndex = 4;
			this.SearchModeTitleImage.TabStop = false;
			// 
			// tsSelectRangesCTR
			// 
			this.tsSelectRangesCTR.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tsSelectRangesCTR.Controls.Add(this.SelectRangesCTRMainPanel);
			this.tsSelectRangesCTR.Controls.Add(this.SelectRangesCTRTitlePanel);
			this.tsSelectRangesCTR.Name = "tsSelectRangesCTR";
			this.tsSelectRangesCTR.Size = new System.Drawing.Size(427, 367);
			this.tsSelectRangesCTR.Text = "Step 2";
			// 
			// SelectRangesCTRMainPanel
			// 
			this.SelectRangesCTRMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.SelectRangesCTRMainPanel.Controls.Add(this.trSecondRange);
			this.SelectRangesCTRMainPanel.Controls.Add(this.labelControl24);
			this.SelectRangesCTRMainPanel.Controls.Add(this.edSecondRangeCTR);
			this.SelectRangesCTRMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SelectRangesCTRMainPanel.Location = new System.Drawing.Point(0, 60);
			this.SelectRangesCTRMainPanel.Name = "SelectRangesCTRMainPanel";
			this.SelectRangesCTRMainPanel.Size = new System.Drawing.Size(427, 307);
			this.SelectRangesCTRMainPanel.TabIndex = 10;
			// 
			// trSecondRange
			// 
			this.trSecondRange.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
			this.trSecondRange.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
			this.trSecondRange.Appearance.FocusedCell.Options.UseBackColor = true;
			this.trSecondRange.Appearance.FocusedCell.Options.UseForeColor = true;
			this.trSecondRange.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
			this.trSecondRange.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.trSecondRange.Appearance.FocusedRow.Options.UseBackColor = true;
			this.trSecondRange.Appearance.FocusedRow.Options.UseForeColor = true;
			this.trSecondRange.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
			this.trSecondRange.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.trSecondRange.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
			this.trSecondRange.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
			this.trSecondRange.Appearance.SelectedRow.Options.UseBackColor = true;
			this.trSecondRange.Appearance.SelectedRow.Options.UseForeColor = true;
			this.trSecondRange.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.sheetsTreeColumn});
			this.trSecondRange.Location = new System.Drawing.Point(78, 68);
			this.trSecondRange.Name = "trSecondRange";
			this.trSecondRange.BeginUnboundLoad();
			this.trSecondRange.AppendNode(new object[] {
            "WorkBook1"}, -1);
			this.trSecondRange.AppendNode(new object[] {
            "Sheet1"}, 0);
			this.trSecondRange.AppendNode(new object[] {
            "Sheet2"}, 0);
			this.trSecondRange.AppendNode(new object[] {
            "WorkBook2"}, -1);
			this.trSecondRange.AppendNode(new object[] {
            "Sheet1"}, 3);
			this.trSecondRange.AppendNode(new object[] {
            "Sheet2"}, 3);
			this.trSecondRange.EndUnboundLoad();
			this.trSecondRange.OptionsBehavior.Editable = false;
			this.trSecondRange.OptionsBehavior.ImmediateEditor = false;
			this.trSecondRange.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.trSecondRange.OptionsView.ShowColumns = false;
			this.trSecondRange.OptionsView.ShowHorzLines = false;
			this.trSecondRange.OptionsView.ShowIndicator = false;
			this.trSecondRange.OptionsView.ShowVertLines = false;
			this.trSecondRange.SelectImageList = this.imlWorksheetsTree16x16;
			this.trSecondRange.Size = new System.Drawing.Size(270, 160);
			this.trSecondRange.TabIndex = 0;
			this.trSecondRange.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.trSecondRange_NodeCellStyle);
			this.trSecondRange.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumns_MouseClick);
			// 
			// imlWorksheetsTree16x16
			// 
			this.imlWorksheetsTree16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlWorksheetsTree16x16.ImageStream")));
			this.imlWorksheetsTree16x16.TransparentColor = System.Drawing.Color.Transparent;
			this.imlWorksheetsTree16x16.Images.SetKeyName(0, "Icon1.ico");
			this.imlWorksheetsTree16x16.Images.SetKeyName(1, "Icon2.ico");
			// 
			// labelControl24
			// 
			this.labelControl24.Location = new System.Drawing.Point(78, 48);
			this.labelControl24.Name = "labelControl24";
			this.labelControl24.Size = new System.Drawing.Size(171, 13);
			this.labelControl24.TabIndex = 4;
			this.labelControl24.Text = "Select Table 2 (your Second Table):";
			// 
			// edSecondRangeCTR
			// 
			this.edSecondRangeCTR.EditValue = "";
			this.edSecondRangeCTR.Location = new System.Drawing.Point(78, 236);
			this.edSecondRangeCTR.Name = "edSecondRangeCTR";
			this.edSecondRangeCTR.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 11, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::XLDupRemover.Properties.Resources.selectRangeNEW, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4), serializableAppearanceObject2, "Press F4 to display a simple dialog box that will help you select the range need" +
			"ed.", null, null)});
			this.edSecondRangeCTR.Size = new System.Drawing.Size(270, 22);
			this.edSecondRangeCTR.TabIndex = 1;
			this.edSecondRangeCTR.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RangeInputbox_ButtonClick);
			// 
			// SelectRangesCTRTitlePanel
			// 
			this.SelectRangesCTRTitlePanel.BackgroundImage = global::XLDupRemover.Properties.Resources.header_bg;
			this.SelectRangesCTRTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.SelectRangesCTRTitlePanel.Controls.Add(this.SelectRangesCTRTitleLabel);
			this.SelectRangesCTRTitlePanel.Controls.Add(this.SelectRangesCTRTitleImage);
			this.SelectRangesCTRTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.SelectRangesCTRTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.SelectRangesCTRTitlePanel.Name = "SelectRangesCTRTitlePanel";
			this.SelectRangesCTRTitlePanel.Size = new System.Drawing.Size(427, 60);
			this.SelectRangesCTRTitlePanel.TabIndex = 11;
			// 
			// SelectRangesCTRTitleLabel
			// 
			this.SelectRangesCTRTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.SelectRangesCTRTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.SelectRangesCTRTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
			this.SelectRangesCTRTitleLabel.Appearance.Options.UseBackColor = true;
			this.SelectRangesCTRTitleLabel.Appearance.Options.UseFont = true;
			this.SelectRangesCTRTitleLabel.Appearance.Options.UseTextOptions = true;
			this.SelectRangesCTRTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.SelectRangesCTRTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.SelectRangesCTRTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.SelectRangesCTRTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.SelectRangesCTRTitleLabel.Name = "SelectRangesCTRTitleLabel";
			this.SelectRangesCTRTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
			this.SelectRangesCTRTitleLabel.Size = new System.Drawing.Size(367, 60);
			this.SelectRangesCTRTitleLabel.TabIndex = 1;
			this.SelectRangesCTRTitleLabel.Text = "Select Table 2";
			// 
			// SelectRangesCTRTitleImage
			// 
			this.SelectRangesCTRTitleImage.BackColor = System.Drawing.Color.Transparent;
			this.SelectRangesCTRTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
			this.SelectRangesCTRTitleImage.Image = global::XLDupRemover.Properties.Resources.dre_32_wiz;
			this.SelectRangesCTRTitleImage.Location = new System.Drawing.Point(367, 0);
			this.SelectRangesCTRTitleImage.Margin = new System.Windows.Forms.Padding(0);
			this.SelectRangesCTRTitleImage.Name = "SelectRangesCTRTitleImage";
			this.SelectRangesCTRTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
			this.SelectRangesCTRTitleImage.Size = new System.Drawing.Size(60, 60);
			this.SelectRangesCTRTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.SelectRangesCTRTitleImage.TabIndex = 4;
			this.SelectRangesCTRTitleImage.TabStop = false;
			// 
			// tsSelectDuplicateModeSSR
			// 
			this.tsSelectDuplicateModeSSR.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tsSelectDuplicateModeSSR.Controls.Add(this.SelectDuplicateModeSSRMainPanel);
			this.tsSelectDuplicateModeSSR.Controls.Add(this.SelectDuplicateModeSSRTitlePanel);
			this.tsSelectDuplicateModeSSR.Name = "tsSelectDuplicateModeSSR";
			this.tsSelectDuplicateModeSSR.Size = new System.Drawing.Size(427, 367);
			this.tsSelectDuplicateModeSSR.Text = "Step 3 of 5";
			// 
			// SelectDuplicateModeSSRMainPanel
			// 
			this.SelectDuplicateModeSSRMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.SelectDuplicateModeSSRMainPanel.Controls.Add(this.lblFindUniquesAnd1stOccurencesSSRInfo);
			this.SelectDuplicateModeSSRMainPanel.Controls.Add(this.lblFindUniquesSSRInfo);
			this.SelectDuplicateModeSSRMainPanel.Controls.Add(this.lblFindDuplicatesAnd1stOccurencesSSRInfo);
			this.SelectDuplicateModeSSRMainPanel.Controls.Add(this.lblFindDuplicatesSSRInfo);
			this.SelectDuplicateModeSSRMainPanel.Controls.Add(this.rbFindUniquesAnd1stOccurencesSSR);
			this.SelectDuplicateModeSSRMainPanel.Controls.Add(this.rbFindUniquesSSR);
			this.SelectDuplicateModeSSRMainPanel.Controls.Add(this.rbFindDuplicatesAnd1stOccurencesSSR);
			this.SelectDuplicateModeSSRMainPanel.Controls.Add(this.rbFindDuplicatesSSR);
			this.SelectDuplicateModeSSRMainPanel.Controls.Add(this.labelControl25);
			this.SelectDuplicateModeSSRMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SelectDuplicateModeSSRMainPanel.Location = new System.Drawing.Point(0, 60);
			this.SelectDuplicateModeSSRMainPanel.Name = "SelectDuplicateModeSSRMainPanel";
			this.SelectDuplicateModeSSRMainPanel.Size = new System.Drawing.Size(427, 307);
			this.SelectDuplicateModeSSRMainPanel.TabIndex = 11;
			// 
			// lblFindUniquesAnd1stOccurencesSSRInfo
			// 
			this.lblFindUniquesAnd1stOccurencesSSRInfo.Location = new System.Drawing.Point(96, 223);
			this.lblFindUniquesAnd1stOccurencesSSRInfo.Name = "lblFindUniquesAnd1stOccurencesSSRInfo";
			this.lblFindUniquesAnd1stOccurencesSSRInfo.Size = new System.Drawing.Size(199, 26);
			this.lblFindUniquesAnd1stOccurencesSSRInfo.TabIndex = 9;
			this.lblFindUniquesAnd1stOccurencesSSRInfo.Text = "Find all unique values\r\nand the first occurences of the duplicates";
			// 
			// lblFindUniquesSSRInfo
			// 
			this.lblFindUniquesSSRInfo.Location = new System.Drawing.Point(96, 181);
			this.lblFindUniquesSSRInfo.Name = "lblFindUniquesSSRInfo";
			this.lblFindUniquesSSRInfo.Size = new System.Drawing.Size(83, 13);
			this.lblFindUniquesSSRInfo.TabIndex = 8;
			this.lblFindUniquesSSRInfo.Text = "Find uniques only";
			// 
			// lblFindDuplicatesAnd1stOccurencesSSRInfo
			// 
			this.lblFindDuplicatesAnd1stOccurencesSSRInfo.Location = new System.Drawing.Point(96, 139);
			this.lblFindDuplicatesAnd1stOccurencesSSRInfo.Name = "lblFindDuplicatesAnd1stOccurencesSSRInfo";
			this.lblFindDuplicatesAnd1stOccurencesSSRInfo.Size = new System.Drawing.Size(190, 13);
			this.lblFindDuplicatesAnd1stOccurencesSSRInfo.TabIndex = 7;
			this.lblFindDuplicatesAnd1stOccurencesSSRInfo.Text = "Find all duplicates including the first one";
			// 
			// lblFindDuplicatesSSRInfo
			// 
			this.lblFindDuplicatesSSRInfo.Location = new System.Drawing.Point(96, 97);
			this.lblFindDuplicatesSSRInfo.Name = "lblFindDuplicatesSSRInfo";
			this.lblFindDuplicatesSSRInfo.Size = new System.Drawing.Size(186, 13);
			this.lblFindDuplicatesSSRInfo.TabIndex = 6;
			this.lblFindDuplicatesSSRInfo.Text = "Find duplicates except for the first one";
			// 
			// rbFindUniquesAnd1stOccurencesSSR
			// 
			this.rbFindUniquesAnd1stOccurencesSSR.Location = new System.Drawing.Point(78, 203);
			this.rbFindUniquesAnd1stOccurencesSSR.Name = "rbFindUniquesAnd1stOccurencesSSR";
			this.rbFindUniquesAnd1stOccurencesSSR.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.rbFindUniquesAnd1stOccurencesSSR.Properties.Appearance.Options.UseFont = true;
			this.rbFindUniquesAnd1stOccurencesSSR.Properties.AutoWidth = true;
			this.rbFindUniquesAnd1stOccurencesSSR.Properties.Caption = "Uniques + 1st occurrences";
			this.rbFindUniquesAnd1stOccurencesSSR.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbFindUniquesAnd1stOccurencesSSR.Properties.RadioGroupIndex = 202;
			this.rbFindUniquesAnd1stOccurencesSSR.Size = new System.Drawing.Size(170, 18);
			this.rbFindUniquesAnd1stOccurencesSSR.TabIndex = 3;
			this.rbFindUniquesAnd1stOccurencesSSR.TabStop = false;
			this.rbFindUniquesAnd1stOccurencesSSR.CheckedChanged += new System.EventHandler(this.FindDataTypeSSR_CheckedChanged);
			// 
			// rbFindUniquesSSR
			// 
			this.rbFindUniquesSSR.Location = new System.Drawing.Point(78, 161);
			this.rbFindUniquesSSR.Name = "rbFindUniquesSSR";
			this.rbFindUniquesSSR.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.rbFindUniquesSSR.Properties.Appearance.Options.UseFont = true;
			this.rbFindUniquesSSR.Properties.AutoWidth = true;
			this.rbFindUniquesSSR.Properties.Caption = "Uniques";
			this.rbFindUniquesSSR.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbFindUniquesSSR.Properties.RadioGroupIndex = 202;
			this.rbFindUniquesSSR.Size = new System.Drawing.Size(65, 18);
			this.rbFindUniquesSSR.TabIndex = 2;
			this.rbFindUniquesSSR.TabStop = false;
			this.rbFindUniquesSSR.CheckedChanged += new System.EventHandler(this.FindDataTypeSSR_CheckedChanged);
			// 
			// rbFindDuplicatesAnd1stOccurencesSSR
			// 
			this.rbFindDuplicatesAnd1stOccurencesSSR.AllowDrop = true;
			this.rbFindDuplicatesAnd1stOccurencesSSR.Location = new System.Drawing.Point(78, 119);
			this.rbFindDuplicatesAnd1stOccurencesSSR.Name = "rbFindDuplicatesAnd1stOccurencesSSR";
			this.rbFindDuplicatesAnd1stOccurencesSSR.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.rbFindDuplicatesAnd1stOccurencesSSR.Properties.Appearance.Options.UseFont = true;
			this.rbFindDuplicatesAnd1stOccurencesSSR.Properties.AutoWidth = true;
			this.rbFindDuplicatesAnd1stOccurencesSSR.Properties.Caption = "Duplicates + 1st occurrences";
			this.rbFindDuplicatesAnd1stOccurencesSSR.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbFindDuplicatesAnd1stOccurencesSSR.Properties.RadioGroupIndex = 202;
			this.rbFindDuplicatesAnd1stOccurencesSSR.Size = new System.Drawing.Size(184, 18);
			this.rbFindDuplicatesAnd1stOccurencesSSR.TabIndex = 1;
			this.rbFindDuplicatesAnd1stOccurencesSSR.TabStop = false;
			this.rbFindDuplicatesAnd1stOccurencesSSR.CheckedChanged += new System.EventHandler(this.FindDataTypeSSR_CheckedChanged);
			// 
			// rbFindDuplicatesSSR
			// 
			this.rbFindDuplicatesSSR.EditValue = true;
			this.rbFindDuplicatesSSR.Location = new System.Drawing.Point(78, 77);
			this.rbFindDuplicatesSSR.Name = "rbFindDuplicatesSSR";
			this.rbFindDuplicatesSSR.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.rbFindDuplicatesSSR.Properties.Appearance.Options.UseFont = true;
			this.rbFindDuplicatesSSR.Properties.AutoWidth = true;
			this.rbFindDuplicatesSSR.Properties.Caption = "Duplicates";
			this.rbFindDuplicatesSSR.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbFindDuplicatesSSR.Properties.RadioGroupIndex = 202;
			this.rbFindDuplicatesSSR.Size = new System.Drawing.Size(79, 18);
			this.rbFindDuplicatesSSR.TabIndex = 0;
			this.rbFindDuplicatesSSR.CheckedChanged += new System.EventHandler(this.FindDataTypeSSR_CheckedChanged);
			// 
			// labelControl25
			// 
			this.labelControl25.Location = new System.Drawing.Point(78, 57);
			this.labelControl25.Name = "labelControl25";
			this.labelControl25.Size = new System.Drawing.Size(24, 13);
			this.labelControl25.TabIndex = 5;
			this.labelControl25.Text = "Find:";
			// 
			// SelectDuplicateModeSSRTitlePanel
			// 
			this.SelectDuplicateModeSSRTitlePanel.BackgroundImage = global::XLDupRemover.Properties.Resources.header_bg;
			this.SelectDuplicateModeSSRTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.SelectDuplicateModeSSRTitlePanel.Controls.Add(this.SelectDuplicateModeSSRTitleLabel);
			this.SelectDuplicateModeSSRTitlePanel.Controls.Add(this.SelectDuplicateModeSSRTitleImage);
			this.SelectDuplicateModeSSRTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.SelectDuplicateModeSSRTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.SelectDuplicateModeSSRTitlePanel.Name = "SelectDuplicateModeSSRTitlePanel";
			this.SelectDuplicateModeSSRTitlePanel.Size = new System.Drawing.Size(427, 60);
			this.SelectDuplicateModeSSRTitlePanel.TabIndex = 12;
			// 
			// SelectDuplicateModeSSRTitleLabel
			// 
			this.SelectDuplicateModeSSRTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.SelectDuplicateModeSSRTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.SelectDuplicateModeSSRTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
			this.SelectDuplicateModeSSRTitleLabel.Appearance.Options.UseBackColor = true;
			this.SelectDuplicateModeSSRTitleLabel.Appearance.Options.UseFont = true;
			this.SelectDuplicateModeSSRTitleLabel.Appearance.Options.UseTextOptions = true;
			this.SelectDuplicateModeSSRTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.SelectDuplicateModeSSRTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.SelectDuplicateModeSSRTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.SelectDuplicateModeSSRTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.SelectDuplicateModeSSRTitleLabel.Name = "SelectDuplicateModeSSRTitleLabel";
			this.SelectDuplicateModeSSRTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
			this.SelectDuplicateModeSSRTitleLabel.Size = new System.Drawing.Size(367, 60);
			this.SelectDuplicateModeSSRTitleLabel.TabIndex = 1;
			this.SelectDuplicateModeSSRTitleLabel.Text = "Choose the type of data you want to find";
			// 
			// SelectDuplicateModeSSRTitleImage
			// 
			this.SelectDuplicateModeSSRTitleImage.BackColor = System.Drawing.Color.Transparent;
			this.SelectDuplicateModeSSRTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
			this.SelectDuplicateModeSSRTitleImage.Image = global::XLDupRemover.Properties.Resources.dre_32_wiz;
			this.SelectDuplicateModeSSRTitleImage.Location = new System.Drawing.Point(367, 0);
			this.SelectDuplicateModeSSRTitleImage.Margin = new System.Windows.Forms.Padding(0);
			this.SelectDuplicateModeSSRTitleImage.Name = "SelectDuplicateModeSSRTitleImage";
			this.SelectDuplicateModeSSRTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
			this.SelectDuplicateModeSSRTitleImage.Size = new System.Drawing.Size(60, 60);
			this.SelectDuplicateModeSSRTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.SelectDuplicateModeSSRTitleImage.TabIndex = 4;
			this.SelectDuplicateModeSSRTitleImage.TabStop = false;
			// 
			// tsSelectDuplicateModeCTR
			// 
			this.tsSelectDuplicateModeCTR.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tsSelectDuplicateModeCTR.Controls.Add(this.SelectDuplicateModeCTRMainPanel);
			this.tsSelectDuplicateModeCTR.Controls.Add(this.SelectDuplicateModeCTRTitlePanel);
			this.tsSelectDuplicateModeCTR.Name = "tsSelectDuplicateModeCTR";
			this.tsSelectDuplicateModeCTR.Size = new System.Drawing.Size(427, 367);
			this.tsSelectDuplicateModeCTR.Text = "Step 3 of 5";
			// 
			// SelectDuplicateModeCTRMainPanel
			// 
			this.SelectDuplicateModeCTRMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.SelectDuplicateModeCTRMainPanel.Controls.Add(this.lblFindUniquesCTRInfo);
			this.SelectDuplicateModeCTRMainPanel.Controls.Add(this.lblFindDuplicatesCTRInfo);
			this.SelectDuplicateModeCTRMainPanel.Controls.Add(this.rbFindUniquesCTR);
			this.SelectDuplicateModeCTRMainPanel.Controls.Add(this.rbFindDuplicatesCTR);
			this.SelectDuplicateModeCTRMainPanel.Controls.Add(this.labelControl26);
			this.SelectDuplicateModeCTRMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SelectDuplicateModeCTRMainPanel.Location = new System.Drawing.Point(0, 60);
			this.SelectDuplicateModeCTRMainPanel.Name = "SelectDuplicateModeCTRMainPanel";
			this.SelectDuplicateModeCTRMainPanel.Size = new System.Drawing.Size(427, 307);
			this.SelectDuplicateModeCTRMainPanel.TabIndex = 12;
			// 
			// lblFindUniquesCTRInfo
			// 
			this.lblFindUniquesCTRInfo.Location = new System.Drawing.Point(97, 167);
			this.lblFindUniquesCTRInfo.Name = "lblFindUniquesCTRInfo";
			this.lblFindUniquesCTRInfo.Size = new System.Drawing.Size(237, 13);
			this.lblFindUniquesCTRInfo.TabIndex = 8;
			this.lblFindUniquesCTRInfo.Text = "Find values that are in Table 1 but NOT in Table 2";
			// 
			// lblFindDuplicatesCTRInfo
			// 
			this.lblFindDuplicatesCTRInfo.Location = new System.Drawing.Point(96, 117);
			this.lblFindDuplicatesCTRInfo.Name = "lblFindDuplicatesCTRInfo";
			this.lblFindDuplicatesCTRInfo.Size = new System.Drawing.Size(223, 13);
			this.lblFindDuplicatesCTRInfo.TabIndex = 7;
			this.lblFindDuplicatesCTRInfo.Text = "Find values in Table 1 that also exist in Table 2";
			// 
			// rbFindUniquesCTR
			// 
			this.rbFindUniquesCTR.Location = new System.Drawing.Point(78, 147);
			this.rbFindUniquesCTR.Name = "rbFindUniquesCTR";
			this.rbFindUniquesCTR.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.rbFindUniquesCTR.Properties.Appearance.Options.UseFont = true;
			this.rbFindUniquesCTR.Properties.AutoWidth = true;
			this.rbFindUniquesCTR.Properties.Caption = "Unique values";
			this.rbFindUniquesCTR.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbFindUniquesCTR.Properties.RadioGroupIndex = 303;
			this.rbFindUniquesCTR.Size = new System.Drawing.Size(99, 18);
			this.rbFindUniquesCTR.TabIndex = 1;
			this.rbFindUniquesCTR.TabStop = false;
			this.rbFindUniquesCTR.CheckedChanged += new System.EventHandler(this.FindDataTypeCTR_CheckedChanged);
			// 
			// rbFindDuplicatesCTR
			// 
			this.rbFindDuplicatesCTR.EditValue = true;
			this.rbFindDuplicatesCTR.Location = new System.Drawing.Point(78, 97);
			this.rbFindDuplicatesCTR.Name = "rbFindDuplicatesCTR";
			this.rbFindDuplicatesCTR.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.rbFindDuplicatesCTR.Properties.Appearance.Options.UseFont = true;
			this.rbFindDuplicatesCTR.Properties.AutoWidth = true;
			this.rbFindDuplicatesCTR.Properties.Caption = "Duplicate values";
			this.rbFindDuplicatesCTR.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbFindDuplicatesCTR.Properties.RadioGroupIndex = 303;
			this.rbFindDuplicatesCTR.Size = new System.Drawing.Size(113, 18);
			this.rbFindDuplicatesCTR.TabIndex = 0;
			this.rbFindDuplicatesCTR.CheckedChanged += new System.EventHandler(this.FindDataTypeCTR_CheckedChanged);
			// 
			// labelControl26
			// 
			this.labelControl26.Location = new System.Drawing.Point(78, 77);
			this.labelControl26.Name = "labelControl26";
			this.labelControl26.Size = new System.Drawing.Size(24, 13);
			this.labelControl26.TabIndex = 6;
			this.labelControl26.Text = "Find:";
			// 
			// SelectDuplicateModeCTRTitlePanel
			// 
			this.SelectDuplicateModeCTRTitlePanel.BackgroundImage = global::XLDupRemover.Properties.Resources.header_bg;
			this.SelectDuplicateModeCTRTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.SelectDuplicateModeCTRTitlePanel.Controls.Add(this.SelectDuplicateModeCTRTitleLabel);
			this.SelectDuplicateModeCTRTitlePanel.Controls.Add(this.SelectDuplicateModeCTRTitleImage);
			this.SelectDuplicateModeCTRTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.SelectDuplicateModeCTRTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.SelectDuplicateModeCTRTitlePanel.Name = "SelectDuplicateModeCTRTitlePanel";
			this.SelectDuplicateModeCTRTitlePanel.Size = new System.Drawing.Size(427, 60);
			this.SelectDuplicateModeCTRTitlePanel.TabIndex = 13;
			// 
			// SelectDuplicateModeCTRTitleLabel
			// 
			this.SelectDuplicateModeCTRTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.SelectDuplicateModeCTRTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.SelectDuplicateModeCTRTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
			this.SelectDuplicateModeCTRTitleLabel.Appearance.Options.UseBackColor = true;
			this.SelectDuplicateModeCTRTitleLabel.Appearance.Options.UseFont = true;
			this.SelectDuplicateModeCTRTitleLabel.Appearance.Options.UseTextOptions = true;
			this.SelectDuplicateModeCTRTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.SelectDuplicateModeCTRTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.SelectDuplicateModeCTRTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.SelectDuplicateModeCTRTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.SelectDuplicateModeCTRTitleLabel.Name = "SelectDuplicateModeCTRTitleLabel";
			this.SelectDuplicateModeCTRTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
			this.SelectDuplicateModeCTRTitleLabel.Size = new System.Drawing.Size(367, 60);
			this.SelectDuplicateModeCTRTitleLabel.TabIndex = 1;
			this.SelectDuplicateModeCTRTitleLabel.Text = "Choose the type of data you want to find";
			// 
			// SelectDuplicateModeCTRTitleImage
			// 
			this.SelectDuplicateModeCTRTitleImage.BackColor = System.Drawing.Color.Transparent;
			this.SelectDuplicateModeCTRTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
			this.SelectDuplicateModeCTRTitleImage.Image = global::XLDupRemover.Properties.Resources.dre_32_wiz;
			this.SelectDuplicateModeCTRTitleImage.Location = new System.Drawing.Point(367, 0);
			this.SelectDuplicateModeCTRTitleImage.Margin = new System.Windows.Forms.Padding(0);
			this.SelectDuplicateModeCTRTitleImage.Name = "SelectDuplicateModeCTRTitleImage";
			this.SelectDuplicateModeCTRTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
			this.SelectDuplicateModeCTRTitleImage.Size = new System.Drawing.Size(60, 60);
			this.SelectDuplicateModeCTRTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.SelectDuplicateModeCTRTitleImage.TabIndex = 4;
			this.SelectDuplicateModeCTRTitleImage.TabStop = false;
			// 
			// tsKeyColumnsCTR
			// 
			this.tsKeyColumnsCTR.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tsKeyColumnsCTR.Controls.Add(this.KeyColumnsCTRMainPanel);
			this.tsKeyColumnsCTR.Controls.Add(this.KeyColumnsCTRTitlePanel);
			this.tsKeyColumnsCTR.Name = "tsKeyColumnsCTR";
			this.tsKeyColumnsCTR.Size = new System.Drawing.Size(427, 367);
			this.tsKeyColumnsCTR.Text = "Step 4 of 5";
			// 
			// KeyColumnsCTRMainPanel
			// 
			this.KeyColumnsCTRMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.KeyColumnsCTRMainPanel.Controls.Add(this.KeyColumnsCTRTablePanel);
			this.KeyColumnsCTRMainPanel.Controls.Add(this.cbSecondRangeHasHeaderCTR);
			this.KeyColumnsCTRMainPanel.Controls.Add(this.cbIgnoreEmptyValuesCTR);
			this.KeyColumnsCTRMainPanel.Controls.Add(this.cbIgnoreExtraSpacesCTR);
			this.KeyColumnsCTRMainPanel.Controls.Add(this.cbFirstRangeHasHeaderCTR);
			this.KeyColumnsCTRMainPanel.Controls.Add(this.lblSelectedCountCTR);
			this.KeyColumnsCTRMainPanel.Controls.Add(this.labelControl29);
			this.KeyColumnsCTRMainPanel.Controls.Add(this.lblTotalCountCTR);
			this.KeyColumnsCTRMainPanel.Controls.Add(this.labelControl30);
			this.KeyColumnsCTRMainPanel.Controls.Add(this.btnClearAllCTR);
			this.KeyColumnsCTRMainPanel.Controls.Add(this.btnSelectAllCTR);
			this.KeyColumnsCTRMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.KeyColumnsCTRMainPanel.Location = new System.Drawing.Point(0, 60);
			this.KeyColumnsCTRMainPanel.Name = "KeyColumnsCTRMainPanel";
			this.KeyColumnsCTRMainPanel.Size = new System.Drawing.Size(427, 307);
			this.KeyColumnsCTRMainPanel.TabIndex = 41;
			// 
			// KeyColumnsCTRTablePanel
			// 
			this.KeyColumnsCTRTablePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.KeyColumnsCTRTablePanel.Appearance.BackColor = System.Drawing.Color.White;
			this.KeyColumnsCTRTablePanel.Appearance.Options.UseBackColor = true;
			this.KeyColumnsCTRTablePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.KeyColumnsCTRTablePanel.Controls.Add(this.tblKeyColumnsCTR);
			this.KeyColumnsCTRTablePanel.Location = new System.Drawing.Point(13, 53);
			this.KeyColumnsCTRTablePanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.KeyColumnsCTRTablePanel.LookAndFeel.UseDefaultLookAndFeel = false;
			this.KeyColumnsCTRTablePanel.Name = "KeyColumnsCTRTablePanel";
			this.KeyColumnsCTRTablePanel.Padding = new System.Windows.Forms.Padding(2);
			this.KeyColumnsCTRTablePanel.Size = new System.Drawing.Size(400, 214);
			this.KeyColumnsCTRTablePanel.TabIndex = 4;
			// 
			// tblKeyColumnsCTR
			// 
			this.tblKeyColumnsCTR.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
			this.tblKeyColumnsCTR.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
			this.tblKeyColumnsCTR.Appearance.FocusedCell.Options.UseBackColor = true;
			this.tblKeyColumnsCTR.Appearance.FocusedCell.Options.UseForeColor = true;
			this.tblKeyColumnsCTR.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
			this.tblKeyColumnsCTR.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.tblKeyColumnsCTR.Appearance.FocusedRow.Options.UseBackColor = true;
			this.tblKeyColumnsCTR.Appearance.FocusedRow.Options.UseForeColor = true;
			this.tblKeyColumnsCTR.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
			this.tblKeyColumnsCTR.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.tblKeyColumnsCTR.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
			this.tblKeyColumnsCTR.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
			this.tblKeyColumnsCTR.Appearance.SelectedRow.Options.UseBackColor = true;
			this.tblKeyColumnsCTR.Appearance.SelectedRow.Options.UseForeColor = true;
			this.tblKeyColumnsCTR.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.tblKeyColumnsCTR.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colCheckboxColumnCTR,
            this.colFirstRangeColumnCTR,
            this.colFirstRangeRowContentCTR,
            this.colSecondRangeColumnCTR});
			this.tblKeyColumnsCTR.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tblKeyColumnsCTR.Location = new System.Drawing.Point(2, 2);
			this.tblKeyColumnsCTR.Name = "tblKeyColumnsCTR";
			this.tblKeyColumnsCTR.OptionsBehavior.PopulateServiceColumns = true;
			this.tblKeyColumnsCTR.OptionsMenu.EnableColumnMenu = false;
			this.tblKeyColumnsCTR.OptionsMenu.EnableFooterMenu = false;
			this.tblKeyColumnsCTR.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.tblKeyColumnsCTR.OptionsView.EnableAppearanceEvenRow = true;
			this.tblKeyColumnsCTR.OptionsView.ShowButtons = false;
			this.tblKeyColumnsCTR.OptionsView.ShowFocusedFrame = false;
			this.tblKeyColumnsCTR.OptionsView.ShowIndentAsRowStyle = true;
			this.tblKeyColumnsCTR.OptionsView.ShowIndicator = false;
			this.tblKeyColumnsCTR.OptionsView.ShowRoot = false;
			this.tblKeyColumnsCTR.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit2,
            this.secondRangeColumnsComboBox});
			this.tblKeyColumnsCTR.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
			this.tblKeyColumnsCTR.Size = new System.Drawing.Size(396, 210);
			this.tblKeyColumnsCTR.TabIndex = 0;
			this.tblKeyColumnsCTR.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tblKeyColumns_CustomDrawNodeCell);
			this.tblKeyColumnsCTR.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumns_MouseClick);
			this.tblKeyColumnsCTR.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tblKeyColumnsSSR_CellValueChanging);
			// 
			// colCheckboxColumnCTR
			// 
			this.colCheckboxColumnCTR.AllowIncrementalSearch = false;
			this.colCheckboxColumnCTR.ColumnEdit = this.repositoryItemCheckEdit2;
			this.colCheckboxColumnCTR.Name = "colCheckboxColumnCTR";
			this.colCheckboxColumnCTR.OptionsColumn.AllowMove = false;
			this.colCheckboxColumnCTR.OptionsColumn.AllowSize = false;
			this.colCheckboxColumnCTR.OptionsColumn.AllowSort = false;
			this.colCheckboxColumnCTR.OptionsColumn.FixedWidth = true;
			this.colCheckboxColumnCTR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
			this.colCheckboxColumnCTR.Visible = true;
			this.colCheckboxColumnCTR.VisibleIndex = 0;
			this.colCheckboxColumnCTR.Width = 20;
			// 
			// repositoryItemCheckEdit2
			// 
			this.repositoryItemCheckEdit2.AppearanceFocused.BackColor = System.Drawing.SystemColors.Highlight;
			this.repositoryItemCheckEdit2.AppearanceFocused.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.repositoryItemCheckEdit2.AppearanceFocused.Options.UseBackColor = true;
			this.repositoryItemCheckEdit2.AppearanceFocused.Options.UseForeColor = true;
			this.repositoryItemCheckEdit2.AutoHeight = false;
			this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
			// 
			// colFirstRangeColumnCTR
			// 
			this.colFirstRangeColumnCTR.Caption = "Table 1 columns";
			this.colFirstRangeColumnCTR.FieldName = "Columns";
			this.colFirstRangeColumnCTR.MinWidth = 90;
			this.colFirstRangeColumnCTR.Name = "colFirstRangeColumnCTR";
			this.colFirstRangeColumnCTR.OptionsColumn.AllowFocus = false;
			this.colFirstRangeColumnCTR.OptionsColumn.AllowMove = false;
			this.colFirstRangeColumnCTR.OptionsColumn.AllowSort = false;
			this.colFirstRangeColumnCTR.OptionsColumn.ReadOnly = true;
			this.colFirstRangeColumnCTR.Visible = true;
			this.colFirstRangeColumnCTR.VisibleIndex = 1;
			this.colFirstRangeColumnCTR.Width = 130;
			// 
			// colFirstRangeRowContentCTR
			// 
			this.colFirstRangeRowContentCTR.Caption = "1st row content";
			this.colFirstRangeRowContentCTR.FieldName = "1st row content";
			this.colFirstRangeRowContentCTR.MinWidth = 90;
			this.colFirstRangeRowContentCTR.Name = "colFirstRangeRowContentCTR";
			this.colFirstRangeRowContentCTR.OptionsColumn.AllowFocus = false;
			this.colFirstRangeRowContentCTR.OptionsColumn.AllowMove = false;
			this.colFirstRangeRowContentCTR.OptionsColumn.AllowSort = false;
			this.colFirstRangeRowContentCTR.OptionsColumn.ReadOnly = true;
			this.colFirstRangeRowContentCTR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
			this.colFirstRangeRowContentCTR.Visible = true;
			this.colFirstRangeRowContentCTR.VisibleIndex = 2;
			this.colFirstRangeRowContentCTR.Width = 110;
			// 
			// colSecondRangeColumnCTR
			// 
			this.colSecondRangeColumnCTR.Caption = "Table 2 columns";
			this.colSecondRangeColumnCTR.ColumnEdit = this.secondRangeColumnsComboBox;
			this.colSecondRangeColumnCTR.FieldName = "Table 2 columns";
			this.colSecondRangeColumnCTR.MinWidth = 90;
			this.colSecondRangeColumnCTR.Name = "colSecondRangeColumnCTR";
			this.colSecondRangeColumnCTR.OptionsColumn.AllowMove = false;
			this.colSecondRangeColumnCTR.OptionsColumn.AllowSort = false;
			this.colSecondRangeColumnCTR.Visible = true;
			this.colSecondRangeColumnCTR.VisibleIndex = 3;
			this.colSecondRangeColumnCTR.Width = 140;
			// 
			// secondRangeColumnsComboBox
			// 
			this.secondRangeColumnsComboBox.AutoHeight = false;
			this.secondRangeColumnsComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.secondRangeColumnsComboBox.ImmediatePopup = true;
			this.secondRangeColumnsComboBox.Items.AddRange(new object[] {
            "Test 1",
            "Test 2",
            "Test 3",
            "Test 4"});
			this.secondRangeColumnsComboBox.Name = "secondRangeColumnsComboBox";
			this.secondRangeColumnsComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.secondRangeColumnsComboBox.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.secondRangeColumnsComboBox_DrawItem);
			this.secondRangeColumnsComboBox.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.secondRangeColumnsComboBox_CloseUp);
			// 
			// cbSecondRangeHasHeaderCTR
			// 
			this.cbSecondRangeHasHeaderCTR.Location = new System.Drawing.Point(272, 30);
			this.cbSecondRangeHasHeaderCTR.Name = "cbSecondRangeHasHeaderCTR";
			this.cbSecondRangeHasHeaderCTR.Properties.AutoWidth = true;
			this.cbSecondRangeHasHeaderCTR.Properties.Caption = "Table 2 has headers";
			this.cbSecondRangeHasHeaderCTR.Size = new System.Drawing.Size(117, 18);
			this.cbSecondRangeHasHeaderCTR.TabIndex = 3;
			this.cbSecondRangeHasHeaderCTR.CheckedChanged += new System.EventHandler(this.cbRangeHasHeader_CheckedChanged);
			// 
			// cbIgnoreEmptyValuesCTR
			// 
			this.cbIgnoreEmptyValuesCTR.Location = new System.Drawing.Point(272, 6);
			this.cbIgnoreEmptyValuesCTR.Name = "cbIgnoreEmptyValuesCTR";
			this.cbIgnoreEmptyValuesCTR.Properties.AutoWidth = true;
			this.cbIgnoreEmptyValuesCTR.Properties.Caption = "Ignore empty cells";
			this.cbIgnoreEmptyValuesCTR.Size = new System.Drawing.Size(108, 18);
			this.cbIgnoreEmptyValuesCTR.TabIndex = 1;
			this.cbIgnoreEmptyValuesCTR.CheckedChanged += new System.EventHandler(this.IgnoreEmptyValues_CheckedChanged);
			// 
			// cbIgnoreExtraSpacesCTR
			// 
			this.cbIgnoreExtraSpacesCTR.Location = new System.Drawing.Point(13, 6);
			this.cbIgnoreExtraSpacesCTR.Name = "cbIgnoreExtraSpacesCTR";
			this.cbIgnoreExtraSpacesCTR.Properties.AutoWidth = true;
			this.cbIgnoreExtraSpacesCTR.Properties.Caption = "Ignore extra spaces in matching columns";
			this.cbIgnoreExtraSpacesCTR.Size = new System.Drawing.Size(215, 18);
			this.cbIgnoreExtraSpacesCTR.TabIndex = 0;
			this.cbIgnoreExtraSpacesCTR.CheckedChanged += new System.EventHandler(this.IgnoreExtraSpaces_CheckedChanged);
			// 
			// cbFirstRangeHasHeaderCTR
			// 
			this.cbFirstRangeHasHeaderCTR.Location = new System.Drawing.Point(13, 30);
			this.cbFirstRangeHasHeaderCTR.Name = "cbFirstRangeHasHeaderCTR";
			this.cbFirstRangeHasHeaderCTR.Properties.AutoWidth = true;
			this.cbFirstRangeHasHeaderCTR.Properties.Caption = "Table 1 has headers";
			this.cbFirstRangeHasHeaderCTR.Size = new System.Drawing.Size(117, 18);
			this.cbFirstRangeHasHeaderCTR.TabIndex = 2;
			this.cbFirstRangeHasHeaderCTR.CheckedChanged += new System.EventHandler(this.cbRangeHasHeader_CheckedChanged);
			// 
			// lblSelectedCountCTR
			// 
			this.lblSelectedCountCTR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblSelectedCountCTR.Appearance.Options.UseTextOptions = true;
			this.lblSelectedCountCTR.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblSelectedCountCTR.Location = new System.Drawing.Point(393, 279);
			this.lblSelectedCountCTR.MinimumSize = new System.Drawing.Size(19, 0);
			this.lblSelectedCountCTR.Name = "lblSelectedCountCTR";
			this.lblSelectedCountCTR.Size = new System.Drawing.Size(19, 13);
			this.lblSelectedCountCTR.TabIndex = 40;
			this.lblSelectedCountCTR.Text = "0";
			// 
			// labelControl29
			// 
			this.labelControl29.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelControl29.Location = new System.Drawing.Point(343, 279);
			this.labelControl29.Name = "labelControl29";
			this.labelControl29.Size = new System.Drawing.Size(45, 13);
			this.labelControl29.TabIndex = 39;
			this.labelControl29.Text = "Selected:";
			// 
			// lblTotalCountCTR
			// 
			this.lblTotalCountCTR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTotalCountCTR.Appearance.Options.UseTextOptions = true;
			this.lblTotalCountCTR.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblTotalCountCTR.Location = new System.Drawing.Point(309, 279);
			this.lblTotalCountCTR.MinimumSize = new System.Drawing.Size(19, 0);
			this.lblTotalCountCTR.Name = "lblTotalCountCTR";
			this.lblTotalCountCTR.Size = new System.Drawing.Size(19, 13);
			this.lblTotalCountCTR.TabIndex = 38;
			this.lblTotalCountCTR.Text = "0";
			// 
			// labelControl30
			// 
			this.labelControl30.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelControl30.Location = new System.Drawing.Point(280, 279);
			this.labelControl30.Name = "labelControl30";
			this.labelControl30.Size = new System.Drawing.Size(28, 13);
			this.labelControl30.TabIndex = 37;
			this.labelControl30.Text = "Total:";
			// 
			// btnClearAllCTR
			// 
			this.btnClearAllCTR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnClearAllCTR.Location = new System.Drawing.Point(98, 273);
			this.btnClearAllCTR.Name = "btnClearAllCTR";
			this.btnClearAllCTR.Size = new System.Drawing.Size(75, 25);
			this.btnClearAllCTR.TabIndex = 6;
			this.btnClearAllCTR.Text = "&Unselect All";
			this.btnClearAllCTR.Click += new System.EventHandler(this.btnSelectAllColumns_Click);
			// 
			// btnSelectAllCTR
			// 
			this.btnSelectAllCTR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnSelectAllCTR.Location = new System.Drawing.Point(13, 273);
			this.btnSelectAllCTR.Name = "btnSelectAllCTR";
			this.btnSelectAllCTR.Size = new System.Drawing.Size(75, 25);
			this.btnSelectAllCTR.TabIndex = 5;
			this.btnSelectAllCTR.Text = "Select &All";
			this.btnSelectAllCTR.Click += new System.EventHandler(this.btnSelectAllColumns_Click);
			// 
			// KeyColumnsCTRTitlePanel
			// 
			this.KeyColumnsCTRTitlePanel.BackgroundImage = global::XLDupRemover.Properties.Resources.header_bg;
			this.KeyColumnsCTRTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.KeyColumnsCTRTitlePanel.Controls.Add(this.KeyColumnsCTRTitleLabel);
			this.KeyColumnsCTRTitlePanel.Controls.Add(this.KeyColumnsCTRTitleImage);
			this.KeyColumnsCTRTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.KeyColumnsCTRTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.KeyColumnsCTRTitlePanel.Name = "KeyColumnsCTRTitlePanel";
			this.KeyColumnsCTRTitlePanel.Size = new System.Drawing.Size(427, 60);
			this.KeyColumnsCTRTitlePanel.TabIndex = 42;
			// 
			// KeyColumnsCTRTitleLabel
			// 
			this.KeyColumnsCTRTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.KeyColumnsCTRTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.KeyColumnsCTRTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
			this.KeyColumnsCTRTitleLabel.Appearance.Options.UseBackColor = true;
			this.KeyColumnsCTRTitleLabel.Appearance.Options.UseFont = true;
			this.KeyColumnsCTRTitleLabel.Appearance.Options.UseTextOptions = true;
			this.KeyColumnsCTRTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.KeyColumnsCTRTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.KeyColumnsCTRTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.KeyColumnsCTRTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.KeyColumnsCTRTitleLabel.Name = "KeyColumnsCTRTitleLabel";
			this.KeyColumnsCTRTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
			this.KeyColumnsCTRTitleLabel.Size = new System.Drawing.Size(367, 60);
			this.KeyColumnsCTRTitleLabel.TabIndex = 1;
			this.KeyColumnsCTRTitleLabel.Text = "Select the columns that will be used for comparison";
			// 
			// KeyColumnsCTRTitleImage
			// 
			this.KeyColumnsCTRTitleImage.BackColor = System.Drawing.Color.Transparent;
			this.KeyColumnsCTRTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
			this.KeyColumnsCTRTitleImage.Image = global::XLDupRemover.Properties.Resources.dre_32_wiz;
			this.KeyColumnsCTRTitleImage.Location = new System.Drawing.Point(367, 0);
			this.KeyColumnsCTRTitleImage.Margin = new System.Windows.Forms.Padding(0);
			this.KeyColumnsCTRTitleImage.Name = "KeyColumnsCTRTitleImage";
			this.KeyColumnsCTRTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
			this.KeyColumnsCTRTitleImage.Size = new System.Drawing.Size(60, 60);
			this.KeyColumnsCTRTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.KeyColumnsCTRTitleImage.TabIndex = 4;
			this.KeyColumnsCTRTitleImage.TabStop = false;
			// 
			// tsKeyColumnsSSR
			// 
			this.tsKeyColumnsSSR.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tsKeyColumnsSSR.Controls.Add(this.KeyColumnsSSRMainPanel);
			this.tsKeyColumnsSSR.Controls.Add(this.KeyColumnsSSRTitlePanel);
			this.tsKeyColumnsSSR.Name = "tsKeyColumnsSSR";
			this.tsKeyColumnsSSR.Size = new System.Drawing.Size(427, 367);
			this.tsKeyColumnsSSR.Text = "Step 4 of 5";
			// 
			// KeyColumnsSSRMainPanel
			// 
			this.KeyColumnsSSRMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.KeyColumnsSSRMainPanel.Controls.Add(this.KeyColumnsSSRTablePanel);
			this.KeyColumnsSSRMainPanel.Controls.Add(this.cbIgnoreEmptyValuesSSR);
			this.KeyColumnsSSRMainPanel.Controls.Add(this.cbIgnoreExtraSpacesSSR);
			this.KeyColumnsSSRMainPanel.Controls.Add(this.cbDataRangeHasHeaderSSR);
			this.KeyColumnsSSRMainPanel.Controls.Add(this.lblSelectedCountSSR);
			this.KeyColumnsSSRMainPanel.Controls.Add(this.labelControl27);
			this.KeyColumnsSSRMainPanel.Controls.Add(this.lblTotalCountSSR);
			this.KeyColumnsSSRMainPanel.Controls.Add(this.labelControl28);
			this.KeyColumnsSSRMainPanel.Controls.Add(this.btnClearAllSSR);
			this.KeyColumnsSSRMainPanel.Controls.Add(this.btnSelectAllSSR);
			this.KeyColumnsSSRMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.KeyColumnsSSRMainPanel.Location = new System.Drawing.Point(0, 60);
			this.KeyColumnsSSRMainPanel.Name = "KeyColumnsSSRMainPanel";
			this.KeyColumnsSSRMainPanel.Size = new System.Drawing.Size(427, 307);
			this.KeyColumnsSSRMainPanel.TabIndex = 20;
			// 
			// KeyColumnsSSRTablePanel
			// 
			this.KeyColumnsSSRTablePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.KeyColumnsSSRTablePanel.Appearance.BackColor = System.Drawing.Color.White;
			this.KeyColumnsSSRTablePanel.Appearance.Options.UseBackColor = true;
			this.KeyColumnsSSRTablePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.KeyColumnsSSRTablePanel.Controls.Add(this.tblKeyColumnsSSR);
			this.KeyColumnsSSRTablePanel.Location = new System.Drawing.Point(13, 53);
			this.KeyColumnsSSRTablePanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.KeyColumnsSSRTablePanel.LookAndFeel.UseDefaultLookAndFeel = false;
			this.KeyColumnsSSRTablePanel.Name = "KeyColumnsSSRTablePanel";
			this.KeyColumnsSSRTablePanel.Padding = new System.Windows.Forms.Padding(2);
			this.KeyColumnsSSRTablePanel.Size = new System.Drawing.Size(400, 214);
			this.KeyColumnsSSRTablePanel.TabIndex = 3;
			// 
			// tblKeyColumnsSSR
			// 
			this.tblKeyColumnsSSR.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
			this.tblKeyColumnsSSR.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
			this.tblKeyColumnsSSR.Appearance.FocusedCell.Options.UseBackColor = true;
			this.tblKeyColumnsSSR.Appearance.FocusedCell.Options.UseForeColor = true;
			this.tblKeyColumnsSSR.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
			this.tblKeyColumnsSSR.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.tblKeyColumnsSSR.Appearance.FocusedRow.Options.UseBackColor = true;
			this.tblKeyColumnsSSR.Appearance.FocusedRow.Options.UseForeColor = true;
			this.tblKeyColumnsSSR.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
			this.tblKeyColumnsSSR.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.tblKeyColumnsSSR.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
			this.tblKeyColumnsSSR.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
			this.tblKeyColumnsSSR.Appearance.SelectedRow.Options.UseBackColor = true;
			this.tblKeyColumnsSSR.Appearance.SelectedRow.Options.UseForeColor = true;
			this.tblKeyColumnsSSR.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.tblKeyColumnsSSR.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.CheckboxColumnSSR,
            this.NamesColumnSSR,
            this.FirstRangeRowContentSSR});
			this.tblKeyColumnsSSR.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tblKeyColumnsSSR.Location = new System.Drawing.Point(2, 2);
			this.tblKeyColumnsSSR.Name = "tblKeyColumnsSSR";
			this.tblKeyColumnsSSR.OptionsBehavior.PopulateServiceColumns = true;
			this.tblKeyColumnsSSR.OptionsMenu.EnableColumnMenu = false;
			this.tblKeyColumnsSSR.OptionsMenu.EnableFooterMenu = false;
			this.tblKeyColumnsSSR.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.tblKeyColumnsSSR.OptionsView.EnableAppearanceEvenRow = true;
			this.tblKeyColumnsSSR.OptionsView.ShowButtons = false;
			this.tblKeyColumnsSSR.OptionsView.ShowFocusedFrame = false;
			this.tblKeyColumnsSSR.OptionsView.ShowIndentAsRowStyle = true;
			this.tblKeyColumnsSSR.OptionsView.ShowIndicator = false;
			this.tblKeyColumnsSSR.OptionsView.ShowRoot = false;
			this.tblKeyColumnsSSR.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
			this.tblKeyColumnsSSR.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
			this.tblKeyColumnsSSR.Size = new System.Drawing.Size(396, 210);
			this.tblKeyColumnsSSR.TabIndex = 0;
			this.tblKeyColumnsSSR.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tblKeyColumns_CustomDrawNodeCell);
			this.tblKeyColumnsSSR.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumns_MouseClick);
			this.tblKeyColumnsSSR.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tblKeyColumnsSSR_CellValueChanging);
			// 
			// CheckboxColumnSSR
			// 
			this.CheckboxColumnSSR.AllowIncrementalSearch = false;
			this.CheckboxColumnSSR.ColumnEdit = this.repositoryItemCheckEdit1;
			this.CheckboxColumnSSR.Name = "CheckboxColumnSSR";
			this.CheckboxColumnSSR.OptionsColumn.AllowMove = false;
			this.CheckboxColumnSSR.OptionsColumn.AllowSize = false;
			this.CheckboxColumnSSR.OptionsColumn.AllowSort = false;
			this.CheckboxColumnSSR.OptionsColumn.FixedWidth = true;
			this.CheckboxColumnSSR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
			this.CheckboxColumnSSR.Visible = true;
			this.CheckboxColumnSSR.VisibleIndex = 0;
			this.CheckboxColumnSSR.Width = 20;
			// 
			// repositoryItemCheckEdit1
			// 
			this.repositoryItemCheckEdit1.AppearanceFocused.BackColor = System.Drawing.SystemColors.Highlight;
			this.repositoryItemCheckEdit1.AppearanceFocused.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.repositoryItemCheckEdit1.AppearanceFocused.Options.UseBackColor = true;
			this.repositoryItemCheckEdit1.AppearanceFocused.Options.UseForeColor = true;
			this.repositoryItemCheckEdit1.AutoHeight = false;
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			// 
			// NamesColumnSSR
			// 
			this.NamesColumnSSR.Caption = "Columns";
			this.NamesColumnSSR.FieldName = "Columns";
			this.NamesColumnSSR.MinWidth = 90;
			this.NamesColumnSSR.Name = "NamesColumnSSR";
			this.NamesColumnSSR.OptionsColumn.AllowFocus = false;
			this.NamesColumnSSR.OptionsColumn.AllowMove = false;
			this.NamesColumnSSR.OptionsColumn.AllowSort = false;
			this.NamesColumnSSR.OptionsColumn.ReadOnly = true;
			this.NamesColumnSSR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
			this.NamesColumnSSR.Visible = true;
			this.NamesColumnSSR.VisibleIndex = 1;
			this.NamesColumnSSR.Width = 160;
			// 
			// FirstRangeRowContentSSR
			// 
			this.FirstRangeRowContentSSR.Caption = "1st row content";
			this.FirstRangeRowContentSSR.FieldName = "1st row content";
			this.FirstRangeRowContentSSR.MinWidth = 90;
			this.FirstRangeRowContentSSR.Name = "FirstRangeRowContentSSR";
			this.FirstRangeRowContentSSR.OptionsColumn.AllowFocus = false;
			this.FirstRangeRowContentSSR.OptionsColumn.AllowMove = false;
			this.FirstRangeRowContentSSR.OptionsColumn.AllowSort = false;
			this.FirstRangeRowContentSSR.OptionsColumn.ReadOnly = true;
			this.FirstRangeRowContentSSR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
			this.FirstRangeRowContentSSR.Visible = true;
			this.FirstRangeRowContentSSR.VisibleIndex = 2;
			this.FirstRangeRowContentSSR.Width = 220;
			// 
			// cbIgnoreEmptyValuesSSR
			// 
			this.cbIgnoreEmptyValuesSSR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbIgnoreEmptyValuesSSR.Location = new System.Drawing.Point(304, 30);
			this.cbIgnoreEmptyValuesSSR.Name = "cbIgnoreEmptyValuesSSR";
			this.cbIgnoreEmptyValuesSSR.Properties.AutoWidth = true;
			this.cbIgnoreEmptyValuesSSR.Properties.Caption = "Ignore empty cells";
			this.cbIgnoreEmptyValuesSSR.Size = new System.Drawing.Size(108, 18);
			this.cbIgnoreEmptyValuesSSR.TabIndex = 2;
			this.cbIgnoreEmptyValuesSSR.CheckedChanged += new System.EventHandler(this.IgnoreEmptyValues_CheckedChanged);
			// 
			// cbIgnoreExtraSpacesSSR
			// 
			this.cbIgnoreExtraSpacesSSR.Location = new System.Drawing.Point(13, 6);
			this.cbIgnoreExtraSpacesSSR.Name = "cbIgnoreExtraSpacesSSR";
			this.cbIgnoreExtraSpacesSSR.Properties.AutoWidth = true;
			this.cbIgnoreExtraSpacesSSR.Properties.Caption = "Ignore extra spaces in matching columns";
			this.cbIgnoreExtraSpacesSSR.Size = new System.Drawing.Size(215, 18);
			this.cbIgnoreExtraSpacesSSR.TabIndex = 0;
			this.cbIgnoreExtraSpacesSSR.CheckedChanged += new System.EventHandler(this.IgnoreExtraSpaces_CheckedChanged);
			// 
			// cbDataRangeHasHeaderSSR
			// 
			this.cbDataRangeHasHeaderSSR.Location = new System.Drawing.Point(13, 30);
			this.cbDataRangeHasHeaderSSR.Name = "cbDataRangeHasHeaderSSR";
			this.cbDataRangeHasHeaderSSR.Properties.AutoWidth = true;
			this.cbDataRangeHasHeaderSSR.Properties.Caption = "&My table has headers";
			this.cbDataRangeHasHeaderSSR.Size = new System.Drawing.Size(123, 18);
			this.cbDataRangeHasHeaderSSR.TabIndex = 1;
			this.cbDataRangeHasHeaderSSR.CheckedChanged += new System.EventHandler(this.cbRangeHasHeader_CheckedChanged);
			// 
			// lblSelectedCountSSR
			// 
			this.lblSelectedCountSSR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblSelectedCountSSR.Appearance.Options.UseTextOptions = true;
			this.lblSelectedCountSSR.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblSelectedCountSSR.Location = new System.Drawing.Point(393, 279);
			this.lblSelectedCountSSR.MinimumSize = new System.Drawing.Size(19, 0);
			this.lblSelectedCountSSR.Name = "lblSelectedCountSSR";
			this.lblSelectedCountSSR.Size = new System.Drawing.Size(19, 13);
			this.lblSelectedCountSSR.TabIndex = 19;
			this.lblSelectedCountSSR.Text = "0";
			// 
			// labelControl27
			// 
			this.labelControl27.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelControl27.Location = new System.Drawing.Point(343, 279);
			this.labelControl27.Name = "labelControl27";
			this.labelControl27.Size = new System.Drawing.Size(45, 13);
			this.labelControl27.TabIndex = 18;
			this.labelControl27.Text = "Selected:";
			// 
			// lblTotalCountSSR
			// 
			this.lblTotalCountSSR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTotalCountSSR.Appearance.Options.UseTextOptions = true;
			this.lblTotalCountSSR.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblTotalCountSSR.Location = new System.Drawing.Point(309, 279);
			this.lblTotalCountSSR.MinimumSize = new System.Drawing.Size(19, 0);
			this.lblTotalCountSSR.Name = "lblTotalCountSSR";
			this.lblTotalCountSSR.Size = new System.Drawing.Size(19, 13);
			this.lblTotalCountSSR.TabIndex = 17;
			this.lblTotalCountSSR.Text = "0";
			// 
			// labelControl28
			// 
			this.labelControl28.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelControl28.Location = new System.Drawing.Point(280, 279);
			this.labelControl28.Name = "labelControl28";
			this.labelControl28.Size = new System.Drawing.Size(28, 13);
			this.labelControl28.TabIndex = 16;
			this.labelControl28.Text = "Total:";
			// 
			// btnClearAllSSR
			// 
			this.btnClearAllSSR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnClearAllSSR.Location = new System.Drawing.Point(98, 273);
			this.btnClearAllSSR.Name = "btnClearAllSSR";
			this.btnClearAllSSR.Size = new System.Drawing.Size(75, 25);
			this.btnClearAllSSR.TabIndex = 5;
			this.btnClearAllSSR.Text = "&Unselect All";
			this.btnClearAllSSR.Click += new System.EventHandler(this.btnSelectAllColumns_Click);
			// 
			// btnSelectAllSSR
			// 
			this.btnSelectAllSSR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnSelectAllSSR.Location = new System.Drawing.Point(13, 273);
			this.btnSelectAllSSR.Name = "btnSelectAllSSR";
			this.btnSelectAllSSR.Size = new System.Drawing.Size(75, 25);
			this.btnSelectAllSSR.TabIndex = 4;
			this.btnSelectAllSSR.Text = "Select &All";
			this.btnSelectAllSSR.Click += new System.EventHandler(this.btnSelectAllColumns_Click);
			// 
			// KeyColumnsSSRTitlePanel
			// 
			this.KeyColumnsSSRTitlePanel.BackgroundImage = global::XLDupRemover.Properties.Resources.header_bg;
			this.KeyColumnsSSRTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.KeyColumnsSSRTitlePanel.Controls.Add(this.KeyColumnsSSRTitleLabel);
			this.KeyColumnsSSRTitlePanel.Controls.Add(this.KeyColumnsSSRTitleImage);
			this.KeyColumnsSSRTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.KeyColumnsSSRTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.KeyColumnsSSRTitlePanel.Name = "KeyColumnsSSRTitlePanel";
			this.KeyColumnsSSRTitlePanel.Size = new System.Drawing.Size(427, 60);
			this.KeyColumnsSSRTitlePanel.TabIndex = 21;
			// 
			// KeyColumnsSSRTitleLabel
			// 
			this.KeyColumnsSSRTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.KeyColumnsSSRTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.KeyColumnsSSRTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
			this.KeyColumnsSSRTitleLabel.Appearance.Options.UseBackColor = true;
			this.KeyColumnsSSRTitleLabel.Appearance.Options.UseFont = true;
			this.KeyColumnsSSRTitleLabel.Appearance.Options.UseTextOptions = true;
			this.KeyColumnsSSRTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.KeyColumnsSSRTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.KeyColumnsSSRTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.KeyColumnsSSRTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.KeyColumnsSSRTitleLabel.Name = "KeyColumnsSSRTitleLabel";
			this.KeyColumnsSSRTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
			this.KeyColumnsSSRTitleLabel.Size = new System.Drawing.Size(367, 60);
			this.KeyColumnsSSRTitleLabel.TabIndex = 1;
			this.KeyColumnsSSRTitleLabel.Text = "Select one or more columns for the search";
			// 
			// KeyColumnsSSRTitleImage
			// 
			this.KeyColumnsSSRTitleImage.BackColor = System.Drawing.Color.Transparent;
			this.KeyColumnsSSRTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
			this.KeyColumnsSSRTitleImage.Image = global::XLDupRemover.Properties.Resources.dre_32_wiz;
			this.KeyColumnsSSRTitleImage.Location = new System.Drawing.Point(367, 0);
			this.KeyColumnsSSRTitleImage.Margin = new System.Windows.Forms.Padding(0);
			this.KeyColumnsSSRTitleImage.Name = "KeyColumnsSSRTitleImage";
			this.KeyColumnsSSRTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
			this.KeyColumnsSSRTitleImage.Size = new System.Drawing.Size(60, 60);
			this.KeyColumnsSSRTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.KeyColumnsSSRTitleImage.TabIndex = 4;
			this.KeyColumnsSSRTitleImage.TabStop = false;
			// 
			// tsActions
			// 
			this.tsActions.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tsActions.Controls.Add(this.ActionsMainPanel);
			this.tsActions.Controls.Add(this.ActionsTitlePanel);
			this.tsActions.Name = "tsActions";
			this.tsActions.Size = new System.Drawing.Size(427, 367);
			this.tsActions.Text = "Step 5 of 5";
			// 
			// ActionsMainPanel
			// 
			this.ActionsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.ActionsMainPanel.Controls.Add(this.groupControl2);
			this.ActionsMainPanel.Controls.Add(this.rgActionWarning);
			this.ActionsMainPanel.Controls.Add(this.pnlCopyEntriesSSR);
			this.ActionsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ActionsMainPanel.Location = new System.Drawing.Point(0, 60);
			this.ActionsMainPanel.Name = "ActionsMainPanel";
			this.ActionsMainPanel.Size = new System.Drawing.Size(427, 307);
			this.ActionsMainPanel.TabIndex = 42;
			// 
			// groupControl2
			// 
			this.groupControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.groupControl2.Controls.Add(this.cmbDuplicatesColor);
			this.groupControl2.Controls.Add(this.rbActDeleteDuplicates);
			this.groupControl2.Controls.Add(this.rbActMoveDuplicates);
			this.groupControl2.Controls.Add(this.rbActCopyDuplicates);
			this.groupControl2.Controls.Add(this.rbActAddStatusColumn);
			this.groupControl2.Controls.Add(this.rbActColorDuplicates);
			this.groupControl2.Controls.Add(this.rbActSelectDuplicates);
			this.groupControl2.Controls.Add(this.labelControl32);
			this.groupControl2.Location = new System.Drawing.Point(19, 14);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new System.Drawing.Size(171, 177);
			this.groupControl2.TabIndex = 0;
			this.groupControl2.Text = "groupControl2";
			// 
			// cmbDuplicatesColor
			// 
			this.cmbDuplicatesColor.Location = new System.Drawing.Point(18, 70);
			this.cmbDuplicatesColor.Name = "cmbDuplicatesColor";
			this.cmbDuplicatesColor.Properties.AutoHeight = false;
			this.cmbDuplicatesColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbDuplicatesColor.Properties.DropDownItemHeight = 20;
			this.cmbDuplicatesColor.Properties.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7"});
			this.cmbDuplicatesColor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbDuplicatesColor.Size = new System.Drawing.Size(120, 20);
			this.cmbDuplicatesColor.TabIndex = 7;
			this.cmbDuplicatesColor.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cmbDuplicatesColor_DrawItem);
			this.cmbDuplicatesColor.SelectedIndexChanged += new System.EventHandler(this.cmbDuplicatesColor_SelectedIndexChanged);
			// 
			// rbActDeleteDuplicates
			// 
			this.rbActDeleteDuplicates.Location = new System.Drawing.Point(0, 154);
			this.rbActDeleteDuplicates.Name = "rbActDeleteDuplicates";
			this.rbActDeleteDuplicates.Properties.Appearance.Options.UseTextOptions = true;
			this.rbActDeleteDuplicates.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.rbActDeleteDuplicates.Properties.AutoWidth = true;
			this.rbActDeleteDuplicates.Properties.Caption = "Delete values";
			this.rbActDeleteDuplicates.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbActDeleteDuplicates.Properties.RadioGroupIndex = 404;
			this.rbActDeleteDuplicates.Size = new System.Drawing.Size(85, 18);
			this.rbActDeleteDuplicates.TabIndex = 6;
			this.rbActDeleteDuplicates.TabStop = false;
			this.rbActDeleteDuplicates.CheckedChanged += new System.EventHandler(this.SelectAction_CheckedChanged);
			// 
			// rbActMoveDuplicates
			// 
			this.rbActMoveDuplicates.Location = new System.Drawing.Point(0, 133);
			this.rbActMoveDuplicates.Name = "rbActMoveDuplicates";
			this.rbActMoveDuplicates.Properties.Appearance.Options.UseTextOptions = true;
			this.rbActMoveDuplicates.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.rbActMoveDuplicates.Properties.AutoWidth = true;
			this.rbActMoveDuplicates.Properties.Caption = "Move to another location";
			this.rbActMoveDuplicates.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbActMoveDuplicates.Properties.RadioGroupIndex = 404;
			this.rbActMoveDuplicates.Size = new System.Drawing.Size(140, 18);
			this.rbActMoveDuplicates.TabIndex = 5;
			this.rbActMoveDuplicates.TabStop = false;
			this.rbActMoveDuplicates.CheckedChanged += new System.EventHandler(this.SelectAction_CheckedChanged);
			// 
			// rbActCopyDuplicates
			// 
			this.rbActCopyDuplicates.Location = new System.Drawing.Point(0, 112);
			this.rbActCopyDuplicates.Name = "rbActCopyDuplicates";
			this.rbActCopyDuplicates.Properties.Appearance.Options.UseTextOptions = true;
			this.rbActCopyDuplicates.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.rbActCopyDuplicates.Properties.AutoWidth = true;
			this.rbActCopyDuplicates.Properties.Caption = "Copy to another location";
			this.rbActCopyDuplicates.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbActCopyDuplicates.Properties.RadioGroupIndex = 404;
			this.rbActCopyDuplicates.Size = new System.Drawing.Size(139, 18);
			this.rbActCopyDuplicates.TabIndex = 4;
			this.rbActCopyDuplicates.TabStop = false;
			this.rbActCopyDuplicates.CheckedChanged += new System.EventHandler(this.SelectAction_CheckedChanged);
			// 
			// rbActAddStatusColumn
			// 
			this.rbActAddStatusColumn.Location = new System.Drawing.Point(0, 91);
			this.rbActAddStatusColumn.Name = "rbActAddStatusColumn";
			this.rbActAddStatusColumn.Properties.Appearance.Options.UseTextOptions = true;
			this.rbActAddStatusColumn.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.rbActAddStatusColumn.Properties.AutoWidth = true;
			this.rbActAddStatusColumn.Properties.Caption = "Add a status column";
			this.rbActAddStatusColumn.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbActAddStatusColumn.Properties.RadioGroupIndex = 404;
			this.rbActAddStatusColumn.Size = new System.Drawing.Size(117, 18);
			this.rbActAddStatusColumn.TabIndex = 3;
			this.rbActAddStatusColumn.TabStop = false;
			this.rbActAddStatusColumn.CheckedChanged += new System.EventHandler(this.SelectAction_CheckedChanged);
			// 
			// rbActColorDuplicates
			// 
			this.rbActColorDuplicates.Location = new System.Drawing.Point(0, 49);
			this.rbActColorDuplicates.Name = "rbActColorDuplicates";
			this.rbActColorDuplicates.Properties.Appearance.Options.UseTextOptions = true;
			this.rbActColorDuplicates.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.rbActColorDuplicates.Properties.AutoWidth = true;
			this.rbActColorDuplicates.Properties.Caption = "Color values";
			this.rbActColorDuplicates.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbActColorDuplicates.Properties.RadioGroupIndex = 404;
			this.rbActColorDuplicates.Size = new System.Drawing.Size(79, 18);
			this.rbActColorDuplicates.TabIndex = 1;
			this.rbActColorDuplicates.TabStop = false;
			this.rbActColorDuplicates.CheckedChanged += new System.EventHandler(this.SelectAction_CheckedChanged);
			// 
			// rbActSelectDuplicates
			// 
			this.rbActSelectDuplicates.EditValue = true;
			this.rbActSelectDuplicates.Location = new System.Drawing.Point(0, 28);
			this.rbActSelectDuplicates.Name = "rbActSelectDuplicates";
			this.rbActSelectDuplicates.Properties.Appearance.Options.UseTextOptions = true;
			this.rbActSelectDuplicates.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.rbActSelectDuplicates.Properties.AutoWidth = true;
			this.rbActSelectDuplicates.Properties.Caption = "Select values";
			this.rbActSelectDuplicates.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbActSelectDuplicates.Properties.RadioGroupIndex = 404;
			this.rbActSelectDuplicates.Size = new System.Drawing.Size(83, 18);
			this.rbActSelectDuplicates.TabIndex = 0;
			this.rbActSelectDuplicates.CheckedChanged += new System.EventHandler(this.SelectAction_CheckedChanged);
			// 
			// labelControl32
			// 
			this.labelControl32.Location = new System.Drawing.Point(0, 8);
			this.labelControl32.Name = "labelControl32";
			this.labelControl32.Size = new System.Drawing.Size(91, 13);
			this.labelControl32.TabIndex = 1;
			this.labelControl32.Text = "Choose the action:";
			// 
			// rgActionWarning
			// 
			this.rgActionWarning.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.rgActionWarning.AppearanceCaption.Options.UseFont = true;
			this.rgActionWarning.Controls.Add(this.lblActionWarningText);
			this.rgActionWarning.Location = new System.Drawing.Point(37, 203);
			this.rgActionWarning.Name = "rgActionWarning";
			this.rgActionWarning.Size = new System.Drawing.Size(369, 74);
			this.rgActionWarning.TabIndex = 3;
			this.rgActionWarning.Text = "WARNING";
			// 
			// lblActionWarningText
			// 
			this.lblActionWarningText.Appearance.Options.UseTextOptions = true;
			this.lblActionWarningText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblActionWarningText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblActionWarningText.Location = new System.Drawing.Point(9, 21);
			this.lblActionWarningText.Name = "lblActionWarningText";
			this.lblActionWarningText.Size = new System.Drawing.Size(371, 46);
			this.lblActionWarningText.TabIndex = 0;
			this.lblActionWarningText.Text = "Warning text";
			// 
			// pnlCopyEntriesSSR
			// 
			this.pnlCopyEntriesSSR.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlCopyEntriesSSR.Controls.Add(this.edCopyDestRange);
			this.pnlCopyEntriesSSR.Controls.Add(this.rbCopyToExistingSheet);
			this.pnlCopyEntriesSSR.Controls.Add(this.rbCopyToNewWorkbook);
			this.pnlCopyEntriesSSR.Controls.Add(this.rbCopyToNewSheet);
			this.pnlCopyEntriesSSR.Controls.Add(this.lblCopyOptions);
			this.pnlCopyEntriesSSR.Location = new System.Drawing.Point(196, 14);
			this.pnlCopyEntriesSSR.Name = "pnlCopyEntriesSSR";
			this.pnlCopyEntriesSSR.Size = new System.Drawing.Size(216, 177);
			this.pnlCopyEntriesSSR.TabIndex = 4;
			// 
			// edCopyDestRange
			// 
			this.edCopyDestRange.EditValue = "";
			this.edCopyDestRange.Location = new System.Drawing.Point(33, 91);
			this.edCopyDestRange.Name = "edCopyDestRange";
			this.edCopyDestRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 11, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::XLDupRemover.Properties.Resources.selectRangeNEW, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4), serializableAppearanceObject3, "Press F4 to display a simple dialog box that will help you select the range need" +
			"ed.", null, null)});
			this.edCopyDestRange.Size = new System.Drawing.Size(177, 22);
			this.edCopyDestRange.TabIndex = 4;
			this.edCopyDestRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RangeInputbox_ButtonClick);
			// 
			// rbCopyToExistingSheet
			// 
			this.rbCopyToExistingSheet.Location = new System.Drawing.Point(16, 70);
			this.rbCopyToExistingSheet.Name = "rbCopyToExistingSheet";
			this.rbCopyToExistingSheet.Properties.Appearance.Options.UseTextOptions = true;
			this.rbCopyToExistingSheet.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.rbCopyToExistingSheet.Properties.AutoWidth = true;
			this.rbCopyToExistingSheet.Properties.Caption = "&Existing worksheet";
			this.rbCopyToExistingSheet.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbCopyToExistingSheet.Properties.RadioGroupIndex = 505;
			this.rbCopyToExistingSheet.Size = new System.Drawing.Size(110, 18);
			this.rbCopyToExistingSheet.TabIndex = 3;
			this.rbCopyToExistingSheet.TabStop = false;
			this.rbCopyToExistingSheet.CheckedChanged += new System.EventHandler(this.CopyDestRangeType_CheckedChanged);
			// 
			// rbCopyToNewWorkbook
			// 
			this.rbCopyToNewWorkbook.Location = new System.Drawing.Point(16, 49);
			this.rbCopyToNewWorkbook.Name = "rbCopyToNewWorkbook";
			this.rbCopyToNewWorkbook.Properties.Appearance.Options.UseTextOptions = true;
			this.rbCopyToNewWorkbook.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.rbCopyToNewWorkbook.Properties.AutoWidth = true;
			this.rbCopyToNewWorkbook.Properties.Caption = "New &workbook";
			this.rbCopyToNewWorkbook.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbCopyToNewWorkbook.Properties.RadioGroupIndex = 505;
			this.rbCopyToNewWorkbook.Size = new System.Drawing.Size(90, 18);
			this.rbCopyToNewWorkbook.TabIndex = 2;
			this.rbCopyToNewWorkbook.TabStop = false;
			this.rbCopyToNewWorkbook.CheckedChanged += new System.EventHandler(this.CopyDestRangeType_CheckedChanged);
			// 
			// rbCopyToNewSheet
			// 
			this.rbCopyToNewSheet.EditValue = true;
			this.rbCopyToNewSheet.Location = new System.Drawing.Point(16, 28);
			this.rbCopyToNewSheet.Name = "rbCopyToNewSheet";
			this.rbCopyToNewSheet.Properties.Appearance.Options.UseTextOptions = true;
			this.rbCopyToNewSheet.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.rbCopyToNewSheet.Properties.AutoWidth = true;
			this.rbCopyToNewSheet.Properties.Caption = "&New worksheet";
			this.rbCopyToNewSheet.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbCopyToNewSheet.Properties.RadioGroupIndex = 505;
			this.rbCopyToNewSheet.Size = new System.Drawing.Size(94, 18);
			this.rbCopyToNewSheet.TabIndex = 1;
			this.rbCopyToNewSheet.CheckedChanged += new System.EventHandler(this.CopyDestRangeType_CheckedChanged);
			// 
			// lblCopyOptions
			// 
			this.lblCopyOptions.Location = new System.Drawing.Point(16, 8);
			this.lblCopyOptions.Name = "lblCopyOptions";
			this.lblCopyOptions.Size = new System.Drawing.Size(76, 13);
			this.lblCopyOptions.TabIndex = 0;
			this.lblCopyOptions.Text = "Copy values to:";
			// 
			// ActionsTitlePanel
			// 
			this.ActionsTitlePanel.BackgroundImage = global::XLDupRemover.Properties.Resources.header_bg;
			this.ActionsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ActionsTitlePanel.Controls.Add(this.ActionsTitleLabel);
			this.ActionsTitlePanel.Controls.Add(this.ActionsTitleImage);
			this.ActionsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.ActionsTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.ActionsTitlePanel.Name = "ActionsTitlePanel";
			this.ActionsTitlePanel.Size = new System.Drawing.Size(427, 60);
			this.ActionsTitlePanel.TabIndex = 43;
			// 
			// ActionsTitleLabel
			// 
			this.ActionsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ActionsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.ActionsTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
			this.ActionsTitleLabel.Appearance.Options.UseBackColor = true;
			this.ActionsTitleLabel.Appearance.Options.UseFont = true;
			this.ActionsTitleLabel.Appearance.Options.UseTextOptions = true;
			this.ActionsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.ActionsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.ActionsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.ActionsTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.ActionsTitleLabel.Name = "ActionsTitleLabel";
			this.ActionsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
			this.ActionsTitleLabel.Size = new System.Drawing.Size(367, 60);
			this.ActionsTitleLabel.TabIndex = 1;
			this.ActionsTitleLabel.Text = "Choose what to do with found values";
			// 
			// ActionsTitleImage
			// 
			this.ActionsTitleImage.BackColor = System.Drawing.Color.Transparent;
			this.ActionsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
			this.ActionsTitleImage.Image = global::XLDupRemover.Properties.Resources.dre_32_wiz;
			this.ActionsTitleImage.Location = new System.Drawing.Point(367, 0);
			this.ActionsTitleImage.Margin = new System.Windows.Forms.Padding(0);
			this.ActionsTitleImage.Name = "ActionsTitleImage";
			this.ActionsTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
			this.ActionsTitleImage.Size = new System.Drawing.Size(60, 60);
			this.ActionsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.ActionsTitleImage.TabIndex = 4;
			this.ActionsTitleImage.TabStop = false;
			// 
			// tsFinish
			// 
			this.tsFinish.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Window;
			this.tsFinish.Appearance.PageClient.Options.UseBackColor = true;
			this.tsFinish.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tsFinish.Controls.Add(this.FinishMainPanel);
			this.tsFinish.Name = "tsFinish";
			this.tsFinish.Size = new System.Drawing.Size(427, 367);
			this.tsFinish.Text = "Finish";
			// 
			// FinishMainPanel
			// 
			this.FinishMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.FinishMainPanel.Controls.Add(this.pnlActionProgress);
			this.FinishMainPanel.Controls.Add(this.gbCurrentSettings);
			this.FinishMainPanel.Controls.Add(this.lblFinishMessage);
			this.FinishMainPanel.Controls.Add(this.lblFinishHeader);
			this.FinishMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FinishMainPanel.Location = new System.Drawing.Point(0, 0);
			this.FinishMainPanel.Name = "FinishMainPanel";
			this.FinishMainPanel.Size = new System.Drawing.Size(427, 367);
			this.FinishMainPanel.TabIndex = 2;
			// 
			// pnlActionProgress
			// 
			this.pnlActionProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlActionProgress.Controls.Add(this.lblRowsCount);
			this.pnlActionProgress.Controls.Add(this.lblRowsCountLabel);
			this.pnlActionProgress.Controls.Add(this.pbSearch);
			this.pnlActionProgress.Location = new System.Drawing.Point(16, 59);
			this.pnlActionProgress.Name = "pnlActionProgress";
			this.pnlActionProgress.Size = new System.Drawing.Size(396, 65);
			this.pnlActionProgress.TabIndex = 5;
			// 
			// lblRowsCount
			// 
			this.lblRowsCount.Appearance.Options.UseTextOptions = true;
			this.lblRowsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblRowsCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblRowsCount.Location = new System.Drawing.Point(98, 36);
			this.lblRowsCount.Name = "lblRowsCount";
			this.lblRowsCount.Size = new System.Drawing.Size(53, 13);
			this.lblRowsCount.TabIndex = 16;
			this.lblRowsCount.Text = "0";
			// 
			// lblRowsCountLabel
			// 
			this.lblRowsCountLabel.Location = new System.Drawing.Point(10, 38);
			this.lblRowsCountLabel.Name = "lblRowsCountLabel";
			this.lblRowsCountLabel.Size = new System.Drawing.Size(82, 13);
			this.lblRowsCountLabel.TabIndex = 15;
			this.lblRowsCountLabel.Text = "Rows processed:";
			// 
			// pbSearch
			// 
			this.pbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pbSearch.Location = new System.Drawing.Point(10, 14);
			this.pbSearch.Name = "pbSearch";
			this.pbSearch.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.pbSearch.Properties.Appearance.Options.UseBackColor = true;
			this.pbSearch.Size = new System.Drawing.Size(376, 18);
			this.pbSearch.TabIndex = 14;
			// 
			// gbCurrentSettings
			// 
			this.gbCurrentSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gbCurrentSettings.Controls.Add(this.labelControl34);
			this.gbCurrentSettings.Controls.Add(this.lblSingleRangeKeyColumns);
			this.gbCurrentSettings.Controls.Add(this.lblSingleRangeAction);
			this.gbCurrentSettings.Location = new System.Drawing.Point(16, 135);
			this.gbCurrentSettings.Margin = new System.Windows.Forms.Padding(0);
			this.gbCurrentSettings.Name = "gbCurrentSettings";
			this.gbCurrentSettings.Size = new System.Drawing.Size(396, 211);
			this.gbCurrentSettings.TabIndex = 3;
			this.gbCurrentSettings.Text = "Your current settings";
			// 
			// labelControl34
			// 
			this.labelControl34.Location = new System.Drawing.Point(8, 58);
			this.labelControl34.Margin = new System.Windows.Forms.Padding(0);
			this.labelControl34.Name = "labelControl34";
			this.labelControl34.Size = new System.Drawing.Size(94, 13);
			this.labelControl34.TabIndex = 2;
			this.labelControl34.Text = "Compared columns:";
			// 
			// lblSingleRangeKeyColumns
			// 
			this.lblSingleRangeKeyColumns.Appearance.Options.UseTextOptions = true;
			this.lblSingleRangeKeyColumns.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblSingleRangeKeyColumns.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblSingleRangeKeyColumns.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblSingleRangeKeyColumns.Location = new System.Drawing.Point(8, 70);
			this.lblSingleRangeKeyColumns.Name = "lblSingleRangeKeyColumns";
			this.lblSingleRangeKeyColumns.Size = new System.Drawing.Size(378, 135);
			this.lblSingleRangeKeyColumns.TabIndex = 1;
			this.lblSingleRangeKeyColumns.Text = "  Key column 1 \r\n  Key column 2 \r\n  Key column 3 \r\n  Key column 4 \r\n  Key column 5\r\n " +
			" Key column 6\r\n  Key column 7\r\n  Key column 8\r\n  .....\r\nTOTAL - 8 Columns";
			// 
			// lblSingleRangeAction
			// 
			this.lblSingleRangeAction.Appearance.Options.UseTextOptions = true;
			this.lblSingleRangeAction.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblSingleRangeAction.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblSingleRangeAction.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblSingleRangeAction.Location = new System.Drawing.Point(8, 22);
			this.lblSingleRangeAction.Name = "lblSingleRangeAction";
			this.lblSingleRangeAction.Size = new System.Drawing.Size(378, 28);
			this.lblSingleRangeAction.TabIndex = 0;
			this.lblSingleRangeAction.Text = "Select duplicates from [RANGE]\r\n\r\n";
			// 
			// lblFinishMessage
			// 
			this.lblFinishMessage.Location = new System.Drawing.Point(16, 42);
			this.lblFinishMessage.Name = "lblFinishMessage";
			this.lblFinishMessage.Size = new System.Drawing.Size(216, 13);
			this.lblFinishMessage.TabIndex = 1;
			this.lblFinishMessage.Text = "To start search and processing, click \"Finish\".";
			// 
			// lblFinishHeader
			// 
			this.lblFinishHeader.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblFinishHeader.Appearance.Options.UseFont = true;
			this.lblFinishHeader.Location = new System.Drawing.Point(16, 16);
			this.lblFinishHeader.Name = "lblFinishHeader";
			this.lblFinishHeader.Size = new System.Drawing.Size(160, 19);
			this.lblFinishHeader.TabIndex = 0;
			this.lblFinishHeader.Text = "The wizard is ready";
			// 
			// pnlCommand
			// 
			this.pnlCommand.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.pnlCommand.Appearance.Options.UseBackColor = true;
			this.pnlCommand.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlCommand.Controls.Add(this.footerBarDockControl);
			this.pnlCommand.Controls.Add(this.btnBack);
			this.pnlCommand.Controls.Add(this.btnStop);
			this.pnlCommand.Controls.Add(this.btnCancel);
			this.pnlCommand.Controls.Add(this.btnNext);
			this.pnlCommand.Controls.Add(this.btnFinish);
			this.pnlCommand.Controls.Add(this.barDockControlLeft);
			this.pnlCommand.Controls.Add(this.barDockControlRight);
			this.pnlCommand.Controls.Add(this.barDockControlBottom);
			this.pnlCommand.Controls.Add(this.barDockControlTop);
			this.pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlCommand.Location = new System.Drawing.Point(0, 377);
			this.pnlCommand.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.pnlCommand.LookAndFeel.UseDefaultLookAndFeel = false;
			this.pnlCommand.Margin = new System.Windows.Forms.Padding(0);
			this.pnlCommand.Name = "pnlCommand";
			this.pnlCommand.Size = new System.Drawing.Size(594, 45);
			this.pnlCommand.TabIndex = 1;
			// 
			// footerBarDockControl
			// 
			this.footerBarDockControl.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.footerBarDockControl.Appearance.Options.UseBackColor = true;
			this.footerBarDockControl.Location = new System.Drawing.Point(12, 9);
			this.footerBarDockControl.MinimumSize = new System.Drawing.Size(133, 26);
			this.footerBarDockControl.Name = "footerBarDockControl";
			this.footerBarDockControl.Size = new System.Drawing.Size(133, 26);
			this.footerBarDockControl.Text = "standaloneBarDockControl1";
			// 
			// btnBack
			// 
			this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBack.Enabled = false;
			this.btnBack.Location = new System.Drawing.Point(352, 10);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(75, 25);
			this.btnBack.TabIndex = 0;
			this.btnBack.Text = "< &Back";
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// btnStop
			// 
			this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnStop.Location = new System.Drawing.Point(513, 10);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(75, 25);
			this.btnStop.TabIndex = 3;
			this.btnStop.Text = "Stop";
			this.btnStop.Visible = false;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(513, 10);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// btnNext
			// 
			this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNext.Enabled = false;
			this.btnNext.Location = new System.Drawing.Point(428, 10);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(75, 25);
			this.btnNext.TabIndex = 1;
			this.btnNext.Text = "&Next >";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnFinish
			// 
			this.btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFinish.Location = new System.Drawing.Point(428, 10);
			this.btnFinish.Name = "btnFinish";
			this.btnFinish.Size = new System.Drawing.Size(75, 25);
			this.btnFinish.TabIndex = 4;
			this.btnFinish.Text = "Finish";
			this.btnFinish.Visible = false;
			this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.Appearance.Options.UseImage = true;
			// 
			// addinBarManager
			// 
			this.addinBarManager.AllowCustomization = false;
			this.addinBarManager.AllowMoveBarOnToolbar = false;
			this.addinBarManager.AllowQuickCustomization = false;
			this.addinBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
			this.addinBarManager.DockControls.Add(this.barDockControlTop);
			this.addinBarManager.DockControls.Add(this.barDockControlBottom);
			this.addinBarManager.DockControls.Add(this.barDockControlLeft);
			this.addinBarManager.DockControls.Add(this.barDockControlRight);
			this.addinBarManager.DockControls.Add(this.footerBarDockControl);
			this.addinBarManager.Form = this.pnlCommand;
			this.addinBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnHelp,
            this.btnAbout,
            this.btnSupport,
            this.btnOptions,
            this.barButtonItem5,
            this.btnReg});
			this.addinBarManager.MaxItemId = 9;
			// 
			// bar1
			// 
			this.bar1.BarName = "Tools";
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
			this.bar1.FloatLocation = new System.Drawing.Point(348, 348);
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAbout),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnHelp),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSupport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnOptions),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReg)});
			this.bar1.OptionsBar.AllowQuickCustomization = false;
			this.bar1.OptionsBar.DisableClose = true;
			this.bar1.OptionsBar.DisableCustomization = true;
			this.bar1.OptionsBar.DrawDragBorder = false;
			this.bar1.OptionsBar.MultiLine = true;
			this.bar1.OptionsBar.UseWholeRow = true;
			this.bar1.StandaloneBarDockControl = this.footerBarDockControl;
			this.bar1.Text = "Tools";
			// 
			// btnAbout
			// 
			this.btnAbout.Caption = "About";
			this.btnAbout.Glyph = global::XLDupRemover.Properties.Resources.ico_about;
			this.btnAbout.Hint = "See the add-in version details";
			this.btnAbout.Id = 3;
			this.btnAbout.Name = "btnAbout";
			this.btnAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAbout_ItemClick);
			// 
			// btnHelp
			// 
			this.btnHelp.Caption = "Help";
			this.btnHelp.Glyph = global::XLDupRemover.Properties.Resources.ico_help;
			this.btnHelp.Hint = "Open help file";
			this.btnHelp.Id = 2;
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHelp_ItemClick);
			// 
			// btnSupport
			// 
			this.btnSupport.Caption = "Support";
			this.btnSupport.Glyph = global::XLDupRemover.Properties.Resources.ico_support;
			this.btnSupport.Hint = "Write an email to support";
			this.btnSupport.Id = 4;
			this.btnSupport.Name = "btnSupport";
			this.btnSupport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSupport_ItemClick);
			// 
			// btnOptions
			// 
			this.btnOptions.Caption = "Options";
			this.btnOptions.Glyph = global::XLDupRemover.Properties.Resources.ico_options;
			this.btnOptions.Hint = "Change the add-in\'s settings";
			this.btnOptions.Id = 5;
			this.btnOptions.Name = "btnOptions";
			this.btnOptions.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// btnReg
			// 
			this.btnReg.Caption = "Activation";
			this.btnReg.Glyph = global::XLDupRemover.Properties.Resources.ico_key;
			this.btnReg.Hint = "Activate the add-in";
			this.btnReg.Id = 8;
			this.btnReg.Name = "btnReg";
			this.btnReg.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReg_ItemClick);
			// 
			// barButtonItem5
			// 
			this.barButtonItem5.Caption = "barButtonItem5";
			this.barButtonItem5.Id = 6;
			this.barButtonItem5.Name = "barButtonItem5";
			// 
			// AddinNameLabel
			// 
			this.AddinNameLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
			this.AddinNameLabel.Appearance.ForeColor = System.Drawing.Color.White;
			this.AddinNameLabel.Appearance.Options.UseFont = true;
			this.AddinNameLabel.Appearance.Options.UseForeColor = true;
			this.AddinNameLabel.Appearance.Options.UseTextOptions = true;
			this.AddinNameLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.AddinNameLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.AddinNameLabel.Location = new System.Drawing.Point(15, 19);
			this.AddinNameLabel.Name = "AddinNameLabel";
			this.AddinNameLabel.Size = new System.Drawing.Size(139, 40);
			this.AddinNameLabel.TabIndex = 4;
			this.AddinNameLabel.Text = "Duplicate Remover\r\nfor Microsoft Excel";
			// 
			// StepNamesPanel
			// 
			this.StepNamesPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.StepNamesPanel.Appearance.Options.UseBackColor = true;
			this.StepNamesPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.StepNamesPanel.Controls.Add(this.FinishStepLabel);
			this.StepNamesPanel.Controls.Add(this.ActionsStepLabel);
			this.StepNamesPanel.Controls.Add(this.KeyColumnsStepLabel);
			this.StepNamesPanel.Controls.Add(this.SelectDuplicateModeStepLabel);
			this.StepNamesPanel.Controls.Add(this.SelectRangesCTRStepLabel);
			this.StepNamesPanel.Controls.Add(this.SearchModeStepLabel);
			this.StepNamesPanel.Controls.Add(this.WelcomeStepLabel);
			this.StepNamesPanel.Controls.Add(this.CurrentStepIndicatorImagePanel);
			this.StepNamesPanel.Location = new System.Drawing.Point(15, 65);
			this.StepNamesPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.StepNamesPanel.LookAndFeel.UseDefaultLookAndFeel = false;
			this.StepNamesPanel.Name = "StepNamesPanel";
			this.StepNamesPanel.Size = new System.Drawing.Size(143, 215);
			this.StepNamesPanel.TabIndex = 17;
			// 
			// FinishStepLabel
			// 
			this.FinishStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
			this.FinishStepLabel.Appearance.Options.UseForeColor = true;
			this.FinishStepLabel.Appearance.Options.UseTextOptions = true;
			this.FinishStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.FinishStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.FinishStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.FinishStepLabel.Location = new System.Drawing.Point(12, 180);
			this.FinishStepLabel.Name = "FinishStepLabel";
			this.FinishStepLabel.Size = new System.Drawing.Size(131, 30);
			this.FinishStepLabel.TabIndex = 13;
			this.FinishStepLabel.Text = "Processing";
			// 
			// ActionsStepLabel
			// 
			this.ActionsStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
			this.ActionsStepLabel.Appearance.Options.UseForeColor = true;
			this.ActionsStepLabel.Appearance.Options.UseTextOptions = true;
			this.ActionsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.ActionsStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.ActionsStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.ActionsStepLabel.Location = new System.Drawing.Point(12, 150);
			this.ActionsStepLabel.Name = "ActionsStepLabel";
			this.ActionsStepLabel.Size = new System.Drawing.Size(131, 30);
			this.ActionsStepLabel.TabIndex = 12;
			this.ActionsStepLabel.Text = "Choose action";
			// 
			// KeyColumnsStepLabel
			// 
			this.KeyColumnsStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
			this.KeyColumnsStepLabel.Appearance.Options.UseForeColor = true;
			this.KeyColumnsStepLabel.Appearance.Options.UseTextOptions = true;
			this.KeyColumnsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.KeyColumnsStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.KeyColumnsStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.KeyColumnsStepLabel.Location = new System.Drawing.Point(12, 120);
			this.KeyColumnsStepLabel.Name = "KeyColumnsStepLabel";
			this.KeyColumnsStepLabel.Size = new System.Drawing.Size(131, 30);
			this.KeyColumnsStepLabel.TabIndex = 11;
			this.KeyColumnsStepLabel.Text = "Select key columns";
			// 
			// SelectDuplicateModeStepLabel
			// 
			this.SelectDuplicateModeStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
			this.SelectDuplicateModeStepLabel.Appearance.Options.UseForeColor = true;
			this.SelectDuplicateModeStepLabel.Appearance.Options.UseTextOptions = true;
			this.SelectDuplicateModeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.SelectDuplicateModeStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.SelectDuplicateModeStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.SelectDuplicateModeStepLabel.Location = new System.Drawing.Point(12, 90);
			this.SelectDuplicateModeStepLabel.Name = "SelectDuplicateModeStepLabel";
			this.SelectDuplicateModeStepLabel.Size = new System.Drawing.Size(131, 30);
			this.SelectDuplicateModeStepLabel.TabIndex = 10;
			this.SelectDuplicateModeStepLabel.Text = "Choose what to find";
			// 
			// SelectRangesCTRStepLabel
			// 
			this.SelectRangesCTRStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
			this.SelectRangesCTRStepLabel.Appearance.Options.UseForeColor = true;
			this.SelectRangesCTRStepLabel.Appearance.Options.UseTextOptions = true;
			this.SelectRangesCTRStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.SelectRangesCTRStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.SelectRangesCTRStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.SelectRangesCTRStepLabel.Location = new System.Drawing.Point(12, 60);
			this.SelectRangesCTRStepLabel.Name = "SelectRangesCTRStepLabel";
			this.SelectRangesCTRStepLabel.Size = new System.Drawing.Size(131, 30);
			this.SelectRangesCTRStepLabel.TabIndex = 9;
			this.SelectRangesCTRStepLabel.Text = "Select Table 2";
			// 
			// SearchModeStepLabel
			// 
			this.SearchModeStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
			this.SearchModeStepLabel.Appearance.Options.UseForeColor = true;
			this.SearchModeStepLabel.Appearance.Options.UseTextOptions = true;
			this.SearchModeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.SearchModeStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.SearchModeStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.SearchModeStepLabel.Location = new System.Drawing.Point(12, 30);
			this.SearchModeStepLabel.Name = "SearchModeStepLabel";
			this.SearchModeStepLabel.Size = new System.Drawing.Size(131, 30);
			this.SearchModeStepLabel.TabIndex = 8;
			this.SearchModeStepLabel.Text = "Select the search mode";
			// 
			// WelcomeStepLabel
			// 
			this.WelcomeStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
			this.WelcomeStepLabel.Appearance.Options.UseForeColor = true;
			this.WelcomeStepLabel.Appearance.Options.UseTextOptions = true;
			this.WelcomeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.WelcomeStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.WelcomeStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.WelcomeStepLabel.Location = new System.Drawing.Point(12, 0);
			this.WelcomeStepLabel.Name = "WelcomeStepLabel";
			this.WelcomeStepLabel.Size = new System.Drawing.Size(131, 30);
			this.WelcomeStepLabel.TabIndex = 7;
			this.WelcomeStepLabel.Text = "Welcome";
			// 
			// CurrentStepIndicatorImagePanel
			// 
			this.CurrentStepIndicatorImagePanel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.CurrentStepIndicatorImagePanel.Appearance.Options.UseBackColor = true;
			this.CurrentStepIndicatorImagePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.CurrentStepIndicatorImagePanel.Controls.Add(this.CurrentStepIndicatorImage);
			this.CurrentStepIndicatorImagePanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.CurrentStepIndicatorImagePanel.Location = new System.Drawing.Point(0, 0);
			this.CurrentStepIndicatorImagePanel.Name = "CurrentStepIndicatorImagePanel";
			this.CurrentStepIndicatorImagePanel.Size = new System.Drawing.Size(12, 215);
			this.CurrentStepIndicatorImagePanel.TabIndex = 0;
			// 
			// CurrentStepIndicatorImage
			// 
			this.CurrentStepIndicatorImage.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.CurrentStepIndicatorImage.Image = global::XLDupRemover.Properties.Resources.step_arrow;
			this.CurrentStepIndicatorImage.Location = new System.Drawing.Point(0, 2);
			this.CurrentStepIndicatorImage.Margin = new System.Windows.Forms.Padding(0);
			this.CurrentStepIndicatorImage.Name = "CurrentStepIndicatorImage";
			this.CurrentStepIndicatorImage.Size = new System.Drawing.Size(10, 30);
			this.CurrentStepIndicatorImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.CurrentStepIndicatorImage.TabIndex = 6;
			this.CurrentStepIndicatorImage.TabStop = false;
			// 
			// FacebookLikeUsBanner
			// 
			this.FacebookLikeUsBanner.BackColor = System.Drawing.Color.Transparent;
			this.FacebookLikeUsBanner.BannerPicture = null;
			this.FacebookLikeUsBanner.BannerPictureLayout = System.Windows.Forms.ImageLayout.Center;
			this.FacebookLikeUsBanner.Cursor = System.Windows.Forms.Cursors.Hand;
			this.FacebookLikeUsBanner.GotoFacebook = "http://www.facebook.com/ixnenex";
			this.FacebookLikeUsBanner.Location = new System.Drawing.Point(15, 282);
			this.FacebookLikeUsBanner.Name = "FacebookLikeUsBanner";
			this.FacebookLikeUsBanner.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.FacebookLikeUsBanner.Size = new System.Drawing.Size(132, 95);
			this.FacebookLikeUsBanner.TabIndex = 18;
			this.FacebookLikeUsBanner.Visible = false;
			// 
			// xdrWizard
			// 
			this.AcceptButton = this.btnNext;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackgroundImageLayoutStore = System.Windows.Forms.ImageLayout.Stretch;
			this.BackgroundImageStore = global::XLDupRemover.Properties.Resources.Ixnenex_Blue1_wizard_big_bg;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(594, 422);
			this.Controls.Add(this.FacebookLikeUsBanner);
			this.Controls.Add(this.StepNamesPanel);
			this.Controls.Add(this.AddinNameLabel);
			this.Controls.Add(this.pnlCommand);
			this.Controls.Add(this.pcMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(494, 379);
			this.Name = "xdrWizard";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Duplicate Remover for Microsoft Excel";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.xdrWizard_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xdrWizard_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.pcMain)).EndInit();
			this.pcMain.ResumeLayout(false);
			this.tsWelcome.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.WelcomeMainPanel)).EndInit();
			this.WelcomeMainPanel.ResumeLayout(false);
			this.WelcomeMainPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlRegistrationInfo)).EndInit();
			this.pnlRegistrationInfo.ResumeLayout(false);
			this.pnlRegistrationInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlTrialInfo)).EndInit();
			this.pnlTrialInfo.ResumeLayout(false);
			this.pnlTrialInfo.PerformLayout();
			this.WelcomeTitlePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.WelcomeTitleImage)).EndInit();
			this.tsSearchMode.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SearchModeMainPanel)).EndInit();
			this.SearchModeMainPanel.ResumeLayout(false);
			this.SearchModeMainPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipPanel)).EndInit();
			this.AutoSelectTableTipPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbSearchCompareTwoLists.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbSearchSingleRange.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edSourceRange.Properties)).EndInit();
			this.SearchModeTitlePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SearchModeTitleImage)).EndInit();
			this.tsSelectRangesCTR.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SelectRangesCTRMainPanel)).EndInit();
			this.SelectRangesCTRMainPanel.ResumeLayout(false);
			this.SelectRangesCTRMainPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trSecondRange)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edSecondRangeCTR.Properties)).EndInit();
			this.SelectRangesCTRTitlePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SelectRangesCTRTitleImage)).EndInit();
			this.tsSelectDuplicateModeSSR.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SelectDuplicateModeSSRMainPanel)).EndInit();
			this.SelectDuplicateModeSSRMainPanel.ResumeLayout(false);
			this.SelectDuplicateModeSSRMainPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbFindUniquesAnd1stOccurencesSSR.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbFindUniquesSSR.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbFindDuplicatesAnd1stOccurencesSSR.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbFindDuplicatesSSR.Properties)).EndInit();
			this.SelectDuplicateModeSSRTitlePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SelectDuplicateModeSSRTitleImage)).EndInit();
			this.tsSelectDuplicateModeCTR.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SelectDuplicateModeCTRMainPanel)).EndInit();
			this.SelectDuplicateModeCTRMainPanel.ResumeLayout(false);
			this.SelectDuplicateModeCTRMainPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbFindUniquesCTR.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbFindDuplicatesCTR.Properties)).EndInit();
			this.SelectDuplicateModeCTRTitlePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SelectDuplicateModeCTRTitleImage)).EndInit();
			this.tsKeyColumnsCTR.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.KeyColumnsCTRMainPanel)).EndInit();
			this.KeyColumnsCTRMainPanel.ResumeLayout(false);
			this.KeyColumnsCTRMainPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.KeyColumnsCTRTablePanel)).EndInit();
			this.KeyColumnsCTRTablePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tblKeyColumnsCTR)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.secondRangeColumnsComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSecondRangeHasHeaderCTR.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIgnoreEmptyValuesCTR.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIgnoreExtraSpacesCTR.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFirstRangeHasHeaderCTR.Properties)).EndInit();
			this.KeyColumnsCTRTitlePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.KeyColumnsCTRTitleImage)).EndInit();
			this.tsKeyColumnsSSR.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.KeyColumnsSSRMainPanel)).EndInit();
			this.KeyColumnsSSRMainPanel.ResumeLayout(false);
			this.KeyColumnsSSRMainPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.KeyColumnsSSRTablePanel)).EndInit();
			this.KeyColumnsSSRTablePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tblKeyColumnsSSR)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIgnoreEmptyValuesSSR.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIgnoreExtraSpacesSSR.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDataRangeHasHeaderSSR.Properties)).EndInit();
			this.KeyColumnsSSRTitlePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.KeyColumnsSSRTitleImage)).EndInit();
			this.tsActions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ActionsMainPanel)).EndInit();
			this.ActionsMainPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			this.groupControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbDuplicatesColor.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbActDeleteDuplicates.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbActMoveDuplicates.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbActCopyDuplicates.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbActAddStatusColumn.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbActColorDuplicates.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbActSelectDuplicates.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgActionWarning)).EndInit();
			this.rgActionWarning.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pnlCopyEntriesSSR)).EndInit();
			this.pnlCopyEntriesSSR.ResumeLayout(false);
			this.pnlCopyEntriesSSR.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edCopyDestRange.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbCopyToExistingSheet.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbCopyToNewWorkbook.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbCopyToNewSheet.Properties)).EndInit();
			this.ActionsTitlePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ActionsTitleImage)).EndInit();
			this.tsFinish.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.FinishMainPanel)).EndInit();
			this.FinishMainPanel.ResumeLayout(false);
			this.FinishMainPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlActionProgress)).EndInit();
			this.pnlActionProgress.ResumeLayout(false);
			this.pnlActionProgress.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCurrentSettings)).EndInit();
			this.gbCurrentSettings.ResumeLayout(false);
			this.gbCurrentSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlCommand)).EndInit();
			this.pnlCommand.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.addinBarManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.StepNamesPanel)).EndInit();
			this.StepNamesPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImagePanel)).EndInit();
			this.CurrentStepIndicatorImagePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImage)).EndInit();
			this.ResumeLayout(false);

        }
    }
}
