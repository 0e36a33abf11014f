/*
 * Excel interop helpers. GetLocalAddress passes the range straight to adxRangeUtils.
 * FixGhostWorkbookIssue acts only when exactly one workbook is open: if that workbook reports
 * itself as saved but has no path, it is marked unsaved.
 */
using System;
using System.IO;

using ValriVia.Common.XL;
using Microsoft.Office.Interop.Excel;
using ValriVia.Common;

namespace ValriVia.XLDupRemover {
	internal partial class localHelper {

		public static string GetLocalAddress(Microsoft.Office.Interop.Excel.Range range) {
			return ValriVia.XL.adxRangeUtils.GetLocalAddress(range);
		}

        public static void FixGhostWorkbookIssue()
        {
            Workbooks workbooks = null;
            Workbook workbook = null;
            try
            {
                workbooks = adxExcelUtils.Application.Workbooks;
                if (adxExcelUtils.Application.Workbooks.Count == 1)
                {
                    workbook = workbooks[1];
                    // An empty Path means the workbook has never been written to disk; combined
                    // with Saved, that is the case treated as a ghost workbook.
                    bool ghostWorkbook = workbook.Saved && string.IsNullOrEmpty(workbook.Path);
                    if (ghostWorkbook)
                    {
                        workbook.Saved = false;
                    }
                }
            }
            finally
            {
                // Runs even if a call above throws, so both COM references held here are released
                // in every case, the workbook before its collection.
                adxUtils.ReleaseComObject(workbook);
                workbook = null;
                adxUtils.ReleaseComObject(workbooks);
                workbooks = null;
            }
            
        }
	}
}
