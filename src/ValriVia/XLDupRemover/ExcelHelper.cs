/*
 * Static helpers that take an Excel interop Range, Application or Window and fetch a related COM
 * object from it, such as its worksheet, the sheet's parent workbook, a cell, the entire columns,
 * the areas or the selected sheets. Each helper then reads a value or hands the object to a
 * callback, and finally releases what it fetched with Marshal.ReleaseComObject. The callback forms
 * release in a finally block after the callback returns or throws, so the object a callback
 * receives is valid only during that call and must not be kept. Arguments passed in are never
 * released here, so the caller keeps ownership of them. No state is shared between calls.
 */
using System;
using Microsoft.Office.Interop.Excel;
using XlDeleteShiftDirection = Microsoft.Office.Interop.Excel.XlDeleteShiftDirection;

namespace ValriVia.XLDupRemover
{
    class ExcelHelper
    {
        #region Instance Accessors
        /// <summary>
        /// Returns an empty string when the range's sheet is null or its Parent is not a _Workbook.
        /// The book is released before the sheet it was reached through.
        /// </summary>
        public static string GetWorkbookName(Microsoft.Office.Interop.Excel.Range range)
        {
            string result = string.Empty;
            Worksheet rSheet = (Worksheet)range.Worksheet;
            if (rSheet != null)
            {
                Microsoft.Office.Interop.Excel._Workbook book = rSheet.Parent as Microsoft.Office.Interop.Excel._Workbook;
                if (book != null)
                {
                    result = book.Name;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(book);
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rSheet);
            }
            return result;
        }

        /// <summary>
        /// Does nothing when getSheet is null, so no sheet is fetched that would then need
        /// releasing.
        /// </summary>
        public static void GetWorksheet(Microsoft.Office.Interop.Excel.Range range, Action<Microsoft.Office.Interop.Excel._Worksheet> getSheet)
        {
            if (getSheet != null)
            {
                Worksheet rSheet = (Worksheet)range.Worksheet;
                if (rSheet != null)
                {
                    try
                    {
                        getSheet((Microsoft.Office.Interop.Excel._Worksheet)rSheet);
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rSheet);
                    }
                }
            }
        }

        /// <summary>
        /// The book and its sheet are passed together. When the sheet's Parent is not a Workbook
        /// the callback is skipped. The nested finally blocks release the book first and then the
        /// sheet, even if getBook throws.
        /// </summary>
        public static void GetWorkbook(Microsoft.Office.Interop.Excel.Range range, Action<Microsoft.Office.Interop.Excel.Workbook, Microsoft.Office.Interop.Excel.Worksheet> getBook)
        {
            if (getBook != null)
            {
                Worksheet rSheet = (Worksheet)range.Worksheet;
                if (rSheet != null)
                {
                    try
                    {
                        Microsoft.Office.Interop.Excel.Workbook book = rSheet.Parent as Microsoft.Office.Interop.Excel.Workbook;
                        if (book != null)
                        {
                            try
                            {
                                getBook(book, (rSheet as Worksheet));
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(book);
                            }
                        }
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rSheet);
                    }
                }
            }
        }

        /// <summary>
        /// ProtectContents covers only protection of cell contents. False is also returned when the
        /// sheet cannot be obtained.
        /// </summary>
        public static bool IsWorksheetProtected(Microsoft.Office.Interop.Excel.Range range)
        {
            bool result = false;
            Worksheet rSheet = (Worksheet)range.Worksheet;
            if (rSheet != null)
            {
                result = rSheet.ProtectContents;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rSheet);
            }
            return result;
        }

        /// <summary>
        /// The callback receives first row, first column, row count and column count, in that
        /// order. For B3:D7 that is (3, 2, 5, 3). Nothing is called when range is null.
        /// </summary>
        public static void GetMetric(Microsoft.Office.Interop.Excel.Range range, Action<int, int, int, int> callback)
        {
            if (range != null)
            {
                Microsoft.Office.Interop.Excel.Range columns = range.Columns;
                Microsoft.Office.Interop.Excel.Range rows = range.Rows;
                try
                {
                    callback(range.Row, range.Column, rows.Count, columns.Count);
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
                }
            }    
        }

        /// <summary>
        /// row and column are 1-based and relative to the range's top-left cell. So Cells[1, 1] of
        /// B3:D7 is B3, and Cells[2, 3] is D4.
        /// </summary>
        public static void GetCell(Microsoft.Office.Interop.Excel.Range range, int row, int column, Action<Microsoft.Office.Interop.Excel.Range> getCell)
        {
            if (range != null && getCell != null)
            {
                Microsoft.Office.Interop.Excel.Range cell = range.Cells[row, column] as Microsoft.Office.Interop.Excel.Range;
                if (cell != null)
                {
                    try
                    {
                        getCell(cell);
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                    }
                }
            }
        }

        /// <summary>
        /// Starts at 1, so a null Areas collection counts as one contiguous block. A selection of
        /// A1 plus C3:C5 gives 2.
        /// </summary>
        public static int GetAreasCount(Microsoft.Office.Interop.Excel.Range range)
        {
            int result = 1;
            Microsoft.Office.Interop.Excel.Areas areas = range.Areas;
            if (areas != null)
            {
                result = areas.Count;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(areas);
            }
            return result;
        }

        /// <summary>
        /// Falls back to 1 when there is no application or no active window, matching the Window
        /// overload's default.
        /// </summary>
        public static int GetSelectedSheetsCount(Microsoft.Office.Interop.Excel._Application xlApp)
        {
            int result = 1;
            if (xlApp != null)
            {
                Microsoft.Office.Interop.Excel.Window xlWindow = xlApp.ActiveWindow;
                if (xlWindow != null)
                {
                    result = GetSelectedSheetsCount(xlWindow);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(xlWindow);
                }
            }
            return result;
        }

        /// <summary>
        /// Counts the sheets grouped in the window's selection, for example 3 when three sheet tabs
        /// are selected together. Returns 1 when the collection cannot be read.
        /// </summary>
        public static int GetSelectedSheetsCount(Microsoft.Office.Interop.Excel.Window xlWindow)
        {
            int result = 1;
            if (xlWindow != null)
            {
                Sheets selectedSheets = xlWindow.SelectedSheets;
                if (selectedSheets != null)
                {
                    result = selectedSheets.Count;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(selectedSheets);
                }
            }
            return result;
        }

        /// <summary>
        /// The callback is not called when no workbook is active, since ActiveWorkbook then returns
        /// null.
        /// </summary>
        public static void GetActiveWorkbook(Microsoft.Office.Interop.Excel._Application xlApp, Action<Microsoft.Office.Interop.Excel.Workbook> getWorkbook)
        {
            if (xlApp != null && getWorkbook != null)
            {
                Microsoft.Office.Interop.Excel.Workbook activeBook = xlApp.ActiveWorkbook;
                if (activeBook != null)
                {
                    try
                    {
                        getWorkbook(activeBook);
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(activeBook);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes whole columns, not just the range's cells. For B2:C5, columns B and C are
        /// removed entirely, and with the default xlShiftToLeft the columns to their right move
        /// left by two. Only the EntireColumn object fetched here is released.
        /// </summary>
        public static void DeleteColumns(Microsoft.Office.Interop.Excel.Range range, XlDeleteShiftDirection direction = XlDeleteShiftDirection.xlShiftToLeft)
        {
            if (range != null)
            {
                Microsoft.Office.Interop.Excel.Range col = range.EntireColumn;
                if (col != null)
                {
                    try
                    {
                        col.Delete(direction);
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(col);
                    }
                }
            }
        }
        #endregion
    }
}
