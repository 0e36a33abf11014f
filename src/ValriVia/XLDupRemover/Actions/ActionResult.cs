/*
 * Holds the outcome of one run: three row counts and up to three Excel ranges, and can bring those
 * ranges back into view. Each range property owns its COM reference. Assigning any new value, null
 * included, first releases the range it held, so Clear and Dispose free the ranges just by
 * assigning null. The select methods activate a range's worksheet and select it, widening the
 * selection to the whole table when the range lies in a list object.
 */
using System;
using System.Runtime.InteropServices;
using ValriVia.XL;
using Microsoft.Office.Interop.Excel;

namespace ValriVia.XLDupRemover.Actions
{
    [ComVisible(false)]
    internal sealed class ActionResult
    {
        public ActionResult()
        {
            // The fields are still null at this point, so Clear releases nothing here and only
            // sets the starting values.
            Clear();
        }

        /// <summary>
        /// Each assignment goes through a range setter, which releases the held COM reference. The
        /// row counts are left unchanged.
        /// </summary>
        public void Dispose()
        {
            DataRange1 = null;
            DataRange2 = null;
            CopyDestRange = null;
        }

        public int OriginalRowsCount { get; set; }

        public int ResultRowsCount { get; set; }

        public int EmptyValueRowsCount { get; set; }

        /// <summary>
        /// Shared by DataRange1, and by the same pattern DataRange2 and CopyDestRange: the setter
        /// releases the old range before storing the new one. A caller that still needs the old
        /// range must hold its own reference to it.
        /// </summary>
        private Range dataRange1;

        public Range DataRange1
        {
            get
            {
                return dataRange1;
            }
            set
            {
                if (dataRange1 != null)
                    Marshal.ReleaseComObject(dataRange1);
                dataRange1 = value;
            }
        }

        private Range dataRange2;

        public Range DataRange2
        {
            get
            {
                return dataRange2;
            }
            set
            {
                if (dataRange2 != null)
                    Marshal.ReleaseComObject(dataRange2);
                dataRange2 = value;
            }
        }

        private Range copyDestRange;

        public Range CopyDestRange
        {
            get
            {
                return copyDestRange;
            }
            set
            {
                if (copyDestRange != null)
                    Marshal.ReleaseComObject(copyDestRange);
                copyDestRange = value;
            }
        }

        /// <summary>
        /// Activates the range's sheet, then selects either the whole list object the range belongs
        /// to or the range itself. The worksheet and table COM objects obtained here are released
        /// after use; ARange is not.
        /// </summary>
        private void SelectRange(Range ARange)
        {             
            if (ARange != null)
            {
                Worksheet worksheetRange = ARange.Worksheet;
                if (worksheetRange != null)
                {
                    adxWorksheetUtils.Activate(worksheetRange);
                    Marshal.ReleaseComObject(worksheetRange);
                }

                if (adxRangeUtils.HasListObject(ARange))
                {
                    object listObject = adxRangeUtils.GetListObject(ARange);
                    if (listObject != null)
                    {
                        var listObjectRange = adxListObjectUtils.Get_Range(listObject);
                        if (listObjectRange != null)
                        {
                            listObjectRange.Select();
                            Marshal.ReleaseComObject(listObjectRange);
                        }

                        Marshal.ReleaseComObject(listObject);
                    }
                }
                else
                {
                    ARange.Select();
                }
            }
        }

        public void SelectRanges()
        {
            // DataRange2 is handled first, so its sheet is active before DataRange1 is passed to
            // adxRangeUtils.RangeSelect.
            SelectRange(DataRange2);
            if (DataRange1 != null)
                adxRangeUtils.RangeSelect(DataRange1);
        }

        public void SelectDestinationRange()
        {
            SelectRange(CopyDestRange);
        }

        public void Clear()
        {
            ResultRowsCount   = 0;
            OriginalRowsCount = 0;
            EmptyValueRowsCount = 0;
            DataRange1        = null;
            DataRange2        = null;
            CopyDestRange     = null;            
        }
    }
}
