/*
 * Static helpers that act on Excel worksheets through interop, mixing typed calls with late-bound
 * InvokeMember calls that pass a culture taken from adxExcelUtils.Application. Helpers that obtain
 * intermediate COM objects release them in a finally block through adxUtils.ReleaseComObject, so
 * they are freed even when the Excel call throws. Ranges that a helper returns are not released
 * and stay with the caller. The insert helpers reuse RowsCount and ColumnsCount to detect an
 * insert that spans the whole sheet, and FindLastCell builds on UsedRange. List object and sort
 * field calls run only when appVersion reports an Excel version that is high enough.
 */
using System;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValriVia.Common.XL
{
    public static class adxWorksheetUtils
    {
        public static void Activate(object ASheet)
        {
            // Calls the sheet's Activate method late-bound, so any sheet object that exposes
            // Activate can be passed.
            ASheet.GetType().InvokeMember("Activate",
                BindingFlags.InvokeMethod, null, ASheet, null, adxExcelUtils.Application.excelCulture);
        }

        public static bool IsWorksheet(object ASheet)
        {
            // A null or a non-Worksheet object returns false before any COM call is made.
            if ((ASheet == null) || !(ASheet is Excel.Worksheet))
                return false;

            // Reads the sheet's Type property late-bound, using EnglishCulture rather than
            // excelCulture, and returns true only when it equals xlWorksheet.
            return ((Excel.XlSheetType)ASheet.GetType().InvokeMember("Type",
                BindingFlags.GetProperty, null, ASheet, null,
                adxExcelUtils.Application.EnglishCulture)) == Excel.XlSheetType.xlWorksheet;
        }

        public static bool SameWorksheet(Excel.Worksheet AWorksheet1, Excel.Worksheet AWorksheet2)
        {
            Excel.Range _cell1 = null;
            Excel.Range _cell2 = null;
            try
            {
                // Cell (1,1) of each sheet is compared. The sheets count as the same when
                // adxRangeUtils.AddressR1C1 returns equal strings for both cells.
                _cell1 = AWorksheet1.Cells[1, 1] as Excel.Range;
                _cell2 = AWorksheet2.Cells[1, 1] as Excel.Range;
                return adxRangeUtils.AddressR1C1(_cell1, true, true, true, Type.Missing) == adxRangeUtils.AddressR1C1(_cell2, true, true, true, Type.Missing);
            }
            finally
            {
                // Both cells are released even when the comparison throws.
                adxUtils.ReleaseComObject(_cell1);
                adxUtils.ReleaseComObject(_cell2);
            }
        }

        public static int RowsCount(Excel.Worksheet AWorksheet)
        {
            Excel.Range _range = AWorksheet.Rows;
            try
            {
                // Count of the Rows collection is the number of rows in the whole sheet, not only
                // in the used part.
                return _range.Count;
            }
            finally
            {
                adxUtils.ReleaseComObject(_range);
            }
        }

        public static int ColumnsCount(Excel.Worksheet AWorksheet)
        {
            Excel.Range _range = AWorksheet.Columns;
            try
            {
                // Count of the Columns collection is the number of columns in the whole sheet.
                return _range.Count;
            }
            finally
            {
                adxUtils.ReleaseComObject(_range);
            }
        }

        public static Excel.Range UsedRange(Excel.Worksheet AWorkSheet)
        {
            // Late-bound property read. The returned range belongs to the caller, who must release
            // it.
            return (Excel.Range)AWorkSheet.GetType().InvokeMember("UsedRange",
				BindingFlags.GetProperty, null, AWorkSheet, null, adxExcelUtils.Application.excelCulture);
        }

        public static Excel.Range FindLastCell(Excel.Worksheet AWorkSheet)
        {
            Excel.Range _range = UsedRange(AWorkSheet);
            try
            {
                // Row and column indices are relative to the used range. If UsedRange is B2:D5, it
                // has 4 rows and 3 columns, so Cells[4,3] gives D5.
                return _range.Cells[adxRangeUtils.RowsCount(_range), adxRangeUtils.ColumnsCount(_range)] as Excel.Range;
            }
            finally
            {
                adxUtils.ReleaseComObject(_range);
            }
        }

        public static void ResetUsedRange(Excel.Worksheet AWorkSheet)
        {
            Excel.Range _range = null;
            try
            {
                // Reading UsedRange is the only work done here. The range it returns is released
                // at once.
                _range = UsedRange(AWorkSheet);
            }
            finally
            {
                adxUtils.ReleaseComObject(_range);
            }
        }

        public static void ResetFindOptions(Excel.Worksheet AWorkSheet)
        {
            Excel.Range _range = AWorkSheet.Cells[1, 1] as Excel.Range;
            try
			{
				// Both calls use an empty search string on cell A1 and pass xlPart, xlByRows and a
				// false match case. Their results are discarded, so only the options passed have
				// any effect.
				_range.Replace("", "", Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByRows, false, Type.Missing);
				_range.Find("", Type.Missing, Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlPart
                    , Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlNext, false, Type.Missing);
            }
            finally
            {
                adxUtils.ReleaseComObject(_range);
            }
        }

        public static void Delete(Excel.Worksheet AWorkSheet, bool AShowWarning)
        {
            // The current DisplayAlerts value is saved so the finally block can restore it, even
            // when Delete throws.
            bool _saveAlerts = adxExcelUtils.Application.DisplayAlerts;
            try
            {
                // DisplayAlerts is written only when it differs from the requested value.
                if (_saveAlerts != AShowWarning)
                    adxExcelUtils.Application.DisplayAlerts = AShowWarning;
                AWorkSheet.GetType().InvokeMember("Delete",
        		    BindingFlags.InvokeMethod, null, AWorkSheet, null, adxExcelUtils.Application.excelCulture);
            }
            finally
            {
                if (adxExcelUtils.Application.DisplayAlerts != _saveAlerts)
                    adxExcelUtils.Application.DisplayAlerts = _saveAlerts;
            }
        }

        public static Excel.Range InsertRows(Excel.Range AInsertBeforeRange, int ARowsCount)
        {
            Excel.Range _range = null;
            Excel.Worksheet _worksheet = null;
            try
            {
                // Only the first row of the given range is used as the insert point.
                _range = AInsertBeforeRange.Rows[1, Type.Missing] as Excel.Range;
                _worksheet = _range.Worksheet;
                // Row 1 has no row above it, so a new block cannot be located by offsetting from a
                // previous row.
                if (_range.Row == 1)
                {
                    // When the inserted row count equals the sheet's row count, the result is
                    // built from cell (1, original column), sized ARowsCount by the original
                    // column count.
                    if (ARowsCount == adxWorksheetUtils.RowsCount(_worksheet))
                    {
                        int _col = (_range.Cells[1, 1] as Excel.Range).Column;
                        int _colCount = adxRangeUtils.ColumnsCount(_range);
                        adxRangeUtils.CheckRangeResize(_range, ARowsCount);
                        (_range.get_Resize(ARowsCount, Type.Missing)).Insert(Excel.XlInsertShiftDirection.xlShiftDown);
                        return ((_worksheet.Cells[1, _col] as Excel.Range).get_Resize(ARowsCount, _colCount));
                    }
                    else
                    {
                        adxRangeUtils.CheckRangeResize(_range, ARowsCount);
                        (_range.get_Resize(ARowsCount, Type.Missing)).Insert(Excel.XlInsertShiftDirection.xlShiftDown);
                        // After the insert, _range has moved down by ARowsCount, so stepping back
                        // gives the new rows. Inserting 3 at row 1 moves _range to row 4, and
                        // Offset(-3) returns to row 1, which is resized to rows 1 to 3.
                        return ((_range.get_Offset(-ARowsCount, 0)).get_Resize(ARowsCount, Type.Missing));
                    }
                }
                else
                {
                    // The row above the insert point does not move. For example, inserting 2 rows
                    // before row 5 keeps _1before at row 4.
                    Excel.Range _1before = _range.get_Offset(-1, 0);
                    adxRangeUtils.CheckRangeResize(_range, ARowsCount);
                    (_range.get_Resize(ARowsCount, Type.Missing)).Insert(Excel.XlInsertShiftDirection.xlShiftDown);
                    // One row below _1before is the first new row, so the insert of 2 before row 5
                    // returns rows 5 and 6.
                    return ((_1before.get_Offset(1, 0)).get_Resize(ARowsCount, Type.Missing));
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(_range);
                adxUtils.ReleaseComObject(_worksheet);
            }
        }

        public static Excel.Range InsertEntireColumns(Excel.Range AInsertBeforeRange, int AColumnsCount)
        {
            Excel.Range _range = null;
            Excel.Worksheet _worksheet = null;
            try
            {
                // The insert point becomes the whole column of the range's top-left cell.
                _range = (AInsertBeforeRange.Cells[1, 1] as Excel.Range).EntireColumn;
                _worksheet = _range.Worksheet;
                if (_range.Column == 1)
                {
                    // When every column of the sheet is inserted, the result is all cells of the
                    // sheet.
                    if (AColumnsCount == adxWorksheetUtils.ColumnsCount(_worksheet))
                    {
                        _range.get_Resize(Type.Missing, AColumnsCount).EntireColumn.Insert(Excel.XlInsertShiftDirection.xlShiftToRight);
                        return _worksheet.Cells;
                    }
                    else
                    {
                        _range.get_Resize(Type.Missing, AColumnsCount).EntireColumn.Insert(Excel.XlInsertShiftDirection.xlShiftToRight);
                        // _range has shifted right by AColumnsCount, so Offset(0, -AColumnsCount)
                        // returns to the first inserted column.
                        return (_range.get_Offset(0, -AColumnsCount)).get_Resize(Type.Missing, AColumnsCount).EntireColumn;
                    }
                }
                else
                {
                    // The column to the left does not move, and one column to its right is the
                    // first inserted column.
                    Excel.Range _1before = _range.get_Offset(0, -1);
                    _range.get_Resize(Type.Missing, AColumnsCount).EntireColumn.Insert(Excel.XlInsertShiftDirection.xlShiftToRight);
                    return (_1before.get_Offset(0, 1)).get_Resize(Type.Missing, AColumnsCount).EntireColumn;
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(_range);
                adxUtils.ReleaseComObject(_worksheet);
            }
        }

        public static bool HasListObjects(Excel.Worksheet AWorkSheet)
        {
			// Below version 11 the result is false and ListObjects is never read.
			if ((int)adxExcelUtils.Application.appVersion >= 11)
            {
                object _listObjects = null;
                int _count = 0;
                try
                {
                    // ListObjects and Count are read late-bound with a null culture. Any count
                    // above zero returns true.
                    _listObjects = AWorkSheet.GetType().InvokeMember("ListObjects", BindingFlags.GetProperty, null, AWorkSheet, null, null);
                    _count = (int)_listObjects.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, _listObjects, null, null);
                    return _count > 0;
                }
                finally
                {
                    adxUtils.ReleaseComObject(_listObjects);
                }
            }
            else
                return false;
        }

        public static void SortFieldsClear(Excel.Worksheet AWorkSheet)
        {
			// Below version 12 this method does nothing.
			if ((int)adxExcelUtils.Application.appVersion >= 12)
            {
                object _worksheetSort = null;
                object _worksheetSortFields = null;
                try
                {
                    _worksheetSort = AWorkSheet.GetType().InvokeMember("Sort", BindingFlags.GetProperty, null, AWorkSheet, null, null);
                    _worksheetSortFields = _worksheetSort.GetType().InvokeMember("SortFields", BindingFlags.GetProperty, null, _worksheetSort, null, null);
                    // Sort and SortFields are read late-bound, and then Clear is invoked on
                    // SortFields.
                    _worksheetSortFields.GetType().InvokeMember("Clear", BindingFlags.InvokeMethod, null, _worksheetSortFields, null, null);
                }
                finally
                {
                    // The objects are released in the reverse of the order they were obtained.
                    adxUtils.ReleaseComObject(_worksheetSortFields);
                    adxUtils.ReleaseComObject(_worksheetSort);
                }
            }
        }
    }
}
