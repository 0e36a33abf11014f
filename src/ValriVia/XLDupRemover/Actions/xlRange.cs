using System.Collections.Generic;
using ValriVia.AdxControls;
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

        public xlColumnList RangeColumns;

        public List<ColumnData> KeyColumns;

        protected bool oldWorkbookSaved;

        #region The older forms' range
        public event AfterFillColumnNamesDelegate AfterFillColumnNames;

        public Worksheet RangeSheet { get; set; }

        /// <summary>
        /// The address the user typed, until SetBaseRange takes the range.
        /// </summary>
        public string RangeAddress { get; set; }

        /// <summary>
        /// Set by SetBaseRange, cleared by the form once it has shown the new range's header state.
        /// </summary>
        public bool RangeChanged { get; set; }

        /// <summary>
        /// The whole range, header row included.
        /// </summary>
        public Range BaseRange
        {
            get { return Item == null ? null : Item.GetRange(); }
        }

        /// <summary>
        /// The range below its header row.
        /// </summary>
        public Range DataRange
        {
            get { return Item == null ? null : Item.GetDataRange(); }
        }

        /// <summary>
        /// A change renames the columns (the header row's texts or "Column X").
        /// </summary>
        public bool HasHeaderRow
        {
            get { return Item != null && Item.HasHeader; }
            set
            {
                Item.HeaderEditor.RowsCount = value ? 1 : 0;
                fillColumnNames(true);
            }
        }

        /// <summary>
        /// Takes the range into Item, as the wizard's range box does, with its header row
        /// detected, and fills the columns.
        /// </summary>
        public void SetBaseRange(Range range)
        {
            if (Item == null)
            {
                Item = new SelectRangeControllerItem { HeaderEditor = new CheckBoxHeaderRows() };
                Item.SelectOptions.AutoDetectHeader = true;
            }
            Item.Reset(range);
            RangeChanged = true;
            fillColumnNames(false);
        }

        private void fillColumnNames(bool onlyRefreshText)
        {
            RangeColumns = Item.GetColumnsData();
            if (AfterFillColumnNames != null)
                AfterFillColumnNames(this, onlyRefreshText);
        }
        #endregion

        public xlRange(ActionProcess AParent)
        {
            RangeColumns = new xlColumnList(this);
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
