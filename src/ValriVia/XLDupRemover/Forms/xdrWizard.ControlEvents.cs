/*
 * Event handlers for a wizard form that collects Excel ranges and key columns, either for one
 * table (the SSR controls) or for two tables compared with each other (the CTR controls). Range
 * editors and a workbook/sheet tree write addresses into the form, and they grow a selection with
 * AutoExpandRange before showing it. Header checkboxes and key-column tree lists update the
 * ActionProcess sources and the sameNameColumns matching that later drawing and tooltips read.
 * Progress events from ActionProcess switch the form between input and running states. A color
 * editor is routed to Excel's own edit-color dialog. Every Excel COM object obtained here is
 * passed to ReleaseComObject in a finally block, unless it is stored for later use.
 */
#pragma warning disable 108, 114

using System;
using System.Drawing;
using System.Windows.Forms;

using ValriVia.XLDupRemover.Actions;

using Excel = Microsoft.Office.Interop.Excel;

using ValriVia.Common;
using ValriVia.Common.XL;

namespace ValriVia.XLDupRemover.Forms
{
	partial class xdrWizard : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Occurs when the button of a range editor is pressed.
		/// Shows the Range Select Dialog and puts the selected address into the editor.
		/// </summary>
		/// <param name="sender">
		/// Type: <c>System.Object</c>
		/// <br />An object that raised the event.
		/// </param>
		/// <param name="e">
		/// Type: <c>DevExpress.XtraEditors.Controls.ButtonPressedEventArgs</c>
		/// <br />Provides data for the ButtonPressed event.
		/// </param>
		private void RangeInputbox_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// Shared by the range editors: the sender decides the dialog title and the
			// constraints. An editor not listed below keeps an empty title with the defaults
			// (multi-cell, data required), and its text is set back to the raw returned address.
			DevExpress.XtraEditors.ButtonEdit btn = sender as DevExpress.XtraEditors.ButtonEdit;
			String range = string.Empty;
			string title = string.Empty;
			bool rangeHasOneCell = false;
			bool requireData = true;
			
			// The current text is passed by ref, so the dialog starts from it and, when the user
			// confirms, returns the chosen address in the same variable.
			range = btn.Text;
			if (btn == edSourceRange) {
				title = "Select your Table.\nIt should contain one block of contiguous cells and at least two rows.";
				rangeHasOneCell = false;
				requireData = true;
			} else if (btn == edSecondRangeCTR) {
				title = "Select Table 2 to compare it with Table 1.\nIt should contain one block of contiguous cells.\nIt must not overlap Table 1.";
				rangeHasOneCell = false;
				requireData = false;
			} else if (btn == edCopyDestRange) {
				title = "Select a cell to copy the resulting range.";
				rangeHasOneCell = true;
				requireData = false;
			}
		
			Excel.Range xlRangeToShow = null;
			try {
				try {
					if (ShowRangeSelectDialog(ref range, btn, title, rangeHasOneCell, requireData)) {
						if (btn == edSourceRange || btn == edSecondRangeCTR) {
							// For the table editors, the picked range is grown by AutoExpandRange.
							// If that returns a different object, the picked one is released here;
							// otherwise the single object is released once in the finally block.
							Excel.Range xlRangeSelected = adxRangeUtils.RangeByAddressLocal(range);
							xlRangeToShow = AutoExpandRange(xlRangeSelected);
							if (xlRangeSelected != xlRangeToShow)
								ValriVia.Common.adxUtils.ReleaseComObject(xlRangeSelected);
							Common.XL.adxRangeUtils.RangeSelect(xlRangeToShow);
							// Rows and columns are absolute and in the application's current
							// reference style. The External argument is rangeHasOneCell, which is
							// false here, so the address carries no workbook or sheet prefix.
							btn.Text = xlRangeToShow.get_AddressLocal(true, true, Common.XL.adxExcelUtils.Application.ReferenceStyle, rangeHasOneCell, System.Type.Missing);
						} else if (btn == edCopyDestRange) {
							Excel.Range xlRangeSelected = adxRangeUtils.RangeByAddressLocal(range);
							// Only the top-left cell is kept: a pick of B2:D9 becomes $B$2.
							// Because rangeHasOneCell is true for this editor, the External
							// argument adds the workbook and sheet prefix.
							xlRangeToShow = xlRangeSelected.Cells[1, 1] as Excel.Range;
							ValriVia.Common.adxUtils.ReleaseComObject(xlRangeSelected);
							btn.Text = xlRangeToShow.get_AddressLocal(true, true, Common.XL.adxExcelUtils.Application.ReferenceStyle, rangeHasOneCell, System.Type.Missing);
						} else {
							btn.Text = range;
						}
						
						// Selecting the new text lets the user type over it at once.
						btn.SelectAll();
					}
				}
				catch (ValriVia.Common.XL.EAdxExcelAddinException ex) {
					if (ex is ValriVia.Common.XL.EAdxExcelAddinWarning) {
						ValriVia.Common.MessageBoxHtml.Show(
							ex.Message,
							"Duplicate Remover for Microsoft Excel",
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					} else if (ex is ValriVia.Common.XL.EAdxExcelUtilsException &&
					          (ex as ValriVia.Common.XL.EAdxExcelUtilsException).ErrorCode == 3) {
						ValriVia.Common.MessageBoxHtml.Show(
							"Please select the valid range.",
							"Duplicate Remover for Microsoft Excel",
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					} else {
						throw;
					}
				}
			} finally {
				ValriVia.Common.adxUtils.ReleaseComObject(xlRangeToShow);
				xlRangeToShow = null;
			}
		}
		
		/// <summary>
		/// The tree has workbook nodes at level 0 and their sheet nodes at level 1. The
		/// sheetsTreeColumn value is used as the name index into Excel's Workbooks and Worksheets
		/// collections.
		/// </summary>
		void trSecondRange_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			if (e.Node == null) {
				return;
			}
			
			Excel.Workbooks xWBs = null;
			Excel.Workbook xWB = null;
			Excel.Sheets xWSs = null;
			Excel.Worksheet xWS = null;
			object obSelected = null;
			
			try {
				switch (e.Node.Level) {
					// A workbook node activates that workbook and takes its active sheet as the
					// second table's sheet. xWS is kept in RangeSheet, so the finally block does
					// not release it.
					case 0:
						xWBs = ValriVia.Common.XL.adxExcelUtils.Application.Workbooks;
						xWB = xWBs[e.Node.GetValue(sheetsTreeColumn)];
						xWS = xWB.ActiveSheet as Excel.Worksheet;
						((Excel._Workbook)xWB).Activate();
						ActionProcess.SecondSourceCTR.RangeSheet = xWS;;
						break;
					case 1:
						xWBs = ValriVia.Common.XL.adxExcelUtils.Application.Workbooks;
						xWB = xWBs[e.Node.ParentNode.GetValue(sheetsTreeColumn)];
						xWSs = xWB.Worksheets;
						xWS = xWSs[e.Node.GetValue(sheetsTreeColumn)] as Excel.Worksheet;
						Common.XL.adxWorksheetUtils.Activate(xWS);
						ActionProcess.SecondSourceCTR.RangeSheet = xWS;;
						break;
					default:
						break;
				}
				
				// The second range is refilled from the current selection in every case except
				// one: the editor is empty and both sheets are set and are the same worksheet. In
				// that case the editor is left untouched.
				if (!string.IsNullOrEmpty(edSecondRangeCTR.Text) ||
				    ActionProcess.SecondSourceCTR.RangeSheet == null || ActionProcess.FirstSourceCTR.RangeSheet == null ||
				    !Common.XL.adxWorksheetUtils.SameWorksheet(ActionProcess.SecondSourceCTR.RangeSheet, ActionProcess.FirstSourceCTR.RangeSheet)) {
					obSelected = ValriVia.Common.XL.adxExcelUtils.Application.Selection;
					// A non-range selection, such as a shape, clears the address instead of
					// keeping one from another sheet.
					if (obSelected is Excel.Range) {
						var xlRange = obSelected as Excel.Range;
						Excel.Range xlDataRange = null;
						try {
							xlDataRange = AutoExpandRange(xlRange);
							Common.XL.adxRangeUtils.RangeSelect(xlDataRange);
							edSecondRangeCTR.Text = xlDataRange.get_AddressLocal(true, true, ValriVia.Common.XL.adxExcelUtils.Application.ReferenceStyle, false, System.Type.Missing);
						} finally {
							ValriVia.Common.adxUtils.ReleaseComObject(xlDataRange);
							xlDataRange = null;
							ValriVia.Common.adxUtils.ReleaseComObject(xlRange);
							xlRange = null;
						}
					} else {
						edSecondRangeCTR.Text = string.Empty;
					}
				}
			} finally {
				ValriVia.Common.adxUtils.ReleaseComObject(xWSs);
				xWSs = null;
				ValriVia.Common.adxUtils.ReleaseComObject(xWB);
				xWB = null;
				ValriVia.Common.adxUtils.ReleaseComObject(xWBs);
				xWBs = null;
			}
		}
		
		/// <summary>
		/// Each checkbox stores its flag on its own source. For the two first-table sources, the
		/// source's DataRange is selected again after the flag changes. The second-table checkbox
		/// only stores the flag.
		/// </summary>
		void cbRangeHasHeader_CheckedChanged(object sender, EventArgs e)
		{
			if (sender == cbDataRangeHasHeaderSSR) {
				ActionProcess.SourceSSR.HasHeaderRow = cbDataRangeHasHeaderSSR.Checked;
                Common.XL.adxRangeUtils.RangeSelect(ActionProcess.SourceSSR.DataRange);
			} else if (sender == cbFirstRangeHasHeaderCTR) {
				ActionProcess.FirstSourceCTR.HasHeaderRow = cbFirstRangeHasHeaderCTR.Checked;
                Common.XL.adxRangeUtils.RangeSelect(ActionProcess.FirstSourceCTR.DataRange);
			} else if (sender == cbSecondRangeHasHeaderCTR) {
				ActionProcess.SecondSourceCTR.HasHeaderRow = cbSecondRangeHasHeaderCTR.Checked;
			}
			
			// Name-based column matching needs header rows on both tables, so it is cleared
			// otherwise. The key-column tree is then refreshed, because its bold names come from
			// sameNameColumns.
			if (cbFirstRangeHasHeaderCTR == sender || cbSecondRangeHasHeaderCTR == sender) {
				if (ActionProcess.FirstSourceCTR.HasHeaderRow && ActionProcess.SecondSourceCTR.HasHeaderRow) {
					sameNameColumns.UpdateNames(ActionProcess.FirstSourceCTR.RangeColumns, ActionProcess.SecondSourceCTR.RangeColumns);
				} else {
					sameNameColumns.Columns.Clear();
				}
				
				tblKeyColumnsCTR.Refresh();
				RefershAutoDetectButtonState();
			}
		}
		
		void btnSelectAllColumns_Click(object sender, EventArgs e)
		{
			if (sender == btnAutoDetectKeyColumnsCTR) {
				tblKeyColumnsCTR_SelectAllSameColumns();
			} else if (sender == btnClearAllCTR) {
				tblKeyColumnsCTR_SetAllColumnsChecked(false);
			}
		}
		
		/// <summary>
		/// Only the focused cell of a focused tree gets custom painting; other cells return
		/// unhandled and get the default look.
		/// </summary>
		void tblKeyColumns_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
		{
			DevExpress.XtraTreeList.TreeList tl = sender as DevExpress.XtraTreeList.TreeList;
	
			if (tl.FocusedNode != e.Node || !tl.Focused ) {
				return;
			}
			
			Graphics g = e.Graphics;
			Rectangle rect = e.Bounds;
			// The normal cell is painted first, then a 1-pixel frame in a 50% hatch of the cell's
			// back and fore colors is drawn over it.
			tl.Painter.DefaultPaintHelper.DrawNodeCell(e);
			System.Drawing.Drawing2D.HatchBrush fillBrush = 
			    new System.Drawing.Drawing2D.HatchBrush(
			    	System.Drawing.Drawing2D.HatchStyle.Percent50,
			    	e.Appearance.BackColor, e.Appearance.ForeColor);
			// Vertical edges are drawn only on the outer cells of the row, so the frame spans the
			// whole row. The left edge is skipped when checkboxes are shown.
			if (e.Column.VisibleIndex == 0 && !tl.OptionsView.ShowCheckBoxes) {
				g.FillRectangle(fillBrush, new Rectangle(rect.X, rect.Y, 1, rect.Height));
			}
			if (e.Column.VisibleIndex == tl.Columns.Count - 1) {
				g.FillRectangle(fillBrush, new Rectangle(rect.Right - 1, rect.Y, 1, rect.Height));
			}
			// Top and bottom lines are one pixel wider than the cell, so they join the next cell's
			// lines without a gap.
			g.FillRectangle(fillBrush, new Rectangle(rect.X, rect.Y, rect.Width + 1, 1));
			g.FillRectangle(fillBrush, new Rectangle(rect.X, rect.Bottom - 1, rect.Width + 1, 1));
			fillBrush.Dispose();
			e.Handled = true;
		}

		void tblKeyColumnsSSR_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
		{// It is important to place here TreeListColumn objects, not hardcoded numbers 
			if (e.Node == null) {
				return;
			}
			
			// The new value is the inverse of the node's stored value rather than e.Value, and it
			// is written back to the node directly. For this tree the xlColumnListItem in the
			// node's Tag also records the key-column flag.
			if (e.Column == CheckboxColumnSSR) {
                bool newValue = !(bool)(e.Node.GetValue(CheckboxColumnSSR));
                ValriVia.XLDupRemover.Actions.xlColumnListItem xlCol = (ValriVia.XLDupRemover.Actions.xlColumnListItem)(e.Node.Tag);
                xlCol.IsKeyColumn = newValue;
                e.Node.SetValue(CheckboxColumnSSR, newValue);
				RefreshItemsCountLabelsSSR();
			} else if (e.Column == colCheckboxColumnCTR) {
                bool newValue = !(bool)(e.Node.GetValue(colCheckboxColumnCTR));
                tblKeyColumnsCTR_SetColumnChecked(e.Node, newValue);
				RefreshItemsCountLabelsCTR();

                // When a first-table column is newly checked and has no same-named column in the
                // second table, the second-table column dropdown opens so the user can pick its
                // counterpart.
                if (newValue &&
                    !sameNameColumns.NameExists(((ValriVia.XLDupRemover.Actions.xlColumnListItem)e.Node.GetValue(colFirstRangeColumnCTR)).ColumnName)) {
                    ShowColumnComboboxPopup(colSecondRangeColumnCTR);
                }
			}
		}
		
		/// <summary>
		/// The editor opens in the focused node's cell for the given column. The popup drops only
		/// if that editor is a ComboBoxEdit.
		/// </summary>
		private void ShowColumnComboboxPopup(DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn)
		{
			DevExpress.XtraTreeList.TreeList treeList = treeListColumn.TreeList;
			treeList.FocusedColumn = treeListColumn;
			treeList.ShowEditor();
			DevExpress.XtraEditors.ComboBoxEdit editor = treeList.ActiveEditor as DevExpress.XtraEditors.ComboBoxEdit;
			if (editor != null) {
				editor.ShowPopup();
			}
		}
		
		void ActionProcess_ProcessRows(ActionProcess Sender)
		{
			lblRowsCount.Text = Sender.ProcessedRowsCount.ToString();
		}
		
		/// <summary>
		/// DoEvents lets pending messages run before the cursor is reset. Success sets DialogResult
		/// to OK. Failure turns the Stop button into a Cancel-result Close button that Esc also
		/// triggers.
		/// </summary>
		void ActionProcess_AfterFinish(ActionProcess Sender, bool Success)
		{
			Application.DoEvents();
			this.Cursor = Cursors.Default;
			if (Success) {
				DialogResult = System.Windows.Forms.DialogResult.OK;
			} else {
				btnStop.Text = "Close";
				btnStop.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.CancelButton = btnStop;
				this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
		}
		
		/// <summary>
		/// Keyboard preview is turned off while the process runs. The row counter is shown,
		/// starting at 0, only when Options.SearchSingleRange is false.
		/// </summary>
		void ActionProcess_BeforeStart(ActionProcess Sender)
		{
			Application.DoEvents();
			this.Cursor = Cursors.WaitCursor;
			this.KeyPreview = false;
			pnlActionProgress.Visible = true;
			if (Options.SearchSingleRange) {
				lblRowsCountLabel.Visible = false;
				lblRowsCount.Visible = false;
			} else {
				lblRowsCountLabel.Visible = true;
				lblRowsCount.Visible = true;
				lblRowsCount.Text = 0.ToString();
			}
		}
		
		/// <summary>
		/// Nodes are rebuilt from RangeColumns unless only text is refreshed and nodes already
		/// exist. In refresh mode the existing nodes must match RangeColumns one to one, because
		/// the loop below indexes both with i.
		/// </summary>
		void SourceSSR_AfterFillColumnNames(object Obj, bool AOnlyRefreshText)
		{
			tblKeyColumnsSSR.BeginUnboundLoad();
			try {
				if (!AOnlyRefreshText || (tblKeyColumnsSSR.Nodes.Count <= 0)) {
					tblKeyColumnsSSR.Nodes.Clear();
					for (int i = 0; i < ActionProcess.SourceSSR.RangeColumns.Count; i++) {
						// Each node starts unchecked with empty name and preview cells. Its Tag
						// holds the xlColumnListItem that the checkbox handler updates.
						tblKeyColumnsSSR.AppendNode(new object[] {false, string.Empty, string.Empty}, -1, ActionProcess.SourceSSR.RangeColumns[i]);
					}
				}

				Excel.Range xlRange = null;
				// i is the 0-based node index and j the 1-based Excel column, so node 0 shows the
				// text of DataRange.Cells[1, 1], node 1 of Cells[1, 2], and so on. Text is the
				// cell's displayed, formatted value.
				for (int i = 0, j = 1; i < ActionProcess.SourceSSR.RangeColumns.Count;) {
					DevExpress.XtraTreeList.Nodes.TreeListNode tn = tblKeyColumnsSSR.Nodes[i];
					xlRange = (Excel.Range)ActionProcess.SourceSSR.DataRange.Cells[1, j];
					tn.SetValue(NamesColumnSSR, ActionProcess.SourceSSR.RangeColumns[i].ColumnName);
					tn.SetValue(FirstRangeRowContentSSR, xlRange.Text);
					ValriVia.Common.adxUtils.ReleaseComObject(xlRange);
					++i;
					++j;
				}
			} finally {
				// EndUnboundLoad is in finally, so the tree leaves batch mode even if a COM call
				// fails.
				tblKeyColumnsSSR.EndUnboundLoad();
			}
		}

		void SourceCTR_AfterFillColumnNames(object Obj, bool AOnlyRefreshText)
		{
			tblKeyColumnsCTR.BeginUnboundLoad();
			try {
				if (!AOnlyRefreshText || (tblKeyColumnsCTR.Nodes.Count <= 0)) {
					tblKeyColumnsCTR.Nodes.Clear();
					for (int i = 0; i < ActionProcess.FirstSourceCTR.RangeColumns.Count; i++) {
						// The node cells hold the checkbox, the first table's xlColumnListItem
						// itself (the source of the name and the bold check), an empty preview,
						// and a null second-table column that means none is chosen. No Tag is used
						// here.
						tblKeyColumnsCTR.AppendNode(new object[] {false, ActionProcess.FirstSourceCTR.RangeColumns[i], string.Empty, null}, -1, null);
					}
				}

				Excel.Range xlRange = null;
				for (int i = 0, j = 1; i < ActionProcess.FirstSourceCTR.RangeColumns.Count;) {
					DevExpress.XtraTreeList.Nodes.TreeListNode tn = tblKeyColumnsCTR.Nodes[i];
					xlRange = (Excel.Range)ActionProcess.FirstSourceCTR.DataRange.Cells[1, j];
					tn.SetValue(colFirstRangeRowContentCTR, xlRange.Text);
					ValriVia.Common.adxUtils.ReleaseComObject(xlRange);
					++i;
					++j;
				}
			} finally {
				tblKeyColumnsCTR.EndUnboundLoad();
			}
		}
		
		/// <summary>
		/// "- None -" is always the first item. CloseUp and ShownEditor compare against the same
		/// literal, so the three must stay identical.
		/// </summary>
		private void FillSecondRangeColumnCombobox()
		{
			DevExpress.XtraEditors.Controls.ComboBoxItemCollection items = secondRangeColumnsComboBox.Items;
			items.BeginUpdate();
			try {
				items.Clear();
				items.Add("- None -");
				foreach (ValriVia.XLDupRemover.Actions.xlColumnListItem xlCol in ActionProcess.SecondSourceCTR.RangeColumns) {
					items.Add(xlCol);
				}
			} finally {
				items.EndUpdate();
			}
		}
		
		/// <summary>
		/// A text-only refresh leaves the column list as it is; only a full fill rebuilds the
		/// combobox items.
		/// </summary>
		void SecondSourceCTR_AfterFillColumnNames(object Obj, bool AOnlyRefreshText)
		{
			if (AOnlyRefreshText) {
				return;
			}
			FillSecondRangeColumnCombobox();
		}
		
		void secondRangeColumnsComboBox_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
		{
			// Any close mode except Cancel accepts the value.
			e.AcceptValue = (e.CloseMode != DevExpress.XtraEditors.PopupCloseMode.Cancel);
			
			if (e.AcceptValue && tblKeyColumnsCTR.FocusedColumn == colSecondRangeColumnCTR) {
				DevExpress.XtraTreeList.Nodes.TreeListNode tn = tblKeyColumnsCTR.FocusedNode;
				// The "- None -" entry is stored as null and unchecks the row. A real column
				// checks the row if it is not checked yet, and an already checked row stays as it
				// is.
				if (e.Value is string && (string)e.Value == "- None -") {
					e.Value = null;
					tblKeyColumnsCTR_SetColumnChecked(tn, false);
					RefreshItemsCountLabelsCTR();
				} else if (e.Value != null && !(bool)(tn.GetValue(colCheckboxColumnCTR))) {
					tblKeyColumnsCTR_SetColumnChecked(tn, true);
					RefreshItemsCountLabelsCTR();
				}
			}
		}
		
		void xdrWizard_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
		
		void xdrWizard_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
		}
		
		/// <summary>
		/// Only selected items are painted, in the tree's focused-cell colors, so the dropdown
		/// highlight matches the tree. The text box starts at x = 2 and is 4 pixels narrower than
		/// the item.
		/// </summary>
		private static void DrawSelectedComboboxItem(DevExpress.XtraEditors.ListBoxDrawItemEventArgs e, DevExpress.XtraTreeList.TreeList treeList)
		{
			if ((e.State & System.Windows.Forms.DrawItemState.Selected) == 0) {
				return;
			}
			
			e.Cache.FillRectangle(e.Cache.GetSolidBrush(treeList.Appearance.FocusedCell.BackColor), e.Bounds);
			Rectangle newRect = new Rectangle(2, e.Bounds.Top, e.Bounds.Width - 4, e.Bounds.Height);
			e.Cache.DrawString(e.Item.ToString(), e.Appearance.Font, e.Cache.GetSolidBrush(treeList.Appearance.FocusedCell.ForeColor), newRect, e.Appearance.GetStringFormat());
			e.Handled = true;
		}
		
		void secondRangeColumnsComboBox_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
		{
			if ((e.State & System.Windows.Forms.DrawItemState.Selected) == 0) {
				return;
			}
			DrawSelectedComboboxItem(e, tblKeyColumnsCTR);
		}
		
		void btnAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The same AdxThreadInfo instance shows the about form for the current tab and then
			// updates the info panels, before it is disposed.
			using (AdxThreadInfo ti = new AdxThreadInfo()) {
				ti.ShowAboutForm(false, pcMain.SelectedTabPage);
				this.UpdateInfoPanelsState(ti);
			}
		}
		
		void btnHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		   this.ShowHelp();
		}
		
		void btnSupport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			using (AdxThreadInfo ti = new AdxThreadInfo()) {
				// The string from GenerateSupportMail goes to Process.Start, which hands it to the
				// shell to open.
				System.Diagnostics.Process.Start(ti.GenerateSupportMail());
			}
		}
		
		void btnReg_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.ActivateProduct();
		}
		
		/// <summary>
		/// A bold font is created lazily from the first cell's font that needs it, and then reused
		/// for every later bold cell.
		/// </summary>
		private System.Drawing.Font boldColumnNameFont;

		void tblKeyColumnsCTR_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
		{
			// A first-table column name is shown in bold when sameNameColumns holds a column with
			// the same name.
			if (e.Column == colFirstRangeColumnCTR) {
				ValriVia.XLDupRemover.Actions.xlColumnListItem xlCol = (ValriVia.XLDupRemover.Actions.xlColumnListItem)(e.Node.GetValue(colFirstRangeColumnCTR));
				if (sameNameColumns.NameExists(xlCol.ColumnName)) {
					if (boldColumnNameFont == null) {
						boldColumnNameFont = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
					}
					e.Appearance.Font = boldColumnNameFont;
				}
			}
		}
		
		void tblKeyColumnsCTR_ShownEditor(object sender, EventArgs e)
		{
			DevExpress.XtraTreeList.TreeList tl = (sender as DevExpress.XtraTreeList.TreeList);
			// An empty second-table cell opens showing "- None -" rather than a blank editor.
			if (tl.FocusedColumn == colSecondRangeColumnCTR && tl.ActiveEditor.EditValue == null) {
				tl.ActiveEditor.EditValue = "- None -";
			}
		}

		void cbCreateBackupWorksheet_CheckedChanged(object sender, EventArgs e)
		{
			this.Options.WorkseetBackupCopy = (sender as DevExpress.XtraEditors.CheckEdit).Checked;
		}
		
		void colorPickEdit1_TooltipShowing(object sender, DevExpress.XtraEditors.ColorPickEditTooltipShowingEventArgs e)
		{
			System.Drawing.Color clr = e.Color;
			// Known colors get a title-only tooltip with the color's name.
			if (clr.IsKnownColor) {
				e.ContentText = null;
				e.TitleText = e.Color.Name;
			}
		}

		/// <summary>
		/// The library's own color dialog is made invisible and zero-sized and closes itself on
		/// Load. The Closed handler then shows Excel's edit-color dialog in its place.
		/// </summary>
		void colorPickEdit1_ColorPickDialogShowing(object sender, DevExpress.XtraEditors.ColorPickDialogShowingEventArgs e)
		{
			if (e.Form != null) {
				e.Form.Opacity = 0;
				e.Form.Size = new Size(0, 0);
				e.Form.Load += ColorPickerFormload;
			}
		}
		
		void ColorPickerFormload(object sender, EventArgs e)
		{
			(sender as Form).Close();
		}

		void colorPickEdit1_ColorPickDialogClosed(object sender, DevExpress.XtraEditors.ColorPickDialogClosedEventArgs e)
		{
			Excel.Dialogs xldialogs = null;
			Excel.Workbook xlActiveWorkbook = null;
			Excel.Dialog xlColorDlg = null;
			// Excel's dialog edits this palette slot of the active workbook, and the chosen color
			// is read back from the same slot.
			const Int32 customColorsIndex = 32;
			
			try {
				xldialogs = Common.XL.adxExcelUtils.Application.excelApp.Dialogs;
				if (xldialogs != null) {
					xlActiveWorkbook = Common.XL.adxExcelUtils.Application.ActiveWorkbook;
					// Without an active workbook nothing is shown and the editor color is
					// unchanged.
					if (xlActiveWorkbook != null) {
						xlColorDlg = xldialogs[Excel.XlBuiltInDialog.xlDialogEditColor];
						if (xlColorDlg != null && xlColorDlg.Show(customColorsIndex,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value,
						                                          System.Reflection.Missing.Value)) {
						    // Show returns true only when the user confirms. The palette entry is
						    // an OLE color value, which FromOle converts to a System.Drawing
						    // color.
						    edDuplicatesColor.Color = System.Drawing.ColorTranslator.FromOle(Convert.ToInt32(xlActiveWorkbook.get_Colors(customColorsIndex)));
    					}
					}
				}
			} finally {
				ValriVia.Common.adxUtils.ReleaseComObject(xldialogs);
				ValriVia.Common.adxUtils.ReleaseComObject(xlActiveWorkbook);
				ValriVia.Common.adxUtils.ReleaseComObject(xlColorDlg);
			}
		}

		void edDuplicatesColor_ColorChanged(object sender, EventArgs e)
		{
			Options.Color = edDuplicatesColor.Color;
			// The editor's automatic color follows the chosen color, so picking "Automatic" keeps
			// the current color.
			edDuplicatesColor.Properties.AutomaticColor = edDuplicatesColor.Color;
		}
		
		void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			if (e.SelectedControl is DevExpress.XtraTreeList.TreeList) {
				DevExpress.XtraTreeList.TreeList treeList = ((DevExpress.XtraTreeList.TreeList)e.SelectedControl);
				DevExpress.XtraTreeList.TreeListHitInfo hit = treeList.CalcHitInfo(e.ControlMousePosition);
				// Only the header of the checkbox column gets a tooltip, and its text matches the
				// state of the header checkbox: clear when all rows are checked, tick otherwise.
				if (hit.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Column && hit.Column == CheckboxColumnSSR) {
					var _objectinfo = new DevExpress.XtraTreeList.ViewInfo.TreeListCellToolTipInfo(hit.Node, hit.Column, null);
					string _text = GetKeyColumnsSSR_IsAllChecked() ? "Clear this checkbox to unselect all columns." :
                                                                    "Tick this checkbox to select all columns.";
					e.Info = new DevExpress.Utils.ToolTipControlInfo(_objectinfo, _text);
				}
			}
		}

        /// <summary>
        /// Returns true for an empty collection, and false at the first unchecked node. The
        /// checkbox cell of each node must hold a bool for the cast.
        /// </summary>
        private static bool IsAllChecked(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes,
                                         DevExpress.XtraTreeList.Columns.TreeListColumn columnWithCheckbox)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode tn in nodes) {
                if (!(bool)(tn.GetValue(columnWithCheckbox))) {
                    return false;
                }
            }
            
            return true;
        }

		bool GetKeyColumnsSSR_IsAllChecked()
		{
			return IsAllChecked(this.tblKeyColumnsSSR.Nodes, this.CheckboxColumnSSR);
		}
		
		void tblKeyColumnsSSR_CustomDrawColumnHeader(object sender, DevExpress.XtraTreeList.CustomDrawColumnHeaderEventArgs e)
		{
			if (e.Column == CheckboxColumnSSR) {
				const int space = 3;
				Rectangle bounds = e.Bounds;
				// The header checkbox is a 12x12 box inset 3 pixels from the header's top-left,
				// plus headerCheckEditLocationOffset.
				Rectangle rect = new Rectangle(bounds.Left + space + headerCheckEditLocationOffset.X, e.Bounds.Top + space + headerCheckEditLocationOffset.Y, 12, 12);
				var info = (DevExpress.XtraTreeList.ViewInfo.ColumnInfo)e.ObjectArgs;
				{
					System.Drawing.Rectangle captionRect = info.CaptionRect;
	                // A caption starting closer than 15 pixels (12 + 3) to the left is shifted
	                // right by 15. A caption at Left 5, for example, moves to 20 so it clears the
	                // checkbox.
	                if (captionRect.Left < rect.Width + space) {
						info.CaptionRect = new Rectangle(new Point(info.CaptionRect.Left + (rect.Width + space),
						                                           info.CaptionRect.Top),
						                                 info.CaptionRect.Size);
	                }
					e.Painter.DrawObject(info);
					// The default header is drawn first, then the checkbox on top of it, checked
					// only when every row is checked.
					DrawHeaderCheckBox(e.Graphics, headerCheckEditSSR, rect, GetKeyColumnsSSR_IsAllChecked());
					e.Handled = true;
				}
			}
		}
	}
}
#pragma warning restore 108, 114
