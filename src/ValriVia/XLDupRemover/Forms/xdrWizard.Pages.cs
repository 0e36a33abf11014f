/*
 * Wires the duplicate-finding wizard's pages to the shared Options and ActionProcess state, and
 * drives the selected Excel workbook as the user moves between pages. When the user leaves a page
 * going forward, pcMain_SelectedPageChanging commits what the page edited, such as range
 * addresses, key columns or the copy destination. It resolves and validates those ranges against
 * the live workbook and cancels the move with a message when validation throws. When a page is
 * entered, pcMain_SelectedPageChanged refills its controls from Options and ActionProcess,
 * reselects the relevant range in Excel and consumes the RangeChanged flags set on the way out.
 * The Next, Back and Finish clicks go through replaceable handler fields, and the final page
 * summarises the chosen action and key columns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ValriVia.XLDupRemover.Actions;
using Range = Microsoft.Office.Interop.Excel.Range;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using XlMousePointer = Microsoft.Office.Interop.Excel.XlMousePointer;

namespace ValriVia.XLDupRemover.Forms {

    internal partial class xdrWizard : DevExpress.XtraEditors.XtraForm {
        #region Start private methods
        /// <summary>
        /// Gives the key columns table keyboard focus on any mouse click, so keyboard navigation
        /// works after a click.
        /// </summary>
        private void tblKeyColumns_MouseClick(object sender, MouseEventArgs e)
        {
            (sender as Control).Focus();
        }
        /// <summary>
        /// Bold font shared by every level-0 node of the second-range tree; it is built on first
        /// use and then reused, so each styled cell does not allocate a new font.
        /// </summary>
        private Font boldLevelZeroFont = null;

        /// <summary>
        /// Makes top-level tree nodes bold; deeper nodes keep the default appearance.
        /// </summary>
        private void trSecondRange_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Node.Level == 0)
            {
                if (boldLevelZeroFont == null)
                {
                    // The bold font is derived from the first appearance font seen, and the form's
                    // Disposed event frees it, so its lifetime ends with the form.
                    boldLevelZeroFont = new Font(e.Appearance.Font, FontStyle.Bold);
                    this.Disposed += delegate { boldLevelZeroFont.Dispose(); };
                }
                e.Appearance.Font = boldLevelZeroFont;
            }
        }

        /// <summary>
        /// Paints the colour editor's background and text in the chosen colour, so the box shows a
        /// plain swatch instead of the colour's name or value.
        /// </summary>
        private void cmbDuplicatesColor_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.ColorEdit cmbDuplicatesColor = sender as DevExpress.XtraEditors.ColorEdit;
            if (cmbDuplicatesColor == null) return;
            cmbDuplicatesColor.BackColor = cmbDuplicatesColor.Color;
            cmbDuplicatesColor.ForeColor = cmbDuplicatesColor.Color;
        }

        /// <summary>
        /// Has the signature of a click handler and advances the wizard one page; btnNext_Click
        /// reaches code like this only through the btnNextClickHandler field.
        /// </summary>
        private void internalNextClick(object sender, EventArgs e)
        {
            this.GotoNextPage();
            
        }
        
        /// <summary>
        /// Forwards the click to whatever handler btnNextClickHandler holds, so the Next button's
        /// behaviour can be swapped at run time; when the field is null the click does nothing.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (btnNextClickHandler != null) btnNextClickHandler(sender, e);
        }

        /// <summary>
        /// Click handler that steps the wizard back one page.
        /// </summary>
        private void internalBackClick(object sender, EventArgs e)
        {
            this.GotoPrevPage();
        }

        /// <summary>
        /// Forwards to btnBackClickHandler when it is set; otherwise the click is ignored.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            if (btnBackClickHandler != null) btnBackClickHandler(sender, e);
        }

        /// <summary>
        /// Asks the shared ActionProcess to break off the duplicate search in progress.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            this.ActionProcess.InterruptSearch();
            
        }

        /// <summary>
        /// Click handler that runs the chosen action on the data.
        /// </summary>
        private void internalFinishClick(object sender, EventArgs e)
        {
            this.Processdata();
        }

        /// <summary>
        /// Forwards to btnFinishClickHandler when it is set, so the Finish behaviour can be
        /// replaced like Next and Back.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            if (btnFinishClickHandler != null) btnFinishClickHandler(sender, e);
        }

        /// <summary>
        /// Opens the help file whose path is kept in Consts.
        /// </summary>
        private void ShowHelp()
        {            
            ValriVia.Common.adxHtmlHelp.ShowHelp(ValriVia.XLDupRemover.Consts.ProductHelpFilePath);
        }

        /// <summary>
        /// Opens the purchase page in the system's default handler for the address.
        /// </summary>
        private static void ShowBuyProductPage()
        {
            Process.Start("http://www.shop-vendor.example/purchase/index.php?r1=purchase&r2=dre&r3=about");
        }

        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            ShowBuyProductPage();
        }

        /// <summary>
        /// Opens the product activation flow.
        /// </summary>
        private void btnEnterCode_Click(object sender, EventArgs e)
        {
            ActivateProduct();
        }

        /// <summary>
        /// Each of these handlers copies a control's state straight into Options, so Options always
        /// holds the latest choice without a separate save step.
        /// </summary>
        private void FindDataTypeSSR_CheckedChanged(object sender, EventArgs e)
        {
            Options.FindDataTypeSSR = FindDataTypeSSR_RadioButtons.Value;
        }

        private void FindDataTypeCTR_CheckedChanged(object sender, EventArgs e)
        {
            Options.FindDataTypeCTR = FindDataTypeCTR_RadioButtons.Value;
        }
        private void IgnoreEmptyValues_CheckedChanged(object sender, EventArgs e)
        {
            Options.IgnoreEmptyValues = (sender as DevExpress.XtraEditors.CheckEdit).Checked;
        }
        /// <summary>
        /// The actions page shows different controls for each action, so a change of action
        /// refreshes that page as well as storing the value.
        /// </summary>
        private void SelectAction_CheckedChanged(object sender, EventArgs e)
        {
            Options.ProcessAction = ProcessAction_RadioButtons.Value;
            RefreshControlsOnActionsPage();
        }

        /// <summary>
        /// The copy option decides whether a destination range is needed, so this also refreshes
        /// the actions page.
        /// </summary>
        private void CopyDestRangeType_CheckedChanged(object sender, EventArgs e)
        {
            Options.CopyOption = CopyOption_RadioButtons.Value;
            RefreshControlsOnActionsPage();
        }

        /// <summary>
        /// Updates the step indicator and the window title for the page now shown. The title reads
        /// plain, "Step N" or "Final step", depending on where the page's TabIndex falls between
        /// the welcome and actions pages.
        /// </summary>
        private void Wizard_RefreshCaption(DevExpress.XtraTab.XtraTabPage ASelectedPage)
        {
            // arrTabPageLabels maps a page to its label in the step list; a page with no label
            // leaves the indicator where it was.
            DevExpress.XtraEditors.LabelControl label = arrTabPageLabels[ASelectedPage] as DevExpress.XtraEditors.LabelControl;
            if (label != null)
            {
                // Layout is suspended while the indicator is moved and resized, and
                // ResumeLayout(false) skips an immediate layout pass.
                StepNamesPanel.SuspendLayout();
                this.CurrentStepIndicatorImage.Top = label.Top;
                this.CurrentStepIndicatorImage.Height = label.Height;
                StepNamesPanel.ResumeLayout(false);
            }

            // The welcome page and any page outside the numbered band (the finish page, for
            // example) get the bare title.
            if (ASelectedPage == tsWelcome)
            {
                this.Text = string.Format("{0}", WizardWindowTitle);
            }
            else if ((ASelectedPage.TabIndex > tsWelcome.TabIndex) && (ASelectedPage.TabIndex < tsActions.TabIndex))
            {
                // The step number counts visible pages whose TabIndex lies after the welcome page
                // and up to the selected page, so hidden pages shift the numbering. Example:
                // welcome at 0, pages 1, 2 (hidden) and 3; on page 3 the count is pages 1 and 3,
                // giving "Step 2".
                int step = 0;
                foreach (DevExpress.XtraTab.XtraTabPage p in pcMain.TabPages)
                {
                    if (
                        (p.TabIndex > tsWelcome.TabIndex) &&
                        (p.TabIndex <= ASelectedPage.TabIndex) && 
                        (p.PageVisible)
                        ) step++;                   
                }
                this.Text = string.Format("{0}: Step {1}", WizardWindowTitle, step);
            }
            else if (ASelectedPage == tsActions)
            {
                this.Text = string.Format("{0}: Final step", WizardWindowTitle);
            }
            else
            {
                this.Text = string.Format("{0}", WizardWindowTitle);
            }      
        }


        /// <summary>
        /// Fills the finish page labels with a sentence describing the action to run and a numbered
        /// list of key columns for the given source range.
        /// </summary>
        private void FillSingleRangeInfoCaptions(Actions.xlRange ARangeSource)
        {
            string labelsTextResult = string.Empty;
            string secondRange = string.Empty;
            string keyColumnsText = string.Empty;
            // Each action picks its message template from Consts.ACTION_FINALPAGE_MESSAGES. All
            // templates get the find mode name and the data range address. Copy and move also get
            // the destination as a third argument. An action not listed here leaves the label
            // empty.
            switch (Options.ProcessAction)
            {
                case ProcessAction.daSelect:
                    labelsTextResult = string.Format(
                        Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction],
                        Options.FindDataTypeName,
                        ARangeSource.DataRange.get_AddressLocal(true, true, ValriVia.Common.XL.adxExcelUtils.Application.ReferenceStyle)
                    );
                    break;
                case ProcessAction.daColor:
                    labelsTextResult = string.Format(
                        Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction],
                        Options.FindDataTypeName,
                        ARangeSource.DataRange.get_AddressLocal(true, true, ValriVia.Common.XL.adxExcelUtils.Application.ReferenceStyle)
                    );
                    break;
                case ProcessAction.daCopy:
                    // Copying to an existing worksheet shows the destination address with its
                    // external flag on, so it includes the book and sheet. Any other copy option
                    // shows its fixed label from COPYOPTIONS_LABELS.
                    if (Options.CopyOption == CopyOption.coExistingWorksheet)
                        secondRange = this.ActionProcess.CopyDestRange.get_AddressLocal(true, true, ValriVia.Common.XL.adxExcelUtils.Application.ReferenceStyle, true);
                    else secondRange = Consts.COPYOPTIONS_LABELS[this.Options.CopyOption];
                    labelsTextResult = string.Format(
                        Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction],
                        Options.FindDataTypeName,
                        ARangeSource.DataRange.get_AddressLocal(true, true, ValriVia.Common.XL.adxExcelUtils.Application.ReferenceStyle),
                        secondRange
                    );
                    break;
                case ProcessAction.daDelete:
                    labelsTextResult = string.Format(
                        Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction],
                        Options.FindDataTypeName,
                        ARangeSource.DataRange.get_AddressLocal(true, true, ValriVia.Common.XL.adxExcelUtils.Application.ReferenceStyle)
                    );
                    break;
                case ProcessAction.daMove:
                    // Move uses the same destination rules as copy.
                    if (Options.CopyOption == CopyOption.coExistingWorksheet)
                        secondRange = this.ActionProcess.CopyDestRange.get_AddressLocal(true, true, ValriVia.Common.XL.adxExcelUtils.Application.ReferenceStyle, true);
                    else secondRange = Consts.COPYOPTIONS_LABELS[this.Options.CopyOption];
                    labelsTextResult = string.Format(
                        Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction],
                        Options.FindDataTypeName,
                        ARangeSource.DataRange.get_AddressLocal(true, true, ValriVia.Common.XL.adxExcelUtils.Application.ReferenceStyle),
                        secondRange
                    );               
                    break;
                case ProcessAction.daAddStatusColumn:
                    labelsTextResult = string.Format(
                        Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction],
                        Options.FindDataTypeName,
                        ARangeSource.DataRange.get_AddressLocal(true, true, ValriVia.Common.XL.adxExcelUtils.Application.ReferenceStyle)
                    );                    
                    break;
            }
            // At most ten key column lines are built, numbered from 1, because the loop stops once
            // i passes 9.
            List<xlColumnListItem> keyColumns = ARangeSource.RangeColumns.KeyColumns;
            List<string> keyColumnsList = new List<string>();
            for (int i = 0; i < keyColumns.Count; i++)
            {
                if (i > 9)
                    break;
                keyColumnsList.Add(string.Format(" {0}. {1}", (i + 1), keyColumns[i].ColumnName));
            }
            if (keyColumns.Count > xdrWizard.MAX_SHOWED_KEY_COLUMNS_COUNT)
            {
                keyColumnsList[keyColumnsList.Count - 2] = "     ·····";
                keyColumnsList[keyColumnsList.Count - 1] = string.Format("TOTAL - {0} Columns", ARangeSource.RangeColumns.KeyColumns.Count);
            }
            // Every entry gets its own line terminator, including the last.
            StringBuilder sb = new StringBuilder();
            foreach (string s in keyColumnsList)
            {
                sb.AppendLine(s);                
            }
            keyColumnsText = sb.ToString();

            lblSingleRangeAction.Text = labelsTextResult;
            lblSingleRangeKeyColumns.Text = keyColumnsText;
        }
                
        /// <summary>
        /// Runs after a page becomes current. It refreshes the caption, sets the page's controls
        /// from the shared state and the live workbook, and finally refreshes the buttons.
        /// </summary>
        private void pcMain_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            Wizard_RefreshCaption(e.Page);
            if (e.Page != tsWelcome)
            {
                // On the search mode page with an empty source box, the source is detected from
                // the current Excel selection. With an address already entered, the stored base
                // range of the active search mode is reselected instead.
                if (e.Page == tsSearchMode)
                {                    
                     // Moves focus to the first tab stop on the page, so the page opens ready for
                     // keyboard input.
                     e.Page.SelectNextControl(null, true, true, false, true);
                     this.EnableSheetsSelectSearchMode();

                     cbCreateBackupWorksheet.Checked = Options.WorkseetBackupCopy;

                     if (string.IsNullOrEmpty(edSourceRange.Text))
                     {
                         // A protected active sheet stops the wizard with a warning. Version 12
                         // and later get the ribbon path to unprotect it; earlier versions get the
                         // menu path.
                         if ((ValriVia.Common.XL.adxExcelUtils.Application.ActiveSheet as Worksheet).ProtectContents)
                         {
                             int appVersion = (int) ValriVia.Common.XL.adxExcelUtils.Application.appVersion;
                             string tmp = appVersion >= 12 ?
                                 "You can not use the Duplicate Remover on a protected sheet!" +
                                     "\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button." +
                                         "\nYou may be prompted for a password." :
                                 "You can not use the Duplicate Remover on a protected sheet!" +
                                     "\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet." +
                                         "\nYou may be prompted for a password.";
                             throw new ValriVia.Common.XL.EAdxExcelAddinWarning(tmp);
                         }

                         Range FoundRange = null;
                         Range SourceRange = null;

                         try
                         {
                             SourceRange = (ValriVia.Common.XL.adxExcelUtils.Application.Selection as Range);

                             // The selection is widened by AutoExpandRange, and the result becomes
                             // both the address in the source box and the new Excel selection.
                             FoundRange = this.AutoExpandRange(SourceRange);

                             edSourceRange.Text = FoundRange.get_AddressLocal(
                                 true,
                                 true,
                                 ValriVia.Common.XL.adxExcelUtils.Application.ReferenceStyle);

                             FoundRange.Select();

                             // The tip about automatic table selection is shown only when the
                             // expanded range is still a single cell.
                             AutoSelectTableTipPanel.Visible = ValriVia.Common.XL.adxRangeUtils.IsSingleCellRange(FoundRange);
                         }
                         finally
                         {
                             // The finally block releases the COM range and resets the Excel
                             // cursor even when detection throws, so the pointer is not left in a
                             // busy state.
                             ValriVia.Common.adxUtils.ReleaseComObject(FoundRange);
                             FoundRange = null;
                             ValriVia.Common.XL.adxExcelUtils.Application.Cursor = XlMousePointer.xlNorthwestArrow;
                         }
                     }
                     else
                     {
                         if (Options.SearchSingleRange)
                         {
                             if (ActionProcess.SourceSSR.BaseRange != null)
                                 ValriVia.Common.XL.adxRangeUtils.RangeSelect(ActionProcess.SourceSSR.BaseRange);
                         }
                         else
                         {
                             if (ActionProcess.FirstSourceCTR.BaseRange != null)
                                 ValriVia.Common.XL.adxRangeUtils.RangeSelect(ActionProcess.FirstSourceCTR.BaseRange);                             
                         }
                     }
                }
                else if (e.Page == tsSelectRangesCTR)
                {
                    // On the second-table page, the second range's sheet is activated and its node
                    // is revealed and focused in the sheet tree. The range typed for it is then
                    // reselected in Excel.
                    e.Page.SelectNextControl(null, true, true, false, true);

                    if (ActionProcess.SecondSourceCTR.RangeSheet != null)
                    {
                        ValriVia.Common.XL.adxWorksheetUtils.Activate(ActionProcess.SecondSourceCTR.RangeSheet);
                        DevExpress.XtraTreeList.Nodes.TreeListNode sheetNode = FindSheetNode(ActionProcess.SecondSourceCTR.RangeSheet);
                        if (sheetNode != null)
                        {
                            sheetNode.ParentNode.ExpandAll();
                            sheetNode.Selected = true;
                            sheetNode.TreeList.FocusedNode = sheetNode;
                            sheetNode.TreeList.MakeNodeVisible(sheetNode);
                        }

                        RangeRec foundRecord = new RangeRec();
                        try
                        {
                            // The typed text is combined with the range's sheet to give a full
                            // address before it is resolved.
                            foundRecord.RangeAddress = ValriVia.Common.XL.adxRangeUtils.CompileFullAddress(
                                ActionProcess.SecondSourceCTR.RangeSheet, edSecondRangeCTR.Text);
                            foundRecord.Range = ValriVia.Common.XL.adxRangeUtils.RangeByAddressLocal(foundRecord.RangeAddress);
                            foundRecord.Range.Select();
                        }
                        catch (ValriVia.Common.XL.EAdxExcelUtilsException eEUtils)
                        {
                            // Error code 3 is the one the changing handler reports as an invalid
                            // range; here it is swallowed so a bad address just leaves nothing
                            // selected, while any other code propagates.
                            if (eEUtils.ErrorCode != 3) throw;
                        }
                        finally
                        {
                            ValriVia.Common.adxUtils.ReleaseComObject(foundRecord.Range);
                            foundRecord.Range = null;
                        }
                    }
                }
                else if (e.Page == tsSelectDuplicateModeSSR)
                {
                    // The find mode radio buttons are reloaded from Options, so returning to this
                    // page shows the last saved choice.
                    this.FindDataTypeSSR_RadioButtons.Value = this.Options.FindDataTypeSSR;
                    e.Page.SelectNextControl(null, true, true, false, true);
                }
                else if (e.Page == tsSelectDuplicateModeCTR)
                {
                    this.FindDataTypeCTR_RadioButtons.Value = this.Options.FindDataTypeCTR;
                    e.Page.SelectNextControl(null, true, true, false, true);
                }
                else if (e.Page == this.tsKeyColumnsCTR)
                {
                    // Key columns page for two tables. The first table's data is selected in Excel
                    // so the user can see what is compared.
                    this.cbIgnoreEmptyValuesCTR.Checked = this.Options.IgnoreEmptyValues;
                    ValriVia.Common.XL.adxRangeUtils.RangeSelect(ActionProcess.FirstSourceCTR.DataRange);

                    // The second table's header checkbox is disabled for Excel list objects and
                    // for a single one-area, one-row range, where no header row can be separated
                    // from data.
                    cbSecondRangeHasHeaderCTR.Enabled =
                                (ValriVia.Common.XL.adxRangeUtils.HasListObject(ActionProcess.SecondSourceCTR.DataRange) == false) &&
                                (
                                    (ActionProcess.SecondSourceCTR.BaseRange.Areas.Count != 1) ||
                                    (ActionProcess.SecondSourceCTR.BaseRange.Rows.Count != 1)
                                );
                    cbFirstRangeHasHeaderCTR.Enabled = (ValriVia.Common.XL.adxRangeUtils.HasListObject(ActionProcess.FirstSourceCTR.DataRange) == false);

                    // RangeChanged is consumed here. A new second range resets its header checkbox
                    // to the detected value and unchecks every key column, so choices made for an
                    // old range are not reused.
                    if (ActionProcess.SecondSourceCTR.RangeChanged)
                    {
                        ActionProcess.SecondSourceCTR.RangeChanged = false;
                        this.cbSecondRangeHasHeaderCTR.Checked = ActionProcess.SecondSourceCTR.HasHeaderRow;
                        this.tblKeyColumnsCTR_SetAllColumnsChecked(false);
                    }

                    // A new first range resets its header checkbox and refreshes the item count
                    // labels and the auto-detect button.
                    if (ActionProcess.FirstSourceCTR.RangeChanged)
                    {
                        ActionProcess.FirstSourceCTR.RangeChanged = false;
                        this.cbFirstRangeHasHeaderCTR.Checked = ActionProcess.FirstSourceCTR.HasHeaderRow;
                        RefreshItemsCountLabelsCTR();
                        RefershAutoDetectButtonState();
                    }

                    // Without a focused node, the first key column is focused so keyboard
                    // selection has a starting row; an empty table is left alone.
                    if (tblKeyColumnsCTR.FocusedNode == null)
                    {
                        if (tblKeyColumnsCTR.Nodes.Count > 0)
                        {
                            tblKeyColumnsCTR.MakeNodeVisible(tblKeyColumnsCTR.Nodes.FirstNode);
                            tblKeyColumnsCTR.Nodes.FirstNode.Selected = true;
                            tblKeyColumnsCTR.FocusedNode = tblKeyColumnsCTR.Nodes.FirstNode;
                        }
                    }
                    
                    tblKeyColumnsCTR.Select();
                }
                else if (e.Page == tsKeyColumnsSSR)
                {
                    // Key columns page for a single table: same pattern as the two-table page, but
                    // the header checkbox depends only on the range not being a list object.
                    this.cbIgnoreEmptyValuesSSR.Checked = this.Options.IgnoreEmptyValues;
                    ValriVia.Common.XL.adxRangeUtils.RangeSelect(ActionProcess.SourceSSR.DataRange);

                    Boolean enableState = (ValriVia.Common.XL.adxRangeUtils.HasListObject(ActionProcess.SourceSSR.DataRange) == false);
                    cbDataRangeHasHeaderSSR.Enabled = enableState;

                    if (ActionProcess.SourceSSR.RangeChanged)
                    {
                        ActionProcess.SourceSSR.RangeChanged = false;
                        this.cbDataRangeHasHeaderSSR.Checked = ActionProcess.SourceSSR.HasHeaderRow;
                        RefreshItemsCountLabelsSSR();
                    }

                    // If no key column is checked, for example on the first visit, all columns are
                    // checked.
                    if (tblKeyColumnsSSR_GetCheckedCount() == 0)
                    {
                        tblKeyColumnsSSR_SetAllColumnsChecked(true);
                    }
                    if (tblKeyColumnsSSR.FocusedNode == null)
                    {
                        if (tblKeyColumnsSSR.Nodes.Count > 0)
                        {
                            tblKeyColumnsSSR.MakeNodeVisible(tblKeyColumnsSSR.Nodes.FirstNode);
                            tblKeyColumnsSSR.Nodes.FirstNode.Selected = true;
                            tblKeyColumnsSSR.FocusedNode = tblKeyColumnsSSR.Nodes.FirstNode;
                        }
                    }
                    tblKeyColumnsSSR.Select();
                }
                else if (e.Page == tsActions)
                {
                    // The colour editor's automatic colour is set to the saved colour, so choosing
                    // "automatic" gives back the current choice.
                    this.edDuplicatesColor.Color = Options.Color;
                    edDuplicatesColor.Properties.AutomaticColor = edDuplicatesColor.Color;
                    // Move and delete are offered only when Options.FindDuplicatesMode is true.
                    this.rbActMoveDuplicates.Visible = Options.FindDuplicatesMode;
                    this.rbActDeleteDuplicates.Visible = Options.FindDuplicatesMode;
                    // Setting the radio groups may raise their change handlers.
                    // RefreshControlsOnActionsPage is called again afterwards, so the page matches
                    // Options either way.
                    this.ProcessAction_RadioButtons.Value = Options.ProcessAction;
                    this.CopyOption_RadioButtons.Value = Options.CopyOption;
                    this.RefreshControlsOnActionsPage();
                    e.Page.SelectNextControl(null, true, true, false, true);
                }
                else if (e.Page == this.tsFinish)
                {
                    // The finish summary describes the single table in single-range mode,
                    // otherwise the first of the two tables.
                    if (Options.SearchSingleRange)
                    {
                        FillSingleRangeInfoCaptions(ActionProcess.SourceSSR);
                    }
                    else
                    {
                        FillSingleRangeInfoCaptions(ActionProcess.FirstSourceCTR);
                    }
                }
            }
            // Buttons are refreshed for every page, the welcome page included.
            this.RefreshButtons();
        }

        /// <summary>
        /// Runs before the page changes and commits the page being left. A throw from the commit or
        /// its validation cancels the move.
        /// </summary>
        private void pcMain_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
            // Only forward moves are checked, judged by TabIndex, so Back always works even while
            // the current page holds invalid input.
            Boolean goingForward = e.Page.TabIndex > e.PrevPage.TabIndex;
            if (!goingForward)
                return;

            // setFocus names the control to refocus if the next call fails. It is set just before
            // a risky step and cleared once that step passes, so later failures do not move focus.
            Control setFocus = null;
            try
            {
                if (e.PrevPage != this.tsWelcome)
                {
                    if (e.PrevPage == tsSearchMode)
                    {
                        if (Options.SearchSingleRange)
                        {
                            if (ActionProcess.SourceSSR.RangeSheet != null)
                            {
                                ValriVia.Common.XL.adxWorksheetUtils.Activate(ActionProcess.SourceSSR.RangeSheet);
                            }

                            // A changed address is stored and flagged with RangeChanged, which
                            // pcMain_SelectedPageChanged later uses to reset header and key column
                            // state.
                            if (ValriVia.Common.StrUtils.Equals(ActionProcess.SourceSSR.RangeAddress, edSourceRange.Text) == false)
                            {
                                ActionProcess.SourceSSR.RangeAddress = edSourceRange.Text;
                                ActionProcess.SourceSSR.RangeChanged = true;
                            }
                            setFocus = edSourceRange;
                            Range sourceRange = null;
                            try
                            {
                                // The address is resolved in the live workbook and validated. The
                                // base range is replaced only when the address changed, so an
                                // unchanged range keeps its derived state.
                                sourceRange = ValriVia.Common.XL.adxRangeUtils.RangeByAddressLocal(ActionProcess.SourceSSR.RangeAddress);
                                ActionProcess.ValidateSourceRange(sourceRange);
                                if (ActionProcess.SourceSSR.RangeChanged)
                                {
                                    ActionProcess.SourceSSR.SetBaseRange(sourceRange);
                                    ActionProcess.SourceSSR.BaseRange.Select();
                                }
                            }
                            finally
                            {
                                sourceRange = null;
                                ValriVia.Common.XL.adxExcelUtils.Application.Cursor = XlMousePointer.xlNorthwestArrow;
                            }
                            setFocus = null;
                            // When the base range holds a query table and Excel reports the 2003
                            // version with a Build below 8000, the move is blocked with a warning
                            // asking for an update. setFocus is already null here, so focus stays
                            // put.
                            if ((ValriVia.Common.XL.adxRangeUtils.HasQueryTable(ActionProcess.SourceSSR.BaseRange) == true) &&
                                ((int)ValriVia.Common.XL.adxExcelUtils.Application.appVersion == (int)ValriVia.Common.XL.ExcelVersion.EXCEL_2003) &&
                                (ValriVia.Common.XL.adxExcelUtils.Application.Build < 8000))
                            {
                                throw new ValriVia.Common.XL.EAdxExcelAddinWarning(
@"Your worksheet contains a Query Table.
For correct work with Query Table data please update your Microsoft Excel.
Select Help -> Check for Updates from the Excel menu.".Replace("\r\n", "\n"));
                            }
                        }
                        else
                        {
                            // The two-table mode repeats the single-range steps for the first
                            // table, using the same source box.
                            if (ActionProcess.FirstSourceCTR.RangeSheet != null)
                            {
                                ValriVia.Common.XL.adxWorksheetUtils.Activate(ActionProcess.FirstSourceCTR.RangeSheet);
                            }

                            if (ValriVia.Common.StrUtils.Equals(ActionProcess.FirstSourceCTR.RangeAddress, edSourceRange.Text) == false)
                            {
                                ActionProcess.FirstSourceCTR.RangeAddress = edSourceRange.Text;
                                ActionProcess.FirstSourceCTR.RangeChanged = true;
                            }
                            setFocus = edSourceRange;
                            Range sourceRange = null;
                            try
                            {
                                sourceRange = ValriVia.Common.XL.adxRangeUtils.RangeByAddressLocal(ActionProcess.FirstSourceCTR.RangeAddress);
                                ActionProcess.ValidateSourceRange(sourceRange);
                                if (ActionProcess.FirstSourceCTR.RangeChanged)
                                {
                                    ActionProcess.FirstSourceCTR.SetBaseRange(sourceRange);
                                    ActionProcess.FirstSourceCTR.BaseRange.Select();
                                }
                            }
                            finally
                            {
                                sourceRange = null;
                                ValriVia.Common.XL.adxExcelUtils.Application.Cursor = XlMousePointer.xlNorthwestArrow;
                            }
                            setFocus = null;
                            if ((ValriVia.Common.XL.adxRangeUtils.HasQueryTable(ActionProcess.FirstSourceCTR.BaseRange) == true) &&
                                ((int)ValriVia.Common.XL.adxExcelUtils.Application.appVersion == (int)ValriVia.Common.XL.ExcelVersion.EXCEL_2003) &&
                                (ValriVia.Common.XL.adxExcelUtils.Application.Build < 8000))
                            {
                                throw new ValriVia.Common.XL.EAdxExcelAddinWarning(
@"Your worksheet contains a Query Table.
For correct work with Query Table data please update your Microsoft Excel.
Select Help -> Check for Updates from the Excel menu.".Replace("\r\n", "\n"));
                            }
                        }
                    }
                    else if (e.PrevPage == tsSelectRangesCTR)
                    {
                        if (ActionProcess.SecondSourceCTR.RangeSheet != null)
                        {
                            ValriVia.Common.XL.adxWorksheetUtils.Activate(ActionProcess.SecondSourceCTR.RangeSheet);
                        }

                        // The stored second address is the typed text combined with the range's
                        // sheet, so the comparison uses that same combined form.
                        if (ValriVia.Common.StrUtils.Equals(
                            ActionProcess.SecondSourceCTR.RangeAddress, 
                            ValriVia.Common.XL.adxRangeUtils.CompileFullAddress(ActionProcess.SecondSourceCTR.RangeSheet, edSecondRangeCTR.Text)) == false)
                        {
                            ActionProcess.SecondSourceCTR.RangeAddress = ValriVia.Common.XL.adxRangeUtils.CompileFullAddress(ActionProcess.SecondSourceCTR.RangeSheet, edSecondRangeCTR.Text);
                            ActionProcess.SecondSourceCTR.RangeChanged = true;
                        }
                        setFocus = edSecondRangeCTR;
                        Range sourceRange = null;
                        try
                        {
                            sourceRange = ValriVia.Common.XL.adxRangeUtils.RangeByAddressLocal(ActionProcess.SecondSourceCTR.RangeAddress);
                            ActionProcess.ValidateSecondRange(sourceRange);
                            if (ActionProcess.SecondSourceCTR.RangeChanged)
                            {
                                ActionProcess.SecondSourceCTR.SetBaseRange(sourceRange);
                                ActionProcess.SecondSourceCTR.BaseRange.Select();
                            }                            
                            // The overlap check runs after the base range may have been replaced,
                            // so it always compares the current second range with the first.
                            ActionProcess.ValidateRangeIntersected(
                                ActionProcess.SecondSourceCTR.BaseRange, 
                                ActionProcess.FirstSourceCTR.BaseRange,
                                "Table 1 and Table 2 must not overlap!");
                        }
                        finally
                        {
                            sourceRange = null;
                            ValriVia.Common.XL.adxExcelUtils.Application.Cursor = XlMousePointer.xlNorthwestArrow;
                        }
                    }
                    else if (e.PrevPage == tsSelectDuplicateModeSSR)
                    {

                    }
                    else if (e.PrevPage == tsSelectDuplicateModeCTR)
                    {

                    }
                    else if (e.PrevPage == tsKeyColumnsSSR)
                    {
                        // The data range is validated again with no focus target, and only then is
                        // the key column count checked with focus on the table. A failure
                        // therefore returns the user to the control that caused it.
                        setFocus = null;
                        this.ActionProcess.ValidateSourceRange(this.ActionProcess.SourceSSR.DataRange);
                        setFocus = tblKeyColumnsSSR;
                        tblKeyColumnsSSR_CheckSelectedCount();
                    }
                    else if (e.PrevPage == tsKeyColumnsCTR)
                    {
                        // Only the number of checked key columns is validated for two tables.
                        setFocus = tblKeyColumnsCTR;
                        tblKeyColumnsCTR_CheckSelectedCount();
                    }
                    else if (e.PrevPage == tsActions)
                    {
                        // A destination is needed only for copy or move into an existing
                        // worksheet. Otherwise it is cleared, so an earlier destination cannot
                        // carry into a later run.
                        if (((Options.ProcessAction == ProcessAction.daCopy) || (Options.ProcessAction == ProcessAction.daMove)) &&
                            (Options.CopyOption == CopyOption.coExistingWorksheet))
                        {
                            ActionProcess.CopyDestRangeAddress = edCopyDestRange.Text;
                            setFocus = edCopyDestRange;
                            // The destination is resolved from the typed address and then
                            // validated; focus returns to its box on failure.
                            ActionProcess.CopyDestRange = ValriVia.Common.XL.adxRangeUtils.RangeByAddressLocal(ActionProcess.CopyDestRangeAddress);
                            ActionProcess.ValidateCopyDestRange();
                        }
                        else
                        {
                            ActionProcess.CopyDestRangeAddress = String.Empty;
                            ActionProcess.CopyDestRange = null;
                        }
                    }
                }
            }
            catch (ValriVia.Common.XL.EAdxExcelAddinException AEEAE)
            {
                // A button editor gets its text fully selected for retyping. A tree list with no
                // focused node gets its first node focused.
                if (setFocus != null)
                {
                    this.ActiveControl = setFocus;
                    if (setFocus is DevExpress.XtraEditors.ButtonEdit)
                    {
                        DevExpress.XtraEditors.ButtonEdit be = (setFocus as DevExpress.XtraEditors.ButtonEdit);
                        be.SelectAll();
                    }
                    else if (setFocus is DevExpress.XtraTreeList.TreeList)
                    {
                        DevExpress.XtraTreeList.TreeList tl = (setFocus as DevExpress.XtraTreeList.TreeList);
                        if (tl.FocusedNode == null)
                        {
                            tl.Nodes.FirstNode.Selected = true;
                            tl.FocusedNode = tl.Nodes.FirstNode;
                        }
                    }
                }

                // Every add-in exception cancels the page change. Aborts end silently, and
                // warnings show their own message, with a dedicated title for too many key
                // columns.
                e.Cancel = true;
                if (AEEAE is ValriVia.Common.XL.EAdxExcelAddinAbortException) return;
                if (AEEAE is ValriVia.Common.XL.EAdxExcelAddinWarning)
                {
                    if (AEEAE is EDRETooManyKeyColumnsWarning)
                        ValriVia.Common.MessageBoxHtml.Show(AEEAE.Message, "Too many columns selected for comparison.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    else 
                        ValriVia.Common.MessageBoxHtml.Show(AEEAE.Message, "Duplicate Remover for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Error code 3 becomes a generic request for a valid range; any other add-in
                // exception is rethrown after cancelling.
                if ((AEEAE is ValriVia.Common.XL.EAdxExcelUtilsException) && 
                    ((AEEAE as ValriVia.Common.XL.EAdxExcelUtilsException).ErrorCode == 3))
                {
                    ValriVia.Common.MessageBoxHtml.Show("Please select the valid range.", "Duplicate Remover for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                throw;
            }
            catch (System.Exception)
            {
                // Unexpected exceptions also cancel the move before being rethrown, so the wizard
                // never moves past a page whose commit failed.
                e.Cancel = true;
                throw;
            }
        }
        #endregion End of private methods    
        
        /// <summary>
        /// Page selection handler with an empty body; all page work is done in the changing and
        /// changed handlers.
        /// </summary>
        private void pcMain_Selected(object sender, DevExpress.XtraTab.TabPageEventArgs e)
        {
         
        }
    }
}
