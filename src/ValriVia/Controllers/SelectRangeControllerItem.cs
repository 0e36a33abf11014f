using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ValriVia.AdxControls;
using ValriVia.Common;
using ValriVia.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValriVia.Controllers
{
    /// <summary>
    /// A range of the host bound to a range box and a header check box. A typed address becomes
    /// the range as it is; a range taken from the sheet selection is expanded from a single cell
    /// to its table and cropped to the sheet's data as SelectOptions say, and its address is
    /// written into the box. A new range gets its header rows detected when AutoDetectHeader is
    /// on. The item keeps the range's sheet and address; each Get*Range call returns a new Range
    /// that the caller releases.
    /// </summary>
    [ComVisible(false)]
    public class SelectRangeControllerItem : Component
    {
        private static readonly Regex addressPattern = new Regex(
            @"^\s*(?:(?:'(?<quoted>(?:[^']|'')+)'|(?<plain>[^'!]+))!)?(?<address>\$?[A-Za-z]{1,3}\$?\d+(?::\$?[A-Za-z]{1,3}\$?\d+)?|\$?[A-Za-z]{1,3}:\$?[A-Za-z]{1,3}|\$?\d+:\$?\d+)\s*$");
        private readonly AddressOptions addressOptions = new AddressOptions();
        private readonly AddressOptions externalAddressOptions = new AddressOptions();
        private readonly AddressOptions externalSheetAddressOptions = new AddressOptions();
        private readonly SelectOptions selectOptions = new SelectOptions();
        private readonly ValidateOptions validateOptions = new ValidateOptions();
        private readonly RangeWrapper selectedRange;
        private AdxControls.TextBox rangeEditor;
        private CheckBoxHeaderRows headerEditor;
        private Excel.Worksheet worksheet;
        private string address;
        private int headerRows;
        private bool writingEditor;
        private bool settingHeader;
        internal SelectRangeController Controller;

        public SelectRangeControllerItem()
        {
            selectedRange = new RangeWrapper(this);
        }

        public AddressOptions AddressOptions
        {
            get { return addressOptions; }
        }

        public AddressOptions ExternalAddressOptions
        {
            get { return externalAddressOptions; }
        }

        public AddressOptions ExternalSheetAddressOptions
        {
            get { return externalSheetAddressOptions; }
        }

        public SelectOptions SelectOptions
        {
            get { return selectOptions; }
        }

        public ValidateOptions ValidateOptions
        {
            get { return validateOptions; }
        }

        /// <summary>The item that takes the host's selection when the form starts following it.</summary>
        public bool IsInitial { get; set; }
        public bool SelectRangeOnFocus { get; set; }
        public bool SelectRangeIfDialogCancelled { get; set; }
        public bool ShowButtonsOnlyFocused { get; set; }
        public bool ShowExpandRangeButton { get; set; }
        public bool ShowSelectRangeButton { get; set; }
        public bool ValidateOnTextChanged { get; set; }

        /// <summary>The range box: it shows the address and takes a typed one.</summary>
        public AdxControls.TextBox RangeEditor
        {
            get { return rangeEditor; }
            set
            {
                if (rangeEditor != null)
                {
                    rangeEditor.TextChanged -= onEditorTextChanged;
                    rangeEditor.Leave -= onEditorLeave;
                    rangeEditor.Enter -= onEditorEnter;
                    rangeEditor.SelectRangeClick -= onSelectRangeClick;
                    rangeEditor.ExpandRangeClick -= onExpandRangeClick;
                }
                rangeEditor = value;
                if (rangeEditor == null)
                    return;
                rangeEditor.ShowButtonsOnlyFocused = ShowButtonsOnlyFocused;
                rangeEditor.ShowSelectRangeButton = ShowSelectRangeButton;
                rangeEditor.ShowExpandRangeButton = ShowExpandRangeButton;
                writeEditor();
                rangeEditor.TextChanged += onEditorTextChanged;
                rangeEditor.Leave += onEditorLeave;
                rangeEditor.Enter += onEditorEnter;
                rangeEditor.SelectRangeClick += onSelectRangeClick;
                rangeEditor.ExpandRangeClick += onExpandRangeClick;
            }
        }

        /// <summary>The header check box: its RowsCount is the range's number of header rows.</summary>
        public CheckBoxHeaderRows HeaderEditor
        {
            get { return headerEditor; }
            set
            {
                if (headerEditor != null)
                    headerEditor.RowsCountChanged -= onHeaderRowsCountChanged;
                headerEditor = value;
                if (headerEditor == null)
                    return;
                setHeaderRows(headerRows);
                headerEditor.RowsCountChanged += onHeaderRowsCountChanged;
            }
        }

        public RangeWrapper SelectedRange
        {
            get { return selectedRange; }
        }

        /// <summary>Whether the box holds an address of a range (typed or taken).</summary>
        public bool Valid
        {
            get { return worksheet != null; }
        }

        public bool HasHeader
        {
            get { return headerRows > 0; }
        }

        public bool IsEmptyRange()
        {
            return worksheet == null;
        }

        internal Excel.Worksheet Worksheet
        {
            get { return worksheet; }
        }

        internal string Address
        {
            get { return address; }
        }

        /// <summary>The whole range, header rows included; null when there is none.</summary>
        public Excel.Range GetRange()
        {
            return worksheet == null ? null : worksheet.get_Range(address);
        }

        /// <summary>The header rows; null without a header.</summary>
        public Excel.Range GetHeaderRange()
        {
            Excel.Range range = GetRange();
            if (range == null || headerRows == 0)
                return null;
            return range.get_Resize(Math.Min(headerRows, range.Rows.Count), range.Columns.Count);
        }

        /// <summary>The range below its header rows; null when there is no row left.</summary>
        public Excel.Range GetDataRange()
        {
            Excel.Range range = GetRange();
            if (range == null || headerRows == 0)
                return range;
            int rows = range.Rows.Count;
            if (rows <= headerRows)
                return null;
            return range.get_Offset(headerRows, 0).get_Resize(rows - headerRows, range.Columns.Count);
        }

        /// <summary>
        /// Takes the host's current selection (as from the sheet), or the given range as it is.
        /// </summary>
        public void Reset(object range)
        {
            var given = range as Excel.Range;
            if (given != null)
            {
                setRange(given, true);
                return;
            }
            var selection = adxExcelUtils.Application.Selection as Excel.Range;
            if (Controller != null)
                Controller.NoteSelection();
            if (selection == null)
                setRange(null, true);
            else
                TakeSelection(selection, false);
        }

        /// <summary>Crops the range to the data of its sheet.</summary>
        public void Crop()
        {
            Excel.Range range = GetRange();
            if (range == null)
                return;
            Excel.Range cropped = crop(range);
            if (cropped != null && cropped.get_Address(true, true, Excel.XlReferenceStyle.xlA1) != address)
                setRange(cropped, true);
        }

        /// <summary>
        /// The used range cuts the range down to where the sheet holds data; with
        /// CropOnlyEntireRowOrColumn only whole rows or columns are cut. A range outside the data
        /// stays as it is, or becomes null with NullNotIntersectedUsedRange.
        /// </summary>
        private Excel.Range crop(Excel.Range range)
        {
            Excel.Worksheet sheet = range.Worksheet;
            if (selectOptions.CropOnlyEntireRowOrColumn && !isEntireRowsOrColumns(range, sheet))
                return range;
            Excel.Range used = sheet.UsedRange;
            Excel.Range cropped = adxExcelUtils.Application.Intersect(range, used);
            if (cropped == null)
                return selectOptions.NullNotIntersectedUsedRange ? null : range;
            return cropped;
        }

        private static bool isEntireRowsOrColumns(Excel.Range range, Excel.Worksheet sheet)
        {
            return range.Rows.Count == sheet.Rows.Count || range.Columns.Count == sheet.Columns.Count;
        }

        /// <summary>
        /// Takes a range selected in the host: the first area only unless several are allowed, a
        /// single cell expanded to its table with AutoExpand, cropped after CropAfterSelect or
        /// CropUsedDataRange.
        /// </summary>
        internal void TakeSelection(Excel.Range selection, bool warn)
        {
            Excel.Range range = selection;
            if (!selectOptions.AllowMultiareas && range.Areas.Count > 1)
            {
                if (warn && Controller != null)
                    Controller.ShowWarning(ValriVia.Templates.Localization.messages.WarningSelectValidRange);
                return;
            }
            if (selectOptions.AutoExpand && range.Count == 1)
                range = range.CurrentRegion;
            if (selectOptions.CropAfterSelect || selectOptions.CropUsedDataRange)
                range = crop(range);
            setRange(range, true);
        }

        /// <summary>
        /// Makes the range the item's own, detects its header rows, writes its address into the
        /// box when asked to, and raises ItemAddressChanged once for both.
        /// </summary>
        private void setRange(Excel.Range range, bool writeAddress)
        {
            worksheet = range == null ? null : range.Worksheet;
            address = range == null ? null : range.get_Address(true, true, Excel.XlReferenceStyle.xlA1);
            if (range != null && selectOptions.AutoDetectHeader)
                setHeaderRows(DetectHeaderRows(range));
            if (writeAddress)
                writeEditor();
            if (rangeEditor != null)
                rangeEditor.HasError = range == null && rangeEditor.Text.Length > 0;
            if (Controller != null)
                Controller.OnItemAddressChanged(this);
        }

        private void setHeaderRows(int rows)
        {
            headerRows = rows;
            if (headerEditor == null)
                return;
            settingHeader = true;
            try
            {
                headerEditor.RowsCount = rows;
                headerRows = headerEditor.RowsCount;
            }
            finally
            {
                settingHeader = false;
            }
        }

        /// <summary>
        /// One header row when every cell of the first row holds a different text and the rows
        /// below either hold something other than text or never repeat their column's first-row
        /// text; otherwise none.
        /// </summary>
        internal static int DetectHeaderRows(Excel.Range range)
        {
            int rows = range.Rows.Count, columns = range.Columns.Count;
            if (rows < 2)
                return 0;
            var values = (object[,])range.Value2;
            var names = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
            for (int column = 1; column <= columns; column++)
            {
                var text = values[1, column] as string;
                if (string.IsNullOrWhiteSpace(text) || !names.Add(text.Trim()))
                    return 0;
            }
            bool otherThanText = false;
            for (int column = 1; column <= columns; column++)
            {
                string name = ((string)values[1, column]).Trim();
                for (int row = 2; row <= rows; row++)
                {
                    object value = values[row, column];
                    if (value != null && !(value is string))
                        otherThanText = true;
                    else if (value != null && string.Equals(((string)value).Trim(), name, StringComparison.CurrentCultureIgnoreCase))
                        return 0;
                }
            }
            return 1;
        }

        /// <summary>
        /// One ColumnData per column: the header text as its name (the last header row; "Column
        /// X" after the sheet column when there is no header or the cell is empty), made unique,
        /// and the text of the first data row.
        /// </summary>
        public List<ColumnData> GetColumnsData()
        {
            var columns = new List<ColumnData>();
            Excel.Range range = GetRange();
            if (range == null)
                return columns;
            Excel.Range dataRange = GetDataRange();
            var names = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
            int count = range.Columns.Count;
            for (int index = 1; index <= count; index++)
            {
                string name = null;
                if (headerRows > 0)
                    name = cellText(range, Math.Min(headerRows, range.Rows.Count), index).Trim();
                if (string.IsNullOrEmpty(name))
                    name = "Column " + columnLetters(range.Column + index - 1);
                string unique = name;
                for (int n = 2; !names.Add(unique); n++)
                    unique = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", name, n);
                columns.Add(new ColumnData
                {
                    Name = unique,
                    Index = index,
                    FirstCellContent = dataRange == null ? string.Empty : cellText(dataRange, 1, index)
                });
            }
            return columns;
        }

        private static string cellText(Excel.Range range, int row, int column)
        {
            var cell = (Excel.Range)range.Cells[row, column];
            return Convert.ToString(cell.Text, CultureInfo.CurrentCulture) ?? string.Empty;
        }

        private static string columnLetters(int column)
        {
            string letters = string.Empty;
            for (; column > 0; column = (column - 1) / 26)
                letters = (char)('A' + (column - 1) % 26) + letters;
            return letters;
        }

        internal bool IsOnActiveSheet()
        {
            var active = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
            return worksheet != null && active != null && sameSheet(worksheet, active);
        }

        private static bool sameSheet(Excel.Worksheet a, Excel.Worksheet b)
        {
            return a.Name == b.Name && ((Excel.Workbook)a.Parent).Name == ((Excel.Workbook)b.Parent).Name;
        }

        #region the range box

        /// <summary>
        /// Writes the address as the options for where the range lies say: on the active sheet,
        /// on another sheet of the active workbook, or in another workbook.
        /// </summary>
        private void writeEditor()
        {
            if (rangeEditor == null)
                return;
            string text = string.Empty;
            if (worksheet != null)
            {
                var book = (Excel.Workbook)worksheet.Parent;
                Excel.Workbook activeBook = adxExcelUtils.Application.ActiveWorkbook;
                var activeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
                bool otherBook = activeBook == null || activeBook.Name != book.Name;
                bool otherSheet = !otherBook && (activeSheet == null || !sameSheet(worksheet, activeSheet));
                AddressOptions options = otherBook ? externalAddressOptions : otherSheet ? externalSheetAddressOptions : addressOptions;
                text = FormatAddress(worksheet, address, options.Absolute, otherBook || otherSheet || options.External,
                    otherBook && (options.ShowBookName || options.External));
            }
            writingEditor = true;
            try
            {
                rangeEditor.Text = text;
                rangeEditor.HasError = false;
            }
            finally
            {
                writingEditor = false;
            }
        }

        internal static string FormatAddress(Excel.Worksheet sheet, string address, bool absolute, bool showSheet, bool showBook)
        {
            string local = absolute ? address : address.Replace("$", string.Empty);
            if (!showSheet && !showBook)
                return local;
            string prefix = showBook ? "[" + ((Excel.Workbook)sheet.Parent).Name + "]" + sheet.Name : sheet.Name;
            if (Regex.IsMatch(prefix, @"[^\w.\[\]]"))
                prefix = "'" + prefix.Replace("'", "''") + "'";
            return prefix + "!" + local;
        }

        /// <summary>
        /// Finds the range a typed address names: "A1:D10" on the active sheet,
        /// "Sheet2!A1:D10", or "[Book.xlsx]Sheet2!A1:D10"; null when there is none.
        /// </summary>
        private static Excel.Range parseAddress(string text)
        {
            Match match = addressPattern.Match(text);
            if (!match.Success)
                return null;
            string prefix = match.Groups["quoted"].Success ? match.Groups["quoted"].Value.Replace("''", "'") : match.Groups["plain"].Value.Trim();
            try
            {
                Excel.Workbook book = adxExcelUtils.Application.ActiveWorkbook;
                object sheet = adxExcelUtils.Application.ActiveSheet;
                if (prefix.StartsWith("["))
                {
                    int end = prefix.IndexOf(']');
                    book = adxExcelUtils.Application.Workbooks[prefix.Substring(1, end - 1)];
                    prefix = prefix.Substring(end + 1);
                }
                if (prefix.Length > 0)
                    sheet = book.Worksheets[prefix];
                var worksheet = sheet as Excel.Worksheet;
                return worksheet == null ? null : worksheet.get_Range(match.Groups["address"].Value);
            }
            catch (Exception)
            {
                // A workbook or sheet of that name is not open.
                return null;
            }
        }

        private void takeTypedAddress()
        {
            Excel.Range range = parseAddress(rangeEditor.Text);
            setRange(range, false);
            if (range != null && selectOptions.AutoSelect)
                selectedRange.Select(true);
        }

        private void onEditorTextChanged(object sender, EventArgs e)
        {
            if (!writingEditor && ValidateOnTextChanged)
                takeTypedAddress();
        }

        private void onEditorLeave(object sender, EventArgs e)
        {
            if (!ValidateOnTextChanged)
                takeTypedAddress();
        }

        private void onEditorEnter(object sender, EventArgs e)
        {
            if (SelectRangeOnFocus && !IsEmptyRange())
                selectedRange.Select(false);
        }

        private void onSelectRangeClick(object sender, EventArgs e)
        {
            var selection = adxExcelUtils.Application.Selection as Excel.Range;
            if (selection == null)
            {
                if (Controller != null)
                    Controller.ShowWarning(ValriVia.Templates.Localization.messages.WarningSelectValidRange);
                return;
            }
            if (Controller != null)
                Controller.NoteSelection();
            TakeSelection(selection, true);
        }

        /// <summary>Widens the range to the table around its first cell.</summary>
        private void onExpandRangeClick(object sender, EventArgs e)
        {
            Excel.Range range = GetRange();
            if (range != null)
                setRange(crop(((Excel.Range)range.Cells[1, 1]).CurrentRegion), true);
        }

        private void onHeaderRowsCountChanged(object sender, EventArgs e)
        {
            if (settingHeader)
                return;
            headerRows = headerEditor.RowsCount;
            if (Controller != null)
                Controller.OnItemHeaderRowsCountChanged(this);
        }

        #endregion
    }
}
