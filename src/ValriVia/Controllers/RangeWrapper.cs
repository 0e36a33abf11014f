using System.Runtime.InteropServices;
using ValriVia.Common;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValriVia.Controllers
{
    /// <summary>
    /// The range an item holds, seen as its sheet and book: a caller that takes the sheet or the
    /// book releases it.
    /// </summary>
    [ComVisible(false)]
    public class RangeWrapper
    {
        private readonly SelectRangeControllerItem item;

        internal RangeWrapper(SelectRangeControllerItem item)
        {
            this.item = item;
        }

        public Excel.Worksheet GetWorksheet()
        {
            return item.Worksheet;
        }

        public Excel.Workbook GetWorkbook()
        {
            return item.Worksheet == null ? null : item.Worksheet.Parent as Excel.Workbook;
        }

        /// <summary>"[Book.xlsx]Sheet1!$A$1:$D$10"; empty while the item holds no range.</summary>
        public string FullAddress
        {
            get { return item.IsEmptyRange() ? string.Empty : SelectRangeControllerItem.FormatAddress(item.Worksheet, item.Address, true, true, true); }
        }

        /// <summary>Activates the range's workbook and then its sheet.</summary>
        public void ActivateWorksheet()
        {
            Excel.Worksheet sheet = item.Worksheet;
            if (sheet == null)
                return;
            Excel.Workbook book = GetWorkbook();
            book.Activate();
            sheet.Activate();
            adxUtils.ReleaseComObject(book);
        }

        /// <summary>
        /// Selects the range in the host. Unless onlyOnActiveSheet, its sheet is activated first;
        /// with it, a range on another sheet is left unselected.
        /// </summary>
        public void Select(bool onlyOnActiveSheet)
        {
            if (item.IsEmptyRange())
                return;
            if (!onlyOnActiveSheet)
                ActivateWorksheet();
            else if (!item.IsOnActiveSheet())
                return;
            Excel.Range range = item.GetRange();
            range.Select();
            adxUtils.ReleaseComObject(range);
            item.Controller.NoteSelection();
        }
    }
}
