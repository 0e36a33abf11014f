/*
 * Runs the wizard's licence panels, its key-column pages for one table (SSR) and for two tables
 * (CTR), and the static entry point that opens the wizard over the active Excel sheet. Execute
 * checks the host window, the sheet, the selection and the licence state. It then creates the form
 * held in the static activeForm, shows it modally and restores Excel's screen, input and cursor
 * state on the way out. On each key-column page a DevExpress tree list holds one node per column
 * with a check cell, and the CheckSelectedCount methods turn the checked nodes into ActionProcess
 * KeyColumns lists or throw warnings. ShowRangeSelectDialog works with CalcPosition and a polling
 * timer to place Excel's range input box under a wizard control and to hide the wizard while the
 * box is open.
 */
using System;
using System.Windows.Forms;

namespace ValriVia.XLDupRemover.Forms
{
    partial class xdrWizard
    {
        /// <summary>
        /// Sets the registration and trial panels from the licence state in thr. Handlers are
        /// disconnected first, so each branch decides whether they end up connected. A registered
        /// and activated copy or an unexpired trial reconnects them. An expired trial leaves them
        /// off and hides Next, Back and Finish. The registration button is shown in every state
        /// except registered and activated.
        /// </summary>
        private void UpdateInfoPanelsState(AdxThreadInfo thr)
        {
            DisconnectButtonHandlers();
            if (thr.RegisteredVersion && thr.ActivatedVersion)
            {
                lblRegInfo2.Text = thr.InfRec;
                lblRegInfo4.Text = thr.DataPtr;
                ConnectButtonHandlers();
                btnReg.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                pnlRegistrationInfo.Visible = true;
                pnlTrialInfo.Visible = false;
            }
            else
            {
                if (thr.TrialDays >= 1)
                {
					// With TrialDays = 3 the label reads "3 days left" and turns red, because 3 is
					// at most 5. At 6 days the label keeps its existing colour.
					WelcomeTrialInfoLabel.Text = String.Format("Fully functional trial version: {0} days left", thr.TrialDays);
					if (thr.TrialDays <= 5)
					{
						WelcomeTrialInfoLabel.ForeColor = System.Drawing.Color.Red;
					}
					ConnectButtonHandlers();
				}
				else
				{
                    WelcomeTrialInfoLabel.Text = "Your trial period has expired.";
					// A new bold Font is built from the current one, keeping its family and size.
					WelcomeTrialInfoLabel.Font =
						new System.Drawing.Font(WelcomeTrialInfoLabel.Font, System.Drawing.FontStyle.Bold);
					WelcomeTrialInfoLabel.ForeColor = System.Drawing.Color.Red;
					DisconnectButtonHandlers();
                    btnNext.Visible = false;
                    btnBack.Visible = false;
                    btnFinish.Visible = false;
                }
                
                btnReg.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                pnlRegistrationInfo.Visible = false;
                pnlTrialInfo.Visible = true;
            }
        }

        /// <summary>
        /// Shows either the single-table (SSR) pages or the two-table (CTR) pages, never both,
        /// according to Options.SearchSingleRange. It also adjusts the range prompt and the step
        /// labels to match.
        /// </summary>
        private void EnableSheetsSelectSearchMode()
        {
            tsSelectDuplicateModeSSR.PageVisible = Options.SearchSingleRange;
            tsKeyColumnsSSR.PageVisible = Options.SearchSingleRange;

            tsSelectRangesCTR.PageVisible = !Options.SearchSingleRange;
            tsSelectDuplicateModeCTR.PageVisible = !Options.SearchSingleRange;
            tsKeyColumnsCTR.PageVisible = !Options.SearchSingleRange;

            if (Options.SearchSingleRange)
            {
                lblSelectDataRange.Text = "Select your Table:";
            }
            else
            {
                lblSelectDataRange.Text = "Select Table 1 (your First Table):";
            }
            SelectRangesCTRStepLabel.Visible = !Options.SearchSingleRange;
            // In single-range mode the label keeps its current text; only two-table mode replaces
            // it.
            SearchModeStepLabel.Text = (Options.SearchSingleRange) ? this.SearchModeStepLabel.Text : "Select Table 1";
        }

        /// <summary>
        /// Re-derives the enabled and visible state of the Actions page from its radio buttons.
        /// Call it after any of them changes so that the colour picker, the copy target controls
        /// and the backup warning stay consistent with each other.
        /// </summary>
        private void RefreshControlsOnActionsPage()
        {
            edDuplicatesColor.Enabled = rbActColorDuplicates.Checked;

            this.CopyOptionsRadiobuttonsCaption.Text = (rbActMoveDuplicates.Checked) ? "Move values to:" : "Copy values to:";

            // The copy target controls apply only to Copy and Move. For Color or Delete, every
            // child of the copy panel is disabled.
            bool isCopyoptionsEnabled = rbActCopyDuplicates.Checked || rbActMoveDuplicates.Checked;
            foreach (Control control in pnlCopyEntriesSSR.Controls)
            {
                control.Enabled = isCopyoptionsEnabled;
            }

            // The warning group appears only when no backup copy is configured and the chosen
            // action overwrites data. Those actions are Color, Delete, Move, or Copy into an
            // existing sheet; copying elsewhere shows no warning.
            if (Options.WorkseetBackupCopy)
            {
                rgActionWarning.Visible = false;
            }
            else
            {
                // In this branch the option is false, so the check box is shown unchecked.
                cbWarningCreateBackupWorksheet.Checked = Options.WorkseetBackupCopy;
                rgActionWarning.Visible = rbActColorDuplicates.Checked ||
                                           rbActDeleteDuplicates.Checked ||
                                           rbActMoveDuplicates.Checked ||
                                           (rbActCopyDuplicates.Checked && rbCopyToExistingSheet.Checked);
                if (rbActColorDuplicates.Checked)
                {
                    lblActionWarningText.Text = "Your current background colors will be lost.\n" +
                                                "Please select the check box below to back up the worksheet.";
                }
                else if (rbActDeleteDuplicates.Checked)
                {
                    lblActionWarningText.Text = "You will not be able to restore the deleted rows.\n" +
                                                "Please select the check box below to back up the worksheet.";
                }
                else if (rbActMoveDuplicates.Checked)
                {
                    lblActionWarningText.Text = "You will not be able to restore the moved rows.\n" +
                                                "Please select the check box below to back up the worksheet.";
                }
                else if (rbActCopyDuplicates.Checked && rbCopyToExistingSheet.Checked)
                {
                    lblActionWarningText.Text = "Your data that are currently in the selected cell\nand in the cells " +
                                                "to the right and below of the selected cell may be lost.\n" +
                                                "Please select the check box below to back up the worksheet.";
                }
            }
            // The destination range box is enabled only when its radio button is both enabled and
            // checked.
            edCopyDestRange.Enabled = rbCopyToExistingSheet.Enabled && rbCopyToExistingSheet.Checked;
        }


        /// <summary>
        /// Counts the nodes whose check cell is true. The cell value is unboxed to bool, so every
        /// node must hold a boolean there.
        /// </summary>
        private int tblKeyColumnsSSR_GetCheckedCount()
        {
            int result = 0;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tblKeyColumnsSSR.Nodes)
            {
                if ((bool)node.GetValue(CheckboxColumnSSR))
                    result++;
            }
            return result;
        }

        /// <summary>
        /// Checks or unchecks every column of the single-table list and mirrors the state onto each
        /// node's xlColumnListItem tag. Begin/EndUnboundLoad wrap the loop so the tree list applies
        /// the changes as one batch, and the count label is refreshed afterwards.
        /// </summary>
        private void tblKeyColumnsSSR_SetAllColumnsChecked(bool AChecked)
        {
            tblKeyColumnsSSR.BeginUnboundLoad();
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tblKeyColumnsSSR.Nodes)
            {
                node.SetValue(CheckboxColumnSSR, AChecked);
                var kColumn = (Actions.xlColumnListItem) node.Tag;
                kColumn.IsKeyColumn = AChecked;
            }
            tblKeyColumnsSSR.EndUnboundLoad();
            RefreshItemsCountLabelsSSR();
        }

        private void RefreshItemsCountLabelsSSR()
           {
            lblSelectedCountSSR.Text = tblKeyColumnsSSR_GetCheckedCount().ToString();
        }

        /// <summary>
        /// Validates the single-table key-column choice and, only if it passes, rebuilds
        /// SourceSSR's KeyColumns in node order. A warning is thrown when no column is checked or
        /// too many are checked, and in that case the previous KeyColumns are left untouched.
        /// </summary>
        private void tblKeyColumnsSSR_CheckSelectedCount()
        {
            int aCount = tblKeyColumnsSSR_GetCheckedCount();
            if (aCount < 1)
                throw new Common.XL.EAdxExcelAddinWarning("Please select at least one column to check for duplicates.");
            
            int iMaxColumnsCount;
            int iMaxKeyColumnCount;
            // The limit depends on the Excel version and on IgnoreExtraSpaces. Version 12 or later
            // allows 400 columns, or 200 when extra spaces are ignored; earlier versions allow 80,
            // or 40.
            if ((int)Common.XL.adxExcelUtils.Application.appVersion >= 12)
            {
                iMaxColumnsCount = 400;
                iMaxKeyColumnCount = 200;
            }
            else
            {
                iMaxColumnsCount = 80;
                iMaxKeyColumnCount = 40;
            }

            var iMaxKeys = Options.IgnoreExtraSpaces ? iMaxKeyColumnCount : iMaxColumnsCount;

            // For example, 250 checked columns on version 12 with IgnoreExtraSpaces on meet a
            // limit of 200. The message then asks the user to uncheck at least 50.
            if (aCount > iMaxKeys)
            {
                var aMsg = string.Format("You have selected <b><font color=clHighlight>{0}" +
                    "</font></b> columns for comparison, while Duplicate Remover can process " +
                    "only <b><font color=clHighlight>{1}</font></b>." +
                    "<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.",
                  aCount, iMaxKeys, aCount - iMaxKeys);
                throw new EDRETooManyKeyColumnsWarning(aMsg);
            }

            // The list is cleared and refilled so that it matches the check boxes exactly, and
            // IsKeyColumn is set on checked and unchecked items alike.
            ActionProcess.SourceSSR.RangeColumns.KeyColumns.Clear();
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tblKeyColumnsSSR.Nodes)
            {
                var kColumn = (Actions.xlColumnListItem)node.Tag;
                if ((bool)node.GetValue(CheckboxColumnSSR))
                {
                    kColumn.IsKeyColumn = true;
                    ActionProcess.SourceSSR.RangeColumns.KeyColumns.Add(kColumn);
                }
                else
                {
                    kColumn.IsKeyColumn = false;
                }
            }
        }

        private int tblKeyColumnsCTR_GetCheckedCount()
        {
            int result = 0;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tblKeyColumnsCTR.Nodes)
            {
                if ((bool)node.GetValue(colCheckboxColumnCTR))
                    result++;
            }
            return result;
        }

        /// <summary>
        /// Checks or unchecks one row of the two-table grid, which pairs a column of the first
        /// range with a column of the second. The first range's column gets its IsKeyColumn flag
        /// set to match the check state.
        /// </summary>
        private void tblKeyColumnsCTR_SetColumnChecked(DevExpress.XtraTreeList.Nodes.TreeListNode AItem, bool AChecked)
        {
            AItem.SetValue(colCheckboxColumnCTR, AChecked);
            var firstRangeColumn = (Actions.xlColumnListItem)AItem.GetValue(colFirstRangeColumnCTR);
            firstRangeColumn.IsKeyColumn = AChecked;

            if (AChecked)
            {
                // set second range column
                var secondColumn = AItem.GetValue(colSecondRangeColumnCTR) as Actions.xlColumnListItem;
                Actions.xlColumnListItem sameColumn = null;
                // When checking, an empty second cell is filled from sameNameColumns, a lookup
                // keyed by the first column's name. TryGetValue leaves sameColumn null when no
                // name matches.
                sameNameColumns.Columns.TryGetValue(firstRangeColumn.ColumnName, out sameColumn);
                if (null == secondColumn && null != sameColumn)
                {
                    // set sameColumn
                    AItem.SetValue(colSecondRangeColumnCTR, sameColumn);
                }
                else
                {
                    // Otherwise, if each range has exactly one column, the second cell is set to
                    // the second range's single column, replacing any value it held.
                    if (ActionProcess.FirstSourceCTR.RangeColumns.Count == 1
                      && ActionProcess.SecondSourceCTR.RangeColumns.Count == 1)
                        AItem.SetValue(colSecondRangeColumnCTR, ActionProcess.SecondSourceCTR.RangeColumns[0]);
                }
            }
            else
            {
                // Unchecking always drops the row's pairing; any active cell editor of the tree
                // list is closed first.
                AItem.TreeList.HideEditor();
                AItem.SetValue(colSecondRangeColumnCTR, null);
            }
        }

        /// <summary>
        /// Applies tblKeyColumnsCTR_SetColumnChecked to every row inside one unbound-load batch,
        /// then refreshes the count label and the Clear All button.
        /// </summary>
        private void tblKeyColumnsCTR_SetAllColumnsChecked(bool AChecked)
        {
            tblKeyColumnsCTR.BeginUnboundLoad();
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tblKeyColumnsCTR.Nodes)
            {
                tblKeyColumnsCTR_SetColumnChecked(node, AChecked);
            }
            tblKeyColumnsCTR.EndUnboundLoad();
            RefreshItemsCountLabelsCTR();
        }

        /// <summary>
        /// Auto-pairs columns. With one column in each range, only the first row is checked and
        /// paired. Otherwise every row is checked after its pairing is cleared, and rows left
        /// without a second column are unchecked again. For example, with headers Id, Name in the
        /// first table and Name, City in the second, only the Name row stays checked.
        /// </summary>
        private void tblKeyColumnsCTR_SelectAllSameColumns()
        {
            tblKeyColumnsCTR.BeginUnboundLoad();
            
            if (ActionProcess.FirstSourceCTR.RangeColumns.Count == 1 &&
                ActionProcess.SecondSourceCTR.RangeColumns.Count == 1)
            {
                tblKeyColumnsCTR.Nodes.FirstNode.SetValue(colSecondRangeColumnCTR, null);
                tblKeyColumnsCTR_SetColumnChecked(tblKeyColumnsCTR.Nodes.FirstNode, true);
            }
            else
            {
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tblKeyColumnsCTR.Nodes)
                {
                    // Clearing the second column first makes SetColumnChecked fill it from the
                    // name lookup, since it only does so when the cell is empty.
                    node.SetValue(colSecondRangeColumnCTR, null);
                    tblKeyColumnsCTR_SetColumnChecked(node, true);
                    var secondSourseColumn = node.GetValue(colSecondRangeColumnCTR) as Actions.xlColumnListItem;
                    if (null == secondSourseColumn)
                        tblKeyColumnsCTR_SetColumnChecked(node, false);
                }
            }
            
            tblKeyColumnsCTR.EndUnboundLoad();

            RefreshItemsCountLabelsCTR();
        }

        /// <summary>
        /// Shows the number of checked rows and enables Clear All only when at least one row is
        /// checked.
        /// </summary>
        private void RefreshItemsCountLabelsCTR()
        {
            int aCount = tblKeyColumnsCTR_GetCheckedCount();
            lblSelectedCountCTR.Text = aCount.ToString();
            btnClearAllCTR.Enabled = 0 < aCount;
        }

        private void RefershAutoDetectButtonState()
        {
            btnAutoDetectKeyColumnsCTR.Enabled = tblKeyColumnsCTR_CanAutoDetectSameColumns();
        }

        /// <summary>
        /// Auto-detection is possible in two cases. Either both ranges have header rows and share
        /// at least one column name, or each range has exactly one column, which
        /// SelectAllSameColumns pairs without using names.
        /// </summary>
        private bool tblKeyColumnsCTR_CanAutoDetectSameColumns()
        {
            return (ActionProcess.FirstSourceCTR.HasHeaderRow &&
                   ActionProcess.SecondSourceCTR.HasHeaderRow && !sameNameColumns.IsEmpty)
                   || (ActionProcess.FirstSourceCTR.RangeColumns.Count == 1 &&
                   ActionProcess.SecondSourceCTR.RangeColumns.Count == 1);
        }


        /// <summary>
        /// Turns the two-table grid into parallel key-column lists and validates how many there
        /// are. Checked rows without a second column are unchecked first, and IsKeyColumn is reset
        /// on every column of both ranges. Each remaining checked row then adds its two columns to
        /// the two KeyColumns lists, so index i in one pairs with index i in the other. Unlike the
        /// single-table check, the lists are rebuilt before validation, so they reflect the grid
        /// even when a warning is thrown.
        /// </summary>
        private void tblKeyColumnsCTR_CheckSelectedCount()
        {
            int iCount = 0;
            int iMaxColumnsCount = 0;
            int iMaxKeyColumnCount = 0;
            string aMsg = string.Empty;
                      
            // clear mismatched item
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tblKeyColumnsCTR.Nodes)
            {
                // Such a row has no partner column to compare against, so it is unchecked and the
                // count label is updated at once.
                if (((bool)node.GetValue(colCheckboxColumnCTR)) && null == node.GetValue(colSecondRangeColumnCTR))
                {
                    tblKeyColumnsCTR_SetColumnChecked(node, false);
                    RefreshItemsCountLabelsCTR();
                }
            }

            foreach (Actions.xlColumnListItem item in ActionProcess.FirstSourceCTR.RangeColumns)
            {
                item.IsKeyColumn = false;
            }

            foreach (Actions.xlColumnListItem item in ActionProcess.SecondSourceCTR.RangeColumns)
            {
                item.IsKeyColumn = false;
            }

            ActionProcess.SecondSourceCTR.RangeColumns.KeyColumns.Clear();
            ActionProcess.FirstSourceCTR.RangeColumns.KeyColumns.Clear();
            Actions.xlColumnListItem firstKeyColumn = null;
            Actions.xlColumnListItem secondKeyColumn = null;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tblKeyColumnsCTR.Nodes)
            {
                if ((bool)node.GetValue(colCheckboxColumnCTR))
                {
                    firstKeyColumn = (Actions.xlColumnListItem)node.GetValue(colFirstRangeColumnCTR);
                    if (firstKeyColumn != null) 
                        firstKeyColumn.IsKeyColumn = true;

                    secondKeyColumn = (Actions.xlColumnListItem)node.GetValue(colSecondRangeColumnCTR);
                    if (secondKeyColumn != null) 
                        secondKeyColumn.IsKeyColumn = true;

                    // Only complete pairs are added, which keeps both KeyColumns lists the same
                    // length.
                    if (firstKeyColumn != null && secondKeyColumn != null)
                    {
                        ActionProcess.FirstSourceCTR.RangeColumns.KeyColumns.Add(firstKeyColumn);
                        ActionProcess.SecondSourceCTR.RangeColumns.KeyColumns.Add(secondKeyColumn);
                    }
                }
            }

            // The count is taken after pruning, so a row that was checked without a partner counts
            // toward neither limit.
            iCount = tblKeyColumnsCTR_GetCheckedCount();

            if (iCount < 1)
                throw new Common.XL.EAdxExcelAddinWarning("Please select at least one column for comparison.");

            if ((int)Common.XL.adxExcelUtils.Application.appVersion >= 12)
            {
                iMaxColumnsCount = 400;
                iMaxKeyColumnCount = 200; // 50%
            }
            else
            {
                iMaxColumnsCount = 80;
                iMaxKeyColumnCount = 40;
            }

            // Same limits as the single-table page: 400 or 200 columns from version 12 on, and 80
            // or 40 before. The lower figure applies when IgnoreExtraSpaces is set.
            var iMaxKeys = Options.IgnoreExtraSpaces ? iMaxKeyColumnCount : iMaxColumnsCount;

            if (iCount > iMaxKeys)
            {
                aMsg = string.Format("You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, while Duplicate Remover can process only <b><font color=clHighlight>{1}</font></b>.<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.",
                  iCount, iMaxKeys, iCount - iMaxKeys);
                throw new EDRETooManyKeyColumnsWarning(aMsg);
            }
        }

        /// <summary>
        /// Calls Method2 on the licence object's AppObject with the product title, the help file
        /// path and the host name. It then refreshes the panels and buttons from that same object
        /// before the object is disposed.
        /// </summary>
        private void ActivateProduct()
        {
            using (AdxThreadInfo thr = new AdxThreadInfo())
            {
                thr.AppObject.Method2("Duplicate Remover for Microsoft Excel", Consts.ProductHelpFilePath, "Excel");
                UpdateInfoPanelsState(thr);
            }
            RefreshButtons();
        }

        /// <summary>
        /// Grows a range to the data around it by calling ExpandRange and then GetUsedDataRange,
        /// falling back to ARange when that yields null. If the result lies in a list object, the
        /// list's data body is returned when it has rows; otherwise only the top-left cell is
        /// returned.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range AutoExpandRange(Microsoft.Office.Interop.Excel.Range ARange)
        {
            Microsoft.Office.Interop.Excel.Range result = null;
            result = Common.XL.adxRangeUtils.GetUsedDataRange(Common.XL.adxRangeUtils.ExpandRange(ARange, false));
            if (null == result)
                result = ARange;

            if (Common.XL.adxRangeUtils.HasListObject(result))
            {
                object listobj = Common.XL.adxRangeUtils.GetListObject(result);
                
                if (Common.XL.adxListObjectUtils.GetListRowsCount(listobj) > 0)
                {
                    result = Common.XL.adxListObjectUtils.Get_DataBodyRange(listobj);
                    
                }
                else
                {
                    result = result.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range;
                   
                }
            }
            return result;
        }

        /// <summary>
        /// Opens the wizard modally over the active sheet and returns true only when it closes with
        /// OK. It returns false without opening in several cases: a wizard is already open, the
        /// foreground window is not Excel's main window outside a debugger, the Office version is
        /// unsupported, or the sheet is not a worksheet. Grouped sheets, a shared workbook or bad
        /// input raise warnings, which are shown and turned into false. Abort exceptions return
        /// false silently, and other exceptions propagate after the finally blocks.
        /// </summary>
        public static bool Execute(ObroVik.MSO.ADXAddinModule addinModule, bool searchSingletable)
        {
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.AblebitsSP).Assembly);
            xdrWizard wizard = null;
            
            try
            {
                bool result = false;

                // activeForm is static and stays set while the dialog is open, so a second call
                // during that time returns false at once.
                if (null != activeForm)
                    return result;

                // Ignore calls made outside the Excel window
                if (!System.Diagnostics.Debugger.IsAttached &&
                    !String.Equals(Common.Windows.WinAPI.GetClassName(Common.Windows.WinAPI.GetForegroundWindow()),
                    "XLMAIN", StringComparison.InvariantCultureIgnoreCase))
                    return result;

                if (!Common.adxOfficeUtils.CheckSupportedOfficeVersion(addinModule, "Duplicate Remover", Consts.msgNotSupportedVersion))
                    return result;

                if (!Common.XL.adxWorksheetUtils.IsWorksheet(Common.XL.adxExcelUtils.Application.ActiveSheet))
                    return result;

                if (null != Common.XL.adxExcelUtils.Application.ActiveWindow && Common.XL.adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1)
                {
                    throw new Common.XL.EAdxExcelAddinWarning(
                        string.Format("Multiple sheets are selected in workbook \"{0}\".\n" + 
                        "For correct work of the Duplicate Remover please ungroup sheets and run the add-in again.", 
                        Common.XL.adxExcelUtils.Application.ActiveWorkbook.Name));
                }

                Actions.ActionProcess.CheckSharedWorkbook(Common.XL.adxExcelUtils.Application.ActiveWorkbook);

                CheckInputData();

                using (AdxThreadInfo thr = new AdxThreadInfo())
                {
                    // Licence gate: an activated copy opens directly, and so does a running trial.
                    // An expired trial (TrialDays below 1) opens only if the trial form is closed
                    // with OK.
                    if (thr.ActivatedVersion)
                    {
                        activeForm = new xdrWizard(thr, searchSingletable);
                       
                    }
                    else if (thr.TrialDays < 1)
                    {
                        if (thr.ShowTrialForm() == System.Windows.Forms.DialogResult.OK)
                        { 
							activeForm = new ValriVia.XLDupRemover.Forms.xdrWizard(thr, searchSingletable);

						}
                        else
                        {
                            activeForm = null;
                            return result;
                        }
                    }
                    else
                    {
						activeForm = new ValriVia.XLDupRemover.Forms.xdrWizard(thr, searchSingletable);
                    }

                    // wizard keeps the instance because the inner finally nulls activeForm before
                    // the outer finally disposes the form.
                    wizard = activeForm;
                }
                
                try
                {
                    result = (activeForm.ShowDialog() == System.Windows.Forms.DialogResult.OK);
                    if (result)
                    {
                  
                        Common.MessageBoxHtml.Show(activeForm.ActionProcess.GetFinalMessage(), "Duplicate Remover for Microsoft Excel",
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
               
                        // After a successful run on an unregistered or unactivated copy, the trial
                        // form is shown again when 15 − TrialDays > 5 and the action produced
                        // result rows. With TrialDays 9 the difference is 6 and the form shows;
                        // with 10 the difference is 5 and it does not.
                        using (AdxThreadInfo thr = new AdxThreadInfo())
                        {
                            if (!thr.RegisteredVersion || !thr.ActivatedVersion)
                            {
                                if (15 - thr.TrialDays > 5)
                                {
                                    if ((activeForm.Options.SearchSingleRange && activeForm.ActionProcess.ActionResult.ResultRowsCount > 0) 
                                        ||
                                          (!activeForm.Options.SearchSingleRange && activeForm.ActionProcess.ActionResult.ResultRowsCount > 0))
                                        thr.ShowTrialForm();
                                }

                            }
                        }
                    }
                    return result;
                }
                finally
                {
                    // Runs even if the dialog throws. It clears the open-wizard guard, resets the
                    // sheet's find options and gives Excel back screen updating, interactivity and
                    // the default cursor.
                    activeForm = null;
                    Common.XL.adxWorksheetUtils.ResetFindOptions(Common.XL.adxExcelUtils.Application.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet);
                    Common.XL.adxExcelUtils.Application.ScreenUpdating = true;
                    if (!Common.XL.adxExcelUtils.Application.Interactive)
                        Common.XL.adxExcelUtils.Application.Interactive = true;
                    Common.XL.adxExcelUtils.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
                }

            }
            catch (Common.XL.EAdxExcelAddinAbortException)
            {
                // User break
                return false;
            }
            catch (Common.XL.EAdxExcelAddinWarning ex)
            {
                Common.MessageBoxHtml.Show(ex.Message, "Duplicate Remover", 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }
            finally
            {
                // Disposes the form on every exit path, including the warning and abort catches.
                // Excel state is restored again here because those catches can be reached before
                // the inner try starts.
                if(wizard != null)
                {
                    wizard.Dispose();
                    wizard = null;
                }

                Common.XL.adxExcelUtils.Application.ScreenUpdating = true;
                if (!Common.XL.adxExcelUtils.Application.Interactive)
                    Common.XL.adxExcelUtils.Application.Interactive = true;
                Common.XL.adxExcelUtils.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
            }
        }

        /// <summary>
        /// Decides whether to show the special offer or the trial form, using the remaining trial
        /// days and values kept in the registry key. It returns false only when a trial form is
        /// shown and not closed with OK. With no key, or with no trial days left, the trial form
        /// decides the result directly.
        /// </summary>
        private static bool ShowTrialOrSpecialOffer(AdxThreadInfo thr, Microsoft.Win32.RegistryKey key)
        {
            if ((key != null) && (thr.TrialDays > 0))
            {
                if (thr.TrialDays <= MAX_SHOWED_KEY_COLUMNS_COUNT)
                {
                    // Within the MAX_SHOWED_KEY_COLUMNS_COUNT bound, 3 days or fewer shows the
                    // special offer and 4 or 5 days shows the trial form. More than 5 days counts
                    // starts in StartsCount instead.
                    if (thr.TrialDays <= 3)
                    {
                        Templates.specialOffer.Execute();
                    }
                    else
                    {
                        if (thr.TrialDays > 5)
                        {
                            // StartsCount defaults to 0. A stored 5 shows the offer and writes
                            // back 0, while a stored 2 writes 3 and shows nothing. Counting from
                            // 0, the offer therefore appears on every sixth call.
                            int startsCount = Convert.ToInt32(key.GetValue("StartsCount", 0));
                            if (startsCount >= 5)
                            {
                                Templates.specialOffer.Execute();
                                startsCount = 0;
                            }
                            else
                            {
                                startsCount = startsCount + 1;
                            }

                            key.SetValue("StartsCount", startsCount, Microsoft.Win32.RegistryValueKind.DWord);
                        }
                        else
                            if (thr.ShowTrialForm() == System.Windows.Forms.DialogResult.OK)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Above the bound, the trial form appears at most once per day. StartedDate is
                    // read with invariant formatting, defaults to today, and is compared with
                    // today's date, so a missing value shows nothing. Today's date is stored only
                    // when the form is closed with OK.
                    if (Convert.ToDateTime(key.GetValue("StartedDate", System.DateTime.Today),
                        System.Globalization.DateTimeFormatInfo.InvariantInfo) != System.DateTime.Today)
                    {
                        if (thr.ShowTrialForm() == System.Windows.Forms.DialogResult.OK)
                        {
                            key.SetValue("StartedDate", System.DateTime.Today.ToString(System.Globalization.DateTimeFormatInfo.InvariantInfo),
                                Microsoft.Win32.RegistryValueKind.String);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            else
            {
                if (thr.ShowTrialForm() == System.Windows.Forms.DialogResult.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Throws warnings for a protected active sheet and for a selection that is not a range
        /// with a current region, with wording that depends on the Excel version. Execute calls it
        /// only after confirming that the active sheet is a worksheet, which the cast here relies
        /// on.
        /// </summary>
        private static void CheckInputData()
        {
            Microsoft.Office.Interop.Excel.Range selectedRange = null;
            Microsoft.Office.Interop.Excel.Range curRange = null;
            Microsoft.Office.Interop.Excel.Worksheet aSheet = null;
            try
            {
                // check active sheet type
                aSheet = (Microsoft.Office.Interop.Excel.Worksheet)Common.XL.adxExcelUtils.Application.ActiveSheet;

                if (aSheet.ProtectContents)
                    throw new Common.XL.EAdxExcelAddinWarning(
                        ((int)Common.XL.adxExcelUtils.Application.appVersion >= 12) ?
						    "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to" +
                            "\nReview tab -> Changes group -> Unprotect Sheet button.\n" +
                            "You may be prompted for a password." :
						    "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to" +
                            " Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");

                // check active range type and location
                try
                {
                    // Any failure reading Selection as a Range or reading its CurrentRegion is
                    // reported as the same warning.
                    selectedRange = (Microsoft.Office.Interop.Excel.Range)Common.XL.adxExcelUtils.Application.Selection;
                    curRange = selectedRange.CurrentRegion;
                }
                catch
                {
                    throw new Common.XL.EAdxExcelAddinWarning("Duplicate Remover cannot process this selection!\nSelect a single cell within a data range and try again.");
                }
            }
            finally
            {
                // Releases the COM references taken above on success or failure, then switches the
                // Excel cursor to the northwest arrow.
                Common.adxUtils.ReleaseComObject(aSheet);
                Common.adxUtils.ReleaseComObject(selectedRange);
                Common.adxUtils.ReleaseComObject(curRange);

                Common.XL.adxExcelUtils.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlNorthwestArrow;
            }
        }

        /// <summary>
        /// Computes where Excel's input box should appear so that it sits just below Ctrl. R is
        /// filled with the screen rectangle of the XLDESK child of Excel's main window when one is
        /// found. The control's pixel offset from it is then divided by DPI/72 to get points. At 96
        /// DPI the divisor is 1.333, so a control at 400 px with the desk at 100 px gives Left =
        /// 225.
        /// </summary>
        internal void CalcPosition(System.Windows.Forms.Control Ctrl, ref Common.Windows.WinAPI.RECT R)
        {
            R.Left = 0;
            R.Right = 0;

            System.Drawing.PointF mult = new System.Drawing.PointF(1, 1);
            System.IntPtr handle = System.IntPtr.Zero;

            handle = Common.Windows.WinAPI.FindWindowEx(Common.XL.adxExcelUtils.Application.MainWindowHandle,
                System.IntPtr.Zero,
                "XLDESK", System.IntPtr.Zero);

            if (handle != System.IntPtr.Zero)
            {
                Common.Windows.WinAPI.GetWindowRect(handle, out R);
            }

            System.Drawing.Graphics g = Ctrl.CreateGraphics();
            try
            {
                // InputBox positions are in points and an inch holds 72 points, so these factors
                // give pixels per point.
                mult.X = g.DpiX / 72;
                mult.Y = g.DpiY / 72;
    
            }
            finally
            {
                g.Dispose();
            }

            Common.Windows.WinAPI.RECT GridRect = new Common.Windows.WinAPI.RECT();

            Common.Windows.WinAPI.GetWindowRect(Ctrl.Handle, out GridRect);

            R.Left = (int)Math.Truncate((GridRect.Left - R.Left) / mult.X);
            // With the control bottom at 500 px, the desk top at 200 px and 96 DPI, the result is
            // (305)/1.333 = 228.75, truncated to 228.
            R.Top = (int)Math.Truncate((GridRect.Bottom - R.Top + 5) / mult.Y); // 5px offset
        }

        /// <summary>
        /// Lets the user pick a range with Excel's InputBox, prefilled with ARangeAddress and
        /// placed under AUnderControl. It returns false on Cancel and leaves ARangeAddress
        /// unchanged. Otherwise ARangeAddress receives the chosen address in the application's
        /// reference style, including the workbook and sheet when AExternalAddress is set.
        /// </summary>
        internal bool ShowRangeSelectDialog(ref string ARangeAddress, System.Windows.Forms.Control AUnderControl, string AMessageText, bool AExternalAddress, 
											bool ASelectCurrentRegion)
        {
            bool result = true;
            var xlStyle = Common.XL.adxExcelUtils.Application.ReferenceStyle;
            //expand
            if (ASelectCurrentRegion && string.IsNullOrEmpty(ARangeAddress))
            {
                try
                {
                    ARangeAddress = AutoExpandRange((Microsoft.Office.Interop.Excel.Range)Common.XL.adxExcelUtils.Application.Selection).get_AddressLocal(true, true,
                        xlStyle,
                        false,
                        Type.Missing);
                }
                catch
                {
                    throw new Common.XL.EAdxExcelAddinWarning(
                        ((int)Common.XL.adxExcelUtils.Application.appVersion >= 12) ?
						    "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to" +
                            "\nReview tab -> Changes group -> Unprotect Sheet button.\n" +
                            "You may be prompted for a password." :
						    "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to" +
                            " Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
                }
            }
            
            // using the inputbox
            Common.XL.adxExcelUtils.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
			Common.Windows.WinAPI.RECT r = new Common.Windows.WinAPI.RECT();
			CalcPosition(AUnderControl, ref r);

			// The focused handle is saved so that focus can be returned to it after the input box
			// closes.
			System.IntPtr focHandle = Common.Windows.WinAPI.GetFocus();
			System.Timers.Timer hideFormTimer = null;
			object res = null;
			try
			{
				// The 50 ms timer polls for the input box while it is shown. SynchronizingObject
				// makes Elapsed run on the form's thread, where hideFormTimer_Elapsed hides the
				// wizard.
				hideFormTimer = new System.Timers.Timer(50);
				hideFormTimer.Elapsed += new System.Timers.ElapsedEventHandler(hideFormTimer_Elapsed);
				hideFormTimer.SynchronizingObject = this;
				hideFormTimer.Start();

				res = Common.XL.adxExcelUtils.Application.InputBox(AMessageText, "Duplicate Remover for Microsoft Excel", ARangeAddress, r.Left, r.Top, Type.Missing, Type.Missing, Common.XL.constants.adxExcelInputBoxResult_Range);
			}
			finally
			{
				if (hideFormTimer != null)
				{
					hideFormTimer.Dispose();
				}

				// Always makes the wizard visible again, restores the saved focus and disables
				// Excel's main window, so the wizard stays the window taking input afterwards.
				Visible = true;
				Common.Windows.WinAPI.SetFocus(focHandle);
				Common.Windows.WinAPI.EnableWindow(Common.XL.adxExcelUtils.Application.MainWindowHandle, false);
				Common.XL.adxExcelUtils.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
			}

			// InputBox returns a Range for a selection and the Boolean false for Cancel; any other
			// value raises an add-in exception.
			if (res is Microsoft.Office.Interop.Excel.Range)
            {
                Microsoft.Office.Interop.Excel.Range aDestCell = res as Microsoft.Office.Interop.Excel.Range;
                if (null != aDestCell)
                {
                    try
                    {
                        // A range with zero rows and zero columns maps to an empty address.
                        if ((0 == aDestCell.Rows.Count) && (0 == aDestCell.Columns.Count))
                            ARangeAddress = "";
                        else
                        {
                            ARangeAddress = aDestCell.get_AddressLocal(true, true,
                                xlStyle,
                                AExternalAddress,
                                Type.Missing);
                            
                        }
                    }
                    finally
                    {
                        Common.adxUtils.ReleaseComObject(aDestCell);
                    }
                }
            }
            else if ((res is System.Boolean) && (!(bool)res))
            {
                // Cancel pressed
                result = false;
            }
            else
                throw new Common.XL.EAdxExcelAddinException("Application.InputBox has returned value of unexpected type.");

            return result;
        }

        /// <summary>
        /// Once the active window's class name equals the compared name, the handler stops its own
        /// timer and hides the wizard, so the hide happens only once per dialog.
        /// </summary>
        private void hideFormTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (String.Equals(Common.Windows.WinAPI.GetClassName(Common.Windows.WinAPI.GetActiveWindow()), "bosa_sdm_XL9", StringComparison.InvariantCultureIgnoreCase))
            {
                ((System.Timers.Timer)sender).Stop();
                Visible = false;
            }
        }

        /// <summary>
        /// Passes the link's data, when present, to Process.Start. The value must be a string or
        /// the cast throws.
        /// </summary>
        private void lblHomePage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if(e.Link.LinkData != null)
            {
                System.Diagnostics.Process.Start((String)e.Link.LinkData);
            }
        }

    }
}
