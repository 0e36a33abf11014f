// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel / Office core), written over ClosedXML:
// Range - its geometry (areas held as live ClosedXML ranges, which follow inserted and deleted columns and rows),
// addresses, values and formulas.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public partial class RangeClass : Range
    {
        internal const int E_FAIL = unchecked((int)0x800A03EC);
        internal const int DISP_E_BADINDEX = unchecked((int)0x8002000B);
        private const int ErrorBase = unchecked((int)0x800A0000);

        /// <summary>What Count, the single index and enumeration mean: cells, rows or columns.</summary>
        internal enum Mode { Cells, Rows, Columns }

        internal readonly WorksheetClass sheet;
        private readonly List<IXLRange> areas;
        private readonly Mode mode;

        internal RangeClass(WorksheetClass sheet, IEnumerable<Rect> rects, Mode mode = Mode.Cells)
        {
            this.sheet = sheet;
            this.areas = rects.Select(r => sheet.ws.Range(r.R1, r.C1, r.R2, r.C2)).ToList();
            this.mode = mode;
        }

        #region Rectangles
        /// <summary>A rectangle of cells, 1-based and inclusive.</summary>
        internal struct Rect
        {
            public readonly int R1, C1, R2, C2;

            public Rect(int r1, int c1, int r2, int c2)
            {
                this.R1 = r1;
                this.C1 = c1;
                this.R2 = r2;
                this.C2 = c2;
            }

            public static Rect Sheet { get { return new Rect(1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber); } }
            public int Height { get { return this.R2 - this.R1 + 1; } }
            public int Width { get { return this.C2 - this.C1 + 1; } }
            public bool IsEmpty { get { return this.R1 > this.R2 || this.C1 > this.C2; } }
            public bool IsValid { get { return !this.IsEmpty && this.R1 >= 1 && this.C1 >= 1 && this.R2 <= XLHelper.MaxRowNumber && this.C2 <= XLHelper.MaxColumnNumber; } }
            public bool AllRows { get { return this.R1 == 1 && this.R2 == XLHelper.MaxRowNumber; } }
            public bool AllColumns { get { return this.C1 == 1 && this.C2 == XLHelper.MaxColumnNumber; } }

            public static Rect Of(IXLRangeBase range)
            {
                IXLRangeAddress a = range.RangeAddress;
                return new Rect(a.FirstAddress.RowNumber, a.FirstAddress.ColumnNumber, a.LastAddress.RowNumber, a.LastAddress.ColumnNumber);
            }

            public Rect Intersect(Rect b)
            {
                return new Rect(Math.Max(this.R1, b.R1), Math.Max(this.C1, b.C1), Math.Min(this.R2, b.R2), Math.Min(this.C2, b.C2));
            }

            public bool Contains(int row, int column)
            {
                return row >= this.R1 && row <= this.R2 && column >= this.C1 && column <= this.C2;
            }

            public Rect Offset(int rows, int columns)
            {
                return new Rect(this.R1 + rows, this.C1 + columns, this.R2 + rows, this.C2 + columns);
            }
        }

        internal IEnumerable<Rect> Rects()
        {
            return this.areas.Select(a => Rect.Of(a));
        }

        private Rect First { get { return Rect.Of(this.areas[0]); } }

        /// <summary>Joins rectangles that touch into one where they make a rectangle, keeping the order of the rest.</summary>
        internal static List<Rect> Merge(IEnumerable<Rect> rects)
        {
            List<Rect> list = rects.Distinct().ToList();
            for (bool merged = true; merged;)
            {
                merged = false;
                for (int i = 0; i < list.Count && !merged; i++)
                    for (int j = 0; j < list.Count && !merged; j++)
                    {
                        Rect a = list[i], b = list[j];
                        if (i != j && ((a.C1 == b.C1 && a.C2 == b.C2 && a.R2 + 1 == b.R1) || (a.R1 == b.R1 && a.R2 == b.R2 && a.C2 + 1 == b.C1)))
                        {
                            list[i] = new Rect(a.R1, a.C1, b.R2, b.C2);
                            list.RemoveAt(j);
                            merged = true;
                        }
                    }
            }
            return list;
        }

        /// <summary>Cells in row order into rectangles: runs along each row, stacked where runs of rows match.</summary>
        internal static List<Rect> Group(IEnumerable<IXLCell> cells)
        {
            List<Rect> done = new List<Rect>();
            Dictionary<long, Rect> open = new Dictionary<long, Rect>();
            foreach (IGrouping<int, IXLCell> row in cells.GroupBy(c => c.Address.RowNumber).OrderBy(g => g.Key))
            {
                Dictionary<long, Rect> next = new Dictionary<long, Rect>();
                int[] columns = row.Select(c => c.Address.ColumnNumber).Distinct().OrderBy(c => c).ToArray();
                for (int i = 0; i < columns.Length;)
                {
                    int j = i;
                    while (j + 1 < columns.Length && columns[j + 1] == columns[j] + 1)
                        j++;
                    long key = ((long)columns[i] << 20) + columns[j];
                    Rect rect;
                    if (open.TryGetValue(key, out rect) && rect.R2 == row.Key - 1 && open.Remove(key))
                        next[key] = new Rect(rect.R1, rect.C1, row.Key, rect.C2);
                    else
                        next[key] = new Rect(row.Key, columns[i], row.Key, columns[j]);
                    i = j + 1;
                }
                done.AddRange(open.Values);
                open = next;
            }
            done.AddRange(open.Values);
            return done.OrderBy(r => r.R1).ThenBy(r => r.C1).ToList();
        }

        internal static void SameSheet(RangeClass a, RangeClass b)
        {
            if (a.sheet != b.sheet)
                throw new COMException("The ranges are on different sheets.", E_FAIL);
        }

        internal static bool Missing(object value)
        {
            return value == null || value is System.Reflection.Missing;
        }

        private static int Int(object value, int ifMissing)
        {
            return Missing(value) ? ifMissing : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        private RangeClass Make(Rect rect, Mode mode = Mode.Cells)
        {
            if (!rect.IsValid)
                throw new COMException("The reference lies outside the worksheet.", E_FAIL);
            return new RangeClass(this.sheet, new[] { rect }, mode);
        }

        /// <summary>The cells of all areas, row by row, cut to the used part of the sheet (outside it every cell is empty).</summary>
        internal IEnumerable<IXLCell> CellsOf(bool usedOnly = true)
        {
            IXLRange used = this.sheet.ws.RangeUsed(XLCellsUsedOptions.All);
            foreach (Rect area in this.Rects())
            {
                Rect r = usedOnly ? (used == null ? new Rect(1, 1, 0, 0) : area.Intersect(Rect.Of(used))) : area;
                for (int row = r.R1; row <= r.R2; row++)
                    for (int column = r.C1; column <= r.C2; column++)
                        yield return this.sheet.ws.Cell(row, column);
            }
        }
        #endregion

        #region Navigation and geometry
        public Worksheet Worksheet { get { return this.sheet; } }
        public Range Cells { get { return new RangeClass(this.sheet, this.Rects()); } }
        public Range Rows { get { return new RangeClass(this.sheet, this.Rects(), Mode.Rows); } }
        public Range Columns { get { return new RangeClass(this.sheet, this.Rects(), Mode.Columns); } }
        public Range EntireRow { get { return new RangeClass(this.sheet, Merge(this.Rects().Select(r => new Rect(r.R1, 1, r.R2, XLHelper.MaxColumnNumber)))); } }
        public Range EntireColumn { get { return new RangeClass(this.sheet, Merge(this.Rects().Select(r => new Rect(1, r.C1, XLHelper.MaxRowNumber, r.C2)))); } }
        public Areas Areas { get { return new AreasClass(this.Rects().Select(r => this.Make(r)).ToList()); } }
        public int Row { get { return this.First.R1; } }
        public int Column { get { return this.First.C1; } }

        /// <summary>Cells: every cell of every area. Rows or Columns: those of the first area only, as in Excel.</summary>
        public int Count
        {
            get
            {
                return this.mode == Mode.Rows ? this.First.Height
                    : this.mode == Mode.Columns ? this.First.Width
                    : (int)this.Rects().Sum(r => (long)r.Height * r.Width);
            }
        }

        /// <summary>Excel's default member: [row, column] relative to the top-left cell (also outside the range); a single
        /// index counts cells row by row, or rows (columns) of a Rows (Columns) range.</summary>
        object Range.this[object RowIndex, object ColumnIndex]
        {
            get
            {
                Rect a = this.First;
                int index = Int(RowIndex, 1);
                if (!Missing(ColumnIndex))
                    return this.Make(new Rect(a.R1 + index - 1, a.C1 + Int(ColumnIndex, 1) - 1, a.R1 + index - 1, a.C1 + Int(ColumnIndex, 1) - 1));
                if (this.mode == Mode.Rows)
                    return this.Make(new Rect(a.R1 + index - 1, a.C1, a.R1 + index - 1, a.C2), Mode.Rows);
                if (this.mode == Mode.Columns)
                    return this.Make(new Rect(a.R1, a.C1 + index - 1, a.R2, a.C1 + index - 1), Mode.Columns);
                int row = a.R1 + (index - 1) / a.Width, column = a.C1 + (index - 1) % a.Width;
                return this.Make(new Rect(row, column, row, column));
            }
        }

        public Range get_Offset(object RowOffset = null, object ColumnOffset = null)
        {
            int rows = Int(RowOffset, 0), columns = Int(ColumnOffset, 0);
            List<Rect> rects = this.Rects().Select(r => r.Offset(rows, columns)).ToList();
            if (rects.Any(r => !r.IsValid))
                throw new COMException("The offset lies outside the worksheet.", E_FAIL);
            return new RangeClass(this.sheet, rects);
        }

        public Range get_Resize(object RowSize = null, object ColumnSize = null)
        {
            Rect a = this.First;
            if (Int(RowSize, a.Height) < 1 || Int(ColumnSize, a.Width) < 1)
                throw new COMException("Application-defined or object-defined error", E_FAIL);
            return this.Make(new Rect(a.R1, a.C1, a.R1 + Int(RowSize, a.Height) - 1, a.C1 + Int(ColumnSize, a.Width) - 1));
        }

        /// <summary>The block of filled cells around the first cell, up to empty rows and columns (diagonal neighbours count).</summary>
        public Range CurrentRegion
        {
            get
            {
                int r1 = this.Row, c1 = this.Column, r2 = r1, c2 = c1;
                for (bool grown = true; grown;)
                {
                    grown = false;
                    for (; r2 < XLHelper.MaxRowNumber && this.AnyFilled(r2 + 1, r2 + 1, c1 - 1, c2 + 1); r2++) grown = true;
                    for (; r1 > 1 && this.AnyFilled(r1 - 1, r1 - 1, c1 - 1, c2 + 1); r1--) grown = true;
                    for (; c2 < XLHelper.MaxColumnNumber && this.AnyFilled(r1 - 1, r2 + 1, c2 + 1, c2 + 1); c2++) grown = true;
                    for (; c1 > 1 && this.AnyFilled(r1 - 1, r2 + 1, c1 - 1, c1 - 1); c1--) grown = true;
                }
                return this.Make(new Rect(r1, c1, r2, c2));
            }
        }

        private bool AnyFilled(int r1, int r2, int c1, int c2)
        {
            for (int row = Math.Max(r1, 1); row <= Math.Min(r2, XLHelper.MaxRowNumber); row++)
                for (int column = Math.Max(c1, 1); column <= Math.Min(c2, XLHelper.MaxColumnNumber); column++)
                    if (!IsBlank(this.sheet.ws.Cell(row, column)))
                        return true;
            return false;
        }
        #endregion

        #region Address
        /// <summary>Address, reached by name with five arguments: "$A$1:$B$2", "R2C9:R50C9", "RC[-1]" (relative to
        /// RelativeTo), whole columns "$C:$C" / rows "$2:$2", areas joined by commas; External prefixes "[Book]Sheet!".</summary>
        [IndexerName("Address")]
        public string this[object RowAbsolute = null, object ColumnAbsolute = null, object ReferenceStyle = null, object External = null, object RelativeTo = null]
        {
            get
            {
                return this.AddressOf(Missing(RowAbsolute) || (bool)RowAbsolute, Missing(ColumnAbsolute) || (bool)ColumnAbsolute,
                    (XlReferenceStyle)Int(ReferenceStyle, (int)XlReferenceStyle.xlA1), !Missing(External) && (bool)External, RelativeTo as RangeClass);
            }
        }

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            return this[RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo];
        }

        /// <summary>
        /// Returns the same text as Address in this stub, whereas Excel's AddressLocal writes R1C1
        /// references with the row and column letters of the user's language.
        /// </summary>
        public string get_AddressLocal(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            return this[RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo];
        }

        internal string AddressOf(bool rowAbsolute, bool columnAbsolute, XlReferenceStyle style, bool external, RangeClass relativeTo)
        {
            int baseRow = relativeTo == null ? 1 : relativeTo.Row, baseColumn = relativeTo == null ? 1 : relativeTo.Column;
            bool r1c1 = style == XlReferenceStyle.xlR1C1;
            string text = string.Join(",", this.Rects().Select(r =>
            {
                string first, last;
                if (r.AllRows && !r.AllColumns)
                {
                    first = ColumnText(r.C1, columnAbsolute, r1c1, baseColumn);
                    last = ColumnText(r.C2, columnAbsolute, r1c1, baseColumn);
                }
                else if (r.AllColumns && !r.AllRows)
                {
                    first = RowText(r.R1, rowAbsolute, r1c1, baseRow);
                    last = RowText(r.R2, rowAbsolute, r1c1, baseRow);
                }
                else
                {
                    first = r1c1 ? RowText(r.R1, rowAbsolute, true, baseRow) + ColumnText(r.C1, columnAbsolute, true, baseColumn) : ColumnText(r.C1, columnAbsolute, false, 0) + RowText(r.R1, rowAbsolute, false, 0);
                    last = r1c1 ? RowText(r.R2, rowAbsolute, true, baseRow) + ColumnText(r.C2, columnAbsolute, true, baseColumn) : ColumnText(r.C2, columnAbsolute, false, 0) + RowText(r.R2, rowAbsolute, false, 0);
                }
                return first == last && !(r.AllRows ^ r.AllColumns) ? first : first + ":" + last;
            }));
            if (!external)
                return text;
            string prefix = "[" + this.sheet.book.Name + "]" + this.sheet.Name;
            bool quote = prefix.Any(ch => !char.IsLetterOrDigit(ch) && ch != '_' && ch != '.' && ch != '[' && ch != ']');
            return (quote ? "'" + prefix.Replace("'", "''") + "'" : prefix) + "!" + text;
        }

        private static string RowText(int row, bool absolute, bool r1c1, int baseRow)
        {
            if (!r1c1)
                return (absolute ? "$" : "") + row;
            return absolute ? "R" + row : row == baseRow ? "R" : "R[" + (row - baseRow) + "]";
        }

        private static string ColumnText(int column, bool absolute, bool r1c1, int baseColumn)
        {
            if (!r1c1)
                return (absolute ? "$" : "") + XLHelper.GetColumnLetterFromNumber(column);
            return absolute ? "C" + column : column == baseColumn ? "C" : "C[" + (column - baseColumn) + "]";
        }
        #endregion

        #region Values
        /// <summary>A cell value as Excel gives it: null, double (Value2 also for dates), string, bool or an Int32 error code.</summary>
        internal static object FromCellValue(XLCellValue v, bool value2)
        {
            switch (v.Type)
            {
                case XLDataType.Blank: return null;
                case XLDataType.Boolean: return v.GetBoolean();
                case XLDataType.Number: return v.GetNumber();
                case XLDataType.Text: return v.GetText();
                case XLDataType.Error: return ErrorBase + ErrorNumber(v.GetError());
                case XLDataType.DateTime: return value2 ? (object)v.GetUnifiedNumber() : v.GetDateTime();
                default: return v.GetUnifiedNumber();
            }
        }

        private static int ErrorNumber(XLError error)
        {
            switch (error)
            {
                case XLError.NullValue: return 2000;
                case XLError.DivisionByZero: return 2007;
                case XLError.IncompatibleValue: return 2015;
                case XLError.CellReference: return 2023;
                case XLError.NameNotRecognized: return 2029;
                case XLError.NumberInvalid: return 2036;
                default: return 2042;
            }
        }

        private static readonly string[] ErrorTexts = { "#NULL!", "#DIV/0!", "#VALUE!", "#REF!", "#NAME?", "#NUM!", "#N/A" };
        private static readonly XLError[] Errors = { XLError.NullValue, XLError.DivisionByZero, XLError.IncompatibleValue, XLError.CellReference, XLError.NameNotRecognized, XLError.NumberInvalid, XLError.NoValueAvailable };

        internal static string ErrorText(XLError error)
        {
            return ErrorTexts[Array.IndexOf(Errors, error)];
        }

        /// <summary>The text a value shows in the formula bar (numbers in the current culture).</summary>
        internal static string TextOf(XLCellValue v)
        {
            switch (v.Type)
            {
                case XLDataType.Blank: return string.Empty;
                case XLDataType.Boolean: return v.GetBoolean() ? "TRUE" : "FALSE";
                case XLDataType.Text: return v.GetText();
                case XLDataType.Error: return ErrorText(v.GetError());
                default: return v.GetUnifiedNumber().ToString(CultureInfo.CurrentCulture);
            }
        }

        internal static bool IsBlank(IXLCell cell)
        {
            return !cell.HasFormula && cell.Value.IsBlank;
        }

        /// <summary>Writes a value as Excel's Value does: "" or null empties the cell, a string is typed input ("'" marks
        /// text and is dropped, "=" starts a formula, numbers, TRUE/FALSE and error texts are parsed), numbers and bools as such.</summary>
        internal static void Put(IXLCell cell, object value)
        {
            string text = value as string;
            if (value == null || text == string.Empty)
                cell.Value = Blank.Value;
            else if (text != null)
            {
                double number;
                int error = Array.IndexOf(ErrorTexts, text.ToUpperInvariant());
                if (text.StartsWith("="))
                    cell.FormulaA1 = text.Substring(1);
                else if (text.StartsWith("'"))
                    cell.Value = text;
                else if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number) && !double.IsNaN(number) && !double.IsInfinity(number))
                    cell.Value = number;
                else if (string.Equals(text, "TRUE", StringComparison.OrdinalIgnoreCase) || string.Equals(text, "FALSE", StringComparison.OrdinalIgnoreCase))
                    cell.Value = string.Equals(text, "TRUE", StringComparison.OrdinalIgnoreCase);
                else if (error >= 0)
                    cell.Value = Errors[error];
                else
                    cell.Value = text;
            }
            else if (value is bool)
                cell.Value = (bool)value;
            else if (value is DateTime)
                cell.Value = (DateTime)value;
            else if (value is IConvertible && ((IConvertible)value).GetTypeCode() >= TypeCode.SByte && ((IConvertible)value).GetTypeCode() <= TypeCode.Decimal)
                cell.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            else
                Put(cell, value.ToString());
        }

        /// <summary>One cell: its value. More cells: an object[,] with lower bounds 1, 1 for the first area.</summary>
        private object Read(Func<IXLCell, object> read)
        {
            Rect a = this.First;
            if (a.Height == 1 && a.Width == 1)
                return read(this.sheet.ws.Cell(a.R1, a.C1));
            object[,] result = (object[,])Array.CreateInstance(typeof(object), new[] { a.Height, a.Width }, new[] { 1, 1 });
            for (int row = 0; row < a.Height; row++)
                for (int column = 0; column < a.Width; column++)
                    result[row + 1, column + 1] = read(this.sheet.ws.Cell(a.R1 + row, a.C1 + column));
            return result;
        }

        /// <summary>A scalar goes to every cell of every area; a two-dimensional array of the area's size (any lower bounds)
        /// element by element from each area's top-left.</summary>
        private void Write(object value)
        {
            Array array = value as Array;
            foreach (Rect a in this.Rects())
                for (int row = 0; row < a.Height; row++)
                    for (int column = 0; column < a.Width; column++)
                        Put(this.sheet.ws.Cell(a.R1 + row, a.C1 + column),
                            array == null ? value : array.GetValue(array.GetLowerBound(0) + row, array.GetLowerBound(1) + column));
            this.sheet.book.Touch();
        }

        public object Value2
        {
            get { return this.Read(c => FromCellValue(c.Value, true)); }
            set { this.Write(value); }
        }

        public object Value
        {
            get { return this.Read(c => FromCellValue(c.Value, false)); }
            set { this.Write(value); }
        }

        /// <summary>
        /// RangeValueDataType is ignored in this stub and the value is written as by Value, whereas
        /// Excel uses this argument to choose the data format of the value, such as an XML
        /// spreadsheet.
        /// </summary>
        public void set_Value(object RangeValueDataType, object value)
        {
            this.Value = value;
        }

        /// <summary>
        /// Reads only the top-left cell here, whereas Excel's Text for a range of several cells
        /// gives null when their displayed texts differ.
        /// </summary>
        public object Text
        {
            get { return this.sheet.ws.Cell(this.Row, this.Column).GetFormattedString(); }
        }

        /// <summary>A formula's text ("=..."), else the constant as typed, "" for an empty cell. Setting a text starting with
        /// "=" enters the formula in every cell (relative references per cell), anything else is a value.</summary>
        public object FormulaR1C1
        {
            get { return this.Read(c => c.HasFormula ? "=" + c.FormulaR1C1 : TextOf(c.Value)); }
            set { this.SetFormula(value, true); }
        }

        public object Formula
        {
            get { return this.Read(c => c.HasFormula ? "=" + c.FormulaA1 : TextOf(c.Value)); }
            set { this.SetFormula(value, false); }
        }

        public object HasFormula
        {
            get { return Tri(this.CellsOf(false).Select(c => c.HasFormula)); }
        }

        /// <summary>true or false when all agree, null when mixed (Excel's Null).</summary>
        private static object Tri(IEnumerable<bool> values)
        {
            List<bool> distinct = values.Distinct().Take(2).ToList();
            return distinct.Count == 1 ? (object)distinct[0] : distinct.Count == 0 ? (object)false : null;
        }
        #endregion

        #region Formatting and structure
        /// <summary>The style of an area, set on whole columns or rows when the area is made of them.</summary>
        internal IXLStyle StyleOf(Rect r)
        {
            if (r.AllRows)
                return this.sheet.ws.Columns(r.C1, r.C2).Style;
            if (r.AllColumns)
                return this.sheet.ws.Rows(r.R1, r.R2).Style;
            return this.sheet.ws.Range(r.R1, r.C1, r.R2, r.C2).Style;
        }

        /// <summary>
        /// Can only be set in this stub, whereas Excel's NumberFormat can also be read, giving the
        /// format code of the cells, or null when the cells' formats differ.
        /// </summary>
        public object NumberFormat
        {
            set
            {
                string format = Convert.ToString(value, CultureInfo.InvariantCulture);
                foreach (Rect r in this.Rects())
                {
                    if (format.Length == 0 || format == "General")
                        this.StyleOf(r).NumberFormat.NumberFormatId = 0;
                    else
                        this.StyleOf(r).NumberFormat.Format = format;
                }
                this.sheet.book.Touch();
            }
        }

        /// <summary>
        /// Can only be set in this stub, whereas Excel's ColumnWidth can also be read, giving the
        /// width, or null when the columns' widths differ.
        /// </summary>
        public object ColumnWidth
        {
            set
            {
                foreach (Rect r in this.Rects())
                    this.sheet.ws.Columns(r.C1, r.C2).Width = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                this.sheet.book.Touch();
            }
        }

        /// <summary>Of whole rows (or of whole columns): true or false, null when mixed.</summary>
        public object Hidden
        {
            get
            {
                if (this.Rects().All(r => r.AllRows))
                    return Tri(this.Rects().SelectMany(r => Enumerable.Range(r.C1, r.Width)).Select(c => this.sheet.ws.Column(c).IsHidden));
                return Tri(this.WholeRows().SelectMany(r => Enumerable.Range(r.R1, r.Height)).Select(r => this.sheet.ws.Row(r).IsHidden));
            }
            set
            {
                bool hide = Convert.ToBoolean(value);
                if (this.Rects().All(r => r.AllRows))
                    foreach (Rect r in this.Rects())
                    {
                        if (hide) this.sheet.ws.Columns(r.C1, r.C2).Hide(); else this.sheet.ws.Columns(r.C1, r.C2).Unhide();
                    }
                else
                    foreach (Rect r in this.WholeRows())
                    {
                        if (hide) this.sheet.ws.Rows(r.R1, r.R2).Hide(); else this.sheet.ws.Rows(r.R1, r.R2).Unhide();
                    }
                this.sheet.book.Touch();
            }
        }

        private IEnumerable<Rect> WholeRows()
        {
            if (this.mode != Mode.Rows && !this.Rects().All(r => r.AllColumns))
                throw new COMException("Hidden applies to whole rows or columns only.", E_FAIL);
            return this.Rects();
        }

        /// <summary>true when every cell lies in a merged block, false when none does, null when mixed.</summary>
        public object MergeCells
        {
            get
            {
                List<Rect> merged = this.sheet.ws.MergedRanges.Select(m => Rect.Of(m)).ToList();
                List<Rect> areas = this.Rects().ToList();
                long cells = areas.Sum(a => (long)a.Height * a.Width);
                long inside = areas.Sum(a => merged.Select(m => m.Intersect(a)).Where(x => !x.IsEmpty).Sum(x => (long)x.Height * x.Width));
                return inside == 0 ? (object)false : inside == cells ? (object)true : null;
            }
            set
            {
                foreach (IXLRange area in this.areas)
                {
                    if (Convert.ToBoolean(value)) area.Merge(); else area.Unmerge();
                }
                this.sheet.book.Touch();
            }
        }

        /// <summary>Excel's outline level (1 = not grouped) of the rows (of the columns for a Columns range), null when mixed.</summary>
        public object OutlineLevel
        {
            get
            {
                IEnumerable<int> levels = this.mode == Mode.Columns
                    ? this.Rects().SelectMany(r => Enumerable.Range(r.C1, r.Width)).Select(c => this.sheet.ws.Column(c).OutlineLevel)
                    : this.Rects().SelectMany(r => Enumerable.Range(r.R1, r.Height)).Select(r => this.sheet.ws.Row(r).OutlineLevel);
                List<int> distinct = levels.Distinct().Take(2).ToList();
                return distinct.Count == 1 ? (object)(double)(distinct[0] + 1) : null;
            }
        }

        public Interior Interior { get { return new InteriorClass(this); } }

        public Comment Comment
        {
            get
            {
                IXLCell cell = this.sheet.ws.Cell(this.Row, this.Column);
                // The returned object carries nothing of the note in this stub, whereas Excel's
                // Comment exposes the note's text and author.
                return cell.HasComment ? new CommentClass() : null;
            }
        }

        /// <summary>
        /// Always null in this stub, whereas Excel raises an error when the range is not part of a
        /// query table.
        /// </summary>
        public QueryTable QueryTable { get { return null; } }
        /// <summary>
        /// Always null in this stub, whereas Excel raises an error when the range is not inside a
        /// PivotTable.
        /// </summary>
        public PivotTable PivotTable { get { return null; } }

        /// <summary>The Excel table holding the first cell, or null.</summary>
        public ListObjectClass ListObject
        {
            get
            {
                IXLTable table = this.sheet.ws.Tables.FirstOrDefault(t => Rect.Of(t).Contains(this.Row, this.Column));
                return table == null ? null : new ListObjectClass(this.sheet, table);
            }
        }

        public int ListHeaderRows
        {
            get
            {
                ListObjectClass list = this.ListObject;
                return list != null && list.table.ShowHeaderRow && list.table.HeadersRow().RowNumber() == this.Row ? 1 : 0;
            }
        }

        public object AutoFit()
        {
            foreach (Rect r in this.Rects())
            {
                if (this.mode == Mode.Rows || r.AllColumns)
                    this.sheet.ws.Rows(r.R1, r.R2).AdjustToContents();
                else
                    this.sheet.ws.Columns(r.C1, r.C2).AdjustToContents();
            }
            return true;
        }
        #endregion
    }

    public class AreasClass : Areas
    {
        private readonly List<RangeClass> areas;

        internal AreasClass(List<RangeClass> areas)
        {
            this.areas = areas;
        }

        public int Count { get { return this.areas.Count; } }

        public Range this[int Index]
        {
            get
            {
                if (Index < 1 || Index > this.areas.Count)
                    throw new COMException("Subscript out of range", RangeClass.DISP_E_BADINDEX);
                return this.areas[Index - 1];
            }
        }
    }

    public class InteriorClass : Interior
    {
        private readonly RangeClass range;

        internal InteriorClass(RangeClass range)
        {
            this.range = range;
        }

        /// <summary>The fill colour as an OLE (BGR) number; 16777215 (white) when there is no fill. Setting it fills solid.</summary>
        public object Color
        {
            get
            {
                IXLFill fill = this.range.sheet.ws.Cell(this.range.Row, this.range.Column).Style.Fill;
                return fill.PatternType == XLFillPatternValues.None ? 16777215d : (double)System.Drawing.ColorTranslator.ToOle(fill.BackgroundColor.Color);
            }
            set
            {
                XLColor color = XLColor.FromColor(System.Drawing.ColorTranslator.FromOle(Convert.ToInt32(value, CultureInfo.InvariantCulture)));
                foreach (RangeClass.Rect r in this.range.Rects())
                    this.range.StyleOf(r).Fill.SetPatternType(XLFillPatternValues.Solid).Fill.SetBackgroundColor(color);
                this.range.sheet.book.Touch();
            }
        }
    }

    /// <summary>
    /// Has an empty body in this stub, whereas Excel's Comment has members that read and change the
    /// note.
    /// </summary>
    public class CommentClass : Comment { }

    public class WorksheetFunctionClass : WorksheetFunction
    {
        /// <summary>COUNTIF with a logical criterion: the logical cells equal to it.</summary>
        public double CountIf(Range Arg1, object Arg2)
        {
            // Takes only a logical criterion here, and the cast to bool throws for anything else,
            // whereas Excel's COUNTIF also takes numbers, text, wildcards and comparison strings
            // such as ">5".
            return ((RangeClass)Arg1).CellsOf().Count(c => c.Value.IsBoolean && c.Value.GetBoolean() == (bool)Arg2);
        }

        /// <summary>COUNT of Range arguments: the numbers among their cells.</summary>
        public double Count(params object[] Args)
        {
            // Accepts only Range arguments here, and the cast throws on anything else, whereas
            // Excel's COUNT also counts numbers given directly as arguments.
            return Args.Sum(a => ((RangeClass)a).CellsOf().Count(c => c.Value.IsUnifiedNumber));
        }
    }
}
