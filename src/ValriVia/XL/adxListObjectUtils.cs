/*
 * Excel table (ListObject) helpers and the row blocks in which the add-in works through long
 * ranges, handed on to the local library (ValriVia.Common.XL).
 */
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;
using Local = ValriVia.Common.XL.adxListObjectUtils;

namespace ValriVia.XL
{
    [ComVisible(false)]
    public static class adxListObjectUtils
    {
        public static Excel.Range Get_Range(this object listObject) { return Local.Get_Range(listObject); }
        public static Excel.Range Get_DataBodyRange(this object listObject) { return Local.Get_DataBodyRange(listObject); }
        public static bool HasHeaderRow(this object listObject) { return Local.HasHeaderRow(listObject); }
        public static int GetListRowsCount(this object listObject) { return Local.GetListRowsCount(listObject); }
        public static int GetListColumnsCount(this object listObject) { return Local.GetListColumnsCount(listObject); }
        public static void Resize(this object listObject, int dataBodyRowsCount, int dataBodyColumnsCount) { Local.Resize(listObject, dataBodyRowsCount, dataBodyColumnsCount); }
    }

    /// <summary>
    /// The rows of a range cut into blocks of at most rowsPerBlock rows, numbered from 1.
    /// </summary>
    [ComVisible(false)]
    public sealed class adxExcelRowBlocks
    {
        private readonly ValriVia.Common.XL.adxExcelRowBlocks blocks;

        public adxExcelRowBlocks(Excel.Range range, int rowsPerBlock)
        {
            blocks = new ValriVia.Common.XL.adxExcelRowBlocks(range, rowsPerBlock);
        }

        public Excel.Range Range { get { return blocks.Range; } }
        public Excel.Range this[int index] { get { return blocks[index]; } }
        public int Count { get { return blocks.Count; } }
        public int LowerBound { get { return blocks.LowerBound; } }
        public int UpperBound { get { return blocks.UpperBound; } }
    }

    [ComVisible(false)]
    public static class CellValue
    {
        /// <summary>
        /// The value of a cell as the host stores it (null, double, string, bool or an error code), or
        /// an object[,] based at 1 for a range of more cells.
        /// </summary>
        public static object GetValue(Excel.Range range)
        {
            return range.Value2;
        }
    }
}
