/*
 * Implements part of a multi-page wizard form that picks one table, or two tables to compare,
 * chooses key columns and an action, and is launched from Excel. The static Execute checks the
 * Excel state, creates the single form instance held in activeForm according to the AdxThreadInfo
 * activation state, shows it modally and restores Excel's UI state on exit. The key-column methods
 * keep the tree-list checkboxes, each xlColumnListItem.IsKeyColumn flag and the ActionProcess
 * KeyColumns lists in step. They report invalid selections by throwing EAdxExcelAddinWarning,
 * which the page-changing handler catches to cancel the move. ShowRangeSelectDialog hides the
 * wizard while Excel's range InputBox is open and then re-shows it over a disabled Excel window.
 */
namespace XLDupRemover.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Timers;
	using System.ComponentModel.Design;
	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraTreeList.Nodes;
	using DevExpress.XtraTreeList;
	using DevExpress.XtraTab;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraBars;
	using Excel;
	using ObroVik.MSO;
	using ValriVia.Common;
	using ValriVia.Common.XL;
	using ValriVia.Common.Windows;
	using XLDupRemover.Actions;

	public partial class xdrWizard : DevExpress.XtraEditors.XtraForm
	{
		#region Private methods

		/// <summary>
		/// Sets the navigation buttons for the current tab page. Everything is first reset to the
		/// Back/Next layout, and each branch then changes only what differs, so a page not named
		/// below gets that default.
		/// </summary>
		private void RefreshButtons()
		{

			// We have 3 navigation buttons: Back, Next and Finish 
			// Default behavior is show set of "Back" and "Next" buttons

			// By default
			btnBack.Visible = true;
			btnBack.Enabled = true;
			btnNext.Visible = true;
			btnNext.Enabled = true;
			btnFinish.Visible = false;
			// bar1 is shown together with Cancel here and hidden only on the results page.
			btnCancel.Visible = true; bar1.Visible = true;
			btnStop.Visible = false;

			// On the welcome page Back is disabled and focus moves to Next, so pressing Enter
			// advances.
			if (this.pcMain.SelectedTabPage == this.tsWelcome)
			{
				// first tab, only Next
				btnBack.Enabled = false;
				this.ActiveControl = btnNext;
			}
			else if (this.pcMain.SelectedTabPage == this.tsActions)
			{
				// last tab, only Finish
				btnNext.Enabled = false;
				// On the actions page Next is hidden and Finish takes its place.
				btnNext.Visible = false;
				btnFinish.Enabled = true;
				btnFinish.Visible = true;
			}
			else if (this.pcMain.SelectedTabPage == this.tsFinish)
			{
				// showing results
				btnBack.Visible = false;
				btnNext.Visible = false;
				btnFinish.Visible = false;
				btnCancel.Visible = false;
				bar1.Visible = false;
				// On the results page only Stop remains. DialogResult.None keeps a click from
				// closing the modal form, and making it the CancelButton routes Esc to the same
				// Stop handler.
				btnStop.Text = "Stop";
				btnStop.DialogResult = DialogResult.None;
				btnStop.Visible = true;
				this.CancelButton = btnStop;
			}
		}

		/// <summary>
		/// Shows the registration panel or the trial panel from thr. Handlers are disconnected
		/// first so each branch reconnects them at most once, and the expired-trial branch leaves
		/// them disconnected and hides Next, Back and Finish.
		/// </summary>
		private void UpdateInfoPanelsState(AdxThreadInfo thr)
		{
			// check product activation
			DisconnectButtonHandlers();
			// Both flags must be true for the registered layout. Either one false falls through to
			// the trial layout.
			if (thr.RegisteredVersion && thr.ActivatedVersion)
			{
				lblRegInfo2.Text = thr.InfRec;
				lblRegInfo4.Text = thr.DataPtr;
				this.ConnectButtonHandlers();
				btnReg.Visibility = BarItemVisibility.Never;
				pnlRegistrationInfo.Visible = true;
				pnlTrialInfo.Visible = false;
			}
			else 
			{
				// Any TrialDays of 1 or more keeps the wizard usable. At 5 or fewer the label
				// turns red, so 6 days shows the default color and 5 shows red.
				if (thr.TrialDays >= 1)
				{
					lblTrialInfo.Text = String.Format("Fully functional trial version: {0} days left", thr.TrialDays);

					// show trial days. Color is red, if trial days will be less or equal to 5 days
					if (thr.TrialDays <= 5)
					{
						lblTrialInfo.ForeColor = Color.Red;
					}
					this.ConnectButtonHandlers();
				}
				else
				{
					// trial expired
					lblTrialInfo.Text = "Your trial period has expired.";
					// A new bold Font is built from the label's current font, which keeps the
					// family and size.
					lblTrialInfo.Font = new Font(lblTrialInfo.Font, FontStyle.Bold);
					lblTrialInfo.ForeColor = Color.Red;
					DisconnectButtonHandlers();
					btnNext.Visible = false;
					btnBack.Visible = false;
					btnFinish.Visible = false;
				}
				// Register stays available in the bar whenever the trial panel is shown, whether
				// the trial has expired or not.
				btnReg.Visibility = BarItemVisibility.Always;
				pnlRegistrationInfo.Visible = false;
				pnlTrialInfo.Visible = true;
			}
		}

		/// <summary>
		/// Shows only the tab pages for the chosen search mode. The single-table and two-table page
		/// sets are set to opposite values of SearchSingleRange, so exactly one set is visible at a
		/// time.
		/// </summary>
		private void EnableSheetsSelectSearchMode()
		{
			tsSelectDuplicateModeSSR.PageVisible = this.Options.SearchSingleRange;
			tsKeyColumnsSSR.PageVisible = this.Options.SearchSingleRange;
			tsSelectRangesCTR.PageVisible = !this.Options.SearchSingleRange;
			tsSelectDuplicateModeCTR.PageVisible = !this.Options.SearchSingleRange;
			tsKeyColumnsCTR.PageVisible = !this.Options.SearchSingleRange;

			if (this.Options.SearchSingleRange)
			{
				lblSelectDataRange.Text = "Select your Table:";
			}
			else
			{
				lblSelectDataRange.Text = "Select Table 1 (your First Table):";
			}
		}

		/// <summary>
		/// Syncs the actions page with its radio buttons. It is called after every action or
		/// copy-option change and when the page is entered.
		/// </summary>
		private void RefreshControlsOnActionsPage()
		{
			//=== On rbActColorDuplicates ckeck ===
			cmbDuplicatesColor.Enabled = rbActColorDuplicates.Checked;

			//=== On rbCopyToNewSheet, rbCopyToNewWorkbook, rbCopyToExistingSheet ckeck ===
			lblCopyOptions.Text = (rbActMoveDuplicates.Checked) ? "Move values to:" : "Copy values to:";
			// Every child of the copy-options panel is enabled only for Copy or Move. This also
			// covers rbCopyToExistingSheet, whose Enabled state decides edCopyDestRange below.
			bool isCopyOptionsEnabled = rbActCopyDuplicates.Checked || rbActMoveDuplicates.Checked;
			foreach (System.Windows.Forms.Control child in pnlCopyEntriesSSR.Controls)
			{
				child.Enabled = isCopyOptionsEnabled;
			}
			
			//=== show warning ===
			rgActionWarning.Visible = (rbActColorDuplicates.Checked ||
				rbActDeleteDuplicates.Checked ||
				rbActMoveDuplicates.Checked ||
				(rbActCopyDuplicates.Checked && rbCopyToExistingSheet.Checked));
			// The warning text follows the same priority as the visibility test above, so whenever
			// the group is visible exactly one branch fills the label.
			if (rbActColorDuplicates.Checked)
			{
				lblActionWarningText.Text = "Your current background colors will be lost.\n" + 
					"If you want to preserve current background colors,\n" + 
					"choose the \"Select\" action and then color the selected rows manually.";
			}
			else if(rbActDeleteDuplicates.Checked)
			{
				lblActionWarningText.Text = "You will not be able to restore the deleted rows.\n" +
					"To be able to undo the action, choose the \"Select\" action\n" +
					"and then delete the selected rows manually.";
			}
			else if (rbActMoveDuplicates.Checked)
			{
				lblActionWarningText.Text = "You will not be able to restore the moved rows.\n" +
					"To be able to undo the action, choose the \"Select\" action\n" +
					"and then copy and delete the selected rows manually.";
			}
			else if (rbActCopyDuplicates.Checked && rbCopyToExistingSheet.Checked)
			{
				lblActionWarningText.Text = "Your data that are currently in the selected cell\n" +
					"and in the cells to the right and below of the selected cell may be lost.";
			}

			// The destination range editor needs the existing-sheet option both enabled, which
			// means Copy or Move, and checked.
			edCopyDestRange.Enabled = (rbCopyToExistingSheet.Enabled && rbCopyToExistingSheet.Checked);
		}

		/// <summary>
		/// Counts checked rows in the single-table key-column list. The checkbox cell is cast to
		/// bool, so every node is expected to hold a bool there.
		/// </summary>
		private int GetKeyColumnsSSR_CheckedCount()
		{
			int count = 0;
			foreach (TreeListNode item in tblKeyColumnsSSR.Nodes)
			{
				if ((bool)item.GetValue(CheckboxColumnSSR))
					count++;
			}
			return count;
		}

		/// <summary>
		/// Checks or unchecks every single-table key column. The node checkbox and the
		/// xlColumnListItem kept in the node's Tag are changed together so they stay in step.
		/// </summary>
		private void SetAllKeyColumnsCheckedStateSSR(bool AChecked)
		{
			// BeginUnboundLoad/EndUnboundLoad batch the node changes, so the tree updates once
			// after the loop instead of once per node.
			this.tblKeyColumnsSSR.BeginUnboundLoad();
			foreach (TreeListNode item in tblKeyColumnsSSR.Nodes)
			{
				item.SetValue(CheckboxColumnSSR, AChecked);
				xlColumnListItem ci = ((xlColumnListItem)item.Tag);
				ci.IsKeyColumn = AChecked;
			}
			this.tblKeyColumnsSSR.EndUnboundLoad();
			// The selected-count label is refreshed after the batch, so it shows the final count.
			RefreshItemsCountLabelsSSR();
		}

		private void RefreshItemsCountLabelsSSR()
		{
			lblTotalCountSSR.Text = tblKeyColumnsSSR.Nodes.Count.ToString();
			lblSelectedCountSSR.Text = GetKeyColumnsSSR_CheckedCount().ToString();
		}

		/// <summary>
		/// Validates the single-table key columns and, when valid, rebuilds SourceSSR's KeyColumns
		/// list in tree order. Any failure throws and is caught by pcMain_SelectedPageChanging,
		/// which cancels the page change.
		/// </summary>
		private void CheckKeyColumnsSelectedCountSSR()
		{
			int res = GetKeyColumnsSSR_CheckedCount();
			if (res < 1)
			{
				throw new EAdxExcelAddinWarning("You must select at least one column for comparison.");
			}

			//=== check maximum key columns count ===
			int maxKeyColumnsCount;
			int maxKeyColumnsIConCount;
			// The column limit depends on Excel version and on IgnoreExtraSpaces. Version 12 or
			// later allows 400, or 200 with the option on. Older versions allow 80, or 40.
			if(adxExcelUtils.Application.appVersion >= 12)
			{
				maxKeyColumnsCount = 400;
				maxKeyColumnsIConCount = 200;
			}
			else
			{
				maxKeyColumnsCount = 80;
				maxKeyColumnsIConCount = 40;
			}
			int maxColumnsCount;
			if (Options.IgnoreExtraSpaces)
			{
				maxColumnsCount = maxKeyColumnsIConCount;
			}
			else
			{
				maxColumnsCount = maxKeyColumnsCount;
			}

			string warningMes;
			// For example, 250 checked columns with IgnoreExtraSpaces on under version 12 or later
			// gives a limit of 200, and the message asks to uncheck at least 50. It adds that
			// turning the option off raises the limit to 400.
			if (res > maxColumnsCount)
			{
				warningMes = String.Format("You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, while Duplicate Remover can process only <b><font color=clHighlight>{1}</font></b>." +
					"<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns." , res, maxColumnsCount, res - maxColumnsCount);
				if(Options.IgnoreExtraSpaces)
				{
					warningMes = warningMes + "<br><br>" + String.Format( "You can also turn off \"ignore extra spaces\", then the add-in will be able " +
						"to process <b><font color=clHighlight>{0}</font></b> columns.<br>To get rid of excess spaces in your table, " +
						"you can run <a href=\"http://www.vendor-site.example/excel-trim-spaces/\">our free \"Trim Spaces\" add-in</a> before using Duplicate Remover.",  maxKeyColumnsCount);
				}
				// This warning type gets its own message-box caption in
				// pcMain_SelectedPageChanging.
				throw new EDRETooManyKeyColumnsWarning(warningMes);
			}

			// fill key columns
			ActionProcess.SourceSSR.RangeColumns.KeyColumns.Clear();
			// KeyColumns was cleared above and is refilled only with checked rows. Unchecked
			// columns also get IsKeyColumn reset, so flags left over from an earlier pass do not
			// remain.
			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode nodeItem in tblKeyColumnsSSR.Nodes)
			{
				xlColumnListItem currentColumn = ((xlColumnListItem)nodeItem.Tag);

				if ((bool)nodeItem.GetValue(CheckboxColumnSSR))
				{
					currentColumn.IsKeyColumn = true;
					ActionProcess.SourceSSR.RangeColumns.KeyColumns.Add(currentColumn);
				}
				else
				{
					currentColumn.IsKeyColumn = false;
				}
			}

		}


		/// <summary>
		/// Counts checked rows in the two-table key-column list, with the same bool cast as the
		/// single-table version.
		/// </summary>
		private int GetKeyColumnsCTR_CheckedCount()
		{
			int count = 0;
			foreach (TreeListNode item in tblKeyColumnsCTR.Nodes)
			{
				if ((bool)item.GetValue(colCheckboxColumnCTR))
					count++;
			}
			return count;
		}


		/// <summary>
		/// Checks or unchecks one two-table row. Checking sets IsKeyColumn on the Table 1 column
		/// and, when no Table 2 column is chosen yet, fills in the Table 2 column with the same
		/// ColumnName if one exists. Unchecking clears the Table 2 choice.
		/// </summary>
		private void SetColumnCheckedCTR(TreeListNode AItem, bool AChecked)
		{
			AItem.SetValue(colCheckboxColumnCTR, AChecked);
			xlColumnListItem ci = (xlColumnListItem)AItem.GetValue(colFirstRangeColumnCTR);
			ci.IsKeyColumn = AChecked;
			if (AChecked)
			{
				xlColumnListItem sci = AItem.GetValue(colSecondRangeColumnCTR) as xlColumnListItem;
				// Lookup by column name. When Table 2 has no column of that name the cell stays
				// empty and the user must pick one by hand.
				xlColumnListItem matchColumn = ActionProcess.SecondSourceCTR.RangeColumns[ci.ColumnName];
				if (sci == null && matchColumn != null)
				{
					AItem.SetValue(colSecondRangeColumnCTR, matchColumn);
				}
			}
			else
			{
				// Any active cell editor is closed before the Table 2 cell is set to null.
				AItem.TreeList.HideEditor();
				AItem.SetValue(colSecondRangeColumnCTR, null);
			}

		}

		/// <summary>
		/// Applies SetColumnCheckedCTR to every row in one batched update, so unchecking all also
		/// clears every Table 2 pairing.
		/// </summary>
		private void SetAllKeyColumnsCheckedStateCTR(bool AChecked)
		{
			this.tblKeyColumnsCTR.BeginUnboundLoad();
			foreach (TreeListNode item in tblKeyColumnsCTR.Nodes)
			{
				SetColumnCheckedCTR(item, AChecked);
			}
			this.tblKeyColumnsCTR.EndUnboundLoad();
			RefreshItemsCountLabelsCTR();
		}

		/// <summary>
		/// Gives a default pairing when nothing is checked and Table 1 has exactly one column. In
		/// any other case it does nothing.
		/// </summary>
		private void SelectAllSameColumnsCTR()
		{
			if(GetKeyColumnsCTR_CheckedCount() == 0 && ActionProcess.FirstSourceCTR.RangeColumns.Count == 1)
			{
				tblKeyColumnsCTR.BeginUnboundLoad();
				TreeListNode firstNode = tblKeyColumnsCTR.Nodes.FirstNode;
				// The Table 2 cell is cleared first so SetColumnCheckedCTR runs its name match
				// from an empty cell.
				firstNode.SetValue(colSecondRangeColumnCTR, null);
				SetColumnCheckedCTR(firstNode, true);
				xlColumnListItem rangeTwoSelectedColumn = firstNode.GetValue(colSecondRangeColumnCTR) as xlColumnListItem;
				// If the names did not match and Table 2 also has exactly one column, the two
				// columns are paired regardless of name.
				if(rangeTwoSelectedColumn == null && ActionProcess.SecondSourceCTR.RangeColumns.Count == 1)
				{
					firstNode.SetValue(colSecondRangeColumnCTR, ActionProcess.SecondSourceCTR.RangeColumns[0]);
				}
				tblKeyColumnsCTR.EndUnboundLoad();
				RefreshItemsCountLabelsCTR();
			}
		}

		private void RefreshItemsCountLabelsCTR()
		{
			lblTotalCountCTR.Text = tblKeyColumnsCTR.Nodes.Count.ToString();
			lblSelectedCountCTR.Text = GetKeyColumnsCTR_CheckedCount().ToString();
		}

		/// <summary>
		/// Rebuilds both tables' KeyColumns lists from the checked rows, then validates. The lists
		/// are filled before any check throws, so they reflect the grid even when the page change
		/// is then cancelled.
		/// </summary>
		private void CheckKeyColumnsSelectedCountCTR()
		{
			int res = 0;
			int maxKeyColumnsCount = 0;
			int maxKeyColumnsIConCount = 0;
			int maxColumnsCount = 0;
			string warningMes = string.Empty; 

			// reset key columns
			foreach (xlColumnListItem columnItem in ActionProcess.FirstSourceCTR.RangeColumns)
			{
				columnItem.IsKeyColumn = false;
			}

			// IsKeyColumn is cleared on every column of both tables first, so only columns on
			// currently checked rows end up flagged.
			foreach (xlColumnListItem columnItem in ActionProcess.SecondSourceCTR.RangeColumns)
			{
				columnItem.IsKeyColumn = false;
			}

			ActionProcess.SecondSourceCTR.RangeColumns.KeyColumns.Clear();
			ActionProcess.FirstSourceCTR.RangeColumns.KeyColumns.Clear();

			xlColumnListItem currentRangeOneColumn = null;
			xlColumnListItem currentRangeTwoColumn = null;
			// Let's fill key columns
			foreach (TreeListNode nodeItem in tblKeyColumnsCTR.Nodes)
			{
				if ((bool)nodeItem.GetValue(colCheckboxColumnCTR))
				{
					currentRangeOneColumn = (xlColumnListItem)nodeItem.GetValue(this.colFirstRangeColumnCTR);
					if (currentRangeOneColumn != null)
					{
						currentRangeOneColumn.IsKeyColumn = true;
					}
					currentRangeTwoColumn = (xlColumnListItem)nodeItem.GetValue(this.colSecondRangeColumnCTR);
					if(currentRangeTwoColumn != null)
					{
						currentRangeTwoColumn.IsKeyColumn = true;
					}

					// add to key columns if both columns are not null
					if (currentRangeOneColumn != null && currentRangeTwoColumn != null)
					{
						// A pair is added only when both sides are set, so the two KeyColumns
						// lists stay the same length and their entries pair up by index.
						ActionProcess.FirstSourceCTR.RangeColumns.KeyColumns.Add(currentRangeOneColumn);
						ActionProcess.SecondSourceCTR.RangeColumns.KeyColumns.Add(currentRangeTwoColumn);
					}
				}
			}

			// The count covers checked rows whether or not a Table 2 column is chosen. Rows
			// missing a Table 2 column are caught by the loop below.
			res = GetKeyColumnsCTR_CheckedCount();
			if (res < 1)
			{
				throw new EAdxExcelAddinWarning("You must select at least one column for comparison.");
			}

			// check selected columns value
			foreach(TreeListNode nodeItem in tblKeyColumnsCTR.Nodes)
			{
				if((bool)nodeItem.GetValue(colCheckboxColumnCTR) 
					&& nodeItem.GetValue(colSecondRangeColumnCTR) == null)
				{
					// The first checked row without a Table 2 column is selected, focused and
					// scrolled into view before the warning is thrown, so the user lands on it.
					nodeItem.Selected = true;
					nodeItem.TreeList.FocusedNode = nodeItem;
					nodeItem.TreeList.MakeNodeVisible(nodeItem);
					throw new EAdxExcelAddinWarning("You must select a value for \"Table 2 columns\" field.");
				}
			}

			//=== check maximum key columns count ===
			if(adxExcelUtils.Application.appVersion >= 12)
			{
				maxKeyColumnsCount = 400;
				maxKeyColumnsIConCount = 200;
			}
			else
			{
				maxKeyColumnsCount = 80;
				maxKeyColumnsIConCount = 40;
			}
			if (Options.IgnoreExtraSpaces)
			{
				maxColumnsCount = maxKeyColumnsIConCount;
			}
			else
			{
				maxColumnsCount = maxKeyColumnsCount;
			}
			if (res > maxColumnsCount)
			{
				warningMes = String.Format("You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, while Duplicate Remover can process only <b><font color=clHighlight>{1}</font></b>." +
					"<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.", res, maxColumnsCount, res - maxColumnsCount);
				if(Options.IgnoreExtraSpaces)
				{
					warningMes = warningMes + "<br><br>" + String.Format( "You can also turn off \"ignore extra spaces\", then the add-in will be able " +
						"to process <b><font color=clHighlight>{0}</font></b> columns.<br>To get rid of excess spaces in your table, " +
						"you can run <a href=\"http://www.vendor-site.example/excel-trim-spaces/\">our free \"Trim Spaces\" add-in</a> before using Duplicate Remover.",  maxKeyColumnsCount);
				}
				throw new EDRETooManyKeyColumnsWarning(warningMes);
			}
		}

		/// <summary>
		/// Calls AppObject.Method2 with the product name, help file path and host name. It then
		/// refreshes the info panels from the same thr and resets the navigation buttons, because
		/// an expired trial may have hidden them.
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
		#endregion

		#region Static methods
		/// <summary>
		/// Picks the data range for a starting selection. Inside a list object it uses the list's
		/// data body, or the first cell of ARange when the list has no rows. Elsewhere it expands
		/// the selection and trims it to the used data, and falls back to ARange when that yields
		/// null.
		/// </summary>
		private Excel.Range AutoExpandRange(Excel.Range ARange)
		{
			Excel.Range tmpRange = null;
			if(adxRangeUtils.HasListObject(ARange))
			{
				object tmpList = ValriVia.Common.XL.adxRangeUtils.GetListObject(ARange);
				if(adxListObjectUtils.GetListRowsCount(tmpList) > 0)
				{
					tmpRange = adxListObjectUtils.Get_DataBodyRange(tmpList);
				}
				// empty list
				else
				{
					tmpRange = (Excel.Range)ARange.Cells[1, 1];
				}
			}
			else
			{
				tmpRange = adxRangeUtils.GetUsedDataRange(adxRangeUtils.ExpandRange(ARange));
				if(tmpRange == null)
				{
					tmpRange = ARange;
				}
			}
			return tmpRange;
		}

		/// <summary>
		/// Opens the wizard modally and returns true only when it closes with OK. It returns false
		/// without showing anything when a wizard is already open, the foreground window is not
		/// Excel's main window (class XLMAIN), the Office version is unsupported, or the active
		/// sheet is not a worksheet.
		/// </summary>
		public static bool Execute(ADXAddinModule addinModule)
		{
			bool res = false;
			if ((activeForm != null))
			{
				return false;
			}
			if (String.Compare(adxWindows.GetClassName(adxWindows.GetForegroundWindow()), "XLMAIN", StringComparison.InvariantCultureIgnoreCase) != 0)
				return false;

			if (!adxOfficeUtils.CheckSupportedOfficeVersion(addinModule, "Duplicate Remover", Consts.msgNotSupportedVersion))
				return false;

			if (!adxWorksheetUtils.IsWorksheet(adxExcelUtils.Application.ActiveSheet)) 
				return false;
			
			// Grouped sheets throw a warning instead of returning false, so the caller gets a
			// message.
			if(null != adxExcelUtils.Application.ActiveWindow
				&& adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1)
			{
				throw new ValriVia.Common.XL.EAdxExcelAddinWarning(String.Format("Multiple sheets are selected in workbook \"{0}\".\n" +
					"For correct work of the Duplicate Remover please ungroup sheets and run the add-in again.",
					adxExcelUtils.Application.ActiveWorkbook.Name));
			}
			
			// The shared-workbook and input checks may throw, and they run before any form is
			// created.
			ActionProcess.CheckSharedWorkbook(adxExcelUtils.Application.ActiveWorkbook);

			XLDupRemover.Forms.xdrWizard.CheckInputData();

			// Each path that continues creates activeForm with thr. With an expired trial, the
			// form is created only when the trial dialog returns OK.
			using (AdxThreadInfo thr = new AdxThreadInfo())
			{
				if ((thr.ActivatedVersion))
				{
					// licensed version
					activeForm = new XLDupRemover.Forms.xdrWizard(thr);
				} // EndIf
				else
				{
					// trial version
					if ((thr.TrialDays < 1))
					{
						// if trial expired
						if ((thr.ShowTrialForm() == DialogResult.OK))
						{
							activeForm = new XLDupRemover.Forms.xdrWizard(thr);
						} // EndIf
						else
						{
							activeForm = null;
							return false;
						}
					} // EndIf
					else
					{
						// if still in trial
						activeForm = new XLDupRemover.Forms.xdrWizard(thr);
					} // EndIf

				} // EndIf
			} // EndUsing

			try
			{
				// From here on the finally block always disposes the form and restores Excel's
				// state, even if ShowDialog or the result message throws.
				res = (activeForm.ShowDialog() == DialogResult.OK);

				if (res)
				{
					ValriVia.Common.MessageBoxHtml.Show(activeForm.ActionProcess.GetFinalMessage(), "Duplicate Remover for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);

					using (AdxThreadInfo thr = new AdxThreadInfo())
					{
						if(!thr.RegisteredVersion || !thr.ActivatedVersion)
						{
							// For example, TrialDays 20 gives 10, which is above 5 and so can show
							// the trial form. TrialDays 26 gives 4, which does not.
							if(30 - thr.TrialDays > 5)
							{
								// Both halves require ResultRowsCount above zero, so the trial
								// form appears whenever the run produced result rows in either
								// mode.
								if(activeForm.Options.SearchSingleRange && activeForm.ActionProcess.ActionResult.ResultRowsCount > 0
									|| !activeForm.Options.SearchSingleRange && activeForm.ActionProcess.ActionResult.ResultRowsCount > 0)
								{
									thr.ShowTrialForm();
								}
							}
						}
					}
				}

				return res;
			}
			finally
			{
				if (activeForm != null)
					activeForm.Dispose();
				// activeForm is reset so the next Execute call passes the already-open check.
				activeForm = null;
				Excel.Worksheet tmpSheet = adxExcelUtils.Application.ActiveSheet as Worksheet;
				adxWorksheetUtils.ResetFindOptions(tmpSheet);
				// Screen updating, interactive mode and the cursor are restored in case the wizard
				// or an action left Excel frozen or busy.
				adxExcelUtils.Application.ScreenUpdating = true;
				if(!adxExcelUtils.Application.Interactive)
				{
					adxExcelUtils.Application.Interactive = true;
				}
				adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlDefault;
			}
		}

		/// <summary>
		/// Checks the active sheet before the wizard opens. A protected sheet throws a warning
		/// naming the unprotect path for version 12 or later, or for older menus. A selection that
		/// is not a Range or has no CurrentRegion throws a selection warning.
		/// </summary>
		private static void CheckInputData()
		{
			Excel.Range selRange = null;
			Excel.Range currentRegion = null;
			Excel.Worksheet currentSheet = null;
			try
			{
				currentSheet = (Excel.Worksheet)adxExcelUtils.Application.ActiveSheet;
				if(currentSheet.ProtectContents)
				{
					throw new EAdxExcelAddinWarning(adxExcelUtils.Application.appVersion >= 12 ? "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
						"You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
				}

				try
				{
					selRange = (Excel.Range)adxExcelUtils.Application.Selection;
					currentRegion = selRange.CurrentRegion;
				}
				catch
				{
					throw new EAdxExcelAddinWarning("Duplicate Remover cannot process this selection!\nSelect a single cell within a data range and try again.");
				}
			}
			finally
			{
				// The three COM references are released whether or not a warning was thrown, and
				// the cursor is set to the arrow.
				adxUtils.ReleaseComObject(currentSheet);
				adxUtils.ReleaseComObject(selRange);
				adxUtils.ReleaseComObject(currentRegion);
				adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
			}

		}
		#endregion

		#region InputBox method
		/// <summary>
		/// Computes where Excel's InputBox should appear: just below Ctrl, relative to Excel's desk
		/// window, in points. R is filled with the desk window's rectangle first, and its Left and
		/// Top are then overwritten with the result.
		/// </summary>
		internal void CalcPosition(System.Windows.Forms.Control Ctrl, ref adxWindows.RECT R)
		{			
			R.Left = 0;
			R.Right = 0;
			PointF currentDPI = new PointF(1, 1);
			IntPtr hWndDesk = IntPtr.Zero;

			hWndDesk = adxWindows.FindWindowEx(adxExcelUtils.Application.MainWindowHandle, System.IntPtr.Zero, "XLDESK",
				System.IntPtr.Zero);

			if (hWndDesk != System.IntPtr.Zero)
			{
				adxWindows.GetWindowRect(hWndDesk, ref R);
			}
			Graphics g = Ctrl.CreateGraphics();
			try
			{
				// Dividing DPI by 72 gives pixels per point. At 96 DPI the factor is 1.333, so a
				// control 400 px right of the desk edge gives Left 300.
				currentDPI.X = g.DpiX / 72;
				currentDPI.Y = g.DpiY / 72;
			}
			finally
			{
				g.Dispose();
			}

			adxWindows.RECT objRec;

			objRec = new adxWindows.RECT();
			adxWindows.GetWindowRect(Ctrl.Handle, ref objRec);
			R.Left = (int)System.Math.Truncate((objRec.Left - R.Left) / currentDPI.X);
			// Top uses the control's bottom edge plus 5 pixels, so the box opens just under the
			// control.
			R.Top = (int)System.Math.Truncate((objRec.Bottom - R.Top + 5) / currentDPI.Y);
		}

		/// <summary>
		/// Lets the user pick a range through Excel's InputBox and writes the address back into
		/// ARangeAddress. It returns false only when the box is cancelled. A reply that is neither
		/// a Range nor false throws.
		/// </summary>
		internal bool ShowRangeSelectDialog(ref string ARangeAddress, System.Windows.Forms.Control AUnderControl, string AMessageText, bool AExternalAddress, bool ASelectCurrentRegion)
		{
			bool res = true;
			XlReferenceStyle oXlRefStyle = adxExcelUtils.Application.ReferenceStyle;

			// default range
			if(ASelectCurrentRegion && String.IsNullOrEmpty(ARangeAddress))
			{
				// When no address is given and ASelectCurrentRegion is set, the box is pre-filled
				// from the current selection. Any failure here is reported as the protected-sheet
				// warning.
				try
				{
					ARangeAddress = AutoExpandRange((Excel.Range)adxExcelUtils.Application.Selection).get_AddressLocal(
						true, true, oXlRefStyle, false, System.Type.Missing);
				}
				catch
				{
					throw new EAdxExcelAddinWarning(adxExcelUtils.Application.appVersion >= 12 ? "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
						"You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
				}
			}

			adxExcelUtils.Application.Cursor = XlMousePointer.xlDefault;
			adxWindows.RECT objRec;
			objRec = new adxWindows.RECT();
			CalcPosition(AUnderControl, ref objRec);
			
			// The focused window is saved so focus can be returned to the wizard control after the
			// box closes.
			System.IntPtr focusHandler = adxWindows.GetFocus();
			System.Timers.Timer tmr = null;
			object res2 = null;
			try
			{
				// Every 50 ms the timer checks whether the InputBox window has appeared and then
				// hides the wizard. SynchronizingObject runs Elapsed on the form's UI thread.
				tmr = new System.Timers.Timer(50);
				tmr.Elapsed +=new ElapsedEventHandler(hideFormTimer_Elapsed);
				tmr.SynchronizingObject = this;
				tmr.Start();

				// Type 8 makes Excel return a Range reference, or false on Cancel, which is what
				// the checks after the call handle.
				res2 = adxExcelUtils.Application.InputBox(AMessageText, "Duplicate Remover for Microsoft Excel", 
					ARangeAddress, objRec.Left, objRec.Top, System.Type.Missing, System.Type.Missing, 8);
			}
			finally
			{
				if(tmr != null)
				{
					tmr.Dispose();
				}
				// The wizard is re-shown and Excel's main window is disabled again, so the wizard
				// stays modal after the InputBox released it.
				this.Visible = true;
				adxWindows.SetFocus(focusHandler);
				adxWindows.EnableWindow(adxExcelUtils.Application.MainWindowHandle, false);
				adxExcelUtils.Application.Cursor = XlMousePointer.xlNorthwestArrow;
			}

			if (res2 is Excel.Range) 
			{
				Excel.Range rngRes = res2 as Excel.Range;
				if (rngRes != null)
				{
					try
					{
						// A range of zero rows and zero columns is stored as an empty address.
						if (rngRes.Rows.Count == 0 && rngRes.Columns.Count == 0)
						{
							ARangeAddress = "";
						} 
						else
						{
							ARangeAddress = rngRes.get_AddressLocal(true, true, oXlRefStyle, AExternalAddress, System.Type.Missing);
						} 
					} 
					finally
					{
						adxUtils.ReleaseComObject(rngRes);
					}
				}
			} 
			else if (res2 is bool && !(bool)res2) 
			{
				res = false;
			}
			else 
			{
				throw new EAdxExcelAddinException("Application.InputBox has returned value of unexpected type.");
			}

			return res;
		}

		/// <summary>
		/// Stops the timer and hides the wizard once the active window's class name matches the
		/// dialog class being waited for. Until then it keeps polling.
		/// </summary>
		private void hideFormTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if(String.Equals(adxWindows.GetClassName(adxWindows.GetActiveWindow()), "bosa_sdm_XL9", StringComparison.InvariantCultureIgnoreCase))
			{
				(sender as System.Timers.Timer).Stop();
				this.Visible = false;
			}
		}
		#endregion

		#region Form control event handlers
		
		private void lblHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (e.Link.LinkData != null)
				System.Diagnostics.Process.Start((string)e.Link.LinkData);
		}

		private void tblKeyColumns_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			(sender as System.Windows.Forms.Control).Focus();
		}

		/// <summary>
		/// Shared bold font for level-0 nodes in trSecondRange. It is created lazily on first use
		/// and disposed with the form.
		/// </summary>
		private Font boldLevelZeroFont = null;

		/// <summary>
		/// Level-0 nodes of trSecondRange are the workbook entries, and their worksheets are the
		/// child nodes, so only workbook rows are drawn bold.
		/// </summary>
		private void trSecondRange_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
		{
			if (e.Node.Level == 0)
			{
				if (boldLevelZeroFont == null)
				{
					boldLevelZeroFont = new Font(e.Appearance.Font, FontStyle.Bold);
					this.Disposed += delegate { boldLevelZeroFont.Dispose(); };
				}
				e.Appearance.Font = boldLevelZeroFont;
			}
		}

		private void cmbDuplicatesColor_EditValueChanged(object sender, System.EventArgs e)
		{
			DevExpress.XtraEditors.ColorEdit ddEdit = sender as DevExpress.XtraEditors.ColorEdit;
			if (ddEdit == null) return;
			// Back and fore colors both take the chosen color, so the editor shows a solid swatch.
			ddEdit.BackColor = ddEdit.Color;
			ddEdit.ForeColor = ddEdit.Color;
		}

		private void internalNextClick(object sender, EventArgs e)
		{
			this.GotoNextPage();
		}

		/// <summary>
		/// Next, Back and Finish dispatch through handler fields that may be null, so a click does
		/// nothing while the handlers are disconnected.
		/// </summary>
		private void btnNext_Click(object sender, EventArgs e)
		{
			if (btnNextClickHandler != null)
				btnNextClickHandler(sender, e);
		}

		private void internalBackClick(object sender, EventArgs e)
		{
			this.GotoPrevPage();
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			if (btnBackClickHandler != null)
				btnBackClickHandler(sender, e);
		}

		private void btnStop_Click(object sender, System.EventArgs e)
		{
			// Stop only asks ActionProcess to interrupt the search. It does not close the form.
			ActionProcess.InterruptSearch();
		}

		private void internalFinishClick(object sender, EventArgs e)
		{
			this.Processdata();
		}

		private void btnFinish_Click(object sender, EventArgs e)
		{
			if (btnFinishClickHandler != null)
				btnFinishClickHandler(sender, e);
		}

		private void ShowHelp()
		{
			adxHtmlHelp.ShowHelp(Consts.ProductHelpFilePath);
		}

		private static void ShowBuyProductPage()
		{
			System.Diagnostics.Process.Start("http://www.vendor-site.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about");
		}

		private void btnBuyNow_Click(object sender, System.EventArgs e)
		{
			ShowBuyProductPage();
		}

		private void btnEnterCode_Click(object sender, System.EventArgs e)
		{
			ActivateProduct();
		}

		/// <summary>
		/// Shared by both search-mode radio buttons. It stores the mode in Options and switches
		/// which tab pages are visible.
		/// </summary>
		private void SelectSearchMode_CheckedChanged(object sender, System.EventArgs e)
		{
			Options.SearchSingleRange = rbSearchSingleRange.Checked;
			EnableSheetsSelectSearchMode();
		}
		#endregion

	}
}
