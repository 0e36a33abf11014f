/*
 * Named values of the local Excel library: the Type argument of Application.InputBox, and the
 * Office versions that the host's version is compared with.
 */
using System.Runtime.InteropServices;

namespace ValriVia.Common.XL
{
    [ComVisible(false)]
    public static class constants
    {
        /// <summary>
        /// InputBox returns a cell reference (a Range).
        /// </summary>
        public const int adxExcelInputBoxResult_Range = 8;
    }

    /// <summary>
    /// Office versions by name, compared with adxExcelUtils.Application.appVersion.
    /// </summary>
    [ComVisible(false)]
    public static class OfficeVersion
    {
        public const ValriVia.XL.ExcelVersion Office2013 = ValriVia.XL.ExcelVersion.Excel2013;
    }
}
