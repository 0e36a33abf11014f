/*
 * Wraps Excel table (ListObject) operations in static helpers and splits a range into fixed-size
 * row blocks. Each helper takes the table as a plain object and reaches its properties and methods
 * by late-bound Type.InvokeMember calls. Most helpers release the intermediate COM objects they
 * obtain, usually in finally blocks. Ranges they return are left for the caller to release.
 * ListObjectAddRows and the size-based Resize build on Get_Range, HasHeaderRow and the Range-based
 * Resize, while IsFiltered picks its approach by comparing the running Excel version with the
 * ExcelVersion enum.
 */
using System;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;


namespace ValriVia.Common.XL
{
#region similar to adxListObjectUtils class from Ixnenex Add-In project code


    /// <summary>
    /// Because every member reaches the table through InvokeMember, a wrong member name or argument
    /// list surfaces only at run time as a reflection exception.
    /// </summary>
    public static class adxListObjectUtils
    {
        #region ListObject Methods

        /// <summary>
        /// Adds ARowsCount rows at the bottom of the table and returns one range covering exactly
        /// those rows, which the caller must release. With ARowsCount of 1 only ListRows.Add runs,
        /// and the added row itself is returned.
        /// </summary>
        public static Excel.Range ListObjectAddRows(object AListObject, int ARowsCount)
        {
            object ListRows = null;
            object ListRow = null;
            Excel.Range ListObjectRange = null;
            Excel.Range ListObjectNeededRowsRange = null;
            Excel.Range ListObjectAddedRowsRange = null;

            try
            {
                ListRows = AListObject.GetType().InvokeMember("ListRows",
                            System.Reflection.BindingFlags.GetProperty, null,
                            AListObject, null);
                // Passing Type.Missing omits the optional position argument, so Excel appends the
                // row after the last data row.
                ListRow = ListRows.GetType().InvokeMember("Add",
                            System.Reflection.BindingFlags.InvokeMethod, null,
                            ListRows, new object[] { Type.Missing });

                ListObjectRange = (Excel.Range)ListRow.GetType().InvokeMember("Range",
                            System.Reflection.BindingFlags.GetProperty, null,
                            ListRow, null);

                // insert new rows as the ListRows.Add method adds only one row
                if (ARowsCount > 1)
                {
                    // Example for ARowsCount = 3 with the added row at sheet row 10: the row range
                    // is resized to rows 10–11 and inserted with a downward shift, which pushes
                    // the added row down to row 12 inside the table.
                    ListObjectNeededRowsRange = ListObjectRange.get_Resize(ARowsCount - 1, Type.Missing);
                    ListObjectNeededRowsRange.Insert(Excel.XlInsertShiftDirection.xlShiftDown);
                    adxUtils.ReleaseComObject(ListObjectNeededRowsRange);
                    // The reference to the added row follows it down to row 12, so an offset of 1
                    // - 3 = -2 rows points back at row 10, the first inserted row. The resized
                    // range is released first because this variable is reused.
                    ListObjectNeededRowsRange = ListObjectRange.get_Offset(1 - ARowsCount, Type.Missing);
                }

                // return range for added rows
                ListObjectAddedRowsRange = (ListObjectNeededRowsRange ?? ListObjectRange).get_Resize(ARowsCount);

                return ListObjectAddedRowsRange;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // All four locals are released even when a call throws partway. The returned range
                // is a separate object and is not released here.
                adxUtils.ReleaseComObject(ListObjectNeededRowsRange);
                adxUtils.ReleaseComObject(ListObjectRange);
                adxUtils.ReleaseComObject(ListRow);
                adxUtils.ReleaseComObject(ListRows);
            }
        }


        /// <summary>
        /// The as cast yields null when the property returns null or something other than a Range.
        /// The caller owns any range returned.
        /// </summary>
        public static Excel.Range Get_DataBodyRange(object AListObject)
        {
            return AListObject.GetType().InvokeMember("DataBodyRange",
                                       System.Reflection.BindingFlags.GetProperty, null,
                                       AListObject, null)
                   as Excel.Range;
        }


        /// <summary>
        /// A null result means the table currently shows no header row.
        /// </summary>
        public static Excel.Range Get_HeaderRowRange(object AListObject)
        {
            return AListObject.GetType().InvokeMember("HeaderRowRange",
                                       System.Reflection.BindingFlags.GetProperty, null,
                                       AListObject, null)
                   as Excel.Range;
        }


        /// <summary>
        /// As with the other getters, the range comes back unreleased for the caller to dispose of.
        /// </summary>
        public static Excel.Range Get_TotalsRowRange(object AListObject)
        {
            return AListObject.GetType().InvokeMember("TotalsRowRange",
                                       System.Reflection.BindingFlags.GetProperty, null,
                                       AListObject, null)
                   as Excel.Range;
        }


        public static Excel.Range Get_InsertRowRange(object AListObject)
        {
            return AListObject.GetType().InvokeMember("InsertRowRange",
                                       System.Reflection.BindingFlags.GetProperty, null,
                                       AListObject, null)
                   as Excel.Range;
        }


        /// <summary>
        /// Covers the whole table area, header and totals rows included. The size-based Resize
        /// takes its first row as the anchor.
        /// </summary>
        public static Excel.Range Get_Range(object AListObject)
        {
            return AListObject.GetType().InvokeMember("Range",
                                       System.Reflection.BindingFlags.GetProperty, null,
                                       AListObject, null)
                   as Excel.Range;
        }

        /// <summary>
        /// Passes the new range straight to ListObject.Resize. The range is not released here, so
        /// the caller keeps ownership.
        /// </summary>
        public static void Resize(object AListObject, Excel.Range NewListObjectRange)
        {
            AListObject.GetType().InvokeMember("Resize",
                                       System.Reflection.BindingFlags.InvokeMethod, null,
                                       AListObject, new object[] { NewListObjectRange });
        }

        /// <summary>
        /// Resizes the table to the given data-body size while keeping its top-left cell fixed.
        /// Sizes of zero or less are raised to 1, so the table keeps at least one data row and one
        /// column.
        /// </summary>
        public static void Resize(object AListObject, int ADataBodyRangeRowSize, int ADataBodyRangeColumnSize)
        {
            Excel.Range ListObjectRange = null;
            Excel.Range NewListObjectRange = null;
            Excel.Range NewListObjectHeaderRowRange = null;
            int HeaderRowCount = 0;

            try
            {
                // a ListObject should contain the header row and one row of the data body
                if (ADataBodyRangeRowSize <= 0)
                {
                    ADataBodyRangeRowSize = 1;
                }

                // a ListObject should contain one data body column
                if (ADataBodyRangeColumnSize <= 0)
                {
                    ADataBodyRangeColumnSize = 1;
                }

                // Example: with a header row, 5 data rows and 3 columns, the new range starts at
                // the table's current first row and spans 5 + 1 = 6 rows by 3 columns.
                HeaderRowCount = HasHeaderRow(AListObject) ? 1 : 0;

                ListObjectRange = Get_Range(AListObject);
                
                // Rows[1] is the table's first row, which is the header when there is one, so the
                // new range is anchored at the existing top-left corner.
                NewListObjectHeaderRowRange = (Excel.Range)ListObjectRange.Rows[1, Type.Missing];

                NewListObjectRange = NewListObjectHeaderRowRange.get_Resize(ADataBodyRangeRowSize + HeaderRowCount, ADataBodyRangeColumnSize);

                Resize(AListObject, NewListObjectRange);
            }
            finally
            {
                adxUtils.ReleaseComObject(ListObjectRange);
                adxUtils.ReleaseComObject(NewListObjectRange);
                adxUtils.ReleaseComObject(NewListObjectHeaderRowRange);
            }
        }


        /// <summary>
        /// Treats the table as linked when SharePointURL is a non-empty string. Any exception while
        /// reading or casting the property is swallowed and gives false.
        /// </summary>
        public static bool IsLinked(object AListObject)
        {
            try
            {
                return !String.IsNullOrEmpty((string)AListObject.GetType().InvokeMember("SharePointURL",
                                                                   System.Reflection.BindingFlags.GetProperty, null,
                                                                   AListObject, null));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A table whose AutoFilter dropdowns are hidden is reported as unfiltered without further
        /// checks.
        /// </summary>
        public static bool IsFiltered(object AListObject)
        {
            bool Result = false;

            if ((bool)AListObject.GetType().InvokeMember("ShowAutoFilter",
                                         System.Reflection.BindingFlags.GetProperty, null,
                                         AListObject, null))
            {
                // At or above EXCEL_2007, FilterMode is read from the table's own AutoFilter
                // object. Older versions fall back to the worksheet's FilterMode, which needs the
                // sheet to be active.
                if ((int)adxExcelUtils.Application.appVersion >= (int)ExcelVersion.EXCEL_2007)
                {
                    object AutoFilter = null;
                    // works in Excel 2007 and higher
                    AutoFilter = AListObject.GetType().InvokeMember("AutoFilter",
                                           System.Reflection.BindingFlags.GetProperty, null,
                                           AListObject, null);
                    Result = (bool)AutoFilter.GetType().InvokeMember("FilterMode",
                                     System.Reflection.BindingFlags.GetProperty, null,
                                     AutoFilter, null);
                    adxUtils.ReleaseComObject(AutoFilter);
                }
                else
                {
                    // works also in Excel 2003
                    object ActiveSheet = adxExcelUtils.Application.excelApp.ActiveSheet;

                    Excel.Range ListObjectRange = Get_Range(AListObject);
                    Excel.Worksheet ListObjectWorksheet = ListObjectRange.Worksheet;

                    adxWorksheetUtils.Activate(ListObjectWorksheet);

                    if (!(bool)AListObject.GetType().InvokeMember("Active",
                                                          System.Reflection.BindingFlags.GetProperty, null,
                                                          AListObject, null))
                    {
                        // Excel 2003 does not support Sort and FilterMode
                        // for inactive Worksheet, so activate listObject Range
                        ListObjectRange.Select();
                    }

                    // This FilterMode belongs to the whole worksheet rather than to the table
                    // alone.
                    Result = ((Excel._Worksheet)ListObjectWorksheet).FilterMode;

                    adxWorksheetUtils.Activate(ActiveSheet);

                    adxUtils.ReleaseComObject(ActiveSheet);
                    adxUtils.ReleaseComObject(ListObjectWorksheet);
                    adxUtils.ReleaseComObject(ListObjectRange);
                }
            }

            return Result;
        }

        /// <summary>
        /// Returns true when HeaderRowRange yields any object. The range is released in finally
        /// after the result has been computed.
        /// </summary>
        public static bool HasHeaderRow(object AListObject)
        {
            object ListObjectHeaderRowRange = null;
            try
            {
                ListObjectHeaderRowRange = AListObject.GetType().InvokeMember("HeaderRowRange",
                   System.Reflection.BindingFlags.GetProperty, null,
                   AListObject, null);

                return ListObjectHeaderRowRange != null;
            }
            finally
            {
                adxUtils.ReleaseComObject(ListObjectHeaderRowRange);
            }
        }

        /// <summary>
        /// Returns ListRows.Count, the number of data rows, and releases the ListRows collection
        /// before returning.
        /// </summary>
        public static int GetListRowsCount(object AListObject)
        {
            object ListRows = null;
            int ResultCount = 0;
            try
            {
                ListRows = AListObject.GetType().InvokeMember("ListRows",
                            System.Reflection.BindingFlags.GetProperty, null,
                            AListObject, null);

                ResultCount = (int)ListRows.GetType().InvokeMember("Count",
                        System.Reflection.BindingFlags.GetProperty, null,
                        ListRows, null);

                return ResultCount;
            }
            finally
            {
                adxUtils.ReleaseComObject(ListRows);
            }
        }

        /// <summary>
        /// Returns ListColumns.Count and releases the ListColumns collection before returning.
        /// </summary>
        public static int GetListColumnsCount(object AListObject)
        {
            object ListColumns = null;
            int ResultCount = 0;
            try
            {
                ListColumns = AListObject.GetType().InvokeMember("ListColumns",
                            System.Reflection.BindingFlags.GetProperty, null,
                            AListObject, null);

                ResultCount = (int)ListColumns.GetType().InvokeMember("Count",
                        System.Reflection.BindingFlags.GetProperty, null,
                        ListColumns, null);

                return ResultCount;
            }
            finally
            {
                adxUtils.ReleaseComObject(ListColumns);
            }
        }

        #endregion
    }




    /// <summary>
    /// Splits a range into consecutive blocks of RowsPerBlock rows, numbered from LowerBound 1 to
    /// UpperBound, with the last block holding any remainder.
    /// </summary>
    public sealed class adxExcelRowBlocks
    {
        private Excel.Range _Range;
        /// <summary>
        /// The row count is cached when Range is set. RowsPerBlock and the indexer work out block
        /// sizes from it without querying Excel again.
        /// </summary>
        private int _RangeRowsCount;
        private int _RowsPerBlock;

        /// <summary>
        /// Range must be assigned before RowsPerBlock, because the RowsPerBlock setter caps its
        /// value at the cached row count and derives Count from it.
        /// </summary>
        public adxExcelRowBlocks(Excel.Range ARange, int RowsPerBlock)
        {
            Range = ARange;
            this.RowsPerBlock = RowsPerBlock;
        }

        public Excel.Range Range
        {
            get { return _Range; }
            // Assigning a new range resets RowsPerBlock to the full row count, which leaves a
            // single block until RowsPerBlock is set again.
            set
            {
                _Range = value;

                _RangeRowsCount = Range.Rows.Count;
                RowsPerBlock = _RangeRowsCount;
            }
        }

        /// <summary>
        /// Returns the requested block as a new range that the caller must release. Example: 10
        /// rows at 3 per block give Count 4; block 2 starts at row (2-1)*3+1 = 4 and spans 3 rows,
        /// and block 4 starts at row 10 and holds 10 % 3 = 1 row.
        /// </summary>
        public Excel.Range this[int index]
        {
            get
            {
                if (index < LowerBound || index > UpperBound)
                    throw new EAdxExcelUtilsException(String.Format("Index {0} is out of bounds", index),
                                 204);

                Excel.Range ResultRange = null;
                Excel.Range TempRowsRange = null;

                try
                {
                    int ResultRowCount = RowsPerBlock;

                    // calculate rows in last block
                    if (index == UpperBound && _RangeRowsCount % RowsPerBlock > 0)
                    {
                        ResultRowCount = _RangeRowsCount % RowsPerBlock;
                    }

                    // get rows
                    TempRowsRange = (Excel.Range)Range.Rows[(index - 1) * RowsPerBlock + 1, Type.Missing];

                    // resize to the needed block size
                    ResultRange = TempRowsRange.get_Resize(ResultRowCount, Type.Missing);

                    return ResultRange;
                }
                finally
                {
                    adxUtils.ReleaseComObject(TempRowsRange);
                }
            }
        }

        public int RowsPerBlock
        {
            get
            {
                {
                    return _RowsPerBlock;
                }
            }
            // Values above the row count are capped, so a block never exceeds the range. Count is
            // the ceiling of rows divided by block size: 10 rows at 4 per block give 2 + 1 = 3
            // blocks.
            private set
            {
                if (value > _RangeRowsCount)
                { _RowsPerBlock = _RangeRowsCount; }
                else
                { _RowsPerBlock = value; }

                Count = _RangeRowsCount / _RowsPerBlock;
                if ((_RangeRowsCount % _RowsPerBlock) > 0)
                {
                    Count += 1;
                }
            }
        }

        public int Count { get; private set; }

        #region Array properties

        /// <summary>
        /// Blocks are numbered from 1, matching the one-based Rows indexing that the indexer uses.
        /// </summary>
        public readonly int LowerBound = 1;

        public int UpperBound { get { return Count; } }

        #endregion Array properties

    }


    #endregion similar to adxListObjectUtils class from Ixnenex Add-In project code
    #region similar to adxExcelUtils class from Ixnenex Add-In project code


    /// <summary>
    /// IsFiltered casts these values to int and compares them with the application version. UNKNOWN
    /// is 0.
    /// </summary>
    public enum ExcelVersion
    {
        UNKNOWN = 0,
        EXCEL_2000 = 9,
        EXCEL_2002 = 10,
        EXCEL_2003 = 11,
        EXCEL_2007 = 12,
        EXCEL_2010 = 14
    }

    #endregion similar to adxExcelUtils class from Ixnenex Add-In project code
}
