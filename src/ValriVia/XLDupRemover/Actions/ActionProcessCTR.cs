/*
 * Compares two tables and marks each row of the first table by whether its compound key also
 * appears in the second table. Run checks the ranges, records both workbooks' saved state and runs
 * Search through the progress dialog. Search adds hidden helper columns, writes the second table's
 * keys and sorts them, then writes the first table's keys and a VLOOKUP marker for each row;
 * blocks holding keys over 255 characters are matched cell by cell in processBigData instead.
 * processResultRangeByBlocks counts the markers and applies the chosen action to the marked rows.
 * The helper columns are then deleted, and search_Result selects the outcome. RunCompleted, called
 * later with screen updating on, shows the error or final message the search left behind.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;
using ValriVia.XL;
using ValriVia.Common;
using ValriVia.XLDupRemover.Classes;
using System.Runtime.InteropServices;
using System;
using ValriVia.XLDupRemover;
using ValriVia.XLDupRemover.Localization;
using ValriVia.Controllers;
using ValriVia.Templates;

namespace ValriVia.XLDupRemover.Actions
{
  internal sealed partial class ActionProcess
  {
    /// <summary>
    /// Worker for one two-table run. processCompareTwoRanges creates it for each run, and it uses
    /// the outer ActionProcess for options, results and counters.
    /// </summary>
    private class ActionProcessCTR
    {
      #region Statics

      /// <summary>
      /// Marker values written into the first table's result column: TRUE means the key was found
      /// in the second table, a number means it was not, and a single space marks an empty key
      /// while IgnoreEmptyValues is set. Each marker also carries the SpecialCells type and value
      /// kind used to find its cells again. The formula writes ROW() rather than 1 for a missing
      /// key, which still belongs to the number kind.
      /// </summary>
      public static readonly ValueMarker DuplicateRowsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlLogical, true); // special cells: constants + logical
      public static readonly ValueMarker UniqueRowsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlNumbers, 1); // special cells: constants + numbers
      /// <summary>
      /// The space marker is text, so neither CountIf on TRUE nor Count on numbers includes such
      /// rows in the result.
      /// </summary>
      public static readonly ValueMarker EmptyCellsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlTextValues, " ");  // special cells: constants + text values

      /// <summary>
      /// Two helper columns are inserted beside the first table: column 1 receives the row keys and
      /// column 2 the markers. The second table needs only one helper column, for its keys.
      /// </summary>
      private const int SOURCE_TEMP_COLUMNS_COUNT = 2;
      private const int SOURCE_TEMP_COLUMNS_KEY_COLUMN_INDEX = 1;
      private const int SOURCE_TEMP_COLUMNS_FORMULA_RANGE_INDEX = 2;
      private const int LOOKUP_TEMP_COLUMNS_COUNT = 1;

      #endregion

      /// <summary>
      /// Rows per block when formulas are filled and converted. The result step uses blocks of
      /// 16384 rows instead.
      /// </summary>
      private int MAX_BLOCK_ROWS_COUNT = 1000; // The maximum number of rows to be processed in one block

      /// <summary>
      /// Calculation mode saved before the delete step, so that the finally block there can restore
      /// it.
      /// </summary>
      private Excel.XlCalculation oldCalculation = Excel.XlCalculation.xlCalculationAutomatic;

      /// <summary>
      /// Read by RunCompleted: while true, no final message is shown. Run sets it to true, and the
      /// finally block of Search copies the progress dialog's Cancel flag into it.
      /// </summary>
      private bool cancelByUser = false;
      /// <summary>
      /// Filled by Search when it catches an exception, wrapped to 100 characters per line.
      /// RunCompleted shows it instead of the final message.
      /// </summary>
      private string errorMsg = string.Empty;
      /// <summary>
      /// The inserted status column beside the first table, cut to the table's data rows. It is set
      /// only for the add-status-column action and released at the end of Search.
      /// </summary>
      private Excel.Range srcStatusColumn = null;


      private ActionProcess _actionProcess;
      public ActionProcessCTR(ActionProcess AActionProcess)
      {
        _actionProcess = AActionProcess;
      }

      /// <summary>
      /// Called after Run, once the progress dialog has closed. A stored error is shown first and
      /// ends the method; otherwise the final message appears only when the run was neither stopped
      /// by a warning nor cancelled.
      /// </summary>
      internal void RunCompleted()
      {
        if (!string.IsNullOrEmpty(errorMsg))
        {
          Messages.ShowWarning((IWin32Window)adxExcelUtils.Application.MainWindowWrapper, AddinImages.compare_tables_all_16_64, errorMsg, AddinManager.CaptionProductNameShort);
          return;
        }

        if (!cancelByUser)
        {
          Messages.ShowInformation((IWin32Window)adxExcelUtils.Application.MainWindowWrapper, AddinImages.compare_tables_all_16_64, _actionProcess.GetFinalMessage(), AddinManager.CaptionProductNameShort);
          new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Standard, DisplayModeParameters.Instance, true);
        }
      }

      /// <summary>
      /// Entry point of the two-table run. Unique mode with move or delete, and tables that fail
      /// the merged-cell, outline or intersection checks, end the run with a warning and no final
      /// message, because cancelByUser stays true. Otherwise the result count is reset, both
      /// workbooks' saved state is recorded, and Search runs through
      /// ProgressForm.DialogExecuteThread.
      /// </summary>
      public void Run()
      {
        Excel.Range rSourceFirstDataRange = null;
        Excel.Range rSourceSecondDataRange = null;
        Excel.Range rCopyDest = null;

        try
        {
          errorMsg = string.Empty;
          // Stays set until the search has run, so that a run stopped by a warning ends without a final message.
          cancelByUser = true;
          // Only rows that also appear in the second table may be removed from the first. Removing
          // rows that are missing from the second table is refused here, for both move and delete.
          if (!_actionProcess.Options.FindDuplicatesMode)
          {
            if (_actionProcess.Options.ProcessAction == ProcessAction.daMove)
            {
              Messages.ShowWarning(AddinImages.compare_tables_all_16_64,
                messages.msgErrorMoveUniques,
                AddinManager.CaptionProductNameShort);
              return;
            }

            if (_actionProcess.Options.ProcessAction == ProcessAction.daDelete)
            {
              Messages.ShowWarning(AddinImages.compare_tables_all_16_64,
                messages.msgErrorDeleteUniques,
                AddinManager.CaptionProductNameShort);
              return;
            }
          }

          rSourceFirstDataRange = _actionProcess.FirstSourceCTR.Item.GetDataRange();
          rSourceSecondDataRange = _actionProcess.SecondSourceCTR.Item.GetDataRange();

          #region Check ranges

          // Merged cells are checked only in the first table. Because MessageType.Always is
          // passed, the launch check reports its own message, and a Cancel result adds the warning
          // for table 1.
          if (LaunchConditions.Check(
              AddinImages.compare_tables_all_16_64,
              AddinManager.CaptionProductNameShort,
              new LaunchConditions.lcKind[] { LaunchConditions.lcKind.CheckSourceHasNoMergedCells }, rSourceFirstDataRange,
             LaunchConditions.MessageType.Always) == LaunchConditions.CheckResult.Cancel)
          {
            Messages.ShowWarning(AddinImages.compare_tables_all_16_64, String.Format(messages.msgWarningTable1ContainsMergedCells, AddinManager.CaptionProductNameShort),
                          AddinManager.CaptionProductNameShort);
            return;
          }

          if (rSourceFirstDataRange.IsRowsOutlined())
          {
            Messages.ShowWarning(AddinImages.compare_tables_all_16_64, String.Format(messages.msgWarningTable1HasOutline, AddinManager.CaptionProductNameShort),
                          AddinManager.CaptionProductNameShort);
            return;
          }

          if (rSourceSecondDataRange.IsRowsOutlined())
          {
            Messages.ShowWarning(AddinImages.compare_tables_all_16_64, String.Format(messages.msgWarningTable2HasOutline, AddinManager.CaptionProductNameShort),
                          AddinManager.CaptionProductNameShort);
            return;
          }

          // Delete and move change the first table, so they also require that the source ranges do
          // not intersect. Only the first data range is passed to this check.
          if (_actionProcess.Options.ProcessAction == ProcessAction.daDelete || _actionProcess.Options.ProcessAction == ProcessAction.daMove)
          {
            if (LaunchConditions.Check(
                    AddinImages.compare_tables_all_16_64,
                    AddinManager.CaptionProductNameShort,
                    new LaunchConditions.lcKind[] { LaunchConditions.lcKind.CheckSourceRangesDontIntersected }, rSourceFirstDataRange) == LaunchConditions.CheckResult.Cancel)
              return;
          }

          #endregion

          // Cleared before the search, so the restore logic below sees zero when Search stops
          // before counting any results.
          _actionProcess.ActionResult.ResultRowsCount = 0;

          _actionProcess.FirstSourceCTR.SaveWorkbookSavedState();
          _actionProcess.SecondSourceCTR.SaveWorkbookSavedState();
          try
          {

            // Any dialog result other than OK is reported as a user cancel. What RunCompleted
            // shows afterwards still depends on the state Search left behind.
            if (ProgressForm.DialogExecuteThread(this.Search, true, null, AddinManager.CaptionProductNameShort) != DialogResult.OK)
              Messages.ShowInformation(AddinImages.compare_tables_all_16_64, messages.msgCancelByUser, AddinManager.CaptionProductNameShort);
          }
          finally
          {
            #region Activate necessary workbook
            // Restores the state recorded by SaveWorkbookSavedState for each source workbook that
            // the chosen action leaves unchanged. All of this logic sits inside the
            // CopyDestRangeItem branch, so nothing is restored when no copy destination item is
            // set.
            ExcelHelper.GetWorkbook(rSourceFirstDataRange, (firstSourceBook, firstSourceSheet) =>
              {
                ExcelHelper.GetWorkbook(rSourceSecondDataRange, (secondSourceBook, secondSourceSheet) =>
                  {

                    if (_actionProcess.CopyDestRangeItem != null)
                    {
                      rCopyDest = _actionProcess.CopyDestRangeItem.GetRange();

                      ExcelHelper.GetWorkbook(rCopyDest, (copyDestRangeBook, copyDestRangeSheet) =>
                        {
                          // Both source sheets have their used range reset after the helper
                          // columns were inserted and deleted.
                          firstSourceSheet.ResetUsedRange();
                          secondSourceSheet.ResetUsedRange();

                          // The first workbook counts as unchanged when nothing was found, for
                          // select, for copy to a new workbook, and for copy to an existing sheet
                          // in another workbook. Move is not in this list, because it clears rows
                          // of the first table.
                          if (_actionProcess.ActionResult.ResultRowsCount == 0
                            || _actionProcess.Options.ProcessAction == ProcessAction.daSelect
                            || (_actionProcess.Options.ProcessAction == ProcessAction.daCopy && _actionProcess.Options.CopyOption == CopyOption.coNewWorkbook)
                            || (_actionProcess.Options.ProcessAction == ProcessAction.daCopy && _actionProcess.Options.CopyOption == CopyOption.coExistingWorksheet && !firstSourceBook.SameWorkbook(copyDestRangeBook)))
                            _actionProcess.FirstSourceCTR.RestoreWorkbookSavedState();

                          // The second workbook is handled only when it differs from the first. It
                          // counts as unchanged for actions that write only into the first table,
                          // for copy or move to a new sheet (placed in the first table's workbook)
                          // or to a new workbook, and for copy or move to an existing sheet in a
                          // workbook other than the second one.
                          if (!secondSourceBook.SameWorkbook(firstSourceBook))
                            if (
                              _actionProcess.Options.ProcessAction == ProcessAction.daSelect ||
                              _actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn ||
                              _actionProcess.Options.ProcessAction == ProcessAction.daColor ||
                              _actionProcess.Options.ProcessAction == ProcessAction.daDelete ||
                              ((_actionProcess.Options.ProcessAction == ProcessAction.daCopy || _actionProcess.Options.ProcessAction == ProcessAction.daMove)
                              && (_actionProcess.Options.CopyOption == CopyOption.coNewWorksheet || _actionProcess.Options.CopyOption == CopyOption.coNewWorkbook))
                              ||
                              ((_actionProcess.Options.ProcessAction == ProcessAction.daCopy || _actionProcess.Options.ProcessAction == ProcessAction.daMove)
                              && (_actionProcess.Options.CopyOption == CopyOption.coExistingWorksheet && !secondSourceBook.SameWorkbook(copyDestRangeBook)))
                              )
                              _actionProcess.SecondSourceCTR.RestoreWorkbookSavedState();
                        });
                    }
                  });
              });
            #endregion
          }

        }
        finally
        {
          // Releases the ranges obtained by Run; Search obtains and releases its own.
          if (rSourceFirstDataRange != null)
            Marshal.ReleaseComObject(rSourceFirstDataRange);
          rSourceFirstDataRange = null;
          if (rSourceSecondDataRange != null)
            Marshal.ReleaseComObject(rSourceSecondDataRange);
          rSourceSecondDataRange = null;
          if (rCopyDest != null)
            Marshal.ReleaseComObject(rCopyDest);
          rCopyDest = null;
        }
      }

      /// <summary>
      /// Runs as the progress dialog's work method and performs the comparison. After unhiding the
      /// rows of both tables, it inserts one helper column to the right of everything used on the
      /// second sheet, and two helper columns, plus an optional status column, right after the
      /// first table. It fills the second helper column with keys and sorts it ascending, then
      /// fills the first table's key and marker columns block by block. A VLOOKUP with approximate
      /// match on the sorted keys, followed by an exact equality test, decides each marker.
      /// Exceptions are caught into errorMsg, and the finally block always deletes the helper
      /// columns and runs search_Result.
      /// </summary>
      private void Search(ProgressValueArgs e)
      {
        Excel.Range rSourceFirstWithMarkerRange = null;
        Excel.Range rSourceFirstWithFormula = null;
        Excel.Range rSourceSecondWithFormula = null;
        Excel.Range rSourceSecondWithMarkerRange = null;

        Excel.Range rCountIFFormulaField = null;
        Excel.Range rCountIFFormulaRange = null;
        Excel.Range rMarkerCol = null;

        string sConcatenationFormulaR1C1 = string.Empty;
        string sCountIFFormulaR1C1 = string.Empty;

        string value = string.Empty;



        #region Variables (cleanup in finally block)
        Excel.Range rSourceSecondDataRange = null;
        Excel.Range rSourceFirstDataRange = null;

        Excel.Worksheet FirstWorksheet = null;
        Excel.Worksheet SecondWorksheet = null;

        Excel.Range rs1 = null;
        #endregion

        try
        {
          #region Prepare processing environment

          rSourceFirstDataRange = _actionProcess.FirstSourceCTR.Item.GetDataRange();
          rSourceSecondDataRange = _actionProcess.SecondSourceCTR.Item.GetDataRange();

          FirstWorksheet = rSourceFirstDataRange.Worksheet;
          SecondWorksheet = rSourceSecondDataRange.Worksheet;

          // The row blocks of both tables are built here only to size the progress bar: one step
          // per block of each table plus four more steps. Search calls UpdatePosition once per
          // block and at its fixed stages.
          adxExcelRowBlocks rbRanges = new adxExcelRowBlocks(rSourceFirstDataRange, MAX_BLOCK_ROWS_COUNT);
          adxExcelRowBlocks rbRanges2 = new adxExcelRowBlocks(rSourceSecondDataRange, MAX_BLOCK_ROWS_COUNT);

          e.MaxValue = rbRanges.Count + rbRanges2.Count + 3 + 1;
          #endregion

          // The rows of both tables are unhidden before any helper column is filled, and they are
          // not hidden again afterwards.
          rSourceFirstDataRange.EntireRow.Hidden = false; //Fix #20092: Compare Two Tables: After searching duplicates some rows stay hidden
          rSourceSecondDataRange.EntireRow.Hidden = false;
          #region Allocate New Column Space
          try
          {
            try
            {
              adxWorksheetUtils.Activate(SecondWorksheet);

              #region Get Next Free Area To The Right On SecondWorksheet For Marker Column

              // The second table's helper column goes one column to the right of the sheet's last
              // used cell, so it lies beyond all data on that sheet, not just beyond the table.
              rMarkerCol = adxWorksheetUtils.FindLastCell(SecondWorksheet).get_Offset(0, 1).EntireColumn;

              #endregion

              #region Add Column For Formula

              rSourceSecondWithFormula = adxWorksheetUtils.InsertEntireColumns(rMarkerCol, 1);
              // The inserted column is cut to the rows of the second table, so the key column has
              // exactly one cell per second-table row.
              rSourceSecondWithFormula = adxExcelUtils.Application.Intersect(rSourceSecondDataRange.EntireRow, rSourceSecondWithFormula.EntireColumn);
              if (rSourceSecondWithFormula != null)
              {
                ((Excel.Range)rSourceSecondWithFormula.Cells[1, rSourceSecondWithFormula.Columns.Count]).Value2 = 1;  // fix for XML I/O error
              }
              // rs1 and the marker range both refer to this single column; each is released in the
              // finally block of Search.
              rs1 = rSourceSecondWithFormula;

              rSourceSecondWithMarkerRange = (Excel.Range)rs1.Columns[1];

              #endregion

            }
            catch
            {
              throw new EAdxExcelAddinWarning(String.Format(messages.msgErrorCannotInsertColumns, AddinManager.CaptionProductNameShort, SecondWorksheet.Name));
            }

            try
            {
              adxWorksheetUtils.Activate(FirstWorksheet);

              #region Get Next Free Area To The Right On FirstWorksheet For Marker Column

              // The first table's helper columns start in the column right after its last column.
              // The inserts below push whatever is already there to the right.
              rMarkerCol = (rSourceFirstDataRange.Columns[rSourceFirstDataRange.ColumnsCount() + 1] as Excel.Range).EntireColumn;

              #endregion

              #region Табличный стиль add StatusColumn

              // Only the add-status-column action gets an extra visible column. It is cleared and
              // its number format reset before any marker text is written into it.
              if (_actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn)
              {
                srcStatusColumn = adxWorksheetUtils.InsertEntireColumns(rMarkerCol, 1);
                srcStatusColumn = adxExcelUtils.Application.Intersect(rSourceFirstDataRange.EntireRow, srcStatusColumn.EntireColumn);
                if (srcStatusColumn != null)
                {
                  srcStatusColumn.Clear();
                  srcStatusColumn.NumberFormat = string.Empty; //Fix #20091: Compare Two Tables: Status column loses custom format
                }

                #region ListObject

                // When the first table is a ListObject, the list is widened by one column so that
                // the status column becomes part of it.
                if (adxRangeUtils.HasListObject(rSourceFirstDataRange))
                {
                  object listObject = adxRangeUtils.GetListObject(rSourceFirstDataRange);
                  adxListObjectUtils.Resize(listObject, adxListObjectUtils.GetListRowsCount(listObject), adxListObjectUtils.GetListColumnsCount(listObject) + (_actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn ? 1 : 0));
                  adxUtils.ReleaseComObject(listObject);
                }

                #endregion
              }
              #endregion

              #region Add Column For CountIf Formula

              // Two helper columns, cut to the first table's rows: the first receives the row keys
              // and the second the markers.
              rCountIFFormulaRange = adxWorksheetUtils.InsertEntireColumns(rMarkerCol, SOURCE_TEMP_COLUMNS_COUNT);
              rCountIFFormulaRange = adxExcelUtils.Application.Intersect(rSourceFirstDataRange.EntireRow, rCountIFFormulaRange.EntireColumn);
              rCountIFFormulaField = rCountIFFormulaRange;

              rSourceFirstWithMarkerRange = (Excel.Range)rCountIFFormulaField.Columns[SOURCE_TEMP_COLUMNS_KEY_COLUMN_INDEX];
              rSourceFirstWithFormula = (Excel.Range)rCountIFFormulaField.Columns[SOURCE_TEMP_COLUMNS_FORMULA_RANGE_INDEX];

              #endregion

            }
            catch
            {
              throw new EAdxExcelAddinWarning(String.Format(messages.msgErrorCannotInsertColumns, AddinManager.CaptionProductNameShort, FirstWorksheet.Name));
            }
          }
          finally
          {
            // Runs whether the inserts succeeded or not: every helper column created so far is
            // narrowed to 0.1 wide, cleared, and has its number format reset before use.
            adxUtils.ReleaseComObject(rMarkerCol);
            rMarkerCol = null;

            if (rSourceSecondWithFormula != null)
            {
              rSourceSecondWithFormula.ColumnWidth = 0.1f;
              ((Excel.Range)rSourceSecondWithFormula.Cells[1, rSourceSecondWithFormula.Columns.Count]).set_Value(Type.Missing, string.Empty); // fix for a hidden Excel Application instance whan light version are unloaded
              rSourceSecondWithFormula.Clear();
              rSourceSecondWithFormula.NumberFormat = string.Empty;
            }

            if (rCountIFFormulaRange != null)
            {
              rCountIFFormulaRange.ColumnWidth = 0.1f;
              ((Excel.Range)rCountIFFormulaRange.Cells[1, rCountIFFormulaRange.Columns.Count]).set_Value(Type.Missing, string.Empty); // fix for a hidden Excel Application instance whan light version are unloaded
              rCountIFFormulaRange.Clear();
              rCountIFFormulaRange.NumberFormat = string.Empty;
            }
          }

          #endregion

          // First progress step. A cancel here leaves only the cleanup in the finally block to
          // run.
          e.UpdatePosition();
          if (e.Cancel)
            return;

          #region Fill Column With Formula
          #region Concatenation

          // Key formula for the second table, relative to the first cell of its helper column and
          // built from the second table's own key columns. Both tables are keyed by the same
          // builder, so rows with equal key cells give identical text.
          sConcatenationFormulaR1C1 = _actionProcess.CompoundKey_CreateConcatenationFormulaR1C1(rSourceSecondDataRange, rSourceSecondWithMarkerRange, _actionProcess.SecondSourceCTR.KeyColumns);

          #region Fill Concatenation Column For All Requested Rows

          // Alerts stay off while the key column is filled and converted, and the previous setting
          // is restored even when a block fails or the run is cancelled.
          bool displayAlertsOld = adxExcelUtils.Application.DisplayAlerts;
          adxExcelUtils.Application.DisplayAlerts = false;
          try
          {
            adxExcelRowBlocks rbs = new adxExcelRowBlocks(rSourceSecondWithMarkerRange, MAX_BLOCK_ROWS_COUNT);
            Excel.Range block = null;
            for (int i = rbs.LowerBound; i <= rbs.UpperBound; i++)
            {
              block = rbs[i];
              // Every block receives the same relative R1C1 formula, which resolves to each row's
              // own key cells. The block then passes through RangeValueToConst and
              // ReplaceHyphenAndApostrophe, with a cancel check after each step.
              block.set_FormulaR1C1(sConcatenationFormulaR1C1);
              if (e.Cancel)
                return;
              block.RangeValueToConst();
              if (e.Cancel)
                return;
              block.ReplaceHyphenAndApostrophe();
              if (e.Cancel)
                return;
              adxUtils.ReleaseComObject(block);
              block = null;
              e.UpdatePosition();
              if (e.Cancel)
                return;
            }
          }
          finally
          {
            adxExcelUtils.Application.DisplayAlerts = displayAlertsOld;
          }
          #endregion

          #endregion

          #region Sort

          // VLOOKUP with approximate match needs its lookup column in ascending order, so the
          // second table's key column is sorted by itself. Only the helper column moves; the
          // second table's data rows stay where they are. A single cell or a single row is not
          // sorted.
          if (!rSourceSecondWithMarkerRange.IsSingleCellRange() && rSourceSecondWithMarkerRange.Rows.Count > 1) // Fix 'No rows selected!' in Excel 2010 for ctr
          {
            rSourceSecondWithMarkerRange.Sort(rSourceSecondWithMarkerRange.Cells[1, 1] as Excel.Range,
                                          Excel.XlSortOrder.xlAscending,
                                          Type.Missing,
                                          Type.Missing,
                                          Excel.XlSortOrder.xlAscending,
                                          Type.Missing,
                                          Excel.XlSortOrder.xlAscending,
                                          Excel.XlYesNoGuess.xlNo,
                                          1,
                                          true,
                                          Excel.XlSortOrientation.xlSortColumns,
                                          Excel.XlSortMethod.xlPinYin,
                                          Excel.XlSortDataOption.xlSortNormal,
                                          Excel.XlSortDataOption.xlSortNormal,
                                          Excel.XlSortDataOption.xlSortNormal);
          }
          e.UpdatePosition();
          if (e.Cancel)
            return;

          #endregion

          #region CountIF

          #region Creation Of CountIF(...) Formula
          // sCountIFFormulaR1C1 receives the first table's key formula, built from that table's
          // key columns and written into the first helper column.
          sCountIFFormulaR1C1 = _actionProcess.CompoundKey_CreateConcatenationFormulaR1C1(rSourceFirstDataRange, rSourceFirstWithMarkerRange, _actionProcess.FirstSourceCTR.KeyColumns);

          // Top cell of the marker column. The marker formula's reference to the key column is
          // written relative to this cell.
          Excel.Range keyCells = (Excel.Range)rSourceFirstWithFormula.Cells[1, 1];

          // Marker formula for each row: VLOOKUP in approximate mode takes the nearest key in the
          // sorted second column, and the equality test confirms it is this row's key.
          // ERROR.TYPE(7) of a non-error returns #N/A, so a mismatch also becomes an error, and
          // ISERROR turns every failure into ROW(). A found key gives TRUE. With
          // IgnoreEmptyValues, a key whose length equals the empty-key length gets a single space
          // before any lookup. Example: a key in sheet row 12 that is absent from table 2 gets 12.
          if (_actionProcess.Options.IgnoreEmptyValues)
          {
            value = string.Format("=IF(LEN({0})={1}, \" \", IF(ISERROR(IF(VLOOKUP({0},{2},1,TRUE)={0},TRUE,ERROR.TYPE(7))),ROW(),TRUE))",
                  (rSourceFirstWithMarkerRange.Cells[1, 1] as Excel.Range).AddressR1C1(false, false, false, keyCells),
                             _actionProcess.compoundKey_GetEmptyCellLength(_actionProcess.FirstSourceCTR.KeyColumns),
                             rSourceSecondWithMarkerRange.AddressR1C1(true, true, true));
          }
          else
          {
            value = string.Format("=IF(ISERROR(IF(VLOOKUP({0},{1},1,TRUE)={0},TRUE,ERROR.TYPE(7))),ROW(),TRUE)",
                  (rSourceFirstWithMarkerRange.Cells[1, 1] as Excel.Range).AddressR1C1(false, false, false, keyCells),
                  rSourceSecondWithMarkerRange.AddressR1C1(true, true, true));
          }

          adxUtils.ReleaseComObject(keyCells);
          keyCells = null;

          #endregion

          #region Processing CountIF(...) Formula

          // Since Excel 2003 SP2 Vlookup fails if the consolidated value exceeds the maximum size (255 characters)

          bool displayAlertsOld2 = adxExcelUtils.Application.DisplayAlerts;
          adxExcelUtils.Application.DisplayAlerts = false;
          try
          {
            Excel.Range block = null;
            Excel.Range block2 = null;
            // Works through the first table's key column block by block, so a long table is filled
            // and converted in pieces, with progress and cancel checks between pieces.
            adxExcelRowBlocks rbs = new adxExcelRowBlocks(rSourceFirstWithMarkerRange, MAX_BLOCK_ROWS_COUNT);
            for (int i = rbs.LowerBound; i <= rbs.UpperBound; i++)
            {
              block = rbs[i];

              block.set_FormulaR1C1(sCountIFFormulaR1C1);
              if (e.Cancel)
                return;
              block.RangeValueToConst();
              if (e.Cancel)
                return;

              block.ReplaceHyphenAndApostrophe();
              if (e.Cancel)
                return;

              // The marker cells for exactly the rows of this key block.
              block2 = adxExcelUtils.Application.Intersect(rSourceFirstWithFormula, block.EntireRow);
              // When the longest key in the block exceeds 255 characters, processBigData decides
              // every row of the block in code instead of by formula, including the rows with
              // short keys.
              if (_actionProcess.calculateMaxValueLength(block) > 255)
              {
                processBigData(e, block, block2, rSourceSecondWithMarkerRange);
                if (e.Cancel)
                  return;
              }
              else
              {
                // Formula path: the marker formula fills the block and is converted, then the
                // block's row count is added to ProcessedRowsCount. processBigData counts one key
                // at a time instead.
                block2.set_FormulaR1C1(value);
                if (e.Cancel)
                  return;
                block2.RangeValueToConst();
                if (e.Cancel)
                  return;
                _actionProcess.ProcessedRowsCount += block.Rows.Count;
              }

              adxUtils.ReleaseComObject(block);
              block = null;
              adxUtils.ReleaseComObject(block2);
              block2 = null;

              // ProcessRows fires once per block here; for blocks handled by processBigData it has
              // already fired once per key.
              _actionProcess.DoProcessRows();
              e.UpdatePosition();
              if (e.Cancel)
                return;
            }
          }
          finally
          {
            adxExcelUtils.Application.DisplayAlerts = displayAlertsOld2;
          }

          #endregion

          #endregion

          #region CountIF Evaluation Results

          // Counts the markers and applies the chosen action to the first table. The second
          // table's data range serves only as DataRange2 in the result.
          processResultRangeByBlocks(e, _actionProcess.FirstSourceCTR, rSourceSecondDataRange, rSourceFirstWithFormula);
          if (e.Cancel)
            return;

          #endregion

          #region Clear internal state



          // Copying one cell and then leaving copy mode replaces whatever the copy and paste steps
          // left on the clipboard, so no copy marquee remains after the run.
          ExcelHelper.GetCell(rSourceFirstDataRange, 1, 1, (cell) => 
          {
            cell.Copy();
          });

          adxExcelUtils.Application.CutCopyMode = false;

          #endregion
          #endregion
        }
        catch (Exception ex)
        {
          // Any failure ends the search here, including the warnings thrown while inserting
          // columns or when the result is too complex to select. The message is wrapped and shown
          // later by RunCompleted.
          AddinManager.Logger.AddException("Search()", ex);
          errorMsg = Utils.TextWrap(ex.Message, 100);
        }
        finally
        {
          #region Cleanup.............................................................

          // The helper columns on both sheets are deleted with cells shifted left, whether the
          // search succeeded, failed or was cancelled. The status column is not deleted, even when
          // no row was marked.
          ExcelHelper.DeleteColumns(rSourceSecondWithFormula, Excel.XlDeleteShiftDirection.xlShiftToLeft);
          ExcelHelper.DeleteColumns(rCountIFFormulaRange, Excel.XlDeleteShiftDirection.xlShiftToLeft);

          if (rSourceFirstDataRange != null)
            Marshal.ReleaseComObject(rSourceFirstDataRange);
          rSourceFirstDataRange = null;

          if (rSourceSecondDataRange != null)
            Marshal.ReleaseComObject(rSourceSecondDataRange);
          rSourceSecondDataRange = null;

          if (FirstWorksheet != null)
            Marshal.ReleaseComObject(FirstWorksheet);
          FirstWorksheet = null;

          if (SecondWorksheet != null)
            Marshal.ReleaseComObject(SecondWorksheet);
          SecondWorksheet = null;

          adxUtils.ReleaseComObject(srcStatusColumn);
          srcStatusColumn = null;

          adxUtils.ReleaseComObject(rSourceSecondWithFormula);
          rSourceSecondWithFormula = null;

          adxUtils.ReleaseComObject(rs1);
          rs1 = null;

          adxUtils.ReleaseComObject(rSourceSecondWithMarkerRange);
          rSourceSecondWithMarkerRange = null;

          adxUtils.ReleaseComObject(rCountIFFormulaRange);
          rCountIFFormulaRange = null;

          adxUtils.ReleaseComObject(rCountIFFormulaField);
          rCountIFFormulaField = null;

          adxUtils.ReleaseComObject(rSourceFirstWithMarkerRange);
          rSourceFirstWithMarkerRange = null;

          adxUtils.ReleaseComObject(rSourceFirstWithFormula);
          rSourceFirstWithFormula = null;

          // Result selection runs even after an error or a cancel, using whatever ActionResult
          // holds at that point.
          search_Result();
          e.UpdatePosition();
          // The Cancel flag as it stands at the very end decides whether RunCompleted shows the
          // final message.
          cancelByUser = e.Cancel;

          #endregion
        }
      }

      /// <summary>
      /// Adds header rows to the result ranges before they are selected. The first table's header
      /// is added only for actions other than select, the second table's header always, and each
      /// only when both the header and the existing result range are present. ActionResult then
      /// selects its ranges and the destination.
      /// </summary>
      private void search_Result()
      {
        #region Variables (cleanup in finally block)
        Excel.Range rSourceFirstDataRange = null;
        Excel.Range rSourceSecondDataRange = null;
        #endregion

        try
        {
          ActionResult actionResult = _actionProcess.ActionResult;
          if (_actionProcess.Options.ProcessAction != ProcessAction.daSelect)
          {
            rSourceFirstDataRange = _actionProcess.FirstSourceCTR.Item.GetHeaderRange();
            if (rSourceFirstDataRange != null && actionResult.DataRange1 != null)
              actionResult.DataRange1 = adxExcelUtils.Application.Union(rSourceFirstDataRange, actionResult.DataRange1);
          }
          rSourceSecondDataRange = _actionProcess.SecondSourceCTR.Item.GetHeaderRange();
          if (rSourceSecondDataRange != null && actionResult.DataRange2 != null)
            actionResult.DataRange2 = adxExcelUtils.Application.Union(rSourceSecondDataRange, actionResult.DataRange2);

          actionResult.SelectRanges();
          actionResult.SelectDestinationRange();
        }
        finally
        {
          if (rSourceFirstDataRange != null)
            Marshal.ReleaseComObject(rSourceFirstDataRange);
          rSourceFirstDataRange = null;
          if (rSourceSecondDataRange != null)
            Marshal.ReleaseComObject(rSourceSecondDataRange);
          rSourceSecondDataRange = null;
        }
      }
      /// <summary>
      /// Turns a cell value into comparison text. Null and boxed int become an empty string, so
      /// processBigData treats such keys as empty and leaves them marked unique. Any other value is
      /// converted with ToString.
      /// </summary>
      private string cellValueToString(object cellValue)
      {
        return (cellValue == null) || (cellValue is int) ? string.Empty : cellValue.ToString();
      }

      /// <summary>
      /// Decides the markers for one key block in code rather than with VLOOKUP. It reads the
      /// block's keys into a 1-based array and searches the second table's key column with Find for
      /// each key. It then checks the full text of each hit and writes all markers back to
      /// formulaRangeBlock in one assignment at the end. A cancel returns before that write, which
      /// leaves the block's marker cells empty.
      /// </summary>
      private void processBigData(ProgressValueArgs e, Excel.Range keyColumnBlock, Excel.Range formulaRangeBlock, Excel.Range lookupColumn)
      {
        Excel.Range correspondingRowInLookup = null;
        Excel.Range lastFoundRowInLook = null;
        bool isEquals = false;
        string sBigValue = string.Empty;
        int emptyCellLen = 0;
        object[,] keyColumnData = null;
        object[,] formulaResults = null;

        // A one-cell block is read into a hand-built 1-by-1 array with lower bounds of 1, the same
        // shape the cast below produces for a block of several cells.
        if (keyColumnBlock.Cells.Count == 1)
        {
          keyColumnData = (object[,])Array.CreateInstance(typeof(object), new int[2] { 1, 1 }, new int[2] { 1, 1 });
          keyColumnData[1, 1] = CellValue.GetValue(keyColumnBlock.Cells[1, 1] as Excel.Range);
        }
        else
        {
          keyColumnData = (object[,])CellValue.GetValue(keyColumnBlock);
        }
        // The result array has the same size and lower bounds as the key array, so it maps cell
        // for cell onto the marker block.
        formulaResults = (object[,])Array.CreateInstance(typeof(object), new int[2] { keyColumnData.GetLength(0), keyColumnData.GetLength(1) }, new int[2] { keyColumnData.GetLowerBound(0), keyColumnData.GetLowerBound(1) });

        emptyCellLen = _actionProcess.compoundKey_GetEmptyCellLength(_actionProcess.FirstSourceCTR.KeyColumns);

        for (int row = keyColumnData.GetLowerBound(0); row <= keyColumnData.GetUpperBound(0); row++)
        {
          for (int column = keyColumnData.GetLowerBound(1); column <= keyColumnData.GetUpperBound(1); column++)
          {
            isEquals = false;

            try
            {
              // Every key starts as unique; only a confirmed match further down turns it into the
              // duplicate marker.
              formulaResults[row, column] = UniqueRowsMarker.Value;

              sBigValue = this.cellValueToString(keyColumnData[row, column]);

              if (sBigValue == string.Empty)
              {
                formulaResults[row, column] = UniqueRowsMarker.Value;
              }
              else
                if (_actionProcess.Options.IgnoreEmptyValues && (sBigValue.Length == emptyCellLen))
              {
                // With IgnoreEmptyValues, a key whose length equals the empty-key length gets the
                // space marker and is not searched. Example: three key columns on Excel 2010 or
                // later give length 2, so a key of two tabs counts as empty.
                formulaResults[row, column] = ActionProcessCTR.EmptyCellsMarker.Value;
              }
              else
              {
                // Find accepts at most 255 characters of search text, so a longer key is searched
                // by its first 254 characters followed by a wildcard. The full text of every hit
                // is compared afterwards.
                if (sBigValue.Length > 255)
                {
                  // Only the first symbols of the long string
                  correspondingRowInLookup = lookupColumn.Find(sBigValue.Substring(0, 254) + "*",
                    Type.Missing,
                    Excel.XlFindLookIn.xlFormulas,
                    Excel.XlLookAt.xlWhole, // mutual to all other FIND calls in the extension
                    Excel.XlSearchOrder.xlByRows, // use all the rows to search; mutual to all other FIND calls in the extension
                    Excel.XlSearchDirection.xlNext, // downward search; mutual to all other FIND calls in the extension
                    true,  // mutual to all other FIND calls in the extension
                    false, // mutual to all other FIND calls in the extension
                    Type.Missing);

                }
                else
                {
                  // A shorter key is searched as a whole-cell, case-sensitive match against the
                  // formulas of the lookup column.
                  correspondingRowInLookup = lookupColumn.Find(keyColumnData[row, column],
                    Type.Missing,
                    Excel.XlFindLookIn.xlFormulas,
                    Excel.XlLookAt.xlWhole, // mutual to all other FIND calls in the extension
                    Excel.XlSearchOrder.xlByRows, // use all the rows to search; mutual to all other FIND calls in the extension
                    Excel.XlSearchDirection.xlNext, // downward search; mutual to all other FIND calls in the extension
                    true,  // mutual to all other FIND calls in the extension
                    false, // mutual to all other FIND calls in the extension
                    Type.Missing);
                }

                if (e.Cancel) 
                  return;

                // A hit counts only when its full text equals the key. Otherwise FindNext keeps
                // moving to further hits until one matches, none is returned, or the search wraps
                // back to the row of the first hit.
                if (correspondingRowInLookup != null)
                {
                  isEquals = this.cellValueToString((object)CellValue.GetValue(correspondingRowInLookup)) == sBigValue;
                  if (!isEquals)
                  {
                    lastFoundRowInLook = correspondingRowInLookup;
                    do
                    {
                      lastFoundRowInLook = lookupColumn.FindNext(lastFoundRowInLook);
                      if (e.Cancel)
                        return;

                      if (lastFoundRowInLook == null)
                        break;
                      isEquals = cellValueToString((object)CellValue.GetValue(lastFoundRowInLook)) == sBigValue;
                    }
                    while (!isEquals && (correspondingRowInLookup.Row != lastFoundRowInLook.Row));

                  }
                }
              }
            }
            catch (Exception ex)
            {
              // A failing Find or value read is logged, and the key stays unique instead of ending
              // the whole search.
              AddinManager.Logger.AddException("ProcessBigData()", ex);
              isEquals = false;
            }

            if (isEquals)
            {
              formulaResults[row, column] = DuplicateRowsMarker.Value;
            }
            // Counted once per key, including empty and ignored keys, and reported through
            // ProcessRows after each one.
            _actionProcess.ProcessedRowsCount++;
            _actionProcess.DoProcessRows();
            if (e.Cancel)
              return;
          }
        }

        // A single assignment writes the whole marker array back over the block.
        formulaRangeBlock.Cells.set_Value(Type.Missing, formulaResults);
      }

      /// <summary>
      /// Turns the markers in resultMarkerColumn into the chosen action. It fills ActionResult with
      /// the first table (or its ListObject range), the second table and the original row count. It
      /// counts TRUE cells in duplicate mode, or number cells otherwise. If anything was found, or
      /// a status column is being added, it finds the marked cells block by block with SpecialCells
      /// and selects, labels, colours, copies or clears the matching rows of the first table.
      /// </summary>
      private void processResultRangeByBlocks(ProgressValueArgs e, xlRange sourceTable, Excel.Range lookupDataRange, Excel.Range resultMarkerColumn)
      {
        #region Variables (cleanup in finally block)
        Excel.Range rSourceFirstDataRange = null;
        Excel.Range rSourceHeaderRange = null;
        #endregion

        try
        {
          rSourceFirstDataRange = sourceTable.Item.GetDataRange();

          adxExcelRowBlocks rCountIFResultRangeArray = null;
          Excel.Range rSelectRange = null;

          object listObject = null;

          // Number of columns from the first table's last column to the marker column. Example:
          // data in columns B to D (Column 2, three columns) with markers in F (Column 6) give 6 -
          // 2 - 2 = 2, so widening the table by offset columns reaches the marker column.
          int offset = resultMarkerColumn.Column - rSourceFirstDataRange.Column - (rSourceFirstDataRange.ColumnsCount() - 1);

          // ActionResult starts empty on every call, so values from an earlier run cannot carry
          // over.
          _actionProcess.ActionResult.Clear();
          // For a ListObject the whole list range is the result; otherwise a new range over the
          // same data cells.
          if (rSourceFirstDataRange.HasListObject())
            _actionProcess.ActionResult.DataRange1 = rSourceFirstDataRange.GetListObject().Get_Range();
          else
            _actionProcess.ActionResult.DataRange1 = rSourceFirstDataRange.get_Offset(0);
          _actionProcess.ActionResult.DataRange2 = lookupDataRange.get_Offset(0);
          _actionProcess.ActionResult.OriginalRowsCount = rSourceFirstDataRange.Rows.Count;
          _actionProcess.ActionResult.CopyDestRange = null;

          // Duplicates are counted as cells equal to TRUE. In unique mode, Count counts the
          // numeric cells, which are the ROW() values and the 1 markers; it is called by late
          // binding and its double result is cast to int.
          Excel.WorksheetFunction workSheetFun = adxExcelUtils.Application.WorksheetFunction;
          // fix for badge Excel 2000-2007 crash
          if (_actionProcess.Options.FindDuplicatesMode)
            _actionProcess.ActionResult.ResultRowsCount = (int)workSheetFun.CountIf(resultMarkerColumn, DuplicateRowsMarker.Value);
          else
            _actionProcess.ActionResult.ResultRowsCount = (int)((double)workSheetFun.GetType().InvokeMember("Count", BindingFlags.InvokeMethod, null, workSheetFun, new object[] { resultMarkerColumn }));
          // en fix for badge Excel 2000-2007 crash
          if (e.Cancel) return;

          // Marker column split into blocks of 16384 rows for the SpecialCells lookups below.
          rCountIFResultRangeArray = new adxExcelRowBlocks(resultMarkerColumn, 16384);
          // With nothing found, the first data cell is selected; apart from the status column, no
          // action runs.
          if (_actionProcess.ActionResult.ResultRowsCount == 0)
            (rSourceFirstDataRange.Cells[1, 1] as Excel.Range).RangeSelect();

          // The status-column action runs even with zero results, so its header title is still
          // written.
          if (this._actionProcess.ActionResult.ResultRowsCount > 0 ||
            (_actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn && this._actionProcess.ActionResult.ResultRowsCount == 0))
          {
            #region daSelect

            if (_actionProcess.Options.ProcessAction == ProcessAction.daSelect)
            {
              #region try

              try
              {
                rSelectRange = null;

                Excel.Range specialCells = null;
                Excel.Range rangeIntersection = null;

                // Marked rows are gathered block by block, cut to the first table's columns, and
                // joined into one range with Union.
                for (int i = rCountIFResultRangeArray.LowerBound; i <= rCountIFResultRangeArray.UpperBound; i++)
                {
                  if (_actionProcess.Options.FindDuplicatesMode)
                    specialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], DuplicateRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue);
                  else
                    specialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], UniqueRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)UniqueRowsMarker.SpecialCellsValue);
                  if (e.Cancel) return;

                  if (specialCells != null)
                  {
                    rangeIntersection = adxExcelUtils.Application.Intersect(specialCells.EntireRow, rSourceFirstDataRange);

                    if (rSelectRange != null)
                      rSelectRange = adxExcelUtils.Application.Union(rSelectRange, rangeIntersection);
                    else
                      rSelectRange = rangeIntersection;

                    if (e.Cancel) return;
                  }

                  adxUtils.ReleaseComObject(specialCells);
                  specialCells = null;

                  if (e.Cancel) return;
                }

                if (rSelectRange != null)
                {
                  _actionProcess.ActionResult.DataRange1 = rSelectRange;
                }

              }
              catch (EAdxExcelUtilsException ex)
              {
                AddinManager.Logger.AddException("processResultRangeByBlocks()", ex);
                // A union that cannot be formed becomes a warning giving the count and the data
                // type; any other utility error is rethrown.
                if (ex.ErrorCode == (int)ErrorCode.ECUT_NOT_UNION_SOURCE_AREA)
                {
                  throw new EAdxExcelAddinWarning(String.Format(messages.msgWarningResultRangeTooComplexToSelect, AddinManager.CaptionProductNameShort, _actionProcess.ActionResult.ResultRowsCount, _actionProcess.Options.FindDataTypeName));
                }
                else
                  throw;
              }

              #endregion
            }

            #endregion

            #region Табличный Стиль add statusColumn

            if (_actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn)
            {

              // The marker text depends on the search type. On this path SearchSingleRange is
              // false, so the two-table list indexed by FindDataTypeCTR applies.
              string strMarker = _actionProcess.Options.SearchSingleRange ? Consts.StatusColumnMarkersSSR[_actionProcess.Options.FindDataTypeSSR] : Consts.StatusColumnMarkersCTR[_actionProcess.Options.FindDataTypeCTR];

              // 1. Header Title
              if (sourceTable.Item.HasHeader)
              {
                // The header title goes into the cell above the status column's first data cell.
                // DataChanged is set whenever the table has a header, even if no status column
                // exists.
                if (srcStatusColumn != null)
                {
                  (srcStatusColumn.Cells[1, 1] as Excel.Range).get_Offset(-1, 0).set_Value(Type.Missing, messages.StatusColumnHeaderTitle); // Fix error for ListObject ListColumn 0
                }
                _actionProcess.DataChanged = true;
              }

              // 2. Status Column

              Excel.Range specialCells = null;
              for (int i = rCountIFResultRangeArray.LowerBound; i <= rCountIFResultRangeArray.UpperBound; i++)
              {
                if (_actionProcess.Options.FindDuplicatesMode)
                  specialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], DuplicateRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue);
                else
                  specialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], UniqueRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)UniqueRowsMarker.SpecialCellsValue);
                if (e.Cancel) return;

                if (specialCells != null)
                {
                  // Every marked row in the block gets the marker text in the status column;
                  // unmarked rows keep an empty cell.
                  adxExcelUtils.Application.Intersect(specialCells.EntireRow, srcStatusColumn).Cells.set_Value(Type.Missing, strMarker);
                  _actionProcess.DataChanged = true;
                  if (e.Cancel) return;
                }

                adxUtils.ReleaseComObject(specialCells);
                specialCells = null;
                if (e.Cancel) return;
              }

              // AutoFit runs after all blocks, so the column fits its longest marker or header.
              srcStatusColumn.EntireColumn.AutoFit();
            }

            #endregion

            #region daColor
            if (_actionProcess.Options.ProcessAction == ProcessAction.daColor)
            {
              _actionProcess.DataChanged = true;
              // The chosen colour is converted to the OLE colour value that Interior.Color takes.
              int ncolor = System.Drawing.ColorTranslator.ToOle(_actionProcess.Options.Color);

              Excel.Range specialCells = null;
              for (int i = rCountIFResultRangeArray.LowerBound; i <= rCountIFResultRangeArray.UpperBound; i++)
              {
                if (_actionProcess.Options.FindDuplicatesMode)
                  specialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], DuplicateRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue);
                else
                  specialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], UniqueRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)UniqueRowsMarker.SpecialCellsValue);
                if (e.Cancel) return;

                if (specialCells != null)
                {
                  adxExcelUtils.Application.Intersect(specialCells.EntireRow, rSourceFirstDataRange).Interior.Color = ncolor;
                  _actionProcess.DataChanged = true;
                  if (e.Cancel) return;
                }

                adxUtils.ReleaseComObject(specialCells);
                specialCells = null;
                if (e.Cancel) return;
              }
            }
            #endregion

            #region da Copy/Move

            if (_actionProcess.Options.ProcessAction == ProcessAction.daCopy || _actionProcess.Options.ProcessAction == ProcessAction.daMove)
            {
              Excel.Range rCopyDest = null;
              try
              {
                switch (_actionProcess.Options.CopyOption)
                {
                  #region  coNewWorksheet
                  // A new sheet is added to the first table's workbook, and its cell A1 becomes
                  // the destination.
                  case CopyOption.coNewWorksheet:
                    {
                      Excel.Workbook wbDest = null;
                      Excel.Worksheet wsDest = null;
                      Excel.Sheets sheets = null;
                      try
                      {
                        // Adds one worksheet without a Before or After argument, so Excel places
                        // it at its default position.
                        wbDest = sourceTable.Item.SelectedRange.GetWorkbook();
                        sheets = wbDest.Worksheets;
                        wsDest = sheets.Add(Type.Missing, Type.Missing, 1, Excel.XlSheetType.xlWorksheet) as Excel.Worksheet;
                        rCopyDest = wsDest.Cells[1, 1] as Excel.Range;
                      }
                      finally
                      {
                        if (wsDest != null)
                          Marshal.ReleaseComObject(wsDest);
                        wsDest = null;
                        if (wbDest != null)
                          Marshal.ReleaseComObject(wbDest);
                        wbDest = null;
                        if (sheets != null)
                          Marshal.ReleaseComObject(sheets);
                        sheets = null;
                      }
                      break;
                    }
                  #endregion

                  #region  coNewWorkbook
                  // The first sheet of a new workbook, cell A1, becomes the destination.
                  case CopyOption.coNewWorkbook:
                    {
                      Excel.Workbooks ThisWorkbooks = null;
                      Excel.Workbook wbDest = null;
                      Excel.Worksheet wsDest = null;
                      try
                      {
                        ThisWorkbooks = adxExcelUtils.Application.Workbooks;
                        wbDest = ThisWorkbooks.Add(Type.Missing);
                        wsDest = wbDest.Worksheets[1] as Excel.Worksheet;
                        rCopyDest = wsDest.Cells[1, 1] as Excel.Range;
                      }
                      finally
                      {
                        if (wsDest != null)
                          Marshal.ReleaseComObject(wsDest);
                        wsDest = null;
                        if (wbDest != null)
                          Marshal.ReleaseComObject(wbDest);
                        wbDest = null;
                        if (ThisWorkbooks != null)
                          Marshal.ReleaseComObject(ThisWorkbooks);
                        ThisWorkbooks = null;
                      }
                      break;
                    }
                  #endregion

                  #region  coExistingWorksheet
                  // This branch reads CopyDestRangeItem directly, so copy or move to an existing
                  // sheet needs that item to be set.
                  case CopyOption.coExistingWorksheet:
                    {
                      rCopyDest = _actionProcess.CopyDestRangeItem.GetRange();
                      break;
                    }
                  #endregion
                }

                rSourceHeaderRange = sourceTable.Item.GetHeaderRange();
                // The header is copied first, and the destination moves down by the header's row
                // count so the data rows start below it.
                if (_actionProcess.Options.CopyHeader && rSourceHeaderRange != null)
                {
                  rSourceHeaderRange.Copy(rCopyDest);
                  rCopyDest = rCopyDest.RangeOffset(rSourceHeaderRange.RowsCount(), 0);
                  if (e.Cancel) return;
                }

                // The marked rows of each block are pasted one after another. The destination
                // moves down by the number of marked cells, which is one per row because the
                // marker column is one column wide.
                Excel.Range rCopyDestTmp = rCopyDest;
                Excel.Range rRangeMarkerSpecialCells = null;
                for (int i = rCountIFResultRangeArray.LowerBound; i <= rCountIFResultRangeArray.UpperBound; i++)
                {
                  if (_actionProcess.Options.FindDuplicatesMode)
                    rRangeMarkerSpecialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], DuplicateRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue);
                  else
                    rRangeMarkerSpecialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], UniqueRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)UniqueRowsMarker.SpecialCellsValue);
                  if (e.Cancel) return;

                  if (rRangeMarkerSpecialCells != null)
                  {
                    adxExcelUtils.Application.Intersect(rRangeMarkerSpecialCells.EntireRow, rSourceFirstDataRange).Copy();
                    if (e.Cancel) return;

                    // From Excel 2002 on, everything is pasted first and then values and number
                    // formats are pasted over it, so formats are kept but formulas arrive as
                    // values. Older versions paste values only.
                    if (adxExcelUtils.Application.appVersion >= ExcelVersion.Excel2002)
                    {
                      rCopyDestTmp.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                      rCopyDestTmp.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    }
                    else
                    {
                      rCopyDestTmp.PasteSpecial(Excel.XlPasteType.xlPasteValues, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    }
                    if (e.Cancel) return;
                    rCopyDestTmp = rCopyDestTmp.get_Offset(rRangeMarkerSpecialCells.Cells.Count, 0);
                  }
                  adxUtils.ReleaseComObject(rRangeMarkerSpecialCells);
                  rRangeMarkerSpecialCells = null;

                  if (e.Cancel) return;
                }

                // The copied area is recorded as ResultRowsCount rows by the table's width,
                // starting below any copied header.
                _actionProcess.ActionResult.CopyDestRange = rCopyDest.get_Resize(_actionProcess.ActionResult.ResultRowsCount, rSourceFirstDataRange.ColumnsCount());
              }

              finally
              {
                rCopyDest = null;
                adxExcelUtils.Application.CutCopyMode = false; //Fix #21913: Message about cell copying after running Deduplication tool 
              }
            }

            #endregion

            #region da Delete and da Move

            // Rows are removed only in duplicate mode; Run already refuses move and delete in
            // unique mode.
            if (_actionProcess.Options.ProcessAction == ProcessAction.daDelete || _actionProcess.Options.ProcessAction == ProcessAction.daMove)
            {
              if (_actionProcess.Options.FindDuplicatesMode)
              {
                if (this._actionProcess.ActionResult.ResultRowsCount > 0)
                {
                  // Calculation is switched to manual around the sort and the clear, and restored
                  // in the finally block.
                  oldCalculation = adxExcelUtils.Application.Calculation;
                  adxExcelUtils.Application.Calculation = Excel.XlCalculation.xlCalculationManual;
                  try
                  {
                    // The range is widened by offset columns, so the sort carries the marker
                    // column along with the data.
                    rSelectRange = rSourceFirstDataRange.get_Resize(Type.Missing, rSourceFirstDataRange.ColumnsCount() + offset);

                    if (rSourceFirstDataRange.HasListObject())
                    {
                      Excel.Range firstSourceTmp = null;
                      listObject = rSourceFirstDataRange.GetListObject();
                      // The ListObject grows by offset columns so the marker column is sorted with
                      // it; it shrinks back after the clear.
                      listObject.Resize(listObject.GetListRowsCount(), listObject.GetListColumnsCount() + offset);
                      firstSourceTmp = listObject.Get_Range();

                      if (e.Cancel) return;

                      // In Excel's ascending order numbers come before text and text before
                      // logical values. The unique rows, marked with ROW(), therefore stay in
                      // their original order at the top, space markers follow, and the TRUE rows
                      // gather at the bottom.
                      firstSourceTmp.Sort(rCountIFResultRangeArray.Range.Cells[1, 1] as Excel.Range,
                          Excel.XlSortOrder.xlAscending,
                          Type.Missing,
                          Type.Missing,
                          Excel.XlSortOrder.xlAscending,
                          Type.Missing,
                          Excel.XlSortOrder.xlAscending,
                          listObject.HasHeaderRow() ? Excel.XlYesNoGuess.xlYes : Excel.XlYesNoGuess.xlNo,
                          1,
                          true,
                          Excel.XlSortOrientation.xlSortColumns,
                          Excel.XlSortMethod.xlPinYin,
                          Excel.XlSortDataOption.xlSortNormal,
                          Excel.XlSortDataOption.xlSortNormal,
                          Excel.XlSortDataOption.xlSortNormal);

                      if (e.Cancel) return;
                      // Clears the sort fields the sort left on the sheet.
                      firstSourceTmp.Worksheet.SortFieldsClear();
                    }
                    else
                    {
                      if (!rSelectRange.IsSingleCellRange() && rSelectRange.Rows.Count > 1)
                      {
                        rSelectRange.Sort(rCountIFResultRangeArray.Range.Cells[1, 1] as Excel.Range,
                          Excel.XlSortOrder.xlAscending,
                          Type.Missing,
                          Type.Missing,
                          Excel.XlSortOrder.xlAscending,
                          Type.Missing,
                          Excel.XlSortOrder.xlAscending,
                          Excel.XlYesNoGuess.xlNo,
                          1,
                          true,
                          Excel.XlSortOrientation.xlSortColumns,
                          Excel.XlSortMethod.xlPinYin,
                          Excel.XlSortDataOption.xlSortNormal,
                          Excel.XlSortDataOption.xlSortNormal,
                          Excel.XlSortDataOption.xlSortNormal);
                      }
                      if (e.Cancel) return;
                      rSelectRange.Worksheet.SortFieldsClear();
                    }
                    // After the sort, the TRUE cells are found again and the table cells in their
                    // rows are cleared. This empties the bottom ResultRowsCount rows; the rows
                    // themselves are not deleted.
                    adxExcelUtils.Application.Intersect(adxRangeUtils.SpecialCells(rCountIFResultRangeArray.Range, DuplicateRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue).EntireRow, rSourceFirstDataRange).Clear();
                    _actionProcess.DataChanged = true;
                    if (e.Cancel) return;

                    if (rSourceFirstDataRange.HasListObject())
                    {
                      // The ListObject drops the cleared rows and the extra marker columns.
                      listObject.Resize(listObject.GetListRowsCount() - this._actionProcess.ActionResult.ResultRowsCount, listObject.GetListColumnsCount() - offset);
                    }
                  }
                  finally
                  {
                    adxExcelUtils.Application.Calculation = oldCalculation;
                  }
                }

                // The result range becomes what is left of the table: the ListObject range, the
                // first OriginalRowsCount - ResultRowsCount rows (100 rows with 30 duplicates
                // leave 70), or only the first cell when every row was removed.
                if (rSourceFirstDataRange.HasListObject())
                {
                  listObject = rSourceFirstDataRange.GetListObject();
                  _actionProcess.ActionResult.DataRange1 = listObject.Get_Range();
                }
                else
                  if (_actionProcess.ActionResult.OriginalRowsCount > _actionProcess.ActionResult.ResultRowsCount)
                  _actionProcess.ActionResult.DataRange1 = rSourceFirstDataRange.get_Resize((_actionProcess.ActionResult.OriginalRowsCount > _actionProcess.ActionResult.ResultRowsCount) ? _actionProcess.ActionResult.OriginalRowsCount - _actionProcess.ActionResult.ResultRowsCount : 1);
                else
                  _actionProcess.ActionResult.DataRange1 = rSourceFirstDataRange.Cells[1, 1] as Excel.Range;
              }
            }
            #endregion
          }

        }
        finally
        {
          if (rSourceFirstDataRange != null)
            Marshal.ReleaseComObject(rSourceFirstDataRange);
          rSourceFirstDataRange = null;
          if (rSourceHeaderRange != null)
            Marshal.ReleaseComObject(rSourceHeaderRange);
          rSourceHeaderRange = null;
        }
      }
    }

  }
}
