/*
 * Drives the wizard's page changes for the single-table and two-table searches.
 * pcMain_SelectedPageChanging validates the page being left, only when moving forward, and stores
 * the typed ranges and key columns into ActionProcess and Options. Any EAdxExcelAddinException
 * cancels the move, focuses the control at fault and shows a warning. pcMain_SelectedPageChanged
 * then loads the new page from Options and ActionProcess, reselects the relevant range in Excel,
 * updates the caption and calls RefreshButtons. The small handlers at the top copy each radio
 * group or checkbox straight into Options as the user edits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using Coms = ValriVia.Common;
using SMDiagnostics = System.Diagnostics;

namespace XLDupRemover.Forms
{
    public partial class xdrWizard : DevExpress.XtraEditors.XtraForm
    {

        #region Event Handlers

        /// <summary>
        /// Each handler writes its control's current value into Options at once. The page-enter
        /// code later reads these values back to restore the controls.
        /// </summary>
        private void FindDataTypeSSR_CheckedChanged(object sender, EventArgs e)
        {
            Options.FindDataTypeSSR = FindDataTypeSSR_RadioButtons.Value;
        }

        private void FindDataTypeCTR_CheckedChanged(object sender, EventArgs e)
        {
            Options.FindDataTypeCTR = FindDataTypeCTR_RadioButtons.Value;
        }

        private void IgnoreExtraSpaces_CheckedChanged(object sender, EventArgs e)
        {
            Options.IgnoreExtraSpaces = (sender as DevExpress.XtraEditors.CheckEdit).Checked;
        }

        private void IgnoreEmptyValues_CheckedChanged(object sender, EventArgs e)
        {
            Options.IgnoreEmptyValues = (sender as DevExpress.XtraEditors.CheckEdit).Checked;
        }

        private void SelectAction_CheckedChanged(object sender, EventArgs e)
        {
            // An action change also refreshes the dependent copy-option controls and the warning
            // text.
            Options.ProcessAction = ProcessAction_RadioButtons.Value;
            RefreshControlsOnActionsPage();
        }

        private void CopyDestRangeType_CheckedChanged(object sender, EventArgs e)
        {
            Options.CopyOption = CopyOption_RadioButtons.Value;
            RefreshControlsOnActionsPage();
        }

        #endregion

        #region Main page event handlers

        /// <summary>
        /// Moves the current-step marker next to the selected page's label and sets the window
        /// title. Pages between welcome and actions get "Step N", the actions page gets "Final
        /// step", and the welcome page shows the product and collection name.
        /// </summary>
        private void Wizard_RefreshCaption(DevExpress.XtraTab.XtraTabPage ASelectedPage)
        {
            // arrTabPageLabels maps a page to its step label. A page without a label skips the
            // marker move.
            DevExpress.XtraEditors.LabelControl lblStepName = arrTabPageLabels[ASelectedPage] as DevExpress.XtraEditors.LabelControl;
            if (lblStepName != null)
            {
                StepNamesPanel.SuspendLayout();
                CurrentStepIndicatorImage.Top = lblStepName.Top;
                CurrentStepIndicatorImage.Height = lblStepName.Height;
                StepNamesPanel.ResumeLayout(false);
            }

            if (ASelectedPage == tsWelcome)
            {
                Text = string.Format("{0}", Consts.ProductNameWithCollectionName);
            }
            else if (ASelectedPage.TabIndex > tsWelcome.TabIndex && ASelectedPage.TabIndex < tsActions.TabIndex)
            {
                // The step number counts visible pages after welcome up to the selected one, so
                // pages hidden for the other search mode are skipped. With welcome at TabIndex 0
                // and visible pages at 1, 2 and 4, selecting page 4 gives Step 3.
                int vStepNumber = 0;
                foreach (DevExpress.XtraTab.XtraTabPage tabPage in pcMain.TabPages)
                {
                    if (tabPage.TabIndex > tsWelcome.TabIndex && tabPage.TabIndex <= ASelectedPage.TabIndex && tabPage.PageVisible)
                    {
                        vStepNumber++;
                    }
                }
                Text = string.Format("{0}: Step {1}", "Duplicate Remover for Microsoft Excel", vStepNumber);
            }
            else if (ASelectedPage == tsActions)
            {
                Text = string.Format("{0}: Final step", "Duplicate Remover for Microsoft Excel");
            }
            else
            {
                Text = string.Format("{0}", "Duplicate Remover for Microsoft Excel");
            }
        }

        /// <summary>
        /// Fills the summary labels for the results page from one source table: the action sentence
        /// from the message template for the chosen action, and a numbered list of key column
        /// names. For a two-table search it is given Table 1.
        /// </summary>
        private void FillSingleRangeInfoCaptions(Actions.xlRange ARangeSource)
        {
            string vActionText = string.Empty;
            string vCopyMoveDestinationText = string.Empty;
            string vKeyColumnsText = string.Empty;

            // Action Text
            switch (Options.ProcessAction)
            {
                case ProcessAction.daSelect:
                    vActionText = string.Format(Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction],
                        Options.FindDataTypeName,
                        ARangeSource.DataRange.get_AddressLocal(true, true, Coms.XL.adxExcelUtils.Application.ReferenceStyle, false, Type.Missing));
                    break;
                case ProcessAction.daColor:
                    vActionText = string.Format(Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction],
                        Options.FindDataTypeName,
                        ARangeSource.DataRange.get_AddressLocal(true, true, Coms.XL.adxExcelUtils.Application.ReferenceStyle, false, Type.Missing));
                    break;
                case ProcessAction.daCopy:
                    // Copy and Move name their destination. An existing-sheet target uses its
                    // external address, which includes the workbook and sheet. Any other option
                    // uses its label text.
                    if (Options.CopyOption == CopyOption.coExistingWorksheet)
                    {
                        vCopyMoveDestinationText = ActionProcess.CopyDestRange.get_AddressLocal(true, true, Coms.XL.adxExcelUtils.Application.ReferenceStyle, true, Type.Missing);
                    }
                    else
                    {
                        vCopyMoveDestinationText = Consts.COPYOPTIONS_LABELS[Options.CopyOption];
                    }
                    vActionText = string.Format(Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction],
                        Options.FindDataTypeName,
                        ARangeSource.DataRange.get_AddressLocal(true, true, Coms.XL.adxExcelUtils.Application.ReferenceStyle, false, Type.Missing),
                        vCopyMoveDestinationText);
                    break;
                case ProcessAction.daDelete:
                    vActionText = string.Format(Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction],
                        Options.FindDataTypeName,
                        ARangeSource.DataRange.get_AddressLocal(true, true, Coms.XL.adxExcelUtils.Application.ReferenceStyle, false, Type.Missing));
                    break;
                case ProcessAction.daMove:
                    if (Options.CopyOption == CopyOption.coExistingWorksheet)
                    {
                        vCopyMoveDestinationText = ActionProcess.CopyDestRange.get_AddressLocal(true, true, Coms.XL.adxExcelUtils.Application.ReferenceStyle, true, Type.Missing);
                    }
                    else
                    {
                        vCopyMoveDestinationText = Consts.COPYOPTIONS_LABELS[Options.CopyOption];
                    }
                    vActionText = string.Format(Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction],
                        Options.FindDataTypeName,
                        ARangeSource.DataRange.get_AddressLocal(true, true, Coms.XL.adxExcelUtils.Application.ReferenceStyle, false, Type.Missing),
                        vCopyMoveDestinationText);
                    break;
                case ProcessAction.daAddStatusColumn:
                    vActionText = string.Format(Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction],
                        Options.FindDataTypeName,
                        ARangeSource.DataRange.get_AddressLocal(true, true, Coms.XL.adxExcelUtils.Application.ReferenceStyle, false, Type.Missing));
                    break;
            }

            // Key Columns Text       
            List<Actions.xlColumnListItem> vKeyColumns = ARangeSource.RangeColumns.KeyColumns;
            List<string> vKeyColumnsNames = new List<string>();
            for (int i = 0; i < vKeyColumns.Count; i++)
            {
                // At most MAX_SHOWED_KEY_COLUMNS_COUNT names are collected.
                if (i > MAX_SHOWED_KEY_COLUMNS_COUNT - 1)
                {
                    break;
                }
                vKeyColumnsNames.Add(string.Format(" {0}. {1}", i + 1, vKeyColumns[i].ColumnName));
            }

            if (vKeyColumns.Count > MAX_SHOWED_KEY_COLUMNS_COUNT)
            {
                vKeyColumnsNames[vKeyColumnsNames.Count - 2] = "     ·····";
                vKeyColumnsNames[vKeyColumnsNames.Count - 1] = string.Format("TOTAL - {0} Columns", ARangeSource.RangeColumns.KeyColumns.Count);
            }

            StringBuilder vKeyColumnNamesBuilder = new StringBuilder();
            foreach (string vColumnName in vKeyColumnsNames)
            {
                vKeyColumnNamesBuilder.AppendLine(vColumnName);
            }

            vKeyColumnsText = vKeyColumnNamesBuilder.ToString();

            // Result
            lblSingleRangeAction.Text = vActionText;
            lblSingleRangeKeyColumns.Text = vKeyColumnsText;
        }

        #endregion

        #region Tab Page Switch Event Handlers

        /// <summary>
        /// Runs after the tab changes. The caption is refreshed first, then the new page's controls
        /// are loaded, and RefreshButtons always runs last.
        /// </summary>
        private void pcMain_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            Wizard_RefreshCaption(e.Page);

            if (e.Page == tsWelcome)
            {
            }

            else if (e.Page == tsSearchMode)
            {
                // Setting both radio buttons fires SelectSearchMode_CheckedChanged, which writes
                // the same mode back and refreshes page visibility.
                rbSearchSingleRange.Checked = Options.SearchSingleRange;
                rbSearchCompareTwoLists.Checked = !Options.SearchSingleRange;

                e.Page.SelectNextControl(null, true, true, false, true);
                EnableSheetsSelectSearchMode();

                // With no table address yet, one is guessed from the selection. A protected sheet
                // is refused before anything is read from it.
                if (string.IsNullOrEmpty(edSourceRange.Text))
                {
                    if (((Excel._Worksheet)(Coms.XL.adxExcelUtils.Application.ActiveSheet as Excel.Worksheet)).ProtectContents)
                    {
                        throw new Coms.XL.EAdxExcelAddinWarning((Coms.XL.adxExcelUtils.Application.appVersion >= Coms.XL.ExcelVersion.EXCEL_2007) ?
                            "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password."
                          : "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password."
                            );
                    }
                    Excel.Range vNotNullRange = null;
                    Excel.Range vActiveCell = null;
                    try
                    {
                        vActiveCell = Coms.XL.adxExcelUtils.Application.Selection as Excel.Range;
                        // The selection is expanded to its data table, written as a local address,
                        // and selected in Excel so the user sees what was picked.
                        vNotNullRange = AutoExpandRange(vActiveCell);
                        edSourceRange.Text = vNotNullRange.get_AddressLocal(true, true, Coms.XL.adxExcelUtils.Application.ReferenceStyle, false, Type.Missing);
                        vNotNullRange.Select();
                        // The tip panel appears when the expanded range is still a single cell,
                        // meaning no surrounding table was found.
                        AutoSelectTableTipPanel.Visible = Coms.XL.adxRangeUtils.IsSingleCellRange(vNotNullRange);
                    }
                    finally
                    {
                        Coms.adxUtils.ReleaseComObject(vNotNullRange); vNotNullRange = null;
                        Coms.adxUtils.ReleaseComObject(vActiveCell); vActiveCell = null;
                        Coms.XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                    }
                }
                else
                {
                    // With an address already entered, the stored base range of the current mode
                    // is reselected instead of being recomputed.
                    if (Options.SearchSingleRange)
                    {
                        if (ActionProcess.SourceSSR.BaseRange != null)
                        {
                            Coms.XL.adxRangeUtils.RangeSelect(ActionProcess.SourceSSR.BaseRange);
                        }
                    }
                    else
                    {
                        if (ActionProcess.FirstSourceCTR.BaseRange != null)
                        {
                            Coms.XL.adxRangeUtils.RangeSelect(ActionProcess.FirstSourceCTR.BaseRange);
                        }
                    }
                }
            }
            else if (e.Page == tsSelectRangesCTR)
            {
                e.Page.SelectNextControl(null, true, true, false, true);
                // Nothing is restored until a Table 2 sheet has been chosen.
                if (ActionProcess.SecondSourceCTR.RangeSheet != null)
                {
                    Coms.XL.adxWorksheetUtils.Activate(ActionProcess.SecondSourceCTR.RangeSheet);
                    DevExpress.XtraTreeList.Nodes.TreeListNode vSecondWorksheetNode = null;
                    string vSecondWorkbookName = ((ActionProcess.SecondSourceCTR.RangeSheet.Parent as Excel.Workbook) as Excel._Workbook).Name;
                    string vSecondWorksheetName = ((Excel._Worksheet)ActionProcess.SecondSourceCTR.RangeSheet).Name;
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode vSheetNode in trSecondRange.Nodes)
                    {
                        // The tree is searched for the workbook node by name, then for that
                        // workbook's worksheet node. The match is expanded, focused and scrolled
                        // into view.
                        if (vSheetNode.Level == 0 && (string)vSheetNode.GetValue(sheetsTreeColumn) == vSecondWorkbookName)
                        {
                            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode vWorksheetNode in vSheetNode.Nodes)
                            {
                                if ((string)vWorksheetNode.GetValue(sheetsTreeColumn) == vSecondWorksheetName)
                                {
                                    vSecondWorksheetNode = vWorksheetNode;
                                    break;
                                }
                            }
                        }
                    }

                    if (vSecondWorksheetNode != null)
                    {
                        vSecondWorksheetNode.ParentNode.ExpandAll();
                        vSecondWorksheetNode.Selected = true;
                        vSecondWorksheetNode.TreeList.FocusedNode = vSecondWorksheetNode;
                        vSecondWorksheetNode.TreeList.MakeNodeVisible(vSecondWorksheetNode);
                    }

                    RangeRec rngRec = new RangeRec();
                    try
                    {
                        // The Table 2 address is qualified with its sheet and reselected. Error
                        // code 3 from the address lookup is ignored here, and any other code is
                        // rethrown.
                        rngRec.RangeAddress = Coms.XL.adxRangeUtils.CompileFullAddress(ActionProcess.SecondSourceCTR.RangeSheet, edSecondRangeCTR.Text);
                        rngRec.Range = Coms.XL.adxRangeUtils.RangeByAddressLocal(rngRec.RangeAddress);
                        rngRec.Range.Select();
                    }
                    catch (Coms.XL.EAdxExcelUtilsException ex)
                    {
                        if (ex.ErrorCode != 3)
                        {
                            throw;
                        }
                    }
                    finally
                    {
                        Coms.adxUtils.ReleaseComObject(rngRec.Range); rngRec.Range = null;
                    }
                }
            }
            else if (e.Page == tsSelectDuplicateModeSSR)
            {
                FindDataTypeSSR_RadioButtons.Value = Options.FindDataTypeSSR;
                e.Page.SelectNextControl(null, true, true, false, true);
            }
            else if (e.Page == tsSelectDuplicateModeCTR)
            {
                FindDataTypeCTR_RadioButtons.Value = Options.FindDataTypeCTR;
                e.Page.SelectNextControl(null, true, true, false, true);
            }
            else if (e.Page == tsKeyColumnsCTR)
            {
                // Both key-column pages load the shared IgnoreExtraSpaces and IgnoreEmptyValues
                // options, so a value set on one page shows on the other.
                cbIgnoreExtraSpacesCTR.Checked = Options.IgnoreExtraSpaces;
                cbIgnoreEmptyValuesCTR.Checked = Options.IgnoreEmptyValues;
                Coms.XL.adxRangeUtils.RangeSelect(ActionProcess.FirstSourceCTR.DataRange);

                // The Table 2 header checkbox is disabled for list objects, whose headers are
                // fixed, and for a base range of one area and one row.
                cbSecondRangeHasHeaderCTR.Enabled = !Coms.XL.adxRangeUtils.HasListObject(ActionProcess.SecondSourceCTR.DataRange)
                    && !(ActionProcess.SecondSourceCTR.BaseRange.Areas.Count == 1 && ActionProcess.SecondSourceCTR.BaseRange.Rows.Count == 1);

                cbFirstRangeHasHeaderCTR.Enabled = !Coms.XL.adxRangeUtils.HasListObject(ActionProcess.FirstSourceCTR.DataRange);

                // RangeChanged is set by the page-changing handler when an address changes. Here
                // it is reset, the header checkbox is reloaded, and for Table 2 every key-column
                // row is unchecked, which also clears all Table 2 pairings.
                if (ActionProcess.SecondSourceCTR.RangeChanged)
                {
                    ActionProcess.SecondSourceCTR.RangeChanged = false;
                    cbSecondRangeHasHeaderCTR.Checked = ActionProcess.SecondSourceCTR.HasHeaderRow;
                    SetAllKeyColumnsCheckedStateCTR(false);
                }

                if (ActionProcess.FirstSourceCTR.RangeChanged)
                {
                    ActionProcess.FirstSourceCTR.RangeChanged = false;
                    cbFirstRangeHasHeaderCTR.Checked = ActionProcess.FirstSourceCTR.HasHeaderRow;
                    RefreshItemsCountLabelsCTR();
                }

                // Runs after any reset above, so a one-column table gets its default pairing even
                // after the rows were just unchecked.
                SelectAllSameColumnsCTR();

                if (tblKeyColumnsCTR.FocusedNode == null && tblKeyColumnsCTR.Nodes.Count > 0)
                {
                    tblKeyColumnsCTR.MakeNodeVisible(tblKeyColumnsCTR.Nodes.FirstNode);
                    tblKeyColumnsCTR.Nodes.FirstNode.Selected = true;
                    tblKeyColumnsCTR.FocusedNode = tblKeyColumnsCTR.Nodes.FirstNode;
                }
                tblKeyColumnsCTR.Select();
            }
            else if (e.Page == tsKeyColumnsSSR)
            {
                cbIgnoreExtraSpacesSSR.Checked = Options.IgnoreExtraSpaces;
                cbIgnoreEmptyValuesSSR.Checked = Options.IgnoreEmptyValues;
                Coms.XL.adxRangeUtils.RangeSelect(ActionProcess.SourceSSR.DataRange);

                cbDataRangeHasHeaderSSR.Enabled = !Coms.XL.adxRangeUtils.HasListObject(ActionProcess.SourceSSR.DataRange);

                if (ActionProcess.SourceSSR.RangeChanged)
                {
                    ActionProcess.SourceSSR.RangeChanged = false;
                    cbDataRangeHasHeaderSSR.Checked = ActionProcess.SourceSSR.HasHeaderRow;
                    RefreshItemsCountLabelsSSR();
                }

                // The single-table page starts with every column checked when none is.
                if (GetKeyColumnsSSR_CheckedCount() == 0)
                {
                    SetAllKeyColumnsCheckedStateSSR(true);
                }

                // The first row is focused when nothing is, so keyboard use and validation focus
                // have a node to start from.
                if (tblKeyColumnsSSR.FocusedNode == null && tblKeyColumnsSSR.Nodes.Count > 0)
                {
                    tblKeyColumnsSSR.MakeNodeVisible(tblKeyColumnsSSR.Nodes.FirstNode);
                    tblKeyColumnsSSR.Nodes.FirstNode.Selected = true;
                    tblKeyColumnsSSR.FocusedNode = tblKeyColumnsSSR.Nodes.FirstNode;
                }
                tblKeyColumnsSSR.Select();
            }
            else if (e.Page == tsActions)
            {
                // Pattern colors are read only once per form, from the workbook of the single
                // table or of Table 2.
                if (arrCellPatternColors.Count == 0)
                {
                    Excel.Workbook vWorkbook = null;
                    try
                    {
                        if (Options.SearchSingleRange)
                        {
                            vWorkbook = ((Excel._Worksheet)ActionProcess.SourceSSR.RangeWorksheet).Parent as Excel.Workbook;
                        }
                        else
                        {
                            vWorkbook = ((Excel._Worksheet)ActionProcess.SecondSourceCTR.RangeWorksheet).Parent as Excel.Workbook;
                        }
                        FillPatternColors(vWorkbook);
                    }
                    finally
                    {
                        Coms.adxUtils.ReleaseComObject(vWorkbook); vWorkbook = null;
                    }
                }

                RefreshDuplicateColorsComboboxItems();
                // Options.ColorIndex is one higher than the combobox's zero-based index.
                cmbDuplicatesColor.SelectedIndex = Options.ColorIndex - 1;

                // Move and Delete appear only when FindDuplicatesMode is set. The radio values are
                // then loaded, and RefreshControlsOnActionsPage syncs the dependent controls.
                rbActMoveDuplicates.Visible = Options.FindDuplicatesMode;
                rbActDeleteDuplicates.Visible = Options.FindDuplicatesMode;
                ProcessAction_RadioButtons.Value = Options.ProcessAction;
                CopyOption_RadioButtons.Value = Options.CopyOption;
                RefreshControlsOnActionsPage();

                e.Page.SelectNextControl(null, true, true, false, true);
            }
            else if (e.Page == tsFinish)
            {
                if (Options.SearchSingleRange)
                {
                    FillSingleRangeInfoCaptions(ActionProcess.SourceSSR);
                }
                else
                {
                    // For a two-table search the summary is built from Table 1.
                    FillSingleRangeInfoCaptions(ActionProcess.FirstSourceCTR);
                }
            }
            RefreshButtons();
        }

        /// <summary>
        /// Validates the page being left before the tab changes. Moving backward, judged by
        /// TabIndex, skips all checks.
        /// </summary>
        private void pcMain_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
            bool vIsDirectionForward = e.Page.TabIndex > e.PrevPage.TabIndex;

            if (!vIsDirectionForward)
                return;

            // Holds the control to focus if a check fails. It is set before each risky step and
            // cleared after it succeeds, so a later error does not focus an unrelated control.
            Control vControlForValidate = null;
            try
            {
                if (e.PrevPage == tsWelcome)
                { }
                else if (e.PrevPage == tsSearchMode)
                {
                    if (Options.SearchSingleRange)
                    {
                        if (ActionProcess.SourceSSR.RangeSheet != null)
                        {
                            Coms.XL.adxWorksheetUtils.Activate(ActionProcess.SourceSSR.RangeSheet);
                        }
                        // The typed address is compared with the stored one, and RangeChanged is
                        // set only when it differs. That flag decides whether the base range is
                        // replaced here and whether the key-column page resets its state.
                        if (!Coms.StrUtils.Equals(ActionProcess.SourceSSR.RangeAddress, edSourceRange.Text))
                        {
                            ActionProcess.SourceSSR.RangeAddress = edSourceRange.Text;
                            ActionProcess.SourceSSR.RangeChanged = true;
                        }
                        vControlForValidate = edSourceRange;
                        Excel.Range vTempRange = null;
                        try
                        {
                            // Parsing or validation failures throw with edSourceRange marked, so
                            // the catch below focuses it and selects its text.
                            vTempRange = Coms.XL.adxRangeUtils.RangeByAddressLocal(ActionProcess.SourceSSR.RangeAddress);

                            ActionProcess.ValidateSourceRange(vTempRange);
                            if (ActionProcess.SourceSSR.RangeChanged)
                            {
                                ActionProcess.SourceSSR.SetBaseRange(vTempRange);
                                ActionProcess.SourceSSR.BaseRange.Select();
                            }
                        }
                        finally
                        {
                            // The parsed range is released only when it was not kept as the new
                            // base range.
                            if (!ActionProcess.SourceSSR.RangeChanged)
                            {
                                Coms.adxUtils.ReleaseComObject(vTempRange);
                            }
                            vTempRange = null;
                            Coms.XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                        }
                        vControlForValidate = null;

                        // Query tables are refused on Excel 2003 when Build is below 8000, with a
                        // warning to update Excel.
                        if (Coms.XL.adxRangeUtils.HasQueryTable(ActionProcess.SourceSSR.BaseRange)
                            && (Coms.XL.adxExcelUtils.Application.appVersion == Coms.XL.ExcelVersion.EXCEL_2003)
                            && Coms.XL.adxExcelUtils.Application.Build < 8000)
                        {
                            throw new Coms.XL.EAdxExcelAddinWarning("Your worksheet contains a Query Table.\nFor correct work with Query Table data please update your Microsoft Excel.\nSelect Help -> Check for Updates from the Excel menu.");
                        }
                    }
                    else
                    {
                        if (ActionProcess.FirstSourceCTR.RangeSheet != null)
                        {
                            Coms.XL.adxWorksheetUtils.Activate(ActionProcess.FirstSourceCTR.RangeSheet);
                        }
                        if (!Coms.StrUtils.Equals(ActionProcess.FirstSourceCTR.RangeAddress, edSourceRange.Text))
                        {
                            ActionProcess.FirstSourceCTR.RangeAddress = edSourceRange.Text;
                            ActionProcess.FirstSourceCTR.RangeChanged = true;
                        }
                        vControlForValidate = edSourceRange;
                        Excel.Range vTempRange = null;
                        try
                        {
                            vTempRange = Coms.XL.adxRangeUtils.RangeByAddressLocal(ActionProcess.FirstSourceCTR.RangeAddress);
                            ActionProcess.ValidateSourceRange(vTempRange);
                            if (ActionProcess.FirstSourceCTR.RangeChanged)
                            {
                                ActionProcess.FirstSourceCTR.SetBaseRange(vTempRange);
                                ActionProcess.FirstSourceCTR.BaseRange.Select();
                            }
                        }
                        finally
                        {
                            vTempRange = null;
                            Coms.XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                        }
                        vControlForValidate = null;

                        if (Coms.XL.adxRangeUtils.HasQueryTable(ActionProcess.FirstSourceCTR.BaseRange)
                            && (Coms.XL.adxExcelUtils.Application.appVersion == Coms.XL.ExcelVersion.EXCEL_2003)
                            && Coms.XL.adxExcelUtils.Application.Build < 8000)
                        {
                            throw new Coms.XL.EAdxExcelAddinWarning("Your worksheet contains a Query Table.\nFor correct work with Query Table data please update your Microsoft Excel.\nSelect Help -> Check for Updates from the Excel menu.");
                        }
                    }
                }
                else if (e.PrevPage == tsSelectRangesCTR)
                {
                    if (ActionProcess.SecondSourceCTR.RangeSheet != null)
                    {
                        Coms.XL.adxWorksheetUtils.Activate(ActionProcess.SecondSourceCTR.RangeSheet);
                    }
                    // Table 2's address is always qualified with its sheet before comparing and
                    // storing, so the same text on another sheet counts as a change.
                    if (!Coms.StrUtils.Equals(ActionProcess.SecondSourceCTR.RangeAddress, Coms.XL.adxRangeUtils.CompileFullAddress(ActionProcess.SecondSourceCTR.RangeSheet, edSecondRangeCTR.Text)))
                    {
                        ActionProcess.SecondSourceCTR.RangeAddress = Coms.XL.adxRangeUtils.CompileFullAddress(ActionProcess.SecondSourceCTR.RangeSheet, edSecondRangeCTR.Text);
                        ActionProcess.SecondSourceCTR.RangeChanged = true;
                    }
                    vControlForValidate = edSecondRangeCTR;
                    Excel.Range vTempRange = null;
                    try
                    {
                        vTempRange = Coms.XL.adxRangeUtils.RangeByAddressLocal(ActionProcess.SecondSourceCTR.RangeAddress);
                        ActionProcess.ValidateSecondRange(vTempRange);
                        if (ActionProcess.SecondSourceCTR.RangeChanged)
                        {
                            ActionProcess.SecondSourceCTR.SetBaseRange(vTempRange);
                            ActionProcess.SecondSourceCTR.BaseRange.Select();
                        }

                        // After Table 2 is validated, it must not overlap Table 1, otherwise the
                        // move is refused with that message.
                        ActionProcess.ValidateRangeIntersected(ActionProcess.SecondSourceCTR.BaseRange, ActionProcess.FirstSourceCTR.BaseRange,
                            "Table 1 and Table 2 must not overlap!");
                    }
                    finally
                    {
                        vTempRange = null;
                        Coms.XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                    }
                    vControlForValidate = null;
                }
                else if (e.PrevPage == tsSelectDuplicateModeSSR)
                {
                }
                else if (e.PrevPage == tsSelectDuplicateModeCTR)
                {
                }
                else if (e.PrevPage == tsKeyColumnsSSR)
                {
                    vControlForValidate = null;
                    // The data range is revalidated with no control marked, so a failure there
                    // does not focus the tree. Only the key-column check marks tblKeyColumnsSSR.
                    ActionProcess.ValidateSourceRange(ActionProcess.SourceSSR.DataRange);
                    vControlForValidate = tblKeyColumnsSSR;
                    CheckKeyColumnsSelectedCountSSR();
                    vControlForValidate = null;
                }
                else if (e.PrevPage == tsKeyColumnsCTR)
                {
                    vControlForValidate = tblKeyColumnsCTR;
                    CheckKeyColumnsSelectedCountCTR();
                }
                else if (e.PrevPage == tsActions)
                {
                    // A destination range is kept only for Copy or Move into an existing sheet.
                    // Any other choice clears both the address and the range, so a stale
                    // destination is not used.
                    if (Options.ProcessAction == ProcessAction.daCopy || Options.ProcessAction == ProcessAction.daMove)
                    {
                        if (Options.CopyOption == CopyOption.coExistingWorksheet)
                        {
                            ActionProcess.CopyDestRangeAddress = edCopyDestRange.Text;
                            vControlForValidate = edCopyDestRange;

                            ActionProcess.CopyDestRange = Coms.XL.adxRangeUtils.RangeByAddressLocal(ActionProcess.CopyDestRangeAddress);
                            ActionProcess.ValidateCopyDestRange();
                            vControlForValidate = null;
                        }
                        else
                        {
                            ActionProcess.CopyDestRangeAddress = string.Empty;
                            ActionProcess.CopyDestRange = null;
                        }
                    }
                    else
                    {
                        ActionProcess.CopyDestRangeAddress = string.Empty;
                        ActionProcess.CopyDestRange = null;
                    }
                }
                else if (e.PrevPage == tsFinish)
                {
                }
            }
            catch (Coms.XL.EAdxExcelAddinException ex)
            {
                // On a handled failure the marked control gets focus. Text editors have their text
                // selected, and a tree list gets its first node focused when none is.
                if (vControlForValidate != null)
                {
                    ActiveControl = vControlForValidate;
                    if (vControlForValidate is DevExpress.XtraEditors.ButtonEdit)
                    {
                        DevExpress.XtraEditors.ButtonEdit vEdit = vControlForValidate as DevExpress.XtraEditors.ButtonEdit;
                        vEdit.SelectAll();
                    }
                    else if (vControlForValidate is DevExpress.XtraTreeList.TreeList)
                    {
                        DevExpress.XtraTreeList.TreeList vTree = vControlForValidate as DevExpress.XtraTreeList.TreeList;
                        if (vTree.FocusedNode == null)
                        {
                            vTree.Nodes.FirstNode.Selected = true;
                            vTree.FocusedNode = vTree.Nodes.FirstNode;
                        }
                    }
                }
                // The move is always cancelled. Abort exceptions end silently, and warnings are
                // shown with a caption that depends on their type.
                e.Cancel = true;
                if (!(ex is Coms.XL.EAdxExcelAddinAbortException))
                {
                    if (ex is Coms.XL.EAdxExcelAddinWarning)
                    {
                        if (ex is EDRETooManyKeyColumnsWarning)
                        {
                            Coms.MessageBoxHtml.Show(ex.Message, "Too many columns selected for comparison", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            Coms.MessageBoxHtml.Show(ex.Message, "Duplicate Remover for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else if (ex is Coms.XL.EAdxExcelUtilsException && (ex as Coms.XL.EAdxExcelUtilsException).ErrorCode == 3)
                    {
                        // Error code 3 from the Excel utilities is shown as a generic
                        // invalid-range message. Any other EAdxExcelAddinException is rethrown.
                        Coms.MessageBoxHtml.Show("Please select the valid range.", "Duplicate Remover for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            catch (Exception)
            {
                // Any other exception also cancels the move before it propagates.
                e.Cancel = true;
                throw;
            }

        }

        private void pcMain_Selected(object sender, DevExpress.XtraTab.TabPageEventArgs e)
        {
            
        }

        #endregion
    }
}
