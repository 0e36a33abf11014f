/*
 * Worksheet and workbook helpers of the add-in. Where the local library (ValriVia.Common.XL)
 * already does the work, they hand it on.
 */
using System;
using System.Runtime.InteropServices;
using ValriVia.Common;
using Excel = Microsoft.Office.Interop.Excel;
using Local = ValriVia.Common.XL.adxWorksheetUtils;

namespace ValriVia.XL
{
    [ComVisible(false)]
    public static class adxWorksheetUtils
    {
        public static bool IsWorksheet(object sheet) { return Local.IsWorksheet(sheet); }
        public static void Activate(object sheet) { Local.Activate(sheet); }
        public static bool SameWorksheet(Excel.Worksheet worksheet1, Excel.Worksheet worksheet2) { return Local.SameWorksheet(worksheet1, worksheet2); }
        public static Excel.Range FindLastCell(Excel.Worksheet worksheet) { return Local.FindLastCell(worksheet); }
        public static Excel.Range InsertEntireColumns(Excel.Range insertBeforeRange, int columnsCount) { return Local.InsertEntireColumns(insertBeforeRange, columnsCount); }
        public static void ResetFindOptions(Excel.Worksheet worksheet) { Local.ResetFindOptions(worksheet); }
        public static void ResetUsedRange(this Excel.Worksheet worksheet) { Local.ResetUsedRange(worksheet); }
        public static void SortFieldsClear(this Excel.Worksheet worksheet) { Local.SortFieldsClear(worksheet); }
        public static void Delete(Excel.Worksheet worksheet, bool showWarning) { Local.Delete(worksheet, showWarning); }

        /// <summary>
        /// The workbook of the worksheet is marked as final (read-only by its author's wish).
        /// </summary>
        public static bool IsFinal(Excel.Worksheet worksheet)
        {
            Excel.Workbook workbook = worksheet.Parent as Excel.Workbook;
            try
            {
                return workbook != null && workbook.Final;
            }
            finally
            {
                adxUtils.ReleaseComObject(workbook);
            }
        }

        /// <summary>
        /// The reference "[Book]Sheet" by which Delete(string) finds the worksheet again.
        /// </summary>
        public static string GetSheetReference(Excel.Worksheet worksheet)
        {
            Excel.Workbook workbook = worksheet.Parent as Excel.Workbook;
            try
            {
                return "[" + workbook.Name + "]" + worksheet.Name;
            }
            finally
            {
                adxUtils.ReleaseComObject(workbook);
            }
        }

        /// <summary>
        /// Deletes, without asking, the worksheet that GetSheetReference named.
        /// </summary>
        public static void Delete(string sheetReference)
        {
            int end = sheetReference.IndexOf(']');
            Excel.Workbooks workbooks = adxExcelUtils.Application.Workbooks;
            Excel.Workbook workbook = null;
            Excel.Sheets sheets = null;
            Excel.Worksheet worksheet = null;
            try
            {
                workbook = workbooks[sheetReference.Substring(1, end - 1)];
                sheets = workbook.Worksheets;
                worksheet = sheets[sheetReference.Substring(end + 1)] as Excel.Worksheet;
                Local.Delete(worksheet, false);
            }
            finally
            {
                adxUtils.ReleaseComObject(worksheet);
                adxUtils.ReleaseComObject(sheets);
                adxUtils.ReleaseComObject(workbook);
                adxUtils.ReleaseComObject(workbooks);
            }
        }
    }

    [ComVisible(false)]
    public static class adxWorkbookUtils
    {
        /// <summary>
        /// The workbook is shared for editing by several users.
        /// </summary>
        public static bool IsShared(this Excel.Workbook workbook)
        {
            return workbook.MultiUserEditing;
        }

        /// <summary>
        /// Both are the same open workbook; false when the other is null.
        /// </summary>
        public static bool SameWorkbook(this Excel.Workbook workbook, Excel.Workbook other)
        {
            return workbook != null && other != null && workbook.Name == other.Name;
        }

        /// <summary>
        /// Restores the workbook's minimized windows, so that it can be activated and seen.
        /// </summary>
        public static void OpenMinimizedWindow(this Excel.Workbook workbook)
        {
            Excel.Windows windows = workbook.Windows;
            try
            {
                foreach (Excel.Window window in windows)
                {
                    if (window.WindowState == Excel.XlWindowState.xlMinimized)
                        window.WindowState = Excel.XlWindowState.xlNormal;
                    adxUtils.ReleaseComObject(window);
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(windows);
            }
        }
    }
}
