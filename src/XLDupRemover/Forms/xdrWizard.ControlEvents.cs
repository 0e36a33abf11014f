/*
 * Event handlers for a wizard form that let the user pick worksheet ranges, choose key columns and
 * a highlight color, and follow a running action. Range editor buttons open a selection dialog,
 * expand and select the range in Excel, and write its local address back. The workbook and sheet
 * tree sets the second CTR source sheet and can prefill that source's address from the current
 * selection. Fill events from the ActionProcess sources rebuild the key-column tree lists and the
 * second-range combo, whose close-up and checkbox edits go through SetColumnCheckedCTR and the
 * count labels. BeforeStart and AfterFinish move the form into and out of its processing state,
 * and the COM ranges, sheets and workbooks taken here are released in finally blocks.
 */
namespace XLDupRemover.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ValriVia.Common;
    using ValriVia.Common.XL;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using Excel2 = Excel;
    using XLDupRemover.Actions;

    public partial class xdrWizard : XtraForm
    {
        /// <summary>
        /// Shared by the three range editors. The sender's identity picks the prompt text and the
        /// two flags passed to ShowRangeSelectDialog, and dodncrn is also passed to
        /// get_AddressLocal. An unknown sender keeps the defaults (empty text, dodncrn false, dv
        /// true) and gets the dialog's address written back unchanged.
        /// </summary>
        private void RangeInputbox_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            var edb = sender as ButtonEdit;
            var address = string.Empty;
            string helpText = string.Empty;
            bool dodncrn = false;
            bool dv = true;
            // The editor's current text seeds the dialog. It is passed by ref, so the dialog hands
            // the chosen address back in the same variable.
            address = edb.Text;
            if (ReferenceEquals(edb, edSourceRange))
            {
                helpText = "Select your Table.\nIt should contain one block of contiguous cells and at least two rows.";
                dodncrn = false;
                dv = true;
            }
            else if (ReferenceEquals(edb, edSecondRangeCTR))
            {
                helpText = "Select Table 2 to compare it with Table 1.\nIt should contain one block of contiguous cells.\nIt must not overlap Table 1.";
                dodncrn = false;
                dv = false;
            }
            else if (ReferenceEquals(edb, edCopyDestRange))
            {
                helpText = "Select a cell to copy the resulting range.";
                dodncrn = true;
                dv = false;
            }
            
            Excel2.Range rng = null;
            try
            {
                if (ShowRangeSelectDialog(ref address, edb, helpText, dodncrn, dv))
                {
                    if (ReferenceEquals(edb, edSourceRange) || ReferenceEquals(edb, edSecondRangeCTR))
                    {
                        // Table editors: the address is resolved in local notation, grown by
                        // AutoExpandRange and selected in Excel. It is then written back as an
                        // absolute address in the application's reference style, so the text
                        // matches what is selected.
                        rng = adxRangeUtils.RangeByAddressLocal(address);                        
                        rng = AutoExpandRange(rng);

                        adxRangeUtils.RangeSelect(rng);

                        edb.Text = rng.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, dodncrn);
                    }
                    else if (ReferenceEquals(edb, edCopyDestRange))
                    {
                        // The destination editor keeps only the top-left cell. For example,
                        // selecting C5:F20 writes back $C$5 in A1 style. The full range is
                        // released at once because only that cell is used afterwards.
                        var fullRng = adxRangeUtils.RangeByAddressLocal(address);
                        rng = fullRng.Cells[1, 1] as Excel2.Range;
                        adxUtils.ReleaseComObject(fullRng);
                        edb.Text = rng.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, dodncrn);
                    }
                    else
                        edb.Text = address;
                    // Highlights the new address in the editor.
                    edb.SelectAll();
                }
            }
            catch (EAdxExcelAddinException exe)
            {
                // Add-in warnings show their own message, and utils error code 3 gets a generic
                // prompt. Any other add-in exception is rethrown with its stack intact, and the
                // finally block still runs.
                if (exe is EAdxExcelAddinWarning)
                {
                    MessageBoxHtml.Show(exe.Message, "Duplicate Remover for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (exe is EAdxExcelUtilsException && ((EAdxExcelUtilsException) exe).ErrorCode == 3)
                {
                    MessageBoxHtml.Show("Please select the valid range.", "Duplicate Remover for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                    throw;
            }
            finally
            {
                // Runs on every path, including exceptions. In the branch that only copies the
                // address, rng is still null here.
                adxUtils.ReleaseComObject(rng);
                rng = null;
            }
        }

        /// <summary>
        /// Acts only on focus changes in trSecondRange. A level 0 node is a workbook and a level 1
        /// node is a sheet under it. The sheetsTreeColumn values index the Workbooks and Worksheets
        /// collections by name, and nodes at other levels leave RangeSheet as it was.
        /// </summary>
        private void trSecondRange_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node == null) return;

            if (ReferenceEquals(sender, trSecondRange))
            {
                Excel2.Workbooks workbooks = null;
                Excel2.Workbook workbook = null;
                Excel2.Sheets sheets = null;
                Excel2.Worksheet sheet = null;
                object sel = null;
                try
                {
                    switch (e.Node.Level)
                    {
                        // Workbook node: the workbook's active sheet becomes the second source
                        // sheet, and the workbook is brought to the front.
                        case 0:
                            workbooks = adxExcelUtils.Application.Workbooks;
                            workbook = (Excel2.Workbook) workbooks[e.Node.GetValue(sheetsTreeColumn)];
                            sheet = (Excel2.Worksheet) workbook.ActiveSheet;
                            workbook.Activate();

                            ActionProcess.SecondSourceCTR.RangeSheet = sheet;
                            break;

                        // Sheet node: the parent node's value names the workbook that holds the
                        // sheet.
                        case 1:
                            workbooks = adxExcelUtils.Application.Workbooks;
                            workbook = (Excel2.Workbook) workbooks[e.Node.ParentNode.GetValue(sheetsTreeColumn)];
                            sheets = workbook.Worksheets;
                            sheet = (Excel2.Worksheet) sheets[e.Node.GetValue(sheetsTreeColumn)];

                            adxWorksheetUtils.Activate(sheet);
                            ActionProcess.SecondSourceCTR.RangeSheet = sheet;

                            break;
                    }

                    // Prefills Table 2 only when its editor is empty and both CTR sources sit on
                    // the same worksheet. A Range selection is expanded, selected and written in.
                    // Anything else in the selection, such as a chart or shape, clears the editor.
                    if (string.IsNullOrEmpty(edSecondRangeCTR.Text) &&
                        ActionProcess.SecondSourceCTR.RangeSheet != null && ActionProcess.FirstSourceCTR.RangeSheet != null &&
                        adxWorksheetUtils.SameWorksheet(ActionProcess.SecondSourceCTR.RangeSheet,
                            ActionProcess.FirstSourceCTR.RangeSheet))
                    {
                        sel = adxExcelUtils.Application.Selection;
                        if (sel is Excel2.Range) {

                            // sel and activeRange refer to the same COM object, which is released
                            // once in the inner finally.
                            Excel2.Range activeRange = sel as Excel2.Range;

                            Excel2.Range srcRange = null;
                            try {
                                srcRange = AutoExpandRange(activeRange);
                                adxRangeUtils.RangeSelect(srcRange);
                                edSecondRangeCTR.Text = srcRange.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, false);
                            }
                            finally {
                                adxUtils.ReleaseComObject(srcRange);
                                srcRange = null;
                                adxUtils.ReleaseComObject(activeRange);
                                activeRange = null;
                            }
                        }
                        else
                            edSecondRangeCTR.Text = string.Empty;
                    }
                }
                finally
                {
                    // sheet is not released here; the same reference is stored in
                    // SecondSourceCTR.RangeSheet.
                    adxUtils.ReleaseComObject(sheets);
                    sheets = null;
                    adxUtils.ReleaseComObject(workbook);
                    workbook = null;
                    adxUtils.ReleaseComObject(workbooks);
                    workbooks = null;
                }
            }
        }

        /// <summary>
        /// Stores the header flag on the matching source. For SSR and the first CTR source,
        /// DataRange is read after the flag changes, so the Excel selection shows the data rows
        /// under the new header choice. The second CTR source only stores the flag.
        /// </summary>
        private void cbRangeHasHeader_CheckedChanged(object sender, EventArgs e)
        {
            if (ReferenceEquals(sender, cbDataRangeHasHeaderSSR))
            {
                ActionProcess.SourceSSR.HasHeaderRow = cbDataRangeHasHeaderSSR.Checked;
                adxRangeUtils.RangeSelect(ActionProcess.SourceSSR.DataRange);
            }
            else if (ReferenceEquals(sender, cbFirstRangeHasHeaderCTR))
            {
                ActionProcess.FirstSourceCTR.HasHeaderRow = cbFirstRangeHasHeaderCTR.Checked;
                adxRangeUtils.RangeSelect(ActionProcess.FirstSourceCTR.DataRange);
            }
            else if (ReferenceEquals(sender, cbSecondRangeHasHeaderCTR))
            {
                ActionProcess.SecondSourceCTR.HasHeaderRow = cbSecondRangeHasHeaderCTR.Checked;
            }
        }

        /// <summary>
        /// Four buttons share this handler: Select All passes true and Clear All passes false to
        /// the SSR or CTR setter.
        /// </summary>
        private void btnSelectAllColumns_Click(object sender, EventArgs e)
        {
            if (ReferenceEquals(sender, btnSelectAllSSR))
                SetAllKeyColumnsCheckedStateSSR(true);
            else if (ReferenceEquals(sender, btnSelectAllCTR))
                SetAllKeyColumnsCheckedStateCTR(true);
            else if (ReferenceEquals(sender, btnClearAllSSR))
                SetAllKeyColumnsCheckedStateSSR(false);
            else if (ReferenceEquals(sender, btnClearAllCTR))
                SetAllKeyColumnsCheckedStateCTR(false);
        }

        /// <summary>
        /// Custom painting for the focused row, only while the tree list has focus. The default
        /// cell is drawn first, and then one-pixel hatched lines mixing the back and fore colors
        /// frame the row. The left edge is drawn only on the first visible column when checkboxes
        /// are hidden, and the right edge only on the last column. Top and bottom lines run one
        /// pixel wider so that adjacent cells join.
        /// </summary>
        private void tblKeyColumns_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            var treeList = sender as TreeList;
            if (!ReferenceEquals(treeList.FocusedNode, e.Node) || !treeList.Focused)
                return;

            var graphics = e.Graphics;
            var rectangle = e.Bounds;
            treeList.Painter.DefaultPaintHelper.DrawNodeCell(e);
            var brush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50, e.Appearance.BackColor, e.Appearance.ForeColor);
            if (e.Column.VisibleIndex == 0 && treeList.OptionsView.ShowCheckBoxes == false)
                graphics.FillRectangle(brush, new Rectangle(rectangle.X, rectangle.Y, 1, rectangle.Height));

            if (e.Column.VisibleIndex == treeList.Columns.Count - 1)
                graphics.FillRectangle(brush, new Rectangle(rectangle.Right - 1, rectangle.Y, 1, rectangle.Height));

            graphics.FillRectangle(brush, new Rectangle(rectangle.X, rectangle.Y, rectangle.Width + 1, 1));
            graphics.FillRectangle(brush, new Rectangle(rectangle.X, rectangle.Bottom - 1, rectangle.Width + 1, 1));
            brush.Dispose();

            // Marks the cell as painted so the default drawing does not paint over the frame.
            e.Handled = true;
        }

        /// <summary>
        /// Handles the checkbox column of either tree. The new state is the inverse of the stored
        /// node value, not e.Value. For SSR it is stored on the xlColumnListItem in the node's Tag
        /// and set on the node. For CTR it goes through SetColumnCheckedCTR, and checking a row
        /// opens the second-range combo so a matching column can be picked.
        /// </summary>
        private void tblKeyColumnsSSR_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.Node == null) return;

            if (ReferenceEquals(e.Column, CheckboxColumnSSR))
            {
                var checkState = !(bool) e.Node.GetValue(CheckboxColumnSSR);

                var item = (xlColumnListItem) e.Node.Tag;
                item.IsKeyColumn = checkState;
                
                e.Node.SetValue(CheckboxColumnSSR, checkState);
                
                RefreshItemsCountLabelsSSR();
            }
            else if (ReferenceEquals(e.Column, colCheckboxColumnCTR))
            {
                var checkState = !(bool)e.Node.GetValue(colCheckboxColumnCTR);

                SetColumnCheckedCTR(e.Node, checkState);

                RefreshItemsCountLabelsCTR();

                if (checkState)
                    ShowColumnComboboxPopup(colSecondRangeColumnCTR);
            }
        }

        /// <summary>
        /// Focuses the column and opens its in-place editor. If that editor is a ComboBoxEdit, its
        /// list drops down; other editor types just stay open.
        /// </summary>
        private void ShowColumnComboboxPopup(TreeListColumn treeListColumn)
        {
            var treeList = treeListColumn.TreeList;
            treeList.FocusedColumn = treeListColumn;
            treeList.ShowEditor();

            var activeEditor = treeList.ActiveEditor as ComboBoxEdit;
            if (activeEditor != null)
                activeEditor.ShowPopup();
        }

        /// <summary>
        /// Progress callback that shows the running count of processed rows.
        /// </summary>
        private void ActionProcess_ProcessRows(ActionProcess Sender)
        {
            lblRowsCount.Text = Sender.ProcessedRowsCount.ToString();
        }

        /// <summary>
        /// DoEvents lets pending UI messages run before the cursor resets. On success the form
        /// closes with OK. On failure the Stop button becomes Close, maps to Cancel and becomes the
        /// CancelButton, so Escape also closes the form, and DialogResult is set to Cancel.
        /// </summary>
        private void ActionProcess_AfterFinish(ActionProcess Sender, bool Success)
        {
            Application.DoEvents();
            Cursor = Cursors.Default;

            if (Success)
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                return;
            }
            
            btnStop.Text = "&Close";
            btnStop.DialogResult = DialogResult.Cancel;
            CancelButton = btnStop;
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Puts the form into its processing state: wait cursor, KeyPreview off so form-level key
        /// handling stops, and the progress panel shown. The row counter is hidden for a
        /// single-range search, and otherwise shown and reset to 0.
        /// </summary>
        private void ActionProcess_BeforeStart(ActionProcess Sender)
        {
            Application.DoEvents();
            Cursor = Cursors.WaitCursor;
            KeyPreview = false;
            
            lblFinishHeader.Text = "Processing...";
            lblFinishMessage.Text = "To stop searching, click \"Stop\".";
            pnlActionProgress.Visible = true;
            
            if (Options.SearchSingleRange)
            {
                lblRowsCountLabel.Visible = false;
                lblRowsCount.Visible = false;
            } 
            else 
            {
                
                lblRowsCountLabel.Visible = true;
                lblRowsCount.Visible = true;
                lblRowsCount.Text = 0.ToString();
            }
        }

        /// <summary>
        /// Nodes are rebuilt on a full refresh or when the tree is empty; otherwise only the text
        /// of existing nodes changes. Each new node holds an unchecked box plus two empty texts,
        /// and has the column item as its Tag, which CellValueChanging reads. A text-only refresh
        /// needs one existing node per column, because nodes are indexed by i.
        /// </summary>
        private void SourceSSR_AfterFillColumnNames(object Obj, bool AOnlyRefreshText)
        {
            tblKeyColumnsSSR.BeginUnboundLoad();
            try
            {
                if (!AOnlyRefreshText || (tblKeyColumnsSSR.Nodes.Count <= 0))
                {
                    tblKeyColumnsSSR.Nodes.Clear();
                    for (int i = 0; i < ActionProcess.SourceSSR.RangeColumns.Count; i++)
                        tblKeyColumnsSSR.AppendNode(new object[] { false, string.Empty, string.Empty }, -1, ActionProcess.SourceSSR.RangeColumns[i]);
                }

                Excel2.Range rng = null;
                // i is the node index and r is the 1-based column in DataRange. For example, i = 0
                // shows the displayed Text of Cells[1, 1], the first data row. Each cell is
                // released right after it is read.
                for (int i = 0, r = 1; i < ActionProcess.SourceSSR.RangeColumns.Count; i++, r++)
                {
                    TreeListNode node = tblKeyColumnsSSR.Nodes[i];
                    rng = (Excel2.Range)ActionProcess.SourceSSR.DataRange.Cells[1, r];
                    node.SetValue(NamesColumnSSR, ActionProcess.SourceSSR.RangeColumns[i].ColumnName);
                    node.SetValue(FirstRangeRowContentSSR, rng.Text);
                    adxUtils.ReleaseComObject(rng);
                }
            }
            finally
            {
                // In finally, so the tree resumes updating even when filling throws.
                tblKeyColumnsSSR.EndUnboundLoad();
            }
        }

        /// <summary>
        /// CTR variant: the column item is stored as the second cell value rather than in Tag. The
        /// third value stays empty until a second-range column is chosen in the combo. The refresh
        /// loop rewrites only the first-row contents.
        /// </summary>
        private void SourceCTR_AfterFillColumnNames(object Obj, bool AOnlyRefreshText)
        {
            tblKeyColumnsCTR.BeginUnboundLoad();
            try {
                if (!AOnlyRefreshText || (tblKeyColumnsCTR.Nodes.Count <= 0)) {
                    tblKeyColumnsCTR.Nodes.Clear();
                    for (int i = 0; i < ActionProcess.FirstSourceCTR.RangeColumns.Count; i++) {
                        tblKeyColumnsCTR.AppendNode(new object[]{
                            false,
                            ActionProcess.FirstSourceCTR.RangeColumns[i],
                            /*"" for the second range column*/ string.Empty
                        }, -1, null);
                    }
                }

                Excel2.Range rng = null;
                for (int i = 0, r = 1; i < ActionProcess.FirstSourceCTR.RangeColumns.Count; i++, r++)
                {
                    TreeListNode node = tblKeyColumnsCTR.Nodes[i];
                    rng = (Excel2.Range)ActionProcess.FirstSourceCTR.DataRange.Cells[1, r];
                    node.SetValue(colFirstRangeRowContentCTR, rng.Text);
                    adxUtils.ReleaseComObject(rng);
                }
            }
            finally {
                tblKeyColumnsCTR.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Loads the second source's columns into the combo editor of the second-range column. A
        /// text-only refresh keeps the existing items, and EndUpdate sits in finally so the list
        /// always resumes.
        /// </summary>
        private void SecondSourceCTR_AfterFillColumnNames(object Obj, bool AOnlyRefreshText)
        {
            RepositoryItemComboBox combo = (RepositoryItemComboBox)colSecondRangeColumnCTR.ColumnEdit;
            combo.Items.BeginUpdate();
            try
            {
                if (!AOnlyRefreshText)
                {
                    combo.Items.Clear();
                    foreach (xlColumnListItem item in ActionProcess.SecondSourceCTR.RangeColumns)
                        combo.Items.Add(item);
                }

            }
            finally
            {
                combo.Items.EndUpdate();
            }
        }

        /// <summary>
        /// Reads the workbook palette through get_Colors(1..56). Each entry comes back as a double
        /// holding an OLE color and is converted to a Color. List position k holds palette entry k
        /// + 1.
        /// </summary>
        private void FillPatternColors(Excel2.Workbook workbook)
        {
            int colorId = 0;
            arrCellPatternColors.Clear();

            for (var i = 1; i <= 56; i++)
            {
                colorId = (int) (double) workbook.get_Colors(i);
                arrCellPatternColors.Add(ColorTranslator.FromOle(colorId));
            }

        }

        /// <summary>
        /// Setting ForeColor equal to BackColor hides any text drawn for the Color items.
        /// </summary>
        private void RefreshDuplicateColorsComboboxItems()
        {
            cmbDuplicatesColor.Properties.Items.BeginUpdate();
            cmbDuplicatesColor.Properties.Items.Clear();

            foreach (var clr in arrCellPatternColors)
            {
                cmbDuplicatesColor.Properties.Items.Add(clr);
            }
            

            cmbDuplicatesColor.Properties.Items.EndUpdate();
            cmbDuplicatesColor.ForeColor = cmbDuplicatesColor.BackColor;
        }

        /// <summary>
        /// The picked swatch becomes the editor's background. ColorIndex is 1-based: selected index
        /// 0 stores 1, which matches the get_Colors(i) numbering in FillPatternColors.
        /// </summary>
        private void cmbDuplicatesColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cmbDuplicatesColor = sender as ComboBoxEdit;
            if (cmbDuplicatesColor == null) 
                return;

            cmbDuplicatesColor.BackColor = (Color) cmbDuplicatesColor.SelectedItem;
            cmbDuplicatesColor.ForeColor = cmbDuplicatesColor.BackColor;
            Options.ColorIndex = cmbDuplicatesColor.SelectedIndex + 1;
        }

        /// <summary>
        /// Owner-draws each palette swatch, shifted 5 px right and 2 px down, filled with the
        /// item's color and outlined in 1 px black. A focus rectangle marks the selected item, and
        /// negative indices draw nothing.
        /// </summary>
        private void cmbDuplicatesColor_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if (e.Index < 0) return;

            var gr = e.Graphics;
            var rc = e.Bounds;

            rc.Offset(5, 2);
            rc.Size = new Size(rc.Width - MAX_SHOWED_KEY_COLUMNS_COUNT - 1, rc.Height - 4 - 1);

            Brush br = new SolidBrush((Color) e.Item);
            gr.FillRectangle(br, rc);
            br.Dispose();

            br = new SolidBrush(Color.Black);
            var pen = new Pen(br, 1);
            e.Graphics.DrawRectangle(pen, rc);

            pen.Dispose();
            br.Dispose();

            if ((e.State & DrawItemState.Selected) != 0)
                ControlPaint.DrawFocusRectangle(e.Graphics, e.Bounds);

            e.Handled = true;
        }

        /// <summary>
        /// A Cancel close keeps the old value. An accepted value is copied only when the focused
        /// column is the second-range column. A non-null choice also checks the row if it was
        /// unchecked and refreshes the counts.
        /// </summary>
        private void secondRangeColumnsComboBox_CloseUp(object sender, CloseUpEventArgs e)
        {
            e.AcceptValue = e.CloseMode != PopupCloseMode.Cancel;
            if (e.AcceptValue && ReferenceEquals(tblKeyColumnsCTR.FocusedColumn, colSecondRangeColumnCTR))
            {
                var node = tblKeyColumnsCTR.FocusedNode;
                node.SetValue(tblKeyColumnsCTR.FocusedColumn, e.Value);

                if (e.Value != null && !(bool) node.GetValue(colCheckboxColumnCTR))
                {
                    SetColumnCheckedCTR(node, true);
                    RefreshItemsCountLabelsCTR();
                }
            }
        }

        private void xdrWizard_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void xdrWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Paints only when the state is exactly Selected, using the tree's focused-cell colors.
        /// The item's ToString text is drawn from x = 2; every other state is left to default
        /// drawing.
        /// </summary>
        private static void DrawSelectedComboboxItem(ListBoxDrawItemEventArgs e, TreeList treeList)
        {
            if (e.State != DrawItemState.Selected) return;

            e.Cache.FillRectangle(e.Cache.GetSolidBrush(treeList.Appearance.FocusedCell.BackColor), e.Bounds);

            var dr = new Rectangle(2, e.Bounds.Top, e.Bounds.Width - 4, e.Bounds.Height);
            e.Cache.DrawString(e.Item.ToString(), e.Appearance.Font, e.Cache.GetSolidBrush(treeList.Appearance.FocusedCell.ForeColor), dr, e.Appearance.GetStringFormat());

            e.Handled = true;
        }
        
        /// <summary>
        /// The same state check as the helper, applied before calling it for tblKeyColumnsCTR.
        /// </summary>
        private void secondRangeColumnsComboBox_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if (e.State != DrawItemState.Selected)
                return;

            DrawSelectedComboboxItem(e, tblKeyColumnsCTR);
        }

        /// <summary>
        /// Shows the about form for the current tab page, then refreshes the info panels from the
        /// same thread info object before it is disposed.
        /// </summary>
        private void btnAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (var threadInfo = new AdxThreadInfo())
            {
                threadInfo.ShowAboutForm(false, pcMain.SelectedTabPage);
                UpdateInfoPanelsState(threadInfo);
            }
        }

        private void btnHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Process.Start opens the string from GenerateSupportMail with the shell's default
        /// handler.
        /// </summary>
        private void btnSupport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (var threadInfo = new AdxThreadInfo())
            {
                System.Diagnostics.Process.Start(threadInfo.GenerateSupportMail("Duplicate Remover for Microsoft Excel", false));
            }
        }

        private void btnReg_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ActivateProduct();
        }

        /// <summary>
        /// components is disposed only when called with disposing true; base.Dispose runs on both
        /// paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
    }
}
