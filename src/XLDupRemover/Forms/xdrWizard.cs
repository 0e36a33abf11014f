/*
 * Runs a step-by-step wizard for finding duplicate or unique rows in worksheet ranges. Each step
 * is a tab page of pcMain, and the tab headers are hidden, so the user can only move between pages
 * with Next and Back, which skip pages whose PageVisible is false. The constructor builds the
 * controls and applies the skin background. It creates AppOptions and an ActionProcess wired to
 * the progress bar and to events from its sources. InitializeUserObjetcs then binds radio buttons
 * to enum values, picks the start page from the registration state, and points every range source
 * at a sheet. FillSheetsTree lists open workbooks with their visible worksheets and releases every
 * COM object it touches. Processdata moves to the finish page, checks the registration or trial
 * state, saves the options and runs ActionProcess.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ValriVia;
using ValriVia.Common;
using ValriVia.Common.XL;

using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;

using XLDupRemover.AppSettings;
using XLDupRemover.App;
using XLDupRemover.Classes;
using XLDupRemover.Classes.Ranges;
using XLDupRemover.Actions;
using XLDupRemover.Properties;

namespace XLDupRemover.Forms
{
    public partial class xdrWizard : XtraForm
    {
        #region Private int constants

        /// <summary>
        /// Indexes into the image list used by the sheets tree; FillSheetsTree writes them to both
        /// ImageIndex and SelectImageIndex, so they must match the positions of the workbook and
        /// worksheet images in that list.
        /// </summary>
        private const int WorkbookImageIndex = 0;
        private const int WorksheetImageIndex = 1;

        private const int MAX_SHOWED_KEY_COLUMNS_COUNT = 10;

        #endregion // Private int constants

        #region Private member variables

        /// <summary>
        /// Текущая скин-схема
        /// </summary>
        private DevExpress.Skins.Skin currentSkin = null;

        /// <summary>
        /// Мапинг вкладок и лэйблов с номером шага
        /// </summary>
        private readonly Dictionary<XtraTabPage, Control> arrTabPageLabels;

        /// <summary>
        /// Объект, определяющий действия программы
        /// </summary>
        protected readonly ActionProcess ActionProcess = null;

        /// <summary>
        /// Опции программы
        /// </summary>
        public readonly AppOptions Options = null;

        /// <summary>
        /// Delegate chains rebuilt by ConnectButtonHandlers; after a connect each chain holds its
        /// internal click method exactly once, plus any other delegates it already had.
        /// </summary>
        private EventHandler btnNextClickHandler;
        private EventHandler btnBackClickHandler;
        private EventHandler btnFinishClickHandler;

        /// <summary>
        /// Each pairs enum values with the check edits used as radio buttons; the pairs are added
        /// in InitializeUserObjetcs, which maps four SSR modes, two CTR modes, six actions and
        /// three copy options.
        /// </summary>
        private readonly RadioButtonsEnum<FindDataTypeSSR, CheckEdit> FindDataTypeSSR_RadioButtons = new RadioButtonsEnum<FindDataTypeSSR, CheckEdit>();
        private readonly RadioButtonsEnum<FindDataTypeCTR, CheckEdit> FindDataTypeCTR_RadioButtons = new RadioButtonsEnum<FindDataTypeCTR, CheckEdit>();
        private readonly RadioButtonsEnum<ProcessAction, CheckEdit> ProcessAction_RadioButtons = new RadioButtonsEnum<ProcessAction, CheckEdit>();
        private readonly RadioButtonsEnum<CopyOption, CheckEdit> CopyOption_RadioButtons = new RadioButtonsEnum<CopyOption, CheckEdit>();
        private readonly List<Color> arrCellPatternColors = new List<Color>();

        #endregion // Private member variables

        #region Private static variables

        private static xdrWizard activeForm = null;

        #endregion // Private static variables

        #region Controls

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hosts every wizard step as a tab page; GotoNextPage and GotoPrevPage walk its TabPages
        /// in order, so the page order here is the step order.
        /// </summary>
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
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private System.Windows.Forms.LinkLabel lblHomePage;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl lblCopyright;
        private System.Windows.Forms.LinkLabel lblSupportPage;
        private DevExpress.XtraEditors.LabelControl lblVersion;
        private DevExpress.XtraEditors.LabelControl lblSelectDataRange;
        private DevExpress.XtraEditors.ButtonEdit edSourceRange;
        private DevExpress.XtraEditors.CheckEdit rbSearchCompareTwoLists;
        private DevExpress.XtraEditors.CheckEdit rbSearchSingleRange;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.ButtonEdit edSecondRangeCTR;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.LabelControl labelControl26;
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
        private DevExpress.XtraEditors.SimpleButton btnClearAllSSR;
        private DevExpress.XtraEditors.SimpleButton btnSelectAllSSR;
        private DevExpress.XtraEditors.LabelControl lblSelectedCountSSR;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.LabelControl lblTotalCountSSR;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private DevExpress.XtraEditors.CheckEdit cbDataRangeHasHeaderSSR;
        private DevExpress.XtraEditors.CheckEdit cbIgnoreEmptyValuesSSR;
        private DevExpress.XtraEditors.CheckEdit cbIgnoreExtraSpacesSSR;
        private DevExpress.XtraEditors.CheckEdit cbSecondRangeHasHeaderCTR;
        private DevExpress.XtraEditors.CheckEdit cbIgnoreEmptyValuesCTR;
        private DevExpress.XtraEditors.CheckEdit cbIgnoreExtraSpacesCTR;
        private DevExpress.XtraEditors.CheckEdit cbFirstRangeHasHeaderCTR;
        private DevExpress.XtraEditors.LabelControl lblSelectedCountCTR;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.LabelControl lblTotalCountCTR;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.SimpleButton btnClearAllCTR;
        private DevExpress.XtraEditors.SimpleButton btnSelectAllCTR;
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
        private DevExpress.XtraEditors.LabelControl labelControl32;
        private DevExpress.XtraEditors.LabelControl lblFinishMessage;
        private DevExpress.XtraEditors.GroupControl gbCurrentSettings;
        private DevExpress.XtraEditors.LabelControl lblSingleRangeAction;
        private DevExpress.XtraEditors.LabelControl lblSingleRangeKeyColumns;
        private DevExpress.XtraEditors.LabelControl labelControl34;
        private DevExpress.XtraTreeList.TreeList trSecondRange;
        private DevExpress.XtraTreeList.Columns.TreeListColumn sheetsTreeColumn;
        private DevExpress.XtraEditors.PanelControl pnlRegistrationInfo;
        private DevExpress.XtraEditors.LabelControl lblRegInfo4;
        private DevExpress.XtraEditors.LabelControl labelControl36;
        private DevExpress.XtraEditors.LabelControl lblRegInfo2;
        private DevExpress.XtraEditors.LabelControl labelControl33;
        private DevExpress.XtraEditors.PanelControl pnlTrialInfo;
        private DevExpress.XtraEditors.SimpleButton btnBuyNow;
        private DevExpress.XtraEditors.SimpleButton btnEnterCode;
        private DevExpress.XtraEditors.LabelControl lblClickNextButton;
        private DevExpress.XtraEditors.LabelControl lblTrialInfo;
        private System.Windows.Forms.ImageList imlWorksheetsTree16x16;
        private DevExpress.XtraEditors.PanelControl pnlCopyEntriesSSR;
        private DevExpress.XtraEditors.ButtonEdit edCopyDestRange;
        private DevExpress.XtraEditors.CheckEdit rbCopyToExistingSheet;
        private DevExpress.XtraEditors.CheckEdit rbCopyToNewWorkbook;
        private DevExpress.XtraEditors.CheckEdit rbCopyToNewSheet;
        private DevExpress.XtraEditors.LabelControl lblCopyOptions;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDuplicatesColor;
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
        private DevExpress.XtraEditors.LabelControl lblSelectSearchMode;
        private DevExpress.XtraEditors.LabelControl lblFindDuplicatesSSRInfo;
        private DevExpress.XtraEditors.LabelControl lblFindUniquesAnd1stOccurencesSSRInfo;
        private DevExpress.XtraEditors.LabelControl lblFindUniquesSSRInfo;
        private DevExpress.XtraEditors.LabelControl lblFindDuplicatesAnd1stOccurencesSSRInfo;
        private DevExpress.XtraEditors.LabelControl lblFindUniquesCTRInfo;
        private DevExpress.XtraEditors.LabelControl lblFindDuplicatesCTRInfo;
        private ValriVia.Templates.bnrFacebook FacebookLikeUsBanner;

        #endregion // Controls

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="threadInfo"></param>
        internal xdrWizard(AdxThreadInfo threadInfo)
        {
            // The skin assembly is registered before InitializeComponent, so its skins are known
            // when the controls are built and when GetSkin reads the current skin below.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);

            // Every control field is created here, so nothing that touches controls may run before
            // this call.
            InitializeComponent();

            // Captured once; ApplyDefaultSkinStyle does not use this value and reads the skin name
            // afresh on each call.
            currentSkin = DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);
            ApplyDefaultSkinStyle();

            // Re-applies the background and banner images whenever the global look-and-feel
            // changes, so they follow the active skin.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += new EventHandler(this.DefaultLookAndFeel_StyleChanged);

            // The SSR and CTR variants of the duplicate-mode page and the key-columns page share
            // one step label, so the step strip shows the same step whichever branch the user
            // takes.
            arrTabPageLabels = new Dictionary<XtraTabPage, Control> {
                { tsWelcome, WelcomeStepLabel }
                ,{ tsSearchMode, SearchModeStepLabel }
                ,{ tsSelectRangesCTR, SelectRangesCTRStepLabel }
                ,{ tsSelectDuplicateModeSSR, SelectDuplicateModeStepLabel }
                ,{ tsSelectDuplicateModeCTR, SelectDuplicateModeStepLabel }
                ,{ tsKeyColumnsSSR, KeyColumnsStepLabel }
                ,{ tsKeyColumnsCTR, KeyColumnsStepLabel }
                ,{ tsActions, ActionsStepLabel }
                ,{ tsFinish, FinishStepLabel }
            };

            // Options must exist before ActionProcess, which receives it in its constructor.
            Options = new AppOptions();

            ActionProcess = new ActionProcess(Options);
            // The adapter wraps pbSearch, so progress reported by ActionProcess during a run moves
            // the wizard's progress bar.
            ActionProcess.ProgressIndicator = new Classes.ProgressBarInetrfaceAdapter(this.pbSearch);
            // When a source finishes reading its column names, these handlers let the wizard
            // react; each of the three sources has its own handler.
            ActionProcess.FirstSourceCTR.AfterFillColumnNames += new AfterFillColumnNamesDelegate(this.SourceCTR_AfterFillColumnNames);
            ActionProcess.SecondSourceCTR.AfterFillColumnNames += new AfterFillColumnNamesDelegate(this.SecondSourceCTR_AfterFillColumnNames);
            ActionProcess.SourceSSR.AfterFillColumnNames += new AfterFillColumnNamesDelegate(this.SourceSSR_AfterFillColumnNames);
            // These three events let the form react when a run starts, while rows are processed,
            // and when the run finishes.
            ActionProcess.BeforeStart += new ActionProcess.ActionProcessEvent(this.ActionProcess_BeforeStart);
            ActionProcess.AfterFinish += new ActionProcess.ActionProcessFinishEvent(this.ActionProcess_AfterFinish);
            ActionProcess.ProcessRows += new ActionProcess.ActionProcessEvent(this.ActionProcess_ProcessRows);

            // Runs last because it uses the ActionProcess sources and the radio-button maps, and
            // it reads Excel's active sheet.
            InitializeUserObjetcs(threadInfo);
        }

        #endregion // Constructor

        #region event handlers

        private void ApplyDefaultSkinStyle()
        {
            // Resource names are built as skin name, underscore, suffix; for example, skin
            // Ixnenex_Blue1 with suffix wizard_big_bg gives Ixnenex_Blue1_wizard_big_bg.
            const string SkinBgNameFormat = "{0}_{1}";
            string skinName = DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName;
            string wizSkinBgName = string.Format(SkinBgNameFormat, skinName, "wizard_big_bg");
            // ResourceManager.GetObject returns null when no resource has that name, and casting
            // null to Bitmap gives null, so a skin without a matching image leaves the form with
            // no background image.
            Bitmap wizBgImage = (Bitmap)global::XLDupRemover.Properties.Resources.ResourceManager.GetObject(wizSkinBgName, Resources.Culture);
            this.BackgroundImage = wizBgImage;

            // The banner defaults to the Blue1 image; only Gray1 and Black1 switch to the Gray1
            // image, and every other skin, including ones outside this family, keeps Blue1.
            string banerSkinName = string.Format(SkinBgNameFormat, "Ixnenex_Blue1", "WizardBanner");
            if (skinName == "Ixnenex_Gray1" || skinName == "Ixnenex_Black1")
            {
                banerSkinName = string.Format(SkinBgNameFormat, "Ixnenex_Gray1", "WizardBanner");
            }
            Bitmap banerImage = (Bitmap)global::XLDupRemover.Properties.Resources.ResourceManager.GetObject(banerSkinName, Resources.Culture);
            FacebookLikeUsBanner.BannerPicture = banerImage;
        }

        private void DefaultLookAndFeel_StyleChanged(object sender, System.EventArgs e)
        {
            ApplyDefaultSkinStyle();
        }

        /// <summary>
        /// Sets up everything that depends on the designer controls and on Excel's state: the
        /// radio-button maps, the start page, the labels and links, the banner, and the sheet for
        /// each range source.
        /// </summary>
        private void InitializeUserObjetcs(AdxThreadInfo threadInfo)
        {
            
            FindDataTypeSSR_RadioButtons.Add(FindDataTypeSSR.fdsDuplicates, rbFindDuplicatesSSR);
            FindDataTypeSSR_RadioButtons.Add(FindDataTypeSSR.fdsDuplicatesAnd1stOne, rbFindDuplicatesAnd1stOccurencesSSR);
            FindDataTypeSSR_RadioButtons.Add(FindDataTypeSSR.fdsUniques, rbFindUniquesSSR);
            FindDataTypeSSR_RadioButtons.Add(FindDataTypeSSR.fdsUniquesAnd1stOne, rbFindUniquesAnd1stOccurencesSSR);

            FindDataTypeCTR_RadioButtons.Add(FindDataTypeCTR.fdCTRDuplicates, rbFindDuplicatesCTR);
            FindDataTypeCTR_RadioButtons.Add(FindDataTypeCTR.fdCTRUniques, rbFindUniquesCTR);

            ProcessAction_RadioButtons.Add(ProcessAction.daSelect, rbActSelectDuplicates);
            ProcessAction_RadioButtons.Add(ProcessAction.daColor, rbActColorDuplicates);
            ProcessAction_RadioButtons.Add(ProcessAction.daCopy, rbActCopyDuplicates);
            ProcessAction_RadioButtons.Add(ProcessAction.daDelete, rbActDeleteDuplicates);
            ProcessAction_RadioButtons.Add(ProcessAction.daMove, rbActMoveDuplicates);
            ProcessAction_RadioButtons.Add(ProcessAction.daAddStatusColumn, rbActAddStatusColumn);

            CopyOption_RadioButtons.Add(CopyOption.coNewWorksheet, rbCopyToNewSheet);
            CopyOption_RadioButtons.Add(CopyOption.coNewWorkbook, rbCopyToNewWorkbook);
            CopyOption_RadioButtons.Add(CopyOption.coExistingWorksheet, rbCopyToExistingSheet);
            
            // With the headers hidden, the user cannot click a tab, so page changes come only from
            // code such as GotoNextPage, GotoPrevPage and Processdata.
            pcMain.ShowTabHeader = DefaultBoolean.False;
            pcMain.SelectedTabPage = tsWelcome;

            RefreshButtons();

            // The label's designer text is used as a format string, and the current year replaces
            // its {0} placeholder; formatting it a second time would change nothing once the
            // placeholder is gone.
            lblCopyright.Text = string.Format(lblCopyright.Text, DateTime.Today.Year);
            this.lblVersion.Text = adxUtils.GetAppVersion();

            // True only when the version is both registered and activated; it then selects the
            // start page, chooses the Consts.RegSuffixes entry for the support link, and hides the
            // banner.
            bool regInfoMode = false;
            UpdateInfoPanelsState(threadInfo);
            // A fully licensed user starts on the search-mode step; anyone else first sees the
            // welcome page.
            if (threadInfo.RegisteredVersion && threadInfo.ActivatedVersion)
            {
                regInfoMode = true;
                pcMain.SelectedTabPage = tsSearchMode;
            }
            else
            {
                pcMain.SelectedTabPage = tsWelcome;
            }

            // Link targets are stored as LinkData on each label's first link.
            lblHomePage.Links[0].LinkData = "http://www.vendor.example/excel-addins-collection/index.php";
            // The version parameter joins the app version, the registration suffix, the letter C,
            // a slash and Excel's ProductVersion, and the whole value is escaped so the slash and
            // any other special characters are safe in the query.
            lblSupportPage.Links[0].LinkData =
                string.Format(
                "http://www.vendor.example/support/index.php?addin={0}&version={1}",
                Uri.EscapeDataString("duplicateremover.net"),
                Uri.EscapeDataString(
                string.Format(
                "{0}{1}{2}/{3}",
                adxUtils.GetAppVersion(),
                Consts.RegSuffixes[regInfoMode],
                "C",
                adxExcelUtils.Application.ProductVersion
                ))
                );
            // The banner is shown only when its like-us link has not been clicked and the user is
            // not fully registered.
            FacebookLikeUsBanner.Visible = !FacebookLikeUsBanner.LikeUsClicked && !regInfoMode;
            FacebookLikeUsBanner.Padding = new Padding(0);
            FacebookLikeUsBanner.BannerPictureLayout = ImageLayout.Center;
            FacebookLikeUsBanner.BackColor = Color.Transparent;

            // The SSR source and the first CTR source both start on the active sheet; ActiveSheet
            // may be a chart sheet, in which case the cast yields null.
            ActionProcess.SourceSSR.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
            ActionProcess.FirstSourceCTR.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;

            // The handler is detached while the tree is rebuilt, so node focus changes during
            // filling do not reach trSecondRange_FocusedNodeChanged, and it is attached again
            // afterwards.
            trSecondRange.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.trSecondRange_FocusedNodeChanged);
            FillSheetsTree(trSecondRange);
            trSecondRange.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.trSecondRange_FocusedNodeChanged);

            // A second range kept in the static TemporaryOptions, when present, restores the
            // second CTR range; otherwise the second source also starts on the active sheet.
            if (AppOptions.TemporaryOptions.SecondRangeSave != null)
            {
                try
                {
                    // The address is shown with absolute rows and columns in Excel's current
                    // reference style, so it reads as A1 or R1C1 to match the user's setting.
                    edSecondRangeCTR.Text = AppOptions.TemporaryOptions.SecondRangeSave.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle);
                    ActionProcess.SecondSourceCTR.RangeSheet = AppOptions.TemporaryOptions.SecondRangeSave.Worksheet;
                    ActionProcess.SecondSourceCTR.SetBaseRange(AutoExpandRange(AppOptions.TemporaryOptions.SecondRangeSave));
                    // The header option is disabled only for a single area of exactly one row,
                    // because that row could not be both a header and data; several areas or
                    // several rows keep it enabled.
                    cbSecondRangeHasHeaderCTR.Enabled = (ActionProcess.SecondSourceCTR.BaseRange.Areas.Count != 1 || ActionProcess.SecondSourceCTR.BaseRange.Rows.Count != 1);
                }
                catch
                {
                    // Any failure while reading the saved range, such as a range whose workbook is
                    // no longer open, falls back to the active sheet, so the second source still
                    // has a sheet.
                    ActionProcess.SecondSourceCTR.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
                }
            }
            else
            {
                ActionProcess.SecondSourceCTR.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
            }
        }

        /// <summary>
        /// Delegate.RemoveAll removes every copy of each internal click method from its chain and
        /// keeps any other delegates; a chain left empty becomes null.
        /// </summary>
        private void DisconnectButtonHandlers()
        {
            btnNextClickHandler = (EventHandler)EventHandler.RemoveAll(
                btnNextClickHandler, new EventHandler(this.internalNextClick));

            btnBackClickHandler = (EventHandler)EventHandler.RemoveAll(
                btnBackClickHandler, new EventHandler(this.internalBackClick));

            btnFinishClickHandler = (EventHandler)EventHandler.RemoveAll(
                btnFinishClickHandler, new EventHandler(this.internalFinishClick));
        }

        /// <summary>
        /// Disconnecting first makes repeated calls harmless: calling this twice still leaves
        /// internalNextClick, internalBackClick and internalFinishClick in their chains exactly
        /// once each.
        /// </summary>
        private void ConnectButtonHandlers()
        {
            DisconnectButtonHandlers();

            btnNextClickHandler += new EventHandler(this.internalNextClick);
            btnBackClickHandler += new EventHandler(this.internalBackClick);
            btnFinishClickHandler += new EventHandler(this.internalFinishClick);
        }

        /// <summary>
        /// Fills given tree with currenly opened open workbooks and their visible worksheets
        /// </summary>
        /// <param name="ATree">Target tree</param>
        private void FillSheetsTree(DevExpress.XtraTreeList.TreeList ATree)
        {
            // Declared before the loops so that each finally block can release whatever object was
            // last assigned.
            object obj = null;
            Excel.Worksheet worksheet = null;
            Excel.Workbook wbWorkbook = null;
            Excel.Workbooks workbooks = null;
            Excel.Sheets sheets = null;
            DevExpress.XtraTreeList.Nodes.TreeListNode wbNode = null;
            DevExpress.XtraTreeList.Nodes.TreeListNode wsNode = null;

            workbooks = adxExcelUtils.Application.Workbooks;
            // BeginUnboundLoad holds tree updates while the nodes are replaced; EndUnboundLoad
            // sits in the outer finally, so the tree is re-enabled even if an Excel call throws.
            ATree.BeginUnboundLoad();
            try
            {
                ATree.Nodes.Clear();
                // Excel collections are 1-based, so both loops run from 1 to Count inclusive.
                for (int i = 1; i <= workbooks.Count; i++)
                {
                    wbWorkbook = (Excel.Workbook)workbooks[i];
                    sheets = wbWorkbook.Worksheets;
                    try
                    {
                        // Parent -1 makes each workbook a root node; a workbook with no qualifying
                        // sheets still gets its node, with no children.
                        wbNode = ATree.AppendNode(new object[] { wbWorkbook.Name }, -1);
                        wbNode.ImageIndex = WorkbookImageIndex;
                        wbNode.SelectImageIndex = WorkbookImageIndex;
                        for (int k = 1; k <= sheets.Count; k++)
                        {
                            obj = sheets[k];
                            // Worksheets can return items that are not Worksheet objects, so the
                            // cast uses as; only a non-null item that is fully visible (not hidden
                            // or very hidden) and of type xlWorksheet becomes a child node.
                            worksheet = obj as Excel.Worksheet;
                            try
                            {
                                if (worksheet != null && worksheet.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && worksheet.Type == Microsoft.Office.Interop.Excel.XlSheetType.xlWorksheet)
                                {
                                    wsNode = ATree.AppendNode(new object[] { worksheet.Name }, wbNode);
                                    wsNode.ImageIndex = WorksheetImageIndex;
                                    wsNode.SelectImageIndex = WorksheetImageIndex;
                                }
                            }
                            finally
                            {
                                // worksheet refers to the same object as obj, so only obj is
                                // released; both are cleared so no reference outlives the
                                // iteration.
                                worksheet = null;
                                adxUtils.ReleaseComObject(obj);
                                obj = null;
                            }
                        }
                    }
                    finally
                    {
                        // The sheets collection and the workbook are released in this inner
                        // finally, once per workbook, so the COM references do not build up across
                        // the loop, even when adding a node throws.
                        adxUtils.ReleaseComObject(sheets);
                        sheets = null;

                        adxUtils.ReleaseComObject(wbWorkbook);
                        wbWorkbook = null;
                    }
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(workbooks);
                workbooks = null;
                ATree.EndUnboundLoad();
            }
        }

        private void Processdata()
        {
            // The finish page is selected before anything runs; if the tab control did not accept
            // the change, the method returns without processing.
            pcMain.SelectedTabPage = tsFinish;

            if (pcMain.SelectedTabPage != tsFinish)
                return;

            using (AdxThreadInfo threadInfo = new AdxThreadInfo())
            {
                // Processing is skipped only when the version is unregistered or not activated and
                // fewer than one trial day remains; for example, TrialDays 0 on an unactivated
                // copy returns at once and leaves the finish page shown.
                if (!threadInfo.RegisteredVersion || !threadInfo.ActivatedVersion)
                {
                    if (threadInfo.TrialDays < 1)
                        return;
                }
            }

            try
            {
                // Options are saved before Run, so the user's choices persist even if the run
                // throws.
                Options.Save();
                ActionProcess.Run();
            }
            catch (EAdxExcelAddinWarning e)
            {
                MessageBoxHtml.Show(e.Message, "Duplicate Remover for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.Cancel;
            }
            catch
            {
                // Every other exception sets Cancel and is rethrown with throw, which keeps the
                // original stack trace for the caller.
                DialogResult = DialogResult.Cancel;
                throw;
            }
        }
        /// <summary>
        /// Helper method to go to next tabpage
        /// </summary>
        private void GotoNextPage()
        {
            // Scans forward from the position after the current page's TabIndex for the first
            // visible page, so steps hidden for the unused branch are skipped; this treats each
            // page's TabIndex as its position in TabPages. For example, from index 2 with page 3
            // hidden and page 4 visible, page 4 is chosen.
            XtraTabPage nextTabPage = null;

            for (int i = pcMain.SelectedTabPage.TabIndex + 1; i < pcMain.TabPages.Count; i++)
            {
                if (pcMain.TabPages[i].PageVisible)
                {
                    nextTabPage = pcMain.TabPages[i];
                    break;
                }
            }
            // When no visible page follows, nextTabPage stays null and the current page remains
            // selected, so Next on the last step does nothing.
            if (nextTabPage != null && nextTabPage.TabIndex > pcMain.SelectedTabPage.TabIndex)
            {
                pcMain.SelectedTabPage = nextTabPage;
            }
        }

        /// <summary>
        /// Helper method to go to previous tabpage
        /// </summary>
        private void GotoPrevPage()
        {
            // Mirrors GotoNextPage by scanning backwards for the nearest visible page; on the
            // first visible page no earlier page is found.
            XtraTabPage prevTabPage = null;
            for (int i = pcMain.SelectedTabPage.TabIndex - 1; i >= 0; i--)
            {
                if (pcMain.TabPages[i].PageVisible)
                {
                    prevTabPage = pcMain.TabPages[i];
                    break;
                }
            }

            // Only a page that lies before the current one is selected; otherwise the selection is
            // left unchanged.
            if (prevTabPage != null && prevTabPage.TabIndex < pcMain.SelectedTabPage.TabIndex)
            {
                pcMain.SelectedTabPage = prevTabPage;
            }
        }

        #endregion // Private methods
    }
}
