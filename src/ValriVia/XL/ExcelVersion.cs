/*
 * Excel versions by their major version number, as Application.Version reports it, so that the
 * values can be compared and cast to int.
 */
namespace ValriVia.XL
{
    public enum ExcelVersion
    {
        xlUnknown = 0,
        Excel2000 = 9,
        Excel2002 = 10,
        Excel2003 = 11,
        xlVer11 = 11,
        Excel2007 = 12,
        Excel2010 = 14,
        Excel2013 = 15
    }

    /// <summary>
    /// Short names for the ExcelVersion values, compared with adxExcelUtils.Application.appVersion.
    /// </summary>
    public static class xlVersion
    {
        public const ExcelVersion xl2007 = ExcelVersion.Excel2007;
    }
}
