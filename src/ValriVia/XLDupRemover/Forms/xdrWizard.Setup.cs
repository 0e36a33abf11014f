/*
 * Builds and drives the Excel duplicate-search wizard form. The constructor sets up skins,
 * options, the ActionProcess and its events, then InitializeUserObjetcs fills the radio-button
 * maps, chooses the start page and picks the sheets for the single-table source and both two-table
 * sources. The sheets tree lists the visible worksheets of every open workbook and serves both to
 * pick a default second sheet and to look sheets up by name. Navigation steps between visible tab
 * pages by TabIndex, and RefreshButtons adapts the buttons to the current page. Processdata runs
 * the licence check and the optional backup, switches to the finish page and calls
 * ActionProcess.Run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValriVia.Common;
using ValriVia.Common.XL;
using ValriVia.XLDupRemover.Actions;
using ObroVik.MSO;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValriVia.XLDupRemover.Forms
{
    partial class xdrWizard : XtraForm
    {
        /// <summary>
        /// Each map ties an enum value to the check edit acting as its radio button; the maps are
        /// filled in InitializeUserObjetcs.
        /// </summary>
        private readonly Classes.RadioButtonsEnum<FindDataTypeSSR, CheckEdit> FindDataTypeSSR_RadioButtons = new Classes.RadioButtonsEnum<FindDataTypeSSR, CheckEdit>();
        private readonly Classes.RadioButtonsEnum<FindDataTypeCTR, CheckEdit> FindDataTypeCTR_RadioButtons = new Classes.RadioButtonsEnum<FindDataTypeCTR, CheckEdit>();
        private readonly Classes.RadioButtonsEnum<ProcessAction, CheckEdit> ProcessAction_RadioButtons = new Classes.RadioButtonsEnum<ProcessAction, CheckEdit>();
        private readonly Classes.RadioButtonsEnum<CopyOption, CheckEdit> CopyOption_RadioButtons = new Classes.RadioButtonsEnum<CopyOption, CheckEdit>();
        /// <summary>
        /// Set per skin in ApplyDefaultSkinStyle: one pixel each way for non-Metro skins, zero for
        /// Metro.
        /// </summary>
        private Point headerCheckEditLocationOffset = new Point(0, 0);
        /// <summary>
        /// Left of the colour editor, captured on the first ApplyDefaultSkinStyle call so later
        /// skin changes apply their corrections to the same starting position instead of piling
        /// them up.
        /// </summary>
        private int? edDuplicatesColorBaseLeft;

        internal xdrWizard(AdxThreadInfo threadInfo, bool searchSingletable)
        {
            // The skin assembly is registered before InitializeComponent so its skins exist when
            // the controls are created and styled.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
            InitializeComponent();
            InitializeImages();

            // A check-edit repository item is added to the single-table key columns tree for its
            // header check box.
            headerCheckEditSSR = (DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)tblKeyColumnsSSR.RepositoryItems.Add("CheckEdit");

            // From Office 2013 on the wizard stays on top and is re-owned through adxExcelUtils;
            // WndProc then drops and restores TopMost as the host loses and regains activation.
            if (adxExcelUtils.Application.appVersion >= OfficeVersion.Office2013)
            {
                TopMost = true;
                adxExcelUtils.ChangeFormOwner(this);
            }
            else
            {
                TopMost = false;
            }

            ApplyDefaultSkinStyle();
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += DefaultLookAndFeel_StyleChanged;

            // Both "ignore empty values" boxes are right-aligned with the right edge of their
            // key-columns panel.
            cbIgnoreEmptyValuesSSR.Left = KeyColumnsSSRTablePanel.Right - cbIgnoreEmptyValuesSSR.Width;
            cbIgnoreEmptyValuesCTR.Left = KeyColumnsCTRTablePanel.Right - cbIgnoreEmptyValuesCTR.Width;

            // Maps each page to its step label; the single-table and two-table variants of the
            // same step share one label.
            arrTabPageLabels = new Dictionary<XtraTabPage, Control>
                                   {
                                       { tsWelcome, WelcomeStepLabel },
                                       { tsSearchMode, SearchModeStepLabel },
                                       { tsSelectRangesCTR, SelectRangesCTRStepLabel },
                                       { tsSelectDuplicateModeSSR, SelectDuplicateModeStepLabel },
                                       { tsSelectDuplicateModeCTR, SelectDuplicateModeStepLabel },
                                       { tsKeyColumnsSSR, KeyColumnsStepLabel },
                                       { tsKeyColumnsCTR, KeyColumnsStepLabel },
                                       { tsActions, ActionsStepLabel },
                                       { tsFinish, FinishStepLabel }
                                   };

            // Options must exist before ActionProcess, which is built from it; the window title
            // and the sheet-mode controls follow the search mode passed in.
            Options = new AppOptions();
            Options.SearchSingleRange = searchSingletable;
            WizardWindowTitle = searchSingletable ? "Duplicate Remover" : "Compare Two Tables";
            EnableSheetsSelectSearchMode();

            ActionProcess = new ActionProcess(Options);
            sameNameColumns = new SameNameColumns();
            // Progress is reported to the pbSearch bar through an adapter.
            ActionProcess.ProgressIndicator = new Classes.ProgressBarInetrfaceAdapter(pbSearch);

            // Handlers are attached before InitializeUserObjetcs assigns the sources' sheets and
            // ranges.
            ActionProcess.FirstSourceCTR.AfterFillColumnNames += SourceCTR_AfterFillColumnNames;
            ActionProcess.SecondSourceCTR.AfterFillColumnNames += SecondSourceCTR_AfterFillColumnNames;
            ActionProcess.SourceSSR.AfterFillColumnNames += SourceSSR_AfterFillColumnNames;
            ActionProcess.BeforeStart += ActionProcess_BeforeStart;
            ActionProcess.AfterFinish += ActionProcess_AfterFinish;
            ActionProcess.ProcessRows += ActionProcess_ProcessRows;

            InitializeUserObjetcs(threadInfo);
        }

        public string WizardWindowTitle { get; set; }

        void InitializeImages()
        {
            // Every step header reuses the welcome page's title image, so changing that one image
            // changes them all.
            Image titleImage = WelcomeTitleImage.Image;

            PictureBox[] controls = { WelcomeTitleImage,
                                        SearchModeTitleImage,
                                        SelectRangesCTRTitleImage,
                                        SelectDuplicateModeSSRTitleImage,
                                        SelectDuplicateModeCTRTitleImage,
                                        KeyColumnsCTRTitleImage,
                                        KeyColumnsSSRTitleImage,
                                        ActionsTitleImage
                                    };

            Array.ForEach(controls, item => item.Image = titleImage);

        }

        /// <summary>
        /// Re-runs on every look-and-feel change: picks the skin's background bitmap and shifts
        /// controls by per-skin pixel corrections, with the Metro skin getting its own values and
        /// extra styling.
        /// </summary>
        void ApplyDefaultSkinStyle()
        {
            string skinName = DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName;

            // The resource name is the skin name plus a suffix, so a skin named Blue gives
            // Blue_wizard_big_bg; ResourceManager.GetObject returns null when no such resource
            // exists, which leaves the form without a background image.
            string resourceName = string.Format("{0}_{1}", skinName, "wizard_big_bg");
            var resBitmap = (Bitmap)global::AddIns.Templates.Properties.Resources.ResourceManager.GetObject(resourceName, global::AddIns.Templates.Properties.Resources.Culture);
            BackgroundImage = resBitmap;

            var isMetro = DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ixnenex_MetroXL";

            int rbInfoLabelCorrection = isMetro ? 21 : 18;

            lblFindDuplicatesSSRInfo.Left = rbFindDuplicatesSSR.Left + rbInfoLabelCorrection;
            lblFindDuplicatesAnd1stOccurencesSSRInfo.Left = rbFindDuplicatesAnd1stOccurencesSSR.Left + rbInfoLabelCorrection;
            lblFindUniquesSSRInfo.Left = rbFindUniquesSSR.Left + rbInfoLabelCorrection;
            lblFindUniquesAnd1stOccurencesSSRInfo.Left = rbFindUniquesAnd1stOccurencesSSR.Left + rbInfoLabelCorrection;
            lblFindDuplicatesCTRInfo.Left = rbFindDuplicatesCTR.Left + rbInfoLabelCorrection;
            lblFindUniquesCTRInfo.Left = rbFindUniquesCTR.Left + rbInfoLabelCorrection;

            int copyDestRangeLeftCorrection = isMetro ? 20 : 17;

            edCopyDestRange.Left = rbCopyToExistingSheet.Left + copyDestRangeLeftCorrection;

            int colorImgWidthCorrection = (isMetro ? -2 : 0) - 4;
            int colorImgLeftCorrection = isMetro ? 2 : 0;
            // The base left is fixed once and everything below is computed from it, so repeated
            // calls give the same layout.
            if (!edDuplicatesColorBaseLeft.HasValue)
                edDuplicatesColorBaseLeft = edDuplicatesColor.Left;
            edDuplicatesColor.Left = edDuplicatesColorBaseLeft.Value;
            // The width is chosen so the final right edge is rbActMoveDuplicates.Right +
            // widthCorrection + leftCorrection, which comes to rbRight - 4 both for Metro (-6 + 2)
            // and for other skins (-4 + 0); the result does not depend on the previous width.
            edDuplicatesColor.Width = edDuplicatesColor.Width + colorImgWidthCorrection
                - (edDuplicatesColor.Right - rbActMoveDuplicates.Right);
            edDuplicatesColor.Left = edDuplicatesColorBaseLeft.Value + colorImgLeftCorrection;

            int copyBackupCorrection = isMetro ? 3 : 2;
            cbCreateBackupWorksheet.Left = edSourceRange.Left - copyBackupCorrection;
            cbWarningCreateBackupWorksheet.Left = lblActionWarningText.Left - copyBackupCorrection;

            if (isMetro)
            {
                this.headerCheckEditLocationOffset.X = 0;
                this.headerCheckEditLocationOffset.Y = 0;
            }
            else
            {
                this.headerCheckEditLocationOffset.X = 1;
                this.headerCheckEditLocationOffset.Y = 1;
            }

            // Metro needs padding and appearance changes beyond the offsets above.
            if (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ixnenex_MetroXL")
            {
                ApplyMetroSkinStyle();
            }
        }

        void ApplyMetroSkinStyle()
        {
            // Side padding is removed before the panel's left, width and right margin are measured
            // and handed to the Metro appearance code.
            this.KeyColumnsCTRTablePanel.Padding = new Padding(0, this.KeyColumnsCTRTablePanel.Padding.Top, 0, this.KeyColumnsCTRTablePanel.Padding.Bottom);
            this.KeyColumnsSSRTablePanel.Padding = new Padding(0, this.KeyColumnsSSRTablePanel.Padding.Top, 0, this.KeyColumnsSSRTablePanel.Padding.Bottom);
            var left = this.KeyColumnsCTRTablePanel.Left;
            var width = this.KeyColumnsCTRTablePanel.Width;
            // right is the gap between the panel and the page control's right edge; it becomes the
            // navigation panel's right padding once pcMain is narrowed to the navigation width.
            var right = this.pcMain.Width - this.KeyColumnsCTRTablePanel.Right;

            adxSkinXL.MetroSkin.ApplyWizardAppearance(this, left, width);

            this.pcMain.Width = pnlNavigation.Width;
            pnlNavigation.Padding = new Padding(pnlNavigation.Padding.Left, pnlNavigation.Padding.Top, right + 1, pnlNavigation.Padding.Bottom);

            rgActionWarning.AppearanceCaption.ForeColor = Color.FromArgb(0xCC, 0x00, 0x00);
            rgActionWarning.AppearanceCaption.Font = new Font(rgActionWarning.AppearanceCaption.Font, FontStyle.Regular);

            // Focused rows and cells keep the normal row text colour instead of a highlight
            // colour.
            foreach (var tree in new[] { tblKeyColumnsSSR, tblKeyColumnsCTR })
            {
                tree.Appearance.FocusedRow.ForeColor = tree.Appearance.Row.ForeColor;
                tree.Appearance.FocusedRow.Options.UseForeColor = false;

                tree.Appearance.FocusedCell.ForeColor = tree.Appearance.Row.ForeColor;
                tree.Appearance.FocusedCell.Options.UseForeColor = false;
            }
        }

        /// <summary>
        /// Handled only on Office 2013 and later, matching the TopMost setup in the constructor;
        /// every message still reaches the base handler.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == WM_ACTIVATEAPP && adxExcelUtils.Application.appVersion >= OfficeVersion.Office2013)
            {
                // WM_ACTIVATEAPP carries a non-zero wParam on activation and zero on deactivation,
                // so the wizard returns on top with the host application and stops covering other
                // applications while the host is in the background.
                bool fActivated = ((int)msg.WParam != 0);

                // A hidden wizard is not brought back by the activation message.
                if (this.Visible)
                {
                    if (fActivated)
                    {
                        TopMost = true;
                        Show();
                    }
                    else
                    {
                        TopMost = false;
                    }
                }

            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// Skin changes re-apply the layout; ApplyDefaultSkinStyle gives the same result when run
        /// again.
        /// </summary>
        void DefaultLookAndFeel_StyleChanged(object sender, EventArgs e)
        {
            ApplyDefaultSkinStyle();
        }

        /// <summary>
        /// Fills the radio maps and chooses the start page. Builds the home and support links, then
        /// decides which sheets the single-table source and both two-table sources start on,
        /// restoring a saved second range when there is one.
        /// </summary>
        void InitializeUserObjetcs(AdxThreadInfo threadInfo)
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

            // Tab headers are hidden, so pages change only through the wizard buttons and the page
            // navigation methods.
            pcMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            pcMain.SelectedTabPage = tsWelcome;
            // The label text is a format string whose placeholder receives the current year.
            WelcomeCopyrightLabel.Text = string.Format(WelcomeCopyrightLabel.Text, DateTime.Today.Year);
            lblVersion.Text = Consts.ProductVersion.ToString();

            bool activated = false;
            UpdateInfoPanelsState(threadInfo);

            // A registered and activated copy skips the welcome page and opens on the search mode
            // page.
            if (threadInfo.RegisteredVersion && threadInfo.ActivatedVersion)
            {
                activated = true;
                pcMain.SelectedTabPage = tsSearchMode;
            }
            else
            {
                pcMain.SelectedTabPage = tsWelcome;

            }
            
            lblHomePage.Links[0].LinkData = "http://www.dupfinder.example/excel-remove-duplicates/index.php?r1=visitsite&r2=dre&r3=about";
            // The support link carries the add-in name and a version string built from the product
            // version, the registration suffix chosen by activation state and Excel's product
            // version, each escaped for a query string.
            lblSupportPage.Links[0].LinkData = string.Format("http://www.dupfinder.example/support/index.php?addin={0}&version={1}",
                                                                System.Uri.EscapeDataString("duplicateremover.net"),
                                                                System.Uri.EscapeDataString(string.Format("{0}{1}{2}/{3}", Consts.ProductVersion,
                                                                    Consts.RegSuffixes[activated], "", adxExcelUtils.Application.ProductVersion)));

            RefreshButtons();
            Wizard_RefreshCaption(pcMain.SelectedTabPage);

            // ActiveSheet may be a chart sheet; the as cast then leaves the sheet null.
            ActionProcess.SourceSSR.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
            ActionProcess.FirstSourceCTR.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;

            // Select second range 
            trSecondRange.FocusedNodeChanged -= trSecondRange_FocusedNodeChanged;
            // The focus handler was detached above so that filling the tree and hiding nodes do
            // not fire it; it is re-attached near the end of this method.
            FillSheetsTree(trSecondRange);

            // The default second sheet is the active sheet's next sibling, else its previous one.
            // If the active workbook has no other listed sheet, the first sheet of the next
            // workbook is used, else that of the previous one. Example: workbook A holding only S1
            // (active) and workbook B holding T1 gives T1.
            TreeListNode firstSheetNode = ActionProcess.FirstSourceCTR.RangeSheet != null ? FindSheetNode(ActionProcess.FirstSourceCTR.RangeSheet) : null;
            TreeListNode firstSheetParentNode = firstSheetNode != null ? firstSheetNode.ParentNode : null;
            TreeListNode secondSheetNode = null;
            TreeListNode secondSheetParentNode = null;

            if (firstSheetParentNode != null && firstSheetParentNode.Nodes.Count > 1)
            {
                secondSheetNode = firstSheetNode.NextNode;

                if (secondSheetNode == null)
                    secondSheetNode = firstSheetNode.PrevNode;
            }

            if (secondSheetNode == null && firstSheetParentNode != null)
            {
                secondSheetParentNode = firstSheetParentNode.NextNode;

                if (secondSheetParentNode == null)
                    secondSheetParentNode = firstSheetParentNode.PrevNode;

                if (secondSheetParentNode != null && secondSheetParentNode.HasChildren)
                    secondSheetNode = secondSheetParentNode.FirstNode;
            }

            // When a second sheet was found, the first sheet is hidden in the tree, and so is its
            // workbook when that sheet was its only child; in the example above both S1 and A
            // disappear.
            if (secondSheetNode != null)
            {
                firstSheetNode.Visible = false;
                firstSheetParentNode.Visible = (firstSheetParentNode.Nodes.Count > 1);
            }

            // A second range kept from an earlier run is restored; any failure while reading it
            // falls back to the active sheet.
            if (AppOptions.TemporaryOptions.SecondRangeSave != null)
            {
                try
                {
                    edSecondRangeCTR.Text = AppOptions.TemporaryOptions.SecondRangeSave.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle)
                        ; //Do not use "edSecondRange.EditValue", because it needs qualified names of ranges
                    ActionProcess.SecondSourceCTR.RangeSheet = AppOptions.TemporaryOptions.SecondRangeSave.Worksheet;
                    ActionProcess.SecondSourceCTR.SetBaseRange(AutoExpandRange(AppOptions.TemporaryOptions.SecondRangeSave));
                    // The header option is disabled for a single-area range of one row and enabled
                    // otherwise, including any multi-area range.
                    cbSecondRangeHasHeaderCTR.Enabled = !(ActionProcess.SecondSourceCTR.BaseRange.Areas.Count == 1 && ActionProcess.SecondSourceCTR.BaseRange.Rows.Count == 1);
                }
                catch
                {
                    ActionProcess.SecondSourceCTR.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
                }
            }
            else
            {
                ActionProcess.SecondSourceCTR.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
            }

            // If the second source ended up on the same worksheet as the first, it is moved to the
            // default sheet from the tree, looked up by the workbook and sheet names stored in the
            // nodes.
            if ((secondSheetNode != null) && (adxWorksheetUtils.SameWorksheet(ActionProcess.FirstSourceCTR.RangeSheet, ActionProcess.SecondSourceCTR.RangeSheet) == true))
            {
                Excel.Workbooks apps = adxExcelUtils.Application.Workbooks;
                Excel.Workbook aPrs = apps[secondSheetNode.ParentNode.GetValue(sheetsTreeColumn)];
                Excel.Sheets sheets = aPrs.Worksheets;
                ActionProcess.SecondSourceCTR.RangeSheet =
                    sheets[secondSheetNode.GetValue(sheetsTreeColumn)] as Excel.Worksheet;

                // The workbook, the sheets collection and the workbooks collection are released;
                // the chosen worksheet is kept because it is now the source's RangeSheet.
                adxUtils.ReleaseComObject(aPrs);
                adxUtils.ReleaseComObject(sheets);
                adxUtils.ReleaseComObject(apps);
            }
            
            trSecondRange.FocusedNodeChanged += trSecondRange_FocusedNodeChanged;

            ThemeColorHelper.ApplyThemeColors(edDuplicatesColor);
        }
        /// <summary>
        /// Delegate.RemoveAll strips every copy of each internal handler, so ConnectButtonHandlers
        /// can be called repeatedly and still leaves one subscription per button.
        /// </summary>
        void DisconnectButtonHandlers()
        {
            btnNextClickHandler   = (EventHandler)Delegate.RemoveAll(btnNextClickHandler, new EventHandler(internalNextClick));
            btnBackClickHandler   = (EventHandler)Delegate.RemoveAll(btnBackClickHandler, new EventHandler(internalBackClick));
            btnFinishClickHandler = (EventHandler)Delegate.RemoveAll(btnFinishClickHandler, new EventHandler(internalFinishClick));
        }
        void ConnectButtonHandlers()
        {
            DisconnectButtonHandlers();
            btnNextClickHandler   += internalNextClick;
            btnBackClickHandler   += internalBackClick;
            btnFinishClickHandler += internalFinishClick;
        }

        /// <summary>
        /// Rebuilds the tree as workbook nodes with their visible ordinary worksheets as children.
        /// Every COM object fetched is released in finally blocks, and EndUnboundLoad runs even
        /// when Excel throws.
        /// </summary>
        void FillSheetsTree(DevExpress.XtraTreeList.TreeList ATree)
        {
            object vSheet = null;
            Excel.Worksheet aSheet = null;
            Excel.Workbook aPrs = null;
            Excel.Workbooks Apps = null;
            Excel.Sheets sheets = null;
            TreeListNode vChildNode = null;
            TreeListNode vWorkbookNode = null;

            Apps = adxExcelUtils.Application.Workbooks;
            ATree.BeginUnboundLoad();
            try
            {
                ATree.Nodes.Clear();
                // Excel collections are 1-based.
                for (int i = 1; i <= Apps.Count; i++)
                {
                    aPrs = Apps[i];
                    sheets = aPrs.Worksheets;

                    try
                    {
                        // A workbook with no listed sheets still gets a node, and its selected
                        // image stays 0; the first listed sheet switches it to 1.
                        vWorkbookNode = ATree.AppendNode(new object[] { aPrs.Name }, -1);
                        vWorkbookNode.ImageIndex = vWorkbookNode.SelectImageIndex = 0;

                        for (int x = 1; x <= sheets.Count; x++)
                        {
                            vSheet = sheets[x];
                            aSheet = vSheet as Excel.Worksheet;

                            try
                            {
                                // Hidden sheets and non-worksheet sheets are skipped; vSheet is
                                // kept apart from aSheet because the as cast gives null for chart
                                // sheets, which must still be released.
                                if (aSheet != null && (aSheet.Visible == Excel.XlSheetVisibility.xlSheetVisible) && aSheet.Type == Excel.XlSheetType.xlWorksheet)
                                {
                                    vChildNode = ATree.AppendNode(new object[] { aSheet.Name }, vWorkbookNode);
                                    vChildNode.ImageIndex = vChildNode.SelectImageIndex = 1;
                                    vWorkbookNode.SelectImageIndex = 1;
                                }
                             }
                             finally
                             {
                                 aSheet = null;
                                 adxUtils.ReleaseComObject(vSheet); vSheet = null;
                             }
                         }
                     }
                     finally
                     {
                         adxUtils.ReleaseComObject(sheets); sheets = null;
                         adxUtils.ReleaseComObject(aPrs); aPrs = null;
                     }
                }

            }
            finally
            {
                adxUtils.ReleaseComObject(Apps); Apps = null;

                ATree.EndUnboundLoad();
            }


        }
        /// <summary>
        /// Only the names are used: the parent workbook is released at once and the nodes are
        /// matched by workbook and sheet name.
        /// </summary>
        TreeListNode FindSheetNode(Excel.Worksheet sheet)
        {
            string sheetName = sheet.Name;
            Excel.Workbook w = (Excel.Workbook) sheet.Parent;
            string workbookName = w.Name;
            adxUtils.ReleaseComObject(w); w=null;
            return FindSheetNode(workbookName, sheetName);
        }
        /// <summary>
        /// Searches trSecondRange only and compares names with exact, case-sensitive string
        /// equality; returns null when either name is absent, for example for a hidden sheet that
        /// FillSheetsTree left out.
        /// </summary>
        TreeListNode FindSheetNode(string workbookName, string worksheetName)
        {
            foreach (TreeListNode node1 in trSecondRange.Nodes)
            {
                if (node1.Level == 0)
                {
                    if ((string)node1.GetValue(sheetsTreeColumn) == workbookName)
                    {
                        foreach (TreeListNode node2 in node1.Nodes)
                        {
                            if ((string)node2.GetValue(sheetsTreeColumn) == worksheetName)
                            {
                                return node2;
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Runs the chosen action. It stops silently for an unregistered or unactivated copy with
        /// no trial days left, settles the backup question, makes the backup, switches to the
        /// finish page and runs ActionProcess.
        /// </summary>
        void Processdata()
        {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo())
            {
                if (!threadInfo.RegisteredVersion || !threadInfo.ActivatedVersion)
                {
                    if (threadInfo.TrialDays < 1)
                    {
                        return;
                    }
                }
            }
            try
            {
                bool createBackupCopy = Options.WorkseetBackupCopy;

                // The question is asked only when backups are not always on and the user has not
                // turned it off; Cancel still saves the options and ends without running.
                if (!createBackupCopy && Options.AlwaysAskAboutBackup)
                {
                    bool hasToBeRemember = false;
                    DialogResult result =
                        adxExcelWarnings.ShowBackupWarning(
                            this, "Duplicate Remover", ref hasToBeRemember);
                    if (result == DialogResult.Cancel)
                    {
                        Options.Save();
                        return;
                    }

                    // Ticking "remember" turns the question off for later runs, and only Yes asks
                    // for a backup this time.
                    Options.AlwaysAskAboutBackup = !hasToBeRemember;
                    createBackupCopy = (result == DialogResult.Yes);
                }

                Options.Save();

                if (createBackupCopy)
                {
                    Excel.Worksheet backup = null;

                    // The backup is of the sheet holding the single-table range, or of the first
                    // table's sheet in two-table mode.
                    Excel.Worksheet temp = Options.SearchSingleRange
                                               ? ActionProcess.SourceSSR.BaseRange.Worksheet
                                               : ActionProcess.FirstSourceCTR.BaseRange.Worksheet;

                    backup = this.BackupWorksheet(temp);
                    adxUtils.ReleaseComObject(temp);
                    adxUtils.ReleaseComObject(backup);
                }
                // The finish page shows the progress; if the page switch did not take effect,
                // nothing runs.
                pcMain.SelectedTabPage = tsFinish;
                if (pcMain.SelectedTabPage != tsFinish)
                {
                    return;
                }

                ActionProcess.Run();

            }
            catch (EAdxExcelAddinAbortException)
            {
                // Nothing to do
            }
            catch (EAdxExcelAddinWarning ex)
            {
                // A warning from the run is shown and the dialog result set to Cancel; an abort,
                // as thrown when a backup fails and the user declines to continue, is ignored.
                MessageBoxHtml.Show(
                                            ex.Message, "Duplicate Remover for Microsoft Excel",
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.Cancel;
            }
            catch
            {
                // Any other exception marks the dialog cancelled and is rethrown unchanged.
                DialogResult = DialogResult.Cancel;
                throw;
            }


        }

        /// <summary>
        /// Copies the sheet directly after itself, so Next is the copy. On failure the user may
        /// continue without a backup, and null is returned, or cancel, which throws the abort
        /// exception that Processdata ignores.
        /// </summary>
        Excel.Worksheet BackupWorksheet(Excel._Worksheet worksheet)
        {

            try
            {
                worksheet.Copy(System.Type.Missing, worksheet);
                Excel.Worksheet result = ((Excel.Worksheet) worksheet.Next);
                return result;
            }
            catch (Exception ex)
            {
                if (MessageBox.Show(string.Format("Sorry, it is not possible to create a backup copy of the current worksheet.\n\r( {0} )\n\rDo you want to continue anyway?", ex.Message)
                                    , "Duplicate Remover", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)
                        != DialogResult.OK)
                {
                    throw new EAdxExcelAddinAbortException();
                }
                return null;
            }
        }
        /// <summary>
        /// Moves to the next page whose PageVisible is true, scanning TabPages from the current
        /// TabIndex plus one, so each page's TabIndex must match its position. Example: from index
        /// 2, with page 3 hidden and page 4 visible, it goes to 4; with no visible page after it,
        /// the page stays.
        /// </summary>
        void GotoNextPage()
        {
            var target = (XtraTabPage) null;
            for (int index = (pcMain.SelectedTabPage.TabIndex + 1); index < pcMain.TabPages.Count; ++index)
            {
                if (pcMain.TabPages[index].PageVisible)
                {
                    target = pcMain.TabPages[index];
                    break;
                }
            }
            if ((target != null) && (target.TabIndex > pcMain.SelectedTabPage.TabIndex))
            {
                pcMain.SelectedTabPage = target;
            }
        }
        /// <summary>
        /// Mirrors GotoNextPage, scanning backward down to index 0.
        /// </summary>
        void GotoPrevPage()
        {
            var target = (XtraTabPage) null;
            for (var index = (pcMain.SelectedTabPage.TabIndex - 1); index >= 0; --index)
            {
                if (pcMain.TabPages[index].PageVisible)
                {
                    target = pcMain.TabPages[index];
                    break;
                }
            }
            if ((target != null) && (target.TabIndex < pcMain.SelectedTabPage.TabIndex))
            {
                pcMain.SelectedTabPage = target;
            }
        }
        /// <summary>
        /// Resets every button to its default on each call so nothing from the previous page
        /// carries over, then adjusts them for the welcome, actions and finish pages.
        /// </summary>
        void RefreshButtons()
        {
            btnBack.Visible = true;
            btnBack.Enabled = true;

            btnNext.Visible = true;
            btnNext.Enabled = true;

            btnFinish.Visible = false;

            btnCancel.Visible = true;

            bar1.Visible = true;

            btnStop.Visible = false;

            if (pcMain.SelectedTabPage == tsWelcome)
            {
                btnBack.Enabled = false;
                // Next takes focus on the welcome page, so Enter advances.
                ActiveControl = btnNext;
            }
            else if (pcMain.SelectedTabPage == tsActions)
            {
                btnNext.Enabled = false;
                btnNext.Visible = false;

                // On the actions page Finish takes the place of Next.
                btnFinish.Enabled = true;
                btnFinish.Visible = true;
            }
            else if (pcMain.SelectedTabPage == tsFinish)
            {
                btnBack.Visible = false;

                btnNext.Visible = false;

                btnFinish.Visible = false;

                btnCancel.Visible = false;
                bar1.Visible = false;
                btnStop.Text = "Stop";
                // On the finish page Stop is the only button and becomes the CancelButton, so Esc
                // presses it; with DialogResult None, pressing it does not close the form by
                // itself.
                btnStop.DialogResult = DialogResult.None;

                btnStop.Visible = true;

                CancelButton = btnStop;
            }
        }
    }
}
