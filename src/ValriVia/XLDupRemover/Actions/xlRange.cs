using System.Collections.Generic;
using ValriVia.Common;
using ValriVia.Controllers;
using System.Runtime.InteropServices;
using ValriVia.XL;
using Microsoft.Office.Interop.Excel;

namespace ValriVia.XLDupRemover.Actions
{
    [ComVisible(false)]
    class xlRange
    {
        public SelectRangeControllerItem Item;

        public List<ColumnData> RangeColumns;

        public List<ColumnData> KeyColumns;

        protected bool oldWorkbookSaved;

        public xlRange(ActionProcess AParent)
        {
            RangeColumns = new List<ColumnData>();
            KeyColumns = new List<ColumnData>();
            Item = null;
        }

        /// <summary>
        /// Does nothing when no range is set or the range is empty, leaving oldWorkbookSaved as it
        /// was.
        /// </summary>
        internal void SaveWorkbookSavedState()
        {
            if (Item == null)
            {
                return;
            }

            if (Item.IsEmptyRange())
            {
                return;
            }

            Workbook aWB = null;
            try
            {
                aWB = Item.SelectedRange.GetWorkbook();                
                oldWorkbookSaved = aWB.Saved;
            }
            finally
            {
                adxUtils.ReleaseComObject(aWB);
            }
        }

        /// <summary>
        /// Puts the Saved flag back when the work changed it, so the user is not asked to save for
        /// changes the add-in reverted; otherwise the stored state is reset to false.
        /// </summary>
        internal void RestoreWorkbookSavedState()
        {
            if (Item == null)
            {
                return;
            }

            if (Item.IsEmptyRange())
            {
                return;
            }

            Workbook aWB = null;
            try
            {
                aWB = Item.SelectedRange.GetWorkbook();                
                if (aWB.Saved != oldWorkbookSaved)
                {
                    aWB.Saved = oldWorkbookSaved;
                    return;
                }

                oldWorkbookSaved = false;
            }
            finally
            {
                adxUtils.ReleaseComObject(aWB);
            }
        }
    }
}
