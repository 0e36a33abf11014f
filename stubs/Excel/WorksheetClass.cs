// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel / Office core), written over ClosedXML:
// Worksheet (one IXLWorksheet each), its names, tables (ListObjects) and sort state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class WorksheetClass : Worksheet
    {
        private static readonly Regex MaxLength = new Regex(@"^MAX\(IFERROR\(LEN\((?<r>[^()]+)\),0\)\)$", RegexOptions.IgnoreCase);
        internal readonly WorkbookClass book;
        internal readonly IXLWorksheet ws;
        internal RangeClass selection;
        internal RangeClass activeCell;

        internal WorksheetClass(WorkbookClass book, IXLWorksheet ws)
        {
            this.book = book;
            this.ws = ws;
            this.selection = this.activeCell = new RangeClass(this, new[] { new RangeClass.Rect(1, 1, 1, 1) });
        }

        public Application Application { get { return this.book.app; } }
        public object Parent { get { return this.book; } }
        internal int Index { get { return this.ws.Position; } }
        public XlSheetType Type { get { return XlSheetType.xlWorksheet; } }
        public bool ProtectContents { get { return this.ws.IsProtected; } }
        public bool TransitionExpEval { get; set; }
        public Names Names { get { return new NamesClass(this); } }
        public Range Cells { get { return new RangeClass(this, new[] { RangeClass.Rect.Sheet }); } }
        public Range Rows { get { return new RangeClass(this, new[] { RangeClass.Rect.Sheet }, RangeClass.Mode.Rows); } }
        public Range Columns { get { return new RangeClass(this, new[] { RangeClass.Rect.Sheet }, RangeClass.Mode.Columns); } }
        /// <summary>
        /// Only the number of tables is kept here; Excel's ListObjects also returns each table by
        /// index or name.
        /// </summary>
        public ListObjectsClass ListObjects { get { return new ListObjectsClass(this.ws.Tables.Count()); } }
        public SortClass Sort { get { return new SortClass(); } }

        public string Name
        {
            get { return this.ws.Name; }
            set
            {
                this.ws.Name = value;
                this.book.Touch();
            }
        }

        public XlSheetVisibility Visible
        {
            // Very hidden sheets also map to xlSheetHidden here, while Excel reports
            // xlSheetVeryHidden for them. This stub has no setter.
            get { return this.ws.Visibility == XLWorksheetVisibility.Visible ? XlSheetVisibility.xlSheetVisible : XlSheetVisibility.xlSheetHidden; }
        }

        /// <summary>True when an autofilter hides rows.</summary>
        public bool FilterMode
        {
            get { return this.ws.AutoFilter.IsEnabled && this.ws.AutoFilter.HiddenRows.Any(); }
        }

        /// <summary>The rectangle of the used cells (values, formulas or formats); A1 on an empty sheet.</summary>
        public Range UsedRange
        {
            get
            {
                IXLRange used = this.ws.RangeUsed(XLCellsUsedOptions.All);
                return new RangeClass(this, new[] { used == null ? new RangeClass.Rect(1, 1, 1, 1) : RangeClass.Rect.Of(used) });
            }
        }

        /// <summary>Cell1 an address ("A1", "A1:B2", "A:A", "Sheet!A1", several comma separated) or a Range; with Cell2, the
        /// smallest rectangle holding both.</summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            RangeClass first = Cell1 as RangeClass ?? this.ParseRange((string)Cell1, false, 1, 1);
            if (RangeClass.Missing(Cell2))
                return first;
            RangeClass second = Cell2 as RangeClass ?? this.ParseRange((string)Cell2, false, 1, 1);
            RangeClass.SameSheet(first, second);
            RangeClass.Rect a = first.Rects().First(), b = second.Rects().First();
            return new RangeClass(first.sheet, new[] { new RangeClass.Rect(Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2)) });
        }

        /// <summary>Evaluates a formula as Excel's Evaluate does: the array formula MAX(IFERROR(LEN(ref),0)) gives the
        /// longest text in ref, anything else ClosedXML's value.</summary>
        public object Evaluate(object Name)
        {
            string text = Convert.ToString(Name, CultureInfo.InvariantCulture).Trim();
            if (text.StartsWith("="))
                text = text.Substring(1);
            Match match = MaxLength.Match(text);
            if (match.Success)
            {
                RangeClass range = this.ParseRange(match.Groups["r"].Value, this.book.app.ReferenceStyle == XlReferenceStyle.xlR1C1, 1, 1);
                return (double)range.CellsOf().Select(c => c.Value).Select(v => v.IsBlank || v.IsError ? 0 : RangeClass.TextOf(v).Length).DefaultIfEmpty(0).Max();
            }
            // A plain reference such as "A1" gives ClosedXML's value here, whereas Excel's
            // Evaluate returns a Range object for a reference.
            return RangeClass.FromCellValue(this.ws.Evaluate(text), true);
        }

        /// <summary>Makes the sheet (and its book) active; raises SheetDeactivate and SheetActivate.</summary>
        public void Activate()
        {
            this.book.app.Activate(this.book);
            this.book.ActivateSheet(this);
        }

        /// <summary>The next sheet in tab order, null after the last.</summary>
        public object Next
        {
            get { return this.book.Ordered().SkipWhile(s => s != this).Skip(1).FirstOrDefault(); }
        }

        /// <summary>Copies the sheet after After in its book, named "Name (2)" (or the next free number); the copy becomes
        /// active.</summary>
        public void Copy(object Before = null, object After = null)
        {
            string name = null;
            for (int n = 2; name == null || this.book.sheets.Any(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); n++)
                name = string.Format("{0} ({1})", this.Name.Length > 25 ? this.Name.Substring(0, 25) : this.Name, n);
            IXLWorksheet ws = this.ws.CopyTo(name);
            // Before is ignored and the copy is placed only after After; Excel honours Before and
            // copies to a new workbook when neither is given.
            ws.Position = ((WorksheetClass)After).Index + 1;
            WorksheetClass copy = new WorksheetClass(this.book, ws);
            this.book.sheets.Add(copy);
            this.book.Touch();
            copy.Activate();
        }

        /// <summary>Removes the sheet; the next sheet (or the one before) becomes active in its place.</summary>
        public void Delete()
        {
            List<WorksheetClass> visible = this.book.Ordered().Where(s => s.Visible == XlSheetVisibility.xlSheetVisible).ToList();
            if (visible.Count == 1 && visible[0] == this)
                throw new COMException("A workbook must contain at least one visible worksheet.", RangeClass.E_FAIL);
            if (this.book.activeSheet == this)
                this.book.ActivateSheet(visible.SkipWhile(s => s != this).Skip(1).FirstOrDefault() ?? visible.Last(s => s != this));
            this.book.sheets.Remove(this);
            this.ws.Delete();
            this.book.Touch();
        }

        /// <summary>Parses a reference, optionally prefixed with a sheet ("Sheet!", "'My Sheet'!", "[Book.xlsx]Sheet!") and
        /// made of several comma separated areas, in A1 or R1C1 style (relative R1C1 against baseRow, baseColumn).</summary>
        internal RangeClass ParseRange(string text, bool r1c1, int baseRow, int baseColumn)
        {
            WorksheetClass sheet = this;
            List<RangeClass.Rect> rects = new List<RangeClass.Rect>();
            foreach (string part in text.Split(','))
            {
                string address = part.Trim();
                int bang = address.LastIndexOf('!');
                if (bang >= 0)
                {
                    sheet = this.SheetOf(address.Substring(0, bang));
                    address = address.Substring(bang + 1);
                }
                string[] ends = address.Split(':');
                if (ends.Length > 2)
                    throw new COMException("Invalid reference: " + text, RangeClass.E_FAIL);
                RangeClass.Rect a = ParseEnd(ends[0], r1c1, baseRow, baseColumn);
                RangeClass.Rect b = ends.Length == 2 ? ParseEnd(ends[1], r1c1, baseRow, baseColumn) : a;
                rects.Add(new RangeClass.Rect(Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2)));
            }
            return new RangeClass(sheet, rects);
        }

        /// <summary>The sheet a reference prefix names: "Sheet", "'My Sheet'", "[Book.xlsx]Sheet" or "'[My Book.xlsx]My Sheet'".</summary>
        internal WorksheetClass SheetOf(string prefix)
        {
            if (prefix.StartsWith("'") && prefix.EndsWith("'"))
                prefix = prefix.Substring(1, prefix.Length - 2).Replace("''", "'");
            WorkbookClass book = this.book;
            if (prefix.StartsWith("["))
            {
                int close = prefix.IndexOf(']');
                book = (WorkbookClass)this.book.app.Workbooks[prefix.Substring(1, close - 1)];
                prefix = prefix.Substring(close + 1);
            }
            return (WorksheetClass)book.Worksheets[prefix];
        }

        private static readonly Regex A1End = new Regex(@"^(?:\$?(?<c>[A-Za-z]{1,3}))?(?:\$?(?<r>\d+))?$");
        private static readonly Regex R1C1End = new Regex(@"^(?:(?<R>R)(?:\[(?<rr>-?\d+)\]|(?<r>\d+))?)?(?:(?<C>C)(?:\[(?<cc>-?\d+)\]|(?<c>\d+))?)?$", RegexOptions.IgnoreCase);

        /// <summary>One end of a reference: a cell, a whole column ("C", "C3") or a whole row ("5", "R5").</summary>
        private static RangeClass.Rect ParseEnd(string end, bool r1c1, int baseRow, int baseColumn)
        {
            int row = 0, column = 0;
            bool hasRow, hasColumn;
            if (r1c1)
            {
                Match m = R1C1End.Match(end);
                hasRow = m.Groups["R"].Success;
                hasColumn = m.Groups["C"].Success;
                if (!m.Success || end.Length == 0)
                    throw new COMException("Invalid reference: " + end, RangeClass.E_FAIL);
                row = m.Groups["r"].Success ? int.Parse(m.Groups["r"].Value) : baseRow + (m.Groups["rr"].Success ? int.Parse(m.Groups["rr"].Value) : 0);
                column = m.Groups["c"].Success ? int.Parse(m.Groups["c"].Value) : baseColumn + (m.Groups["cc"].Success ? int.Parse(m.Groups["cc"].Value) : 0);
            }
            else
            {
                Match m = A1End.Match(end);
                hasRow = m.Groups["r"].Success;
                hasColumn = m.Groups["c"].Success;
                if (!m.Success || end.Length == 0)
                    throw new COMException("Invalid reference: " + end, RangeClass.E_FAIL);
                if (hasRow)
                    row = int.Parse(m.Groups["r"].Value);
                if (hasColumn)
                    column = XLHelper.GetColumnNumberFromLetter(m.Groups["c"].Value);
            }
            RangeClass.Rect rect = new RangeClass.Rect(hasRow ? row : 1, hasColumn ? column : 1, hasRow ? row : XLHelper.MaxRowNumber, hasColumn ? column : XLHelper.MaxColumnNumber);
            if (!rect.IsValid)
                throw new COMException("Invalid reference: " + end, RangeClass.E_FAIL);
            return rect;
        }
    }

    public class NamesClass : Names
    {
        private readonly WorksheetClass sheet;

        internal NamesClass(WorksheetClass sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>"_FilterDatabase", the sheet's autofilter range; throws when the sheet has none.</summary>
        public Name Item(object Index = null, object IndexLocal = null, object RefersTo = null)
        {
            // Any other name, even one defined in the book, throws here, unlike Excel, which
            // returns every defined name.
            if (!string.Equals(Index as string, "_FilterDatabase", StringComparison.OrdinalIgnoreCase) || !this.sheet.ws.AutoFilter.IsEnabled)
                throw new COMException("The name does not exist.", RangeClass.E_FAIL);
            return new NameClass(new RangeClass(this.sheet, new[] { RangeClass.Rect.Of(this.sheet.ws.AutoFilter.Range) }));
        }
    }

    public class NameClass : Name
    {
        internal NameClass(RangeClass range)
        {
            this.RefersToRange = range;
        }

        public Range RefersToRange { get; private set; }
    }

    public class SortClass
    {
        public SortFieldsClass SortFields { get { return new SortFieldsClass(); } }
    }

    /// <summary>The sort fields Excel keeps from the last sort dialog; Range.Sort here keeps none, so there is nothing to clear.</summary>
    public class SortFieldsClass
    {
        public void Clear()
        {
        }
    }

    public class ListObjectsClass
    {
        internal ListObjectsClass(int count)
        {
            this.Count = count;
        }

        public int Count { get; private set; }
    }

    /// <summary>An Excel table (ClosedXML IXLTable).</summary>
    public class ListObjectClass
    {
        internal readonly WorksheetClass sheet;
        internal readonly IXLTable table;

        internal ListObjectClass(WorksheetClass sheet, IXLTable table)
        {
            this.sheet = sheet;
            this.table = table;
        }

        public Range Range { get { return this.Wrap(this.table); } }
        public Range DataBodyRange { get { return this.Wrap(this.table.DataRange); } }
        public Range HeaderRowRange { get { return this.table.ShowHeaderRow ? this.Wrap(this.table.HeadersRow()) : null; } }
        public Range TotalsRowRange { get { return this.table.ShowTotalsRow ? this.Wrap(this.table.TotalsRow()) : null; } }
        public Range InsertRowRange { get { return null; } }
        public ListRowsClass ListRows { get { return new ListRowsClass(this); } }
        public ListColumnsClass ListColumns { get { return new ListColumnsClass(this.table.Fields.Count()); } }
        public AutoFilterClass AutoFilter { get { return new AutoFilterClass(this.table.AutoFilter.IsEnabled && this.table.AutoFilter.HiddenRows.Any()); } }
        public string SharePointURL { get { return string.Empty; } }
        public bool ShowAutoFilter { get { return this.table.ShowAutoFilter; } }

        /// <summary>True when the active cell is inside the table.</summary>
        public bool Active
        {
            get { return this.sheet.book.app.ActiveSheet == this.sheet && RangeClass.Rect.Of(this.table).Contains(this.sheet.activeCell.Row, this.sheet.activeCell.Column); }
        }

        public void Resize(Range Range)
        {
            RangeClass.Rect r = ((RangeClass)Range).Rects().First();
            this.table.Resize(this.sheet.ws.Range(r.R1, r.C1, r.R2, r.C2));
            this.sheet.book.Touch();
        }

        internal RangeClass Wrap(IXLRangeBase range)
        {
            return new RangeClass(this.sheet, new[] { RangeClass.Rect.Of(range) });
        }
    }

    public class ListRowsClass
    {
        private readonly ListObjectClass list;

        internal ListRowsClass(ListObjectClass list)
        {
            this.list = list;
        }

        public int Count { get { return this.list.table.DataRange.RowCount(); } }

        /// <summary>Appends a row to the table body (the table grows by one row) and returns it.</summary>
        public ListRowClass Add(object Position = null)
        {
            // Position is ignored and the row is always appended, while Excel inserts the new row
            // at Position when it is given.
            IXLRangeRow last = this.list.table.DataRange.LastRow();
            this.list.table.DataRange.InsertRowsBelow(1);
            this.list.sheet.book.Touch();
            return new ListRowClass(this.list.Wrap(last.RowBelow()));
        }
    }

    public class ListRowClass
    {
        internal ListRowClass(RangeClass range)
        {
            this.Range = range;
        }

        public Range Range { get; private set; }
    }

    public class ListColumnsClass
    {
        internal ListColumnsClass(int count)
        {
            this.Count = count;
        }

        public int Count { get; private set; }
    }

    public class AutoFilterClass
    {
        internal AutoFilterClass(bool filterMode)
        {
            this.FilterMode = filterMode;
        }

        public bool FilterMode { get; private set; }
    }
}
