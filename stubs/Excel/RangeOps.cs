// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel / Office core), written over ClosedXML:
// Range operations - Find/Replace, SpecialCells, Sort in Excel's order, Insert/Delete, Copy/PasteSpecial, AutoFill,
// Clear, Select.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public partial class RangeClass
    {
        private ApplicationClass App { get { return this.sheet.book.app; } }

        #region Find and Replace
        /// <summary>Excel's wildcards: * any text, ? one character, ~ escapes them.</summary>
        internal static Regex Wildcard(string pattern, bool whole, bool matchCase)
        {
            StringBuilder sb = new StringBuilder(whole ? "^" : "");
            for (int i = 0; i < pattern.Length; i++)
            {
                char ch = pattern[i];
                if (ch == '~' && i + 1 < pattern.Length && "*?~".IndexOf(pattern[i + 1]) >= 0)
                    sb.Append(Regex.Escape(pattern[++i].ToString()));
                else
                    sb.Append(ch == '*' ? ".*" : ch == '?' ? "." : Regex.Escape(ch.ToString()));
            }
            sb.Append(whole ? "$" : "");
            return new Regex(sb.ToString(), RegexOptions.Singleline | RegexOptions.CultureInvariant | (matchCase ? RegexOptions.None : RegexOptions.IgnoreCase));
        }

        /// <summary>The text Find and Replace look at: the formula (or the constant as typed), or the shown value.</summary>
        private static string SearchText(IXLCell cell, XlFindLookIn lookIn)
        {
            if (lookIn == XlFindLookIn.xlValues)
                return cell.GetFormattedString();
            return cell.HasFormula ? "=" + cell.FormulaA1 : TextOf(cell.Value);
        }

        /// <summary>The next matching cell after After (the top-left cell when missing, so it comes last), wrapping around;
        /// xlPrevious searches backwards. LookIn, LookAt, SearchOrder and MatchCase are kept for the next Find, FindNext
        /// and Replace. With SearchFormat true and Application.FindFormat.MergeCells true, only merged cells match.</summary>
        public Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            XlSearchDirection SearchDirection = XlSearchDirection.xlNext, object MatchCase = null, object MatchByte = null, object SearchFormat = null)
        {
            ApplicationClass app = this.App;
            app.findWhat = What;
            app.findLookIn = (XlFindLookIn)Int(LookIn, (int)app.findLookIn);
            app.findLookAt = (XlLookAt)Int(LookAt, (int)app.findLookAt);
            app.findOrder = (XlSearchOrder)Int(SearchOrder, (int)app.findOrder);
            app.findMatchCase = Missing(MatchCase) ? app.findMatchCase : (bool)MatchCase;
            return this.FindFrom(After, SearchDirection, !Missing(SearchFormat) && (bool)SearchFormat);
        }

        public Range FindNext(object After = null)
        {
            return this.FindFrom(After, XlSearchDirection.xlNext, false);
        }

        private Range FindFrom(object after, XlSearchDirection direction, bool searchFormat)
        {
            ApplicationClass app = this.App;
            string what = Convert.ToString(app.findWhat, CultureInfo.CurrentCulture) ?? string.Empty;
            bool merged = searchFormat && Equals(app.FindFormat.MergeCells, true);
            if (what.Length == 0 && !merged)
                return null;
            Regex pattern = what.Length == 0 ? null : Wildcard(what, app.findLookAt == XlLookAt.xlWhole, app.findMatchCase);
            IEnumerable<IXLCell> candidates = merged
                ? this.sheet.ws.MergedRanges.Select(m => m.FirstCell()).Where(c => this.Rects().Any(r => r.Contains(c.Address.RowNumber, c.Address.ColumnNumber)))
                : this.CellsOf();
            bool byRows = app.findOrder != XlSearchOrder.xlByColumns;
            Func<int, int, long> key = (row, column) => byRows ? ((long)row << 16) + column : ((long)column << 24) + row;
            List<IXLCell> found = candidates.Where(c =>
            {
                string text = SearchText(c, app.findLookIn);
                return merged ? pattern == null || pattern.IsMatch(text) : text.Length > 0 && pattern.IsMatch(text);
            }).OrderBy(c => key(c.Address.RowNumber, c.Address.ColumnNumber)).ToList();
            if (found.Count == 0)
                return null;
            RangeClass start = Missing(after) ? this : (RangeClass)after;
            long from = key(start.Row, start.Column);
            IXLCell cell = direction == XlSearchDirection.xlPrevious
                ? found.LastOrDefault(c => key(c.Address.RowNumber, c.Address.ColumnNumber) < from) ?? found.Last()
                : found.FirstOrDefault(c => key(c.Address.RowNumber, c.Address.ColumnNumber) > from) ?? found.First();
            return this.Make(new Rect(cell.Address.RowNumber, cell.Address.ColumnNumber, cell.Address.RowNumber, cell.Address.ColumnNumber));
        }

        /// <summary>Replaces What in the text of every filled cell (formulas included) and enters the result again.</summary>
        public bool Replace(object What, object Replacement, object LookAt = null, object SearchOrder = null, object MatchCase = null, object MatchByte = null)
        {
            ApplicationClass app = this.App;
            app.findWhat = What;
            app.findLookAt = (XlLookAt)Int(LookAt, (int)app.findLookAt);
            app.findOrder = (XlSearchOrder)Int(SearchOrder, (int)app.findOrder);
            app.findMatchCase = Missing(MatchCase) ? app.findMatchCase : (bool)MatchCase;
            string what = Convert.ToString(What, CultureInfo.CurrentCulture);
            if (string.IsNullOrEmpty(what))
                return true;
            Regex pattern = Wildcard(what, app.findLookAt == XlLookAt.xlWhole, app.findMatchCase);
            string replacement = Convert.ToString(Replacement, CultureInfo.CurrentCulture).Replace("$", "$$");
            foreach (IXLCell cell in this.CellsOf().Where(c => !IsBlank(c)).ToList())
            {
                string text = SearchText(cell, XlFindLookIn.xlFormulas);
                if (!pattern.IsMatch(text))
                    continue;
                string result = pattern.Replace(text, replacement);
                if (cell.Value.IsText && !cell.HasFormula && result.Length > 0)
                    cell.Value = result;
                else
                    Put(cell, result);
                this.sheet.book.Touch();
            }
            return true;
        }
        #endregion

        #region SpecialCells
        private static int TypeBit(XLCellValue v)
        {
            return v.IsText ? 2 : v.IsBoolean ? 4 : v.IsError ? 16 : 1;
        }

        /// <summary>The cells of the given kind (constants or formulas of the value types in Value's mask, blanks, visible
        /// cells, comments) as a multi-area range. Throws a COMException when there is none, as Excel does.</summary>
        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            int mask = Int(Value, 23);
            List<Rect> rects;
            if (Type == XlCellType.xlCellTypeVisible)
                rects = Merge(this.Rects().SelectMany(r => this.VisibleRuns(r)));
            else
            {
                Func<IXLCell, bool> test =
                    Type == XlCellType.xlCellTypeConstants ? c => !c.HasFormula && !c.Value.IsBlank && (mask & TypeBit(c.Value)) != 0
                    : Type == XlCellType.xlCellTypeFormulas ? c => c.HasFormula && (mask & TypeBit(c.Value)) != 0
                    : Type == XlCellType.xlCellTypeBlanks ? IsBlank
                    : Type == XlCellType.xlCellTypeComments ? (Func<IXLCell, bool>)(c => c.HasComment)
                    : throw new NotSupportedException("SpecialCells " + Type);
                rects = Group(this.CellsOf().Where(test));
            }
            if (rects.Count == 0)
                throw new COMException("No cells were found.", E_FAIL);
            return new RangeClass(this.sheet, rects);
        }

        /// <summary>The parts of a rectangle in rows and columns that are not hidden.</summary>
        private IEnumerable<Rect> VisibleRuns(Rect r)
        {
            IXLRange used = this.sheet.ws.RangeUsed(XLCellsUsedOptions.All);
            Func<int, int, int, Func<int, bool>, List<Tuple<int, int>>> runs = (from, to, last, hidden) =>
            {
                List<Tuple<int, int>> list = new List<Tuple<int, int>>();
                for (int i = from; i <= to; i++)
                {
                    if (i <= last && hidden(i))
                        continue;
                    int j = i;
                    while (j < to && (j + 1 > last || !hidden(j + 1)))
                        j = j + 1 > last ? to : j + 1;
                    list.Add(Tuple.Create(i, j));
                    i = j;
                }
                return list;
            };
            int lastRow = used == null ? 0 : used.RangeAddress.LastAddress.RowNumber;
            int lastColumn = used == null ? 0 : used.RangeAddress.LastAddress.ColumnNumber;
            foreach (Tuple<int, int> rows in runs(r.R1, r.R2, lastRow, i => this.sheet.ws.Row(i).IsHidden))
                foreach (Tuple<int, int> columns in runs(r.C1, r.C2, lastColumn, i => this.sheet.ws.Column(i).IsHidden))
                    yield return new Rect(rows.Item1, columns.Item1, rows.Item2, columns.Item2);
        }
        #endregion

        #region Sort
        /// <summary>Excel's sort order: numbers, then text (ignoring case), then FALSE/TRUE, then errors, blanks always last.</summary>
        internal sealed class ValueComparer : IComparer<XLCellValue>
        {
            internal static int TypeOrder(XLCellValue v)
            {
                return v.IsBlank ? 4 : v.IsError ? 3 : v.IsBoolean ? 2 : v.IsText ? 1 : 0;
            }

            internal static int CompareValues(XLCellValue x, XLCellValue y)
            {
                int tx = TypeOrder(x), ty = TypeOrder(y);
                if (tx != ty)
                    return tx - ty;
                // Text is compared by character code after case folding, so an underscore sorts
                // after the letters here, while Excel's sort puts punctuation before letters.
                return tx == 0 ? x.GetUnifiedNumber().CompareTo(y.GetUnifiedNumber())
                    : tx == 1 ? StringComparer.OrdinalIgnoreCase.Compare(x.GetText(), y.GetText())
                    : tx == 2 ? x.GetBoolean().CompareTo(y.GetBoolean()) : 0;
            }

            public int Compare(XLCellValue x, XLCellValue y)
            {
                return CompareValues(x, y);
            }
        }

        /// <summary>Sorts the rows of the first area top to bottom, ascending, by up to three key cells' columns, stably, in
        /// Excel's order; rows move whole within the area (values, formulas, formats). Header xlYes keeps the first row in place.</summary>
        public object Sort(object Key1 = null, XlSortOrder Order1 = XlSortOrder.xlAscending, object Key2 = null, object Type = null,
            XlSortOrder Order2 = XlSortOrder.xlAscending, object Key3 = null, XlSortOrder Order3 = XlSortOrder.xlAscending,
            XlYesNoGuess Header = XlYesNoGuess.xlNo, object OrderCustom = null, object MatchCase = null,
            XlSortOrientation Orientation = XlSortOrientation.xlSortColumns, XlSortMethod SortMethod = XlSortMethod.xlPinYin,
            XlSortDataOption DataOption1 = XlSortDataOption.xlSortNormal, XlSortDataOption DataOption2 = XlSortDataOption.xlSortNormal,
            XlSortDataOption DataOption3 = XlSortDataOption.xlSortNormal)
        {
            // Order1 to Order3, Type, OrderCustom, MatchCase, Orientation, SortMethod and the
            // DataOption arguments are ignored, so every key sorts ascending and rows are always
            // what moves. Excel honours xlDescending and, with xlSortRows, sorts columns instead.
            // Header xlGuess is treated as xlNo here, whereas Excel guesses from the first row.
            int[] keys = new[] { Key1, Key2, Key3 }.Where(k => !Missing(k)).Select(k => ((RangeClass)k).Column).ToArray();
            Rect a = this.First;
            IXLRange used = this.sheet.ws.RangeUsed(XLCellsUsedOptions.All);
            a = new Rect(a.R1 + (Header == XlYesNoGuess.xlYes ? 1 : 0), a.C1, Math.Min(a.R2, used == null ? 0 : used.RangeAddress.LastAddress.RowNumber), a.C2);
            if (a.Height < 2)
                return true;
            XLCellValue[][] keyValues = keys.Select(k => Enumerable.Range(a.R1, a.Height).Select(r => this.sheet.ws.Cell(r, k).Value).ToArray()).ToArray();
            IOrderedEnumerable<int> order = Enumerable.Range(0, a.Height).OrderBy(i => keyValues[0][i], new ValueComparer());
            for (int k = 1; k < keys.Length; k++)
            {
                int key = k;
                order = order.ThenBy(i => keyValues[key][i], new ValueComparer());
            }
            int[] source = order.ToArray();
            IXLWorksheet ws = this.sheet.ws;
            XLCellValue[,] values = new XLCellValue[a.Height, a.Width];
            string[,] formulas = new string[a.Height, a.Width];
            for (int i = 0; i < a.Height; i++)
                for (int j = 0; j < a.Width; j++)
                {
                    IXLCell cell = ws.Cell(a.R1 + i, a.C1 + j);
                    formulas[i, j] = cell.HasFormula ? cell.FormulaR1C1 : null;
                    values[i, j] = formulas[i, j] == null ? cell.Value : Blank.Value;
                }
            using (XLWorkbook scratch = new XLWorkbook())
            {
                IXLWorksheet styles = scratch.AddWorksheet(this.sheet.Name);
                ws.Range(a.R1, a.C1, a.R2, a.C2).CopyTo(styles.Cell(1, 1));
                for (int i = 0; i < a.Height; i++)
                    for (int j = 0; j < a.Width && source[i] != i; j++)
                    {
                        IXLCell cell = ws.Cell(a.R1 + i, a.C1 + j);
                        cell.Style = styles.Cell(source[i] + 1, j + 1).Style;
                        if (formulas[source[i], j] != null)
                            cell.FormulaR1C1 = formulas[source[i], j];
                        else
                            cell.Value = values[source[i], j];
                    }
            }
            this.sheet.book.Touch();
            return true;
        }
        #endregion

        #region Insert, Delete, Clear, AutoFill
        /// <summary>Whole columns (rows) insert that many columns before (rows above); other ranges shift cells down or right.
        /// Existing Range objects move with their cells.</summary>
        public object Insert(object Shift = null)
        {
            foreach (IXLRange area in this.areas.ToList())
            {
                Rect r = Rect.Of(area);
                if (r.AllRows)
                    this.sheet.ws.Column(r.C1).InsertColumnsBefore(r.Width);
                else if (r.AllColumns)
                    this.sheet.ws.Row(r.R1).InsertRowsAbove(r.Height);
                else if (Missing(Shift) ? r.Width >= r.Height : Int(Shift, 0) == (int)XlInsertShiftDirection.xlShiftDown)
                    area.InsertRowsAbove(r.Height);
                else
                    area.InsertColumnsBefore(r.Width);
            }
            this.sheet.book.Touch();
            return true;
        }

        /// <summary>Whole columns (rows) are removed; other ranges shift cells left or up. Ranges to the right (below) move back.</summary>
        public object Delete(object Shift = null)
        {
            foreach (IXLRange area in this.areas.OrderByDescending(a => Rect.Of(a).R1).ThenByDescending(a => Rect.Of(a).C1).ToList())
            {
                Rect r = Rect.Of(area);
                if (r.AllRows)
                    this.sheet.ws.Columns(r.C1, r.C2).Delete();
                else if (r.AllColumns)
                    this.sheet.ws.Rows(r.R1, r.R2).Delete();
                else
                    area.Delete((Missing(Shift) ? r.Height > r.Width : Int(Shift, 0) == (int)XlDeleteShiftDirection.xlShiftToLeft)
                        ? XLShiftDeletedCells.ShiftCellsLeft : XLShiftDeletedCells.ShiftCellsUp);
            }
            this.sheet.book.Touch();
            return true;
        }

        public object Clear()
        {
            foreach (IXLRange area in this.areas)
                area.Clear(XLClearOptions.All);
            this.sheet.book.Touch();
            return true;
        }

        public object ClearContents()
        {
            foreach (IXLRange area in this.areas)
                area.Clear(XLClearOptions.Contents);
            this.sheet.book.Touch();
            return true;
        }

        /// <summary>Extends the source cells over Destination (down, or across when it is wider): xlFillSeries continues
        /// numbers by their step (1 from a single number), other types and texts repeat the source.</summary>
        public object AutoFill(Range Destination, XlAutoFillType Type)
        {
            Rect s = this.First, d = ((RangeClass)Destination).First;
            bool down = d.Height > s.Height;
            int seeds = down ? s.Height : s.Width, lines = down ? d.Width : d.Height, length = down ? d.Height : d.Width;
            for (int line = 0; line < lines; line++)
            {
                int l = line;
                Func<int, IXLCell> at = k => down ? this.sheet.ws.Cell(d.R1 + k, d.C1 + l) : this.sheet.ws.Cell(d.R1 + l, d.C1 + k);
                XLCellValue[] seed = Enumerable.Range(0, seeds).Select(k => at(k).Value).ToArray();
                // Only xlFillSeries continues numbers. xlFillDefault, which Excel resolves itself
                // (for example by extending the step between two numbers), repeats the source
                // here. Types such as xlFillDays or xlFillFormats also just copy whole cells in
                // this stub.
                bool series = seed.All(v => v.IsNumber) && Type == XlAutoFillType.xlFillSeries;
                double step = seeds > 1 ? (seed[seeds - 1].GetNumber() - seed[0].GetNumber()) / (seeds - 1) : 1;
                for (int k = seeds; k < length; k++)
                {
                    if (series)
                        at(k).Value = seed[seeds - 1].GetNumber() + step * (k - seeds + 1);
                    else
                        at(k).CopyFrom(at(k % seeds));
                }
            }
            this.sheet.book.Touch();
            return true;
        }
        #endregion

        #region Copy and paste
        /// <summary>With Destination: copies values, formulas and formats there (areas stacked). Without: puts the range on
        /// the clipboard for PasteSpecial (CutCopyMode becomes xlCopy).</summary>
        public object Copy(object Destination = null)
        {
            if (Missing(Destination))
                this.App.clipboard = this;
            else
                this.PasteFrom(this, (RangeClass)Destination, XlPasteType.xlPasteAll, false);
            return true;
        }

        /// <summary>Pastes the clipboard's areas stacked one under the other from the top-left cell: xlPasteAll everything,
        /// xlPasteValues the source values, xlPasteValuesAndNumberFormats with their number formats.</summary>
        public object PasteSpecial(XlPasteType Paste = XlPasteType.xlPasteAll, XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone,
            object SkipBlanks = null, object Transpose = null)
        {
            if (this.App.clipboard == null)
                throw new COMException("PasteSpecial method of Range class failed", E_FAIL);
            // Operation, SkipBlanks and Transpose are ignored in this stub, so nothing is added,
            // skipped or turned, whereas Excel applies each of them.
            this.PasteFrom(this.App.clipboard, this, Paste, true);
            return true;
        }

        private void PasteFrom(RangeClass source, RangeClass destination, XlPasteType paste, bool select)
        {
            IXLWorksheet target = destination.sheet.ws;
            int row = destination.Row, column = destination.Column, width = 0;
            foreach (Rect s in source.Rects().ToList())
            {
                for (int i = 0; i < s.Height; i++)
                    for (int j = 0; j < s.Width; j++)
                    {
                        IXLCell from = source.sheet.ws.Cell(s.R1 + i, s.C1 + j), to = target.Cell(row + i, column + j);
                        if (paste == XlPasteType.xlPasteAll)
                            to.CopyFrom(from);
                        else
                        {
                            // Every paste type other than xlPasteAll writes the source values
                            // here, and xlPasteValuesAndNumberFormats adds their number formats.
                            // So xlPasteFormats or xlPasteComments paste values in this stub,
                            // where Excel pastes only the formats or comments.
                            to.Value = from.Value;
                            if (paste == XlPasteType.xlPasteValuesAndNumberFormats)
                                to.Style.NumberFormat = from.Style.NumberFormat;
                        }
                    }
                row += s.Height;
                width = Math.Max(width, s.Width);
            }
            if (select)
            {
                destination.sheet.selection = destination.Make(new Rect(destination.Row, column, row - 1, column + width - 1));
                destination.sheet.activeCell = destination.Make(new Rect(destination.Row, column, destination.Row, column));
            }
            destination.sheet.book.Touch();
        }
        #endregion

        #region Selection
        /// <summary>Becomes the selection of its sheet, which must be the active sheet (Excel fails otherwise).</summary>
        public object Select()
        {
            if (this.App.ActiveSheet != this.sheet)
                throw new COMException("Select method of Range class failed", E_FAIL);
            RangeClass active = this.sheet.activeCell;
            this.sheet.selection = this;
            if (!this.Rects().Any(r => r.Contains(active.Row, active.Column)))
                this.sheet.activeCell = this.Make(new Rect(this.Row, this.Column, this.Row, this.Column));
            return true;
        }
        #endregion
    }
}
