/*
 * Finds duplicate or unique rows within one table by building a text key per row and comparing
 * neighbouring keys after a sort. Run checks the range, records the workbook's saved state and
 * runs search through the progress dialog. search inserts three hidden helper columns (row index,
 * key, chosen indexes) and fills and sorts them without moving the data. It lists the indexes of
 * the rows that qualify, then writes TRUE or 1 beside each data row according to whether its index
 * is in that list. processResultRangeByBlocks counts those markers and applies the chosen action.
 * In QuickForm mode most cancel checks read ActionProcess.CancelProcessing instead of the progress
 * dialog's Cancel flag, and RunCompleted shows the error or final message afterwards.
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
using ValriVia.Templates;
using ValriVia.XLDupRemover.Localization;
using ValriVia.Controllers;

namespace ValriVia.XLDupRemover.Actions
{
  internal sealed partial class ActionProcess
  {
    /// <summary>
    /// Worker for one single-range run; processSingleRange creates one for each run.
    /// </summary>
    private class ActionProcessSSR
    {
      #region Statics

      /// <summary>
      /// TRUE is written beside each row whose index is in the computed list, 1 beside every other
      /// row. Duplicate mode acts on the TRUE rows and unique mode on the 1 rows, which
      /// SpecialCells finds as logical or number constants.
      /// </summary>
      public static readonly ValueMarker DuplicateRowsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlLogical, true);
      public static readonly ValueMarker UniqueRowsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlNumbers, 1);

      private const int MAX_BLOCK_ROWS_COUNT = 1000; // The maximum number of rows to be processed in one block
      /// <summary>
      /// Three helper columns. Column 1 holds each row's index in the table and is later
      /// overwritten with the markers, column 2 holds the row keys, and column 3 receives the
      /// indexes chosen by the neighbour comparison.
      /// </summary>
      private const int SOURCE_TEMP_COLUMNS_COUNT = 3;
      private const int SOURCE_TEMP_COLUMNS_ROWNUM_COLUMN_INDEX = 1;
      private const int SOURCE_TEMP_COLUMNS_KEY_COLUMN_INDEX = 2;
      private const int SOURCE_TEMP_COLUMNS_FORMULA_RANGE_INDEX = 3;

      #endregion


      private ActionProcess _actionProcess;

      /// <summary>
      /// Status column inserted right of the table for the add-status-column action. search deletes
      /// it at the end when no row was marked.
      /// </summary>
      private Excel.Range srcStatusColumn = null;

      /// <summary>
      /// Read by RunCompleted. Run sets it to true, and the finally block of search copies the
      /// progress dialog's Cancel flag into it.
      /// </summary>
      private bool cancelByUser;

      /// <summary>
      /// Error text gathered by search and split at spaces after 100 characters. RunCompleted shows
      /// it instead of the final message.
      /// </summary>
      private string errorMsg = string.Empty;

      /// <summary>
      /// Calculation mode saved before the delete step and restored in that step's finally block.
      /// </summary>
      private Excel.XlCalculation oldCalculation = Excel.XlCalculation.xlCalculationAutomatic;

      public ActionProcessSSR(ActionProcess actionProcess)
      {
        _actionProcess = actionProcess;
      }

      /// <summary>
      /// Interval used by getIgnoreEmptyValuesCount. Row Low is known to hold an empty key, and
      /// High is the upper end still being narrowed.
      /// </summary>
      private struct IndexRange
      {
        public int Low;
        public int High;
      }

      /// <summary>
      /// A value counts as an empty key only when it is a string whose length equals
      /// separatorsCount. Numbers, null and strings of any other length do not.
      /// </summary>
      private bool isMatchedValue(object cellValue, int separatorsCount)
      {
        return (cellValue is String) && (cellValue as string).Length == separatorsCount;
      }

      /// <summary>
      /// Counts the empty keys at the top of the sorted key column without reading every cell. It
      /// assumes they form one leading run, doubles an upper index until it reaches a non-empty key
      /// or the last row, then narrows the gap by halving. It returns 0 when IgnoreEmptyValues is
      /// off or the first key is not empty. Example: ten keys, the first three empty: rows 2 and 4
      /// are probed, then row 4 again and row 3, and the result is 3.
      /// </summary>
      private int getIgnoreEmptyValuesCount(Excel.Range srcKeyColumn)
      {
        int currCnt = 0;

        if (!_actionProcess.Options.IgnoreEmptyValues)
          return 0;

        IndexRange emptyIndexRange = new IndexRange();

        int len = _actionProcess.compoundKey_GetEmptyCellLength(_actionProcess.SourceSSR.KeyColumns);

        int n = srcKeyColumn.Rows.Count;

        object rVal = CellValue.GetValue(srcKeyColumn.Cells[1, 1] as Excel.Range);

        if (isMatchedValue(rVal, len))
        {
          emptyIndexRange.Low = 1;
          emptyIndexRange.High = 1;

          // Exponential search forward

          do
          {
            emptyIndexRange.Low = emptyIndexRange.High;
            // Doubling is capped at n, so the loop also ends at the last row when every key probed
            // so far was empty.
            emptyIndexRange.High = Math.Min(emptyIndexRange.High * 2, n);
            rVal = CellValue.GetValue(srcKeyColumn.Cells[emptyIndexRange.High, 1] as Excel.Range);
          } while (!(emptyIndexRange.High == n) && isMatchedValue(rVal, len));
          // Binary search
          int mid = 0;
          int step = 0;
          while (((emptyIndexRange.High - emptyIndexRange.Low) / 2) > 0)
          {
            step = ((emptyIndexRange.High - emptyIndexRange.Low) / 2);
            // mid is one past the midpoint, capped at High. A match moves Low up to mid; a miss
            // pulls High down to Low + step, the cell just below mid.
            mid = Math.Min(emptyIndexRange.Low + step + 1, emptyIndexRange.High);
            rVal = CellValue.GetValue(srcKeyColumn.Cells[mid, 1] as Excel.Range);
            if (isMatchedValue(rVal, len))
            {
              emptyIndexRange.Low = mid;
            }
            else
            {
              emptyIndexRange.High = (emptyIndexRange.Low + step);
            }
          }

          // The loop can end with High never confirmed, so High is read once more: if it is empty
          // it is the last empty row, otherwise Low is.
          if (isMatchedValue((object)CellValue.GetValue(srcKeyColumn.Cells[emptyIndexRange.High, 1] as Excel.Range), len))
            currCnt = emptyIndexRange.High;
          else
            currCnt = emptyIndexRange.Low;
        }

        return currCnt;
      }

      #region Run completed

      /// <summary>
      /// Called by processSingleRange once the progress dialog has closed. A stored error is shown
      /// first and ends the method; otherwise the final message appears only when the run was
      /// neither cancelled nor stopped by a warning.
      /// </summary>
      internal void RunCompleted()
      {
        if (!string.IsNullOrEmpty(errorMsg))
        {
          Messages.ShowWarning((IWin32Window)adxExcelUtils.Application.MainWindowWrapper, AddinImages.duplicate_remover_all_16_64, errorMsg, AddinManager.CaptionProductNameShort);
          return;
        }

        if (!cancelByUser)
        {
          Messages.ShowInformation((IWin32Window)adxExcelUtils.Application.MainWindowWrapper, AddinImages.duplicate_remover_all_16_64, _actionProcess.GetFinalMessage(), AddinManager.CaptionProductNameShort);
          new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Standard, DisplayModeParameters.Instance, true);
        }
      }
      #endregion

      #region Result
      /// <summary>
      /// Result stage for the single table. It counts the markers, returns at once when none are
      /// found, and otherwise selects, labels, colours, copies or clears the marked rows block by
      /// block. Cancel checks read CancelProcessing in QuickForm mode and the progress dialog's
      /// Cancel otherwise. At the end of each loop pass, QuickForm continues straight to the next
      /// block without reading Cancel.
      /// </summary>
      private void processResultRangeByBlocks(ProgressValueArgs e, xlRange sourceTable, Excel.Range resultMarkerColumn)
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

          // Number of columns from the table's last column to the marker column, used below to
          // widen the sort range and the ListObject. Example: a table in A to C (Column 1, three
          // columns) with markers in E gives 5 - 1 - 2 = 2.
          int offset = resultMarkerColumn.Column - rSourceFirstDataRange.Column - (rSourceFirstDataRange.ColumnsCount() - 1);

          _actionProcess.ActionResult.Clear();
          if (rSourceFirstDataRange.HasListObject())
            _actionProcess.ActionResult.DataRange1 = rSourceFirstDataRange.GetListObject().Get_Range();
          else
            _actionProcess.ActionResult.DataRange1 = rSourceFirstDataRange.get_Offset(0);
          // OriginalRowsCount is used after a delete or move to size the part of the table that
          // remains.
          _actionProcess.ActionResult.OriginalRowsCount = rSourceFirstDataRange.RowsCount();
          _actionProcess.ActionResult.CopyDestRange = null;

          Excel.WorksheetFunction workSheetFun = adxExcelUtils.Application.WorksheetFunction;

          // CountIf on TRUE gives the duplicate count. In unique mode, the late-bound Count counts
          // the number markers (the 1 values).
          if (_actionProcess.Options.FindDuplicatesMode)
            _actionProcess.ActionResult.ResultRowsCount = (int)workSheetFun.CountIf(resultMarkerColumn, DuplicateRowsMarker.Value);
          else
            _actionProcess.ActionResult.ResultRowsCount = (int)((double)workSheetFun.GetType().InvokeMember("Count", BindingFlags.InvokeMethod, null, workSheetFun, new object[] { resultMarkerColumn }));
          // QuickForm runs are stopped through InterruptSearch, so they poll CancelProcessing;
          // other runs poll the progress dialog.
          if (_actionProcess.Options.QuickForm)
          {
            if (_actionProcess.CancelProcessing())
              return;
          }
          else
          {
            if (e.Cancel) return;
          }

          // Marker column split into blocks of 16384 rows for SpecialCells.
          rCountIFResultRangeArray = new adxExcelRowBlocks(resultMarkerColumn, 16384);

          // When no row is marked, nothing else runs here, not even for the status column, which
          // search then deletes.
          if (_actionProcess.ActionResult.ResultRowsCount == 0)
          {
            (rSourceFirstDataRange.Cells[1, 1] as Excel.Range).RangeSelect();
            return;
          }
          #region daSelect

          if (_actionProcess.Options.ProcessAction == ProcessAction.daSelect)
          {
            #region try

            try
            {
              rSelectRange = null;

              Excel.Range specialCells = null;
              Excel.Range rangeIntersection = null;

              // Marked rows of each block are cut to the table's columns and joined into one range
              // with Union.
              for (int i = rCountIFResultRangeArray.LowerBound; i <= rCountIFResultRangeArray.UpperBound; i++)
              {
                if (_actionProcess.Options.FindDuplicatesMode)
                  specialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], DuplicateRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue);
                else
                  specialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], UniqueRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)UniqueRowsMarker.SpecialCellsValue);
                if (_actionProcess.Options.QuickForm)
                {
                  if (_actionProcess.CancelProcessing())
                    return;
                }
                else
                {
                  if (e.Cancel) return;
                }

                if (specialCells != null)
                {
                  rangeIntersection = adxExcelUtils.Application.Intersect(specialCells.EntireRow, rSourceFirstDataRange);
                  if (_actionProcess.Options.QuickForm)
                  {
                    if (_actionProcess.CancelProcessing())
                      return;
                  }
                  else
                  {
                    if (e.Cancel) return;
                  }

                  if (rSelectRange != null)
                    rSelectRange = adxExcelUtils.Application.Union(rSelectRange, rangeIntersection);
                  else
                    rSelectRange = rangeIntersection;

                  if (_actionProcess.Options.QuickForm)
                  {
                    if (_actionProcess.CancelProcessing())
                      return;
                  }
                  else
                  {
                    if (e.Cancel) return;
                  }
                }

                adxUtils.ReleaseComObject(specialCells);
                specialCells = null;

                // In QuickForm the pass ends here after the CancelProcessing check, skipping the
                // progress Cancel check below.
                if (_actionProcess.Options.QuickForm)
                {
                  if (_actionProcess.CancelProcessing())
                    return;
                  else
                    continue;
                }
                if (e.Cancel) return;
              }

              if (rSelectRange != null)
              {
                // A new range over the union becomes DataRange1, which is later selected.
                _actionProcess.ActionResult.DataRange1 = rSelectRange.get_Offset(0);
              }

            }
            catch (EAdxExcelUtilsException ex)
            {
              AddinManager.Logger.AddException("processResultRangeByBlocks() EAdxExcelUtilsException", ex);
              // A union that cannot be formed becomes a warning with the count and data type;
              // other utility errors are rethrown.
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

            // On this path SearchSingleRange is true, so the single-range marker list indexed by
            // FindDataTypeSSR supplies the text.
            string strMarker = _actionProcess.Options.SearchSingleRange ? Consts.StatusColumnMarkersSSR[_actionProcess.Options.FindDataTypeSSR] : Consts.StatusColumnMarkersCTR[_actionProcess.Options.FindDataTypeCTR];

            // 1. Header Title
            if (sourceTable.Item.HasHeader)
            {
              // The header title goes into the cell above the status column's first data cell.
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
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }

              if (specialCells != null)
              {
                adxExcelUtils.Application.Intersect(specialCells.EntireRow, srcStatusColumn).Cells.set_Value(Type.Missing, strMarker);
                _actionProcess.DataChanged = true;
                if (_actionProcess.Options.QuickForm)
                {
                  if (_actionProcess.CancelProcessing())
                    return;
                }
                else
                {
                  if (e.Cancel) return;
                }
              }

              adxUtils.ReleaseComObject(specialCells);
              specialCells = null;
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
                else
                  continue;
              }
              if (e.Cancel) return;
            }

            // AutoFit runs after all blocks, so the column fits its longest marker or its header.
            srcStatusColumn.EntireColumn.AutoFit();
          }

          #endregion

          #region daColor
          if (_actionProcess.Options.ProcessAction == ProcessAction.daColor)
          {
            if (_actionProcess.Options.QuickForm)
            {
              if (_actionProcess.CancelProcessing())
                return;
            }
            else
            {
              if (e.Cancel) return;
            }
            _actionProcess.DataChanged = true;
            // QuickForm runs use their own colour option. The colour is converted to the OLE value
            // that Interior.Color takes.
            int ncolor = System.Drawing.ColorTranslator.ToOle(_actionProcess.Options.QuickForm ? _actionProcess.Options.QuickColor : _actionProcess.Options.Color);

            Excel.Range specialCells = null;
            for (int i = rCountIFResultRangeArray.LowerBound; i <= rCountIFResultRangeArray.UpperBound; i++)
            {
              if (_actionProcess.Options.FindDuplicatesMode)
                specialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], DuplicateRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue);
              else
                specialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], UniqueRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)UniqueRowsMarker.SpecialCellsValue);
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }

              if (specialCells != null)
              {
                adxExcelUtils.Application.Intersect(specialCells.EntireRow, rSourceFirstDataRange).Interior.Color = ncolor;
                _actionProcess.DataChanged = true;
                if (_actionProcess.Options.QuickForm)
                {
                  if (_actionProcess.CancelProcessing())
                    return;
                }
                else
                {
                  if (e.Cancel) return;
                }
              }

              adxUtils.ReleaseComObject(specialCells);
              specialCells = null;
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
                else
                  continue;
              }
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
                case CopyOption.coNewWorksheet:
                  {
                    Excel.Workbook wbDest = null;
                    Excel.Worksheet wsDest = null;
                    Excel.Sheets sheets = null;
                    try
                    {
                      // A new sheet is added to the source table's workbook, and its cell A1
                      // becomes the destination.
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
                case CopyOption.coExistingWorksheet:
                  {
                    // This branch reads CopyDestRangeItem directly, so this copy option needs a
                    // destination item.
                    rCopyDest = _actionProcess.CopyDestRangeItem.GetRange();
                    break;
                  }
                #endregion
              }

              rSourceHeaderRange = sourceTable.Item.GetHeaderRange();
              // The header is copied first, and the destination moves down by its row count.
              if (_actionProcess.Options.CopyHeader && rSourceHeaderRange != null)
              {
                rSourceHeaderRange.Copy(rCopyDest);
                rCopyDest = rCopyDest.RangeOffset(rSourceHeaderRange.RowsCount(), 0);
                if (_actionProcess.Options.QuickForm)
                {
                  if (_actionProcess.CancelProcessing())
                    return;
                }
                else
                {
                  if (e.Cancel) return;
                }
              }

              // Marked rows of each block are pasted one after another, and the destination moves
              // down by the number of marked cells, one per row.
              Excel.Range rCopyDestTmp = rCopyDest;
              Excel.Range rRangeMarkerSpecialCells = null;
              for (int i = rCountIFResultRangeArray.LowerBound; i <= rCountIFResultRangeArray.UpperBound; i++)
              {
                if (_actionProcess.Options.FindDuplicatesMode)
                  rRangeMarkerSpecialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], DuplicateRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue);
                else
                  rRangeMarkerSpecialCells = adxRangeUtils.SpecialCells(rCountIFResultRangeArray[i], UniqueRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)UniqueRowsMarker.SpecialCellsValue);
                if (_actionProcess.Options.QuickForm)
                {
                  if (_actionProcess.CancelProcessing())
                    return;
                }
                else
                {
                  if (e.Cancel) return;
                }

                if (rRangeMarkerSpecialCells != null)
                {

                  adxExcelUtils.Application.Intersect(rRangeMarkerSpecialCells.EntireRow, rSourceFirstDataRange).Copy();
                  if (_actionProcess.Options.QuickForm)
                  {
                    if (_actionProcess.CancelProcessing())
                      return;
                  }
                  else
                  {
                    if (e.Cancel) return;
                  }

                  // From Excel 2002 on, a full paste is followed by a paste of values and number
                  // formats, so formats are kept while formulas become values. Older versions
                  // paste values only.
                  if (adxExcelUtils.Application.appVersion >= ExcelVersion.Excel2002)
                  {
                    rCopyDestTmp.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    rCopyDestTmp.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                  }
                  else
                  {
                    rCopyDestTmp.PasteSpecial(Excel.XlPasteType.xlPasteValues, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                  }
                  if (_actionProcess.Options.QuickForm)
                  {
                    if (_actionProcess.CancelProcessing())
                      return;
                  }
                  else
                  {
                    if (e.Cancel) return;
                  }
                  rCopyDestTmp = rCopyDestTmp.get_Offset(rRangeMarkerSpecialCells.Cells.Count, 0);
                }
                adxUtils.ReleaseComObject(rRangeMarkerSpecialCells);
                rRangeMarkerSpecialCells = null;

                if (_actionProcess.Options.QuickForm)
                {
                  if (_actionProcess.CancelProcessing())
                    return;
                  else
                    continue;
                }
                if (e.Cancel) return;
              }

              // The copied area is recorded as ResultRowsCount rows by the table's width, starting
              // below any copied header.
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

          if (_actionProcess.Options.ProcessAction == ProcessAction.daDelete || _actionProcess.Options.ProcessAction == ProcessAction.daMove)
          {
            // Only duplicates are removed; in unique mode Run refuses move and delete before the
            // search starts.
            if (_actionProcess.Options.FindDuplicatesMode)
            {
              if (this._actionProcess.ActionResult.ResultRowsCount > 0)
              {
                oldCalculation = adxExcelUtils.Application.Calculation;
                adxExcelUtils.Application.Calculation = Excel.XlCalculation.xlCalculationManual;

                try
                {
                  // The range is widened by offset columns so the sort carries the marker column.
                  rSelectRange = rSourceFirstDataRange.get_Resize(Type.Missing, rSourceFirstDataRange.ColumnsCount() + offset);

                  if (rSourceFirstDataRange.HasListObject())
                  {
                    Excel.Range firstSourceTmp = null;
                    listObject = rSourceFirstDataRange.GetListObject();
                    // The ListObject grows by offset columns for the sort and shrinks back after
                    // the clear.
                    listObject.Resize(listObject.GetListRowsCount(), listObject.GetListColumnsCount() + offset);
                    firstSourceTmp = listObject.Get_Range();

                    // Ascending order puts the 1 markers, which are numbers, before the TRUE
                    // markers, which are logical values, so the rows to remove gather at the
                    // bottom of the table.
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

                    if (_actionProcess.Options.QuickForm)
                    {
                      if (_actionProcess.CancelProcessing())
                        return;
                    }
                    else
                    {
                      if (e.Cancel) return;
                    }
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
                    if (_actionProcess.Options.QuickForm)
                    {
                      if (_actionProcess.CancelProcessing())
                        return;
                    }
                    else
                    {
                      if (e.Cancel) return;
                    }
                    rSelectRange.Worksheet.SortFieldsClear();

                  }

                  // The TRUE cells are found again after the sort, and the table cells in their
                  // rows are cleared. This empties the bottom ResultRowsCount rows without
                  // deleting any rows.
                  adxExcelUtils.Application.Intersect(adxRangeUtils.SpecialCells(rCountIFResultRangeArray.Range, DuplicateRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue).EntireRow, rSourceFirstDataRange).Clear();
                  _actionProcess.DataChanged = true;
                  if (_actionProcess.Options.QuickForm)
                  {
                    if (_actionProcess.CancelProcessing())
                      return;
                  }
                  else
                  {
                    if (e.Cancel) return;
                  }

                  if (rSourceFirstDataRange.HasListObject())
                  {
                    // The ListObject drops the cleared rows and the extra marker columns.
                    listObject.Resize(listObject.GetListRowsCount() - this._actionProcess.ActionResult.ResultRowsCount, listObject.GetListColumnsCount() - offset);
                    if (_actionProcess.Options.QuickForm)
                    {
                      if (_actionProcess.CancelProcessing())
                        return;
                    }
                    else
                    {
                      if (e.Cancel) return;
                    }
                  }
                }
                finally
                {
                  adxExcelUtils.Application.Calculation = oldCalculation;
                }
              }

              // The result range becomes what is left: the ListObject range, the first
              // OriginalRowsCount - ResultRowsCount rows, or only the first cell when every row
              // was removed.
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

              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }
            }
          }
          #endregion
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
      #endregion

      #region Search section

      /// <summary>
      /// Runs through the progress dialog and performs the single-range search. It writes each
      /// row's index and key into helper columns and sorts them by key and index, so equal keys
      /// become adjacent while the data rows stay in place. A neighbour comparison writes the
      /// indexes of qualifying rows into column 3, which is then sorted by itself. Column 1 is
      /// overwritten with TRUE where a row's own index is in that list and with 1 elsewhere.
      /// processResultRangeByBlocks then acts on those markers, and the finally block deletes the
      /// helper columns and selects the result.
      /// </summary>
      private void search(ProgressValueArgs e)
      {
        #region Variables (cleanup in finnaly block)
        Excel.Range rSourceFirstDataRange = null;
        Excel.Range rSourceRange = null;
        Excel.Range rSourceHeaderRange = null;
        Excel.Range rSourceSecondValueWithKeyRange = null;
        Excel.Range rSourceFirstAreaWithCountIfRange = null;
        Excel.Range rSourceFirstAreaWithFormula = null;
        Excel.Range range_for_queries_interest = null;
        string firstFormulaContent;
        string secoundFormulaContent;
        string thirdFormulaContent;
        Excel.Range symbolsRange = null;
        Excel.Range emptyKeyRange = null;

        Excel.Range rCountIFFormulaRange = null;
        Excel.Range rSourceDataRange = null;


        Excel.Range s_data = null;
        #endregion
        try
        {

          #region Prepare processing environment



          rSourceFirstDataRange = _actionProcess.SourceSSR.Item.GetDataRange();
          rSourceRange = _actionProcess.SourceSSR.Item.GetRange();
          rSourceHeaderRange = _actionProcess.SourceSSR.Item.GetHeaderRange();

          adxExcelRowBlocks segments = new adxExcelRowBlocks(rSourceFirstDataRange, MAX_BLOCK_ROWS_COUNT);

          // Progress maximum: two steps for each row block of the table plus eight further steps.
          e.MaxValue = 2 * segments.Count + 7 + 1;
          #endregion

          // Rows are unhidden before the helper columns are filled, and they are not hidden again
          // afterwards.
          rSourceFirstDataRange.EntireRow.Hidden = false; //Fix #20092: Compare Two Tables: After searching duplicates some rows stay hidden

          #region Allocate New Column Space In Current Worksheet 2003

          Excel.Range entireColumn = null;
          try
          {
            adxWorksheetUtils.Activate(rSourceFirstDataRange.Worksheet);

            #region Get Next Free Area To The Right On Source Worksheet For Marker Column
            // The whole column right after the table. The inserts below push any existing columns
            // there to the right.
            entireColumn = (rSourceFirstDataRange.Columns[rSourceFirstDataRange.Columns.Count + 1] as Excel.Range).EntireColumn;
            #endregion

            #region Табличный стиль add StatusColumn

            // Only the add-status-column action gets an extra visible column. It is cleared and
            // its number format reset before markers are written.
            if (_actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn)
            {
              srcStatusColumn = adxWorksheetUtils.InsertEntireColumns(entireColumn, 1);
              srcStatusColumn = adxExcelUtils.Application.Intersect(rSourceFirstDataRange.EntireRow, srcStatusColumn.EntireColumn);
              if (srcStatusColumn != null)
              {
                srcStatusColumn.Clear();
                srcStatusColumn.NumberFormat = string.Empty; //Fix #20091: Compare Two Tables: Status column loses custom format
              }

              #region ListObject

              object listObject = null;
              Excel.Range rSourceFirstTMP = null;
              try
              {
                // When the table is a ListObject, it is resized to its data body's row count and
                // one more column than before, so the status column belongs to the list.
                listObject = rSourceFirstDataRange.GetListObject();
                if (listObject != null)
                {
                  rSourceFirstTMP = listObject.Get_DataBodyRange();
                  listObject.Resize(rSourceFirstTMP.Rows.Count, rSourceFirstTMP.Columns.Count + (_actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn ? 1 : 0));
                }
              }
              finally
              {
                adxUtils.ReleaseComObject(rSourceFirstTMP);
                adxUtils.ReleaseComObject(listObject);
              }

              #endregion
            }
            #endregion

            // Three helper columns, cut to the table's data rows, are split into the index, key
            // and chosen-index columns.
            rCountIFFormulaRange = adxWorksheetUtils.InsertEntireColumns(entireColumn, SOURCE_TEMP_COLUMNS_COUNT);
            rCountIFFormulaRange = adxExcelUtils.Application.Intersect(rSourceFirstDataRange.EntireRow, rCountIFFormulaRange.EntireColumn);
            rSourceDataRange = rCountIFFormulaRange;
            rSourceFirstAreaWithCountIfRange = (Excel.Range)rSourceDataRange.Columns[SOURCE_TEMP_COLUMNS_ROWNUM_COLUMN_INDEX];
            rSourceSecondValueWithKeyRange = (Excel.Range)rSourceDataRange.Columns[SOURCE_TEMP_COLUMNS_KEY_COLUMN_INDEX];
            rSourceFirstAreaWithFormula = (Excel.Range)rSourceDataRange.Columns[SOURCE_TEMP_COLUMNS_FORMULA_RANGE_INDEX];
          }
          catch
          {
            // Any failure while inserting becomes one warning that names the worksheet.
            throw new EAdxExcelAddinWarning(string.Format(messages.msgErrorCannotInsertColumns, AddinManager.CaptionProductNameShort, rSourceFirstDataRange.Worksheet.Name));
          }
          finally
          {
            entireColumn = null;

            // Runs after a failure too: the helper columns are narrowed to 0.1 wide, cleared, and
            // have their number format reset.
            if (rCountIFFormulaRange != null)
            {
              rCountIFFormulaRange.ColumnWidth = 0.1f;
              ((Excel.Range)rCountIFFormulaRange.Cells[1, rCountIFFormulaRange.Columns.Count]).set_Value(Type.Missing, string.Empty); // fix for a hidden Excel Application instance whan light version are unloaded 
              rCountIFFormulaRange.Clear();
              rCountIFFormulaRange.NumberFormat = string.Empty;
            }
          }
          #endregion


          e.UpdatePosition();
          if (e.Cancel)
          {
            return;
          }

          #region Concatenation
          // Key formula for this table, relative to the first cell of the key column, built from
          // SourceSSR.KeyColumns.
          secoundFormulaContent = _actionProcess.CompoundKey_CreateConcatenationFormulaR1C1(rSourceFirstDataRange, rSourceSecondValueWithKeyRange, _actionProcess.SourceSSR.KeyColumns);

          // Alerts stay off while keys are filled and converted, and the previous setting is
          // restored even on cancel or failure.
          bool displayAlertsOld = adxExcelUtils.Application.DisplayAlerts;
          adxExcelUtils.Application.DisplayAlerts = false;
          try
          {
          adxExcelRowBlocks rbs = new adxExcelRowBlocks(rSourceSecondValueWithKeyRange, MAX_BLOCK_ROWS_COUNT);
          Excel.Range block = null;
          for (int i = rbs.LowerBound; i <= rbs.UpperBound; i++)
          {
            block = rbs[i];
            block.set_FormulaR1C1(secoundFormulaContent);
            if (_actionProcess.Options.QuickForm)
            {
              if (_actionProcess.CancelProcessing())
                return;
            }
            else
            {
              if (e.Cancel) return;
            }
            block.RangeValueToConst();
            if (_actionProcess.Options.QuickForm)
            {
              if (_actionProcess.CancelProcessing())
                return;
            }
            else
            {
              if (e.Cancel) return;
            }
            adxUtils.ReleaseComObject(block);
            block = null;
            e.UpdatePosition();
            if (e.Cancel) return;
          }
          }
          finally
          {
            adxExcelUtils.Application.DisplayAlerts = displayAlertsOld;
          }

          (rSourceFirstAreaWithCountIfRange.Cells[1, 1] as Excel.Range).Value2 = 1;// fix for XML I/O error
          // The first cell holds 1, and AutoFill as a series continues it downward. Each helper
          // row thus holds its data row's position in the table (1, 2, 3...), not its sheet row
          // number.
          if ((rSourceFirstAreaWithCountIfRange.Rows.Count > 1) || (rSourceFirstAreaWithCountIfRange.Columns.Count > 1))
          {
            (rSourceFirstAreaWithCountIfRange.Cells[1, 1] as Excel.Range).AutoFill(rSourceFirstAreaWithCountIfRange, Excel.XlAutoFillType.xlFillSeries);
          }

          e.UpdatePosition();
          if (e.Cancel)
          {
            return;
          }
          #endregion

          #region Sort
          // All three helper columns are sorted together, by key and then by index. Equal keys
          // become adjacent, each group stays in original row order, and the table's own data is
          // not part of the sort and stays in place. A single row is not sorted.
          if (!rSourceDataRange.IsSingleCellRange() && rSourceDataRange.Rows.Count > 1) // Fix 'No rows selected!' in Excel 2010 for ctr
          {
            rSourceDataRange.Sort(rSourceSecondValueWithKeyRange.Cells[1, 1] as Excel.Range,
                                          Excel.XlSortOrder.xlAscending,
                                          (rSourceFirstAreaWithCountIfRange.Cells[1, 1] as Excel.Range),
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
          {
            return;
          }
          #endregion

          #region Evaluation Results

          // Number of empty keys at the top of the sorted key column; it is zero unless
          // IgnoreEmptyValues is set.
          _actionProcess.ActionResult.EmptyValueRowsCount = getIgnoreEmptyValuesCount(rSourceSecondValueWithKeyRange);
          emptyKeyRange = null;

          // fdsDuplicates and fdsUniquesAnd1stOne list every repeat of a key except its first
          // occurrence. The other data types (the else branch) list every member of a repeated
          // group, first occurrence included.
          if (_actionProcess.Options.FindDataTypeSSR == FindDataTypeSSR.fdsDuplicates || _actionProcess.Options.FindDataTypeSSR == FindDataTypeSSR.fdsUniquesAnd1stOne)
          {

            #region FirstFlaRange
            // Rows with empty keys are kept out of both results. In duplicate mode their
            // chosen-index cells are cleared, so they are never marked TRUE; in unique mode their
            // indexes are copied in, so they are marked TRUE and not counted as unique.
            if (_actionProcess.ActionResult.EmptyValueRowsCount > 0) // Empty row in source data is moved to result <..._OnlyUniques>
            {
              emptyKeyRange = rSourceFirstAreaWithFormula.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount);

              if (_actionProcess.Options.FindDuplicatesMode)
              {
                Excel.Range empty_rng = emptyKeyRange.Cells;
                empty_rng.Clear();
                if (empty_rng != null)
                  Marshal.ReleaseComObject(empty_rng);
              }
              else
              {
                Excel.Range s1 = rSourceFirstAreaWithCountIfRange.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount).Cells;
                emptyKeyRange.Cells.set_Value(Type.Missing, CellValue.GetValue(s1));
                if (s1 != null)
                  Marshal.ReleaseComObject(s1);
              }
            }
            // The comparison starts one row after the first non-empty key, since that key has no
            // non-empty key above it. Example: 10 rows with 2 empty keys start at row 4, and
            // symbolsRange covers rows 4 to 10.
            int firstResultRow = _actionProcess.ActionResult.EmptyValueRowsCount + 1 + 1;
            // When nothing follows the first non-empty key, no key can repeat and no formula is
            // written.
            if (_actionProcess.ActionResult.EmptyValueRowsCount + 1 < rSourceFirstAreaWithFormula.Rows.Count)
            {
              symbolsRange = rSourceFirstAreaWithFormula.get_Resize(rSourceFirstAreaWithFormula.Rows.Count - _actionProcess.ActionResult.EmptyValueRowsCount - 1).get_Offset(_actionProcess.ActionResult.EmptyValueRowsCount + 1, 0);
            }
            else
              symbolsRange = null;

            #region "=IF(EXACT(k+1,k),k.Address,"")"
            range_for_queries_interest = rSourceFirstAreaWithFormula.Cells[firstResultRow, 1] as Excel.Range;
            // For each row: its index when its key is identical to the key in the row above,
            // otherwise empty. EXACT compares case-sensitively, but the keys were already
            // upper-cased. Before Excel 2007 an error test wraps EXACT in place of IFERROR.
            firstFormulaContent = string.Format((adxExcelUtils.Application.appVersion >= ExcelVersion.Excel2007 ? "=IFERROR(IF(EXACT({0},{1}),{2},\"\"),\"\")" : "=IF(ISERROR(EXACT({0},{1})),\"\",IF(EXACT({0},{1}),{2},\"\"))"),
              (rSourceSecondValueWithKeyRange.Cells[firstResultRow, 1] as Excel.Range).AddressR1C1(false, false, false, range_for_queries_interest),
              (rSourceSecondValueWithKeyRange.Cells[firstResultRow - 1, 1] as Excel.Range).AddressR1C1(false, false, false, range_for_queries_interest),
              (rSourceFirstAreaWithCountIfRange.Cells[firstResultRow, 1] as Excel.Range).AddressR1C1(false, false, false, range_for_queries_interest));
            #endregion

            if (symbolsRange != null)
            {
            // Filled in blocks of MAX_BLOCK_ROWS_COUNT rows, each converted before the next, with
            // one progress step per block.
            adxExcelRowBlocks rbsResults = new adxExcelRowBlocks(symbolsRange, MAX_BLOCK_ROWS_COUNT);
            Excel.Range blockResult = null;
            for (int i = rbsResults.LowerBound; i <= rbsResults.UpperBound; i++)
            {
              blockResult = rbsResults[i];
              blockResult.set_FormulaR1C1(firstFormulaContent);
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }
              blockResult.RangeValueToConst();
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }
              adxUtils.ReleaseComObject(blockResult);
              blockResult = null;
              e.UpdatePosition();
              if (e.Cancel) return;
            }
            }
            #endregion
          }
          else
          {
            #region  "=IF(EXACT(k,k+1),k,"")"
            // Empty keys are handled as in the branch above: cleared in duplicate mode, their
            // indexes copied in unique mode.
            if (_actionProcess.ActionResult.EmptyValueRowsCount > 0) // Empty row in source data is moved to result <..._OnlyUniques>
            {
              emptyKeyRange = rSourceFirstAreaWithFormula.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount);

              if (_actionProcess.Options.FindDuplicatesMode)
              {
                Excel.Range empty_rng = emptyKeyRange.Cells;
                empty_rng.Clear();
                if (empty_rng != null)
                  Marshal.ReleaseComObject(empty_rng);
              }
              else
              {
                Excel.Range s1 = rSourceFirstAreaWithCountIfRange.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount).Cells;
                emptyKeyRange.Cells.set_Value(Type.Missing, CellValue.GetValue(s1));
                if (s1 != null)
                  Marshal.ReleaseComObject(s1);
              }

              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }
            }
            // With at least two non-empty keys, the first and the last row get one-sided formulas,
            // because each has a neighbour on one side only. Each formula is evaluated, replaced
            // by its value, and cleared if the result is an error.
            if ((rSourceFirstAreaWithFormula.Rows.Count - _actionProcess.ActionResult.EmptyValueRowsCount) >= 2)
            {
              // Row of the first non-empty key, compared with the row below it.
              int firstResultRow = _actionProcess.ActionResult.EmptyValueRowsCount + 1;

              // First cell without formula (the cell is inappropriate for the FlaRandle formula)
              range_for_queries_interest = rSourceFirstAreaWithFormula.Cells[firstResultRow, 1] as Excel.Range;
              range_for_queries_interest.set_FormulaR1C1(
               string.Format("=IF(EXACT({0},{1}),{2},\"\")",
               (rSourceSecondValueWithKeyRange.Cells[firstResultRow, 1] as Excel.Range).AddressR1C1(false, false, false, range_for_queries_interest),
               (rSourceSecondValueWithKeyRange.Cells[firstResultRow + 1, 1] as Excel.Range).AddressR1C1(false, false, false, range_for_queries_interest),
               (rSourceFirstAreaWithCountIfRange.Cells[firstResultRow, 1] as Excel.Range).AddressR1C1(false, false, false, range_for_queries_interest)
              ));
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }

              // Writing the cell's value back over it replaces the formula with its result.
              range_for_queries_interest.set_Value(Type.Missing, CellValue.GetValue(range_for_queries_interest));
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }

              // An error result is cleared, so the cell is treated as not chosen.
              if (range_for_queries_interest.GetSpecialCellsValueType() == Excel.XlSpecialCellsValue.xlErrors)
                range_for_queries_interest.ClearContents();
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }

              // Last row of the helper area, compared with the row above it.
              firstResultRow = rSourceFirstAreaWithFormula.Rows.Count;
              range_for_queries_interest = rSourceFirstAreaWithFormula.Cells[firstResultRow, 1] as Excel.Range;
              range_for_queries_interest.set_FormulaR1C1(
               string.Format("=IF(EXACT({0},{1}),{2},\"\")",
               (rSourceSecondValueWithKeyRange.Cells[firstResultRow, 1] as Excel.Range).AddressR1C1(false, false, false, range_for_queries_interest),
               (rSourceSecondValueWithKeyRange.Cells[firstResultRow - 1, 1] as Excel.Range).AddressR1C1(false, false, false, range_for_queries_interest),
               (rSourceFirstAreaWithCountIfRange.Cells[firstResultRow, 1] as Excel.Range).AddressR1C1(false, false, false, range_for_queries_interest)
              ));
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }
              range_for_queries_interest.set_Value(Type.Missing, CellValue.GetValue(range_for_queries_interest));
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }

              if (range_for_queries_interest.GetSpecialCellsValueType() == Excel.XlSpecialCellsValue.xlErrors)
                range_for_queries_interest.ClearContents();
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }
            }

            // With more than two non-empty keys, every row from the second non-empty one down gets
            // a two-sided test: its index when its key matches the row above or the row below.
            if ((rSourceFirstAreaWithFormula.Rows.Count - _actionProcess.ActionResult.EmptyValueRowsCount) > 2)
            {
              if (_actionProcess.ActionResult.EmptyValueRowsCount < rSourceFirstAreaWithFormula.Rows.Count)
              {
                symbolsRange = rSourceFirstAreaWithFormula.get_Resize(rSourceFirstAreaWithFormula.Rows.Count - _actionProcess.ActionResult.EmptyValueRowsCount - 1).get_Offset(_actionProcess.ActionResult.EmptyValueRowsCount + 1, 0);
              }
              else
                symbolsRange = null;

              // Example: 2 empty keys put the first two-sided formula on row 4, comparing rows 3
              // and 5.
              int firstResultRow = _actionProcess.ActionResult.EmptyValueRowsCount + 2;
              range_for_queries_interest = rSourceFirstAreaWithFormula.Cells[firstResultRow, 1] as Excel.Range;
              thirdFormulaContent = string.Format("=IF(EXACT({0},{1}),{3},IF(EXACT({0},{2}),{3},\"\"))",
                  (rSourceSecondValueWithKeyRange.Cells[firstResultRow, 1] as Excel.Range).AddressR1C1(false, false, false, range_for_queries_interest),
                  (rSourceSecondValueWithKeyRange.Cells[firstResultRow - 1, 1] as Excel.Range).AddressR1C1(false, false, false, range_for_queries_interest),
                  (rSourceSecondValueWithKeyRange.Cells[firstResultRow + 1, 1] as Excel.Range).AddressR1C1(false, false, false, range_for_queries_interest),
                  (rSourceFirstAreaWithCountIfRange.Cells[firstResultRow, 1] as Excel.Range).AddressR1C1(false, false, false, range_for_queries_interest));

              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }

              adxExcelRowBlocks rbsResults = new adxExcelRowBlocks(symbolsRange, MAX_BLOCK_ROWS_COUNT);
              Excel.Range blockResult = null;
              Excel.Range blockErrors = null;
              for (int i = rbsResults.LowerBound; i <= rbsResults.UpperBound; i++)
              {
                blockResult = rbsResults[i];
                blockResult.set_FormulaR1C1(thirdFormulaContent);
                if (_actionProcess.Options.QuickForm)
                {
                  if (_actionProcess.CancelProcessing())
                    return;
                }
                else
                {
                  if (e.Cancel) return;
                }
                // Cells whose formula ends in an error are cleared before the block is converted,
                // so they stay unchosen.
                blockErrors = adxRangeUtils.SpecialCells(blockResult, Excel.XlCellType.xlCellTypeFormulas, Excel.XlSpecialCellsValue.xlErrors);
                if (_actionProcess.Options.QuickForm)
                {
                  if (_actionProcess.CancelProcessing())
                    return;
                }
                else
                {
                  if (e.Cancel) return;
                }
                if (blockErrors != null)
                  blockErrors.Cells.ClearContents();
                if (_actionProcess.Options.QuickForm)
                {
                  if (_actionProcess.CancelProcessing())
                    return;
                }
                else
                {
                  if (e.Cancel) return;
                }

                // The block is converted only after its error cells were cleared.
                blockResult.RangeValueToConst();
                if (_actionProcess.Options.QuickForm)
                {
                  if (_actionProcess.CancelProcessing())
                    return;
                }
                else
                {
                  if (e.Cancel) return;
                }
                adxUtils.ReleaseComObject(blockErrors);
                blockErrors = null;
                adxUtils.ReleaseComObject(blockResult);
                blockResult = null;
                e.UpdatePosition();
                if (e.Cancel) return;
              }
            }
            #endregion
          }

          #endregion

          // Column 3 alone is sorted ascending, so the chosen indexes form a sorted list at the
          // top with blank cells below, as VLOOKUP in approximate mode needs.
          if (!rSourceFirstAreaWithFormula.IsSingleCellRange() && rSourceFirstAreaWithFormula.Rows.Count > 1) // Fix 'No rows selected!' in Excel 2010 for ctr
          {
            rSourceFirstAreaWithFormula.Sort(rSourceFirstAreaWithFormula.Cells[1, 1] as Excel.Range,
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
          {
            return;
          }

          // An empty first cell after that sort means no index was chosen, so every row gets the 1
          // marker.
          if ((object)CellValue.GetValue(rSourceFirstAreaWithFormula.Cells[1, 1] as Excel.Range) == null
              || string.IsNullOrEmpty(((object)CellValue.GetValue(rSourceFirstAreaWithFormula.Cells[1, 1] as Excel.Range)).ToString()))
          {
            rSourceFirstAreaWithCountIfRange.Cells.set_Value(Type.Missing, UniqueRowsMarker.Value);
            if (_actionProcess.Options.QuickForm)
            {
              if (_actionProcess.CancelProcessing())
                return;
            }
            else
            {
              if (e.Cancel) return;
            }
          }
          else
          {
            // ROW() minus the row above the helper area gives each helper row's position in the
            // table. VLOOKUP in approximate mode finds the largest listed index not above it, and
            // the equality test confirms it: a match gives TRUE, otherwise 1. Example: a helper
            // area starting on sheet row 5 subtracts 4, so the cell on row 7 looks up position 3.
            thirdFormulaContent = string.Format("=IF(ISERROR(IF(VLOOKUP(ROW()-{0},{1},1,TRUE)=(ROW()-{2}),TRUE,ERROR.TYPE(7))),1,TRUE)",
            ((rSourceFirstAreaWithCountIfRange.Cells[1, 1] as Excel.Range).Row - 1),
            adxRangeUtils.GetUsedDataRange(rSourceFirstAreaWithFormula).AddressR1C1(true, true, false),
            ((rSourceFirstAreaWithCountIfRange.Cells[1, 1] as Excel.Range).Row - 1));

            // Filled in blocks of 16384 rows and converted to values, overwriting the index column
            // with the markers.
            adxExcelRowBlocks rbsMarkers = new adxExcelRowBlocks(rSourceFirstAreaWithCountIfRange, 16384);

            for (int i = rbsMarkers.LowerBound; i <= rbsMarkers.UpperBound; i++)
            {
              s_data = rbsMarkers[i];
              s_data.set_FormulaR1C1(thirdFormulaContent);
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }
              s_data.RangeValueToConst();
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
              }
              else
              {
                if (e.Cancel) return;
              }
              adxUtils.ReleaseComObject(s_data);
              s_data = null;
              if (_actionProcess.Options.QuickForm)
              {
                if (_actionProcess.CancelProcessing())
                  return;
                else
                  continue;
              }
              if (e.Cancel) return;
            }
          }

          #region Results

          // The markers now sit beside each data row in its original position, so the SpecialCells
          // lookups map directly onto table rows.
          processResultRangeByBlocks(e, _actionProcess.SourceSSR, rSourceFirstAreaWithCountIfRange);

          if (_actionProcess.Options.QuickForm)
          {
            if (_actionProcess.CancelProcessing())
              return;
          }
          else
          {
            if (e.Cancel) return;
          }

          #region Clear internal state

          (rSourceRange.Cells[1, 1] as Excel.Range).Copy();
          // Copying the first cell and leaving copy mode replaces any copy left by the action, so
          // no copy marquee remains.
          adxExcelUtils.Application.CutCopyMode = false;

          #endregion

          #endregion
        }
        catch (Exception ex)
        {
          // The message is split into lines. From index 100 on, the text is cut at the next space,
          // that piece becomes a line, and the rest is trimmed and checked again. A remainder of
          // 100 characters or fewer, or one with no further space, becomes the last line. A
          // message of at most 100 characters is used unchanged.
          AddinManager.Logger.AddException("Search", ex);
          string sW = ex.Message;
          string sW1 = "";
          errorMsg = "";
          int MaxStringLengs = 100;

          if (sW.Length > MaxStringLengs)
          {
            while (MaxStringLengs < sW.Length)
            {
              // IndexOf searches from index 100, so a result of 0 or less means there is no space
              // left to cut at.
              if (sW.IndexOf(" ", MaxStringLengs) <= 0)
                // =-1  No occurrences were found;
                // =0".." - The first occurrence was found;
                break;
              int i = 0;
              i = sW.IndexOf(" ", MaxStringLengs);
              sW1 = sW.Substring(0, i);
              sW = sW.Remove(0, i).Trim();
              if (string.IsNullOrEmpty(errorMsg))
              {
                errorMsg = sW1;
              }
              else
              {
                errorMsg += Environment.NewLine + sW1;
              }
            }
            if (sW.Length > 0)
            {
              if (string.IsNullOrEmpty(errorMsg))
              {
                errorMsg = sW;
              }
              else
              {
                errorMsg += Environment.NewLine + sW;
              }
            }
          }
          else
          {
            errorMsg = ex.Message;
          }
        }
        finally
        {
          #region Cleanup

          // The helper columns are deleted as whole columns with cells shifted left, whatever
          // happened above.
          if (rCountIFFormulaRange != null)
            rCountIFFormulaRange.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);

          // The status column is kept only when at least one row was marked.
          if (srcStatusColumn != null && _actionProcess.ActionResult.ResultRowsCount == 0)
            srcStatusColumn.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);

          // The header is added to the result range for every action except select.
          if (rSourceHeaderRange != null && _actionProcess.ActionResult.DataRange1 != null && _actionProcess.Options.ProcessAction != ProcessAction.daSelect)
            _actionProcess.ActionResult.DataRange1 = adxExcelUtils.Application.Union(rSourceHeaderRange, _actionProcess.ActionResult.DataRange1);

          // The result is selected even after an error or a cancel, from whatever ActionResult
          // holds.
          _actionProcess.ActionResult.SelectRanges();
          _actionProcess.ActionResult.SelectDestinationRange();
          e.UpdatePosition();

          // The Cancel flag as it stands at the very end decides whether RunCompleted shows the
          // final message.
          cancelByUser = e.Cancel;

          if (rSourceFirstDataRange != null)
            Marshal.ReleaseComObject(rSourceFirstDataRange);
          rSourceFirstDataRange = null;
          if (rSourceRange != null)
            Marshal.ReleaseComObject(rSourceRange);
          rSourceRange = null;
          if (rSourceHeaderRange != null)
            Marshal.ReleaseComObject(rSourceHeaderRange);
          rSourceHeaderRange = null;

          adxUtils.ReleaseComObject(srcStatusColumn);
          srcStatusColumn = null;
          adxUtils.ReleaseComObject(rCountIFFormulaRange);
          rCountIFFormulaRange = null;
          if (rSourceDataRange != null)
            Marshal.ReleaseComObject(rSourceDataRange);
          rSourceDataRange = null;
          if (rSourceFirstAreaWithFormula != null)
            Marshal.ReleaseComObject(rSourceFirstAreaWithFormula);
          rSourceFirstAreaWithFormula = null;
          if (rSourceSecondValueWithKeyRange != null)
            Marshal.ReleaseComObject(rSourceSecondValueWithKeyRange);
          rSourceSecondValueWithKeyRange = null;
          if (rSourceFirstAreaWithCountIfRange != null)
            Marshal.ReleaseComObject(rSourceFirstAreaWithCountIfRange);
          rSourceFirstAreaWithCountIfRange = null;
          if (range_for_queries_interest != null)
            Marshal.ReleaseComObject(range_for_queries_interest);
          range_for_queries_interest = null;
          if (symbolsRange != null)
            Marshal.ReleaseComObject(symbolsRange);
          symbolsRange = null;
          if (emptyKeyRange != null)
            Marshal.ReleaseComObject(emptyKeyRange);
          emptyKeyRange = null;
          if (s_data != null)
            Marshal.ReleaseComObject(s_data);
          s_data = null;

          #endregion
        }
      }

      /// <summary>
      /// Entry point of the single-range run. It refuses move or delete in unique mode, then checks
      /// merged cells, outlines and, for delete and move, that the ranges do not intersect. Each
      /// refusal shows a warning and leaves cancelByUser true, so no final message follows.
      /// Otherwise it resets the result count, records the workbook's saved state and runs search
      /// through the progress dialog.
      /// </summary>
      public void Run()
      {
        Excel.Range sourceDataRange = null;

        errorMsg = string.Empty;
        // Stays set until the search has run, so that a run stopped by a warning ends without a final message.
        cancelByUser = true;

        try
        {
          if (!_actionProcess.Options.FindDuplicatesMode)
          {
            if (_actionProcess.Options.ProcessAction == ProcessAction.daMove)
            {
              Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64,
                        messages.msgErrorMoveUniques,
                        AddinManager.CaptionProductNameShort);
              return;
            }

            if (_actionProcess.Options.ProcessAction == ProcessAction.daDelete)
            {
              Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64,
                        messages.msgErrorDeleteUniques,
                        AddinManager.CaptionProductNameShort);
              return;
            }
          }

          sourceDataRange = _actionProcess.SourceSSR.Item.GetDataRange();

          if (LaunchConditions.Check(
              AddinImages.duplicate_remover_all_16_64,
              AddinManager.CaptionProductNameShort,
              new LaunchConditions.lcKind[] { LaunchConditions.lcKind.CheckSourceHasNoMergedCells }, sourceDataRange,
           LaunchConditions.MessageType.Always) == LaunchConditions.CheckResult.Cancel)
          {
            Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64, String.Format(messages.msgWarningRangeContainsMergedCells, AddinManager.CaptionProductNameShort),
                                       AddinManager.CaptionProductNameShort);
            return;
          }

          if (sourceDataRange.IsRowsOutlined())
          {
            Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64, String.Format(messages.msgWarningRangeHasOutline, AddinManager.CaptionProductNameShort),
                         AddinManager.CaptionProductNameShort);
            return;
          }

          if (_actionProcess.Options.ProcessAction == ProcessAction.daDelete || _actionProcess.Options.ProcessAction == ProcessAction.daMove)
          {
            if (LaunchConditions.Check(
                    AddinImages.duplicate_remover_all_16_64,
                    AddinManager.CaptionProductNameShort,
                    new LaunchConditions.lcKind[] { LaunchConditions.lcKind.CheckSourceRangesDontIntersected }, sourceDataRange) == LaunchConditions.CheckResult.Cancel)// for FindDuplicates & FindUniques
              return;
          }

          _actionProcess.ActionResult.ResultRowsCount = 0;

          _actionProcess.SourceSSR.SaveWorkbookSavedState();
          try
          {
            #region quick_dedupe
            // Both branches run the same search; QuickForm only changes the icon of the cancel
            // message.
            if (_actionProcess.Options.QuickForm)
            {
              if (ProgressForm.DialogExecuteThread(this.search, true, null, AddinManager.CaptionProductNameShort) != DialogResult.OK)
                Messages.ShowInformation(AddinImages.quick_dedupe_all_16_64, messages.msgCancelByUser, AddinManager.CaptionProductNameShort);
            }
            else
            {
              if (ProgressForm.DialogExecuteThread(this.search, true, null, AddinManager.CaptionProductNameShort) != DialogResult.OK)
                Messages.ShowInformation(AddinImages.duplicate_remover_all_16_64, messages.msgCancelByUser, AddinManager.CaptionProductNameShort);
            }
            #endregion
          }
          finally
          {
            #region Activate necessary workbook
            // Restores the recorded saved state when the source workbook is left unchanged:
            // nothing found, select, copy to a new workbook, or copy to an existing sheet in
            // another workbook. This check runs whether or not a copy destination item exists.
            Excel.Workbook sourceBook = null;
            Excel.Worksheet sourceWorksheet = null;
            Excel.Workbook copyDestBook = null;
            Excel.Worksheet copyDestWorksheet = null;
            try
            {
              sourceWorksheet = sourceDataRange.Worksheet;
              sourceBook = (Excel.Workbook)sourceWorksheet.Parent;
              if (_actionProcess.CopyDestRangeItem != null)
              {
                // The destination workbook is looked up only when a destination item exists, and
                // it is compared only for copy to an existing sheet.
                copyDestWorksheet = _actionProcess.CopyDestRangeItem.SelectedRange.GetWorksheet();
                copyDestBook = (Excel.Workbook)copyDestWorksheet.Parent;
              }

              sourceWorksheet.ResetUsedRange();

              if (this._actionProcess.ActionResult.ResultRowsCount == 0
                || _actionProcess.Options.ProcessAction == ProcessAction.daSelect
                || (_actionProcess.Options.ProcessAction == ProcessAction.daCopy && _actionProcess.Options.CopyOption == CopyOption.coNewWorkbook)
                || (_actionProcess.Options.ProcessAction == ProcessAction.daCopy && _actionProcess.Options.CopyOption == CopyOption.coExistingWorksheet && !sourceBook.SameWorkbook(copyDestBook)))
                _actionProcess.SourceSSR.RestoreWorkbookSavedState();
            }
            finally
            {
              adxUtils.ReleaseComObject(sourceBook);
              adxUtils.ReleaseComObject(sourceWorksheet);
              adxUtils.ReleaseComObject(copyDestBook);
              adxUtils.ReleaseComObject(copyDestWorksheet);
            }
            #endregion
          }
        }
        finally
        {
          // Releases the data range obtained by Run; search obtains and releases its own.
          if (sourceDataRange != null)
            Marshal.ReleaseComObject(sourceDataRange);
          sourceDataRange = null;
        }
      }
      #endregion
    }
  }
}
