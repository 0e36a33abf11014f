/*
 * Stops an operation on a worksheet whose contents are protected by throwing an add-in warning.
 * The Range overload gets the range's worksheet, runs the Worksheet check on it, and releases that
 * COM reference in finally, so it is freed whether the check passes or throws.
 */
using System;
using Microsoft.Office.Interop.Excel;
using ValriVia.Templates.Localization;
using ValriVia.XL;
using XL = ValriVia.XL;
using ValriVia.XLDupRemover.Classes;
using ptv = ValriVia.Templates.Localization;

namespace ValriVia.XLDupRemover.Classes
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class WorksheetHelper
    {
        public static void CheckWorksheetIsProtected(Range range)
        {
            Worksheet ws = range.Worksheet;

            try
            {
                CheckWorksheetIsProtected(ws);
            }
            finally
            {
                Common.adxUtils.ReleaseComObject(ws);
            }

        }

        public static void CheckWorksheetIsProtected(Worksheet ws)
        {
            if (ws.ProtectContents)
            {
                // The message depends on the Excel version cast to int: 12 or above gets
                // ProtectedSheet, while 11, for example, gets ProtectedSheetExcel2000.
                if ((int)XL.adxExcelUtils.Application.appVersion >= 12)
                {
                    throw new EAdxExcelAddinWarning(ptv.messages.ProtectedSheet);
                }
                else
                {
                    throw new EAdxExcelAddinWarning(ptv.messages.ProtectedSheetExcel2000);
                }
            }
        }
    }
}
