/*
 * Range helpers of the add-in, called as extension methods or statically. Where the local library
 * (ValriVia.Common.XL) already does the work, they hand it on.
 */
using System;
using System.Runtime.InteropServices;
using ValriVia.Common;
using Excel = Microsoft.Office.Interop.Excel;
using Local = ValriVia.Common.XL.adxRangeUtils;

namespace ValriVia.XL
{
    [ComVisible(false)]
    public static class adxRangeUtils
    {
        /// <summary>
        /// How cell values are stored when formulas are turned into constants; hosts older than
        /// Excel 2010 keep a marker character in the stored text.
        /// </summary>
        public enum ConstConversionType
        {
            PLAIN_TEXT_ENCODING,
            XML_ENCODING
        }

        public static int RowsCount(this Excel.Range range) { return Local.RowsCount(range); }
        public static int ColumnsCount(this Excel.Range range) { return Local.ColumnsCount(range); }
        public static int RangeAreasCount(this Excel.Range range) { return Local.RangeAreasCount(range); }
        public static bool IsSingleCellRange(this Excel.Range range) { return Local.IsSingleCellRange(range); }
        public static bool IsEmptyValuesRange(this Excel.Range range) { return Local.IsEmptyValuesRange(range); }
        public static bool IsRangeFiltered(this Excel.Range range) { return Local.IsRangeFiltered(range); }
        public static bool IsRowsOutlined(this Excel.Range range) { return Local.IsRowsOutlined(range); }
        public static bool HasQueryTable(this Excel.Range range) { return Local.HasQueryTable(range); }
        public static bool HasListObject(this Excel.Range range) { return Local.HasListObject(range); }
        public static object GetListObject(this Excel.Range range) { return Local.GetListObject(range); }
        public static Excel.Range GetUsedDataRange(this Excel.Range range) { return Local.GetUsedDataRange(range); }
        public static Excel.XlSpecialCellsValue GetSpecialCellsValueType(this Excel.Range cell) { return Local.GetSpecialCellsValueType(cell); }
        public static Excel.Range RangeOffset(this Excel.Range range, int rowOffset, int columnOffset) { return Local.RangeOffset(range, rowOffset, columnOffset); }
        public static void RangeSelect(this Excel.Range range) { Local.RangeSelect(range); }
        public static void ReplaceHyphenAndApostrophe(this Excel.Range range) { Local.ReplaceHyphenAndApostrophe(range); }
        public static void set_FormulaR1C1(this Excel.Range range, string formulaR1C1) { Local.set_FormulaR1C1(range, formulaR1C1); }

        /// <summary>
        /// Replaces the formulas of the range with their values.
        /// </summary>
        public static void RangeValueToConst(this Excel.Range range)
        {
            Local.RangeValueToConst(range, Local.ConstConversionType.cctAssignment);
        }

        /// <summary>
        /// The cells of the given kind, null when there are none.
        /// </summary>
        public static Excel.Range SpecialCells(Excel.Range range, Excel.XlCellType type, Excel.XlSpecialCellsValue value)
        {
            return Local.SpecialCells(range, type, value);
        }

        public static string Address(Excel.Range range, bool rowAbsolute, bool columnAbsolute, Excel.XlReferenceStyle referenceStyle, bool external)
        {
            return Local.Address(range, rowAbsolute, columnAbsolute, referenceStyle, external, Type.Missing);
        }

        public static string AddressR1C1(this Excel.Range range, bool rowAbsolute, bool columnAbsolute, bool external, object relativeTo = null)
        {
            return Local.AddressR1C1(range, rowAbsolute, columnAbsolute, external, relativeTo ?? Type.Missing);
        }

        /// <summary>
        /// The address as the user writes it: absolute, in the host's reference style, with the sheet
        /// name when the range is not on the active sheet.
        /// </summary>
        public static string GetLocalAddress(this Excel.Range range)
        {
            string address = range.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, false, Type.Missing);
            Excel.Worksheet worksheet = range.Worksheet;
            object activeSheet = adxExcelUtils.Application.ActiveSheet;
            try
            {
                if (activeSheet is Excel.Worksheet && adxWorksheetUtils.SameWorksheet(worksheet, (Excel.Worksheet)activeSheet))
                    return address;
                string name = worksheet.Name;
                return (name.IndexOfAny(" '!-()".ToCharArray()) >= 0 ? "'" + name.Replace("'", "''") + "'" : name) + "!" + address;
            }
            finally
            {
                adxUtils.ReleaseComObject(activeSheet);
                adxUtils.ReleaseComObject(worksheet);
            }
        }

        /// <summary>
        /// Both ranges lie on the same worksheet.
        /// </summary>
        public static bool SameWorksheet(this Excel.Range range, Excel.Range other)
        {
            if (range == null || other == null)
                return false;
            Excel.Worksheet worksheet1 = range.Worksheet;
            Excel.Worksheet worksheet2 = other.Worksheet;
            try
            {
                return adxWorksheetUtils.SameWorksheet(worksheet1, worksheet2);
            }
            finally
            {
                adxUtils.ReleaseComObject(worksheet1);
                adxUtils.ReleaseComObject(worksheet2);
            }
        }

        /// <summary>
        /// The workbook of the range is marked as final.
        /// </summary>
        public static bool IsFinal(this Excel.Range range)
        {
            Excel.Worksheet worksheet = range.Worksheet;
            try
            {
                return adxWorksheetUtils.IsFinal(worksheet);
            }
            finally
            {
                adxUtils.ReleaseComObject(worksheet);
            }
        }

        /// <summary>
        /// The data block a selection stands for: a single cell grows to its current region, the
        /// result is cut to the cells that hold data, and a cell in a table gives the table's data.
        /// </summary>
        public static Excel.Range AutoExpandRange_DR(Excel.Range range)
        {
            Excel.Range result = Local.GetUsedDataRange(Local.ExpandRange(range)) ?? range;
            if (Local.HasListObject(result))
            {
                object listObject = Local.GetListObject(result);
                result = adxListObjectUtils.GetListRowsCount(listObject) > 0
                    ? adxListObjectUtils.Get_DataBodyRange(listObject)
                    : result.Cells[1, 1] as Excel.Range;
                adxUtils.ReleaseComObject(listObject);
            }
            return result;
        }
    }
}
