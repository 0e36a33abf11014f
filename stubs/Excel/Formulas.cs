// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel / Office core), written over ClosedXML:
// entering formulas. ClosedXML evaluates them, except references with a workbook prefix ("[Book.xlsx]Sheet!R1C1",
// "'[Book 1.xlsx]My Sheet'!..."): those to the formula's own book become plain sheet references; a VLOOKUP into
// another open book is evaluated here, cell by cell, and its result enters the formula in its place.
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
        private static readonly Regex External = new Regex(
            @"(?<![\w.\]])(?:'\[(?<b>[^\]]+)\](?<s>(?:[^']|'')+)'|\[(?<b>[^\]]+)\](?<s>[^\[\]!'"",()\s&+\-*/^<>=:;{}%]+))!");
        private static readonly Regex VLookup = new Regex(@"(?<![\w.])VLOOKUP\(", RegexOptions.IgnoreCase);

        /// <summary>Enters a formula ("=...") in every cell, relative references per cell, in A1 or R1C1; other values as Value.</summary>
        private void SetFormula(object value, bool r1c1)
        {
            string text = value as string;
            if (text == null || !text.StartsWith("=") || text.Length == 1)
            {
                this.Value = value;
                return;
            }
            string formula = OutsideLiterals(text.Substring(1), code => External.Replace(code, m =>
            {
                WorkbookClass book = (WorkbookClass)this.App.Workbooks[m.Groups["b"].Value];
                return book != this.sheet.book ? m.Value : "'" + m.Groups["s"].Value.Replace("''", "'").Replace("'", "''") + "'!";
            }));
            bool foreign = false;
            OutsideLiterals(formula, code => { foreign |= External.IsMatch(code); return code; });
            foreach (IXLRange area in this.areas)
            {
                if (foreign)
                    foreach (IXLCell cell in area.Cells())
                        SetCellFormula(cell, this.ResolveLookups(formula, cell.Address.RowNumber, cell.Address.ColumnNumber, r1c1), r1c1);
                else if (r1c1)
                    area.FormulaR1C1 = formula;
                else
                {
                    IXLCell first = area.FirstCell();
                    first.FormulaA1 = formula;
                    area.FormulaR1C1 = first.FormulaR1C1;
                }
            }
            this.sheet.book.Touch();
        }

        private static void SetCellFormula(IXLCell cell, string formula, bool r1c1)
        {
            if (r1c1)
                cell.FormulaR1C1 = formula;
            else
                cell.FormulaA1 = formula;
        }

        /// <summary>Applies rewrite to the parts of a formula outside its "string literals".</summary>
        private static string OutsideLiterals(string formula, Func<string, string> rewrite)
        {
            StringBuilder result = new StringBuilder();
            int start = 0, i = 0;
            while (i < formula.Length)
            {
                if (formula[i] != '"')
                {
                    i++;
                    continue;
                }
                result.Append(rewrite(formula.Substring(start, i - start)));
                int end = i + 1;
                while (end < formula.Length && (formula[end] != '"' || (end + 1 < formula.Length && formula[end + 1] == '"')))
                    end += formula[end] == '"' ? 2 : 1;
                end = Math.Min(end, formula.Length - 1);
                result.Append(formula, i, end - i + 1);
                i = start = end + 1;
            }
            result.Append(rewrite(formula.Substring(Math.Min(start, formula.Length))));
            return result.ToString();
        }

        /// <summary>Replaces each VLOOKUP whose table lies in another book by its result for the cell at row, column.</summary>
        private string ResolveLookups(string formula, int row, int column, bool r1c1)
        {
            for (Match m = VLookup.Match(formula); m.Success; m = VLookup.Match(formula, m.Index + 1))
            {
                int end;
                List<string> args = Arguments(formula, m.Index + m.Length, out end);
                Match table = args.Count >= 3 ? External.Match(args[1].Trim()) : Match.Empty;
                if (!table.Success || table.Index != 0)
                    continue;
                RangeClass lookIn = this.sheet.ParseRange(args[1].Trim(), r1c1, row, column);
                XLCellValue result = Lookup(this.ArgumentValue(args[0].Trim(), row, column, r1c1), lookIn,
                    (int)this.ArgumentValue(args[2].Trim(), row, column, r1c1).GetUnifiedNumber());
                formula = formula.Substring(0, m.Index) + Literal(result) + formula.Substring(end + 1);
            }
            if (External.IsMatch(formula))
                throw new NotSupportedException("Only VLOOKUP can refer to another workbook: " + formula);
            return formula;
        }

        /// <summary>The top-level arguments of a call whose "(" ends before start; end is the index of its ")".</summary>
        private static List<string> Arguments(string formula, int start, out int end)
        {
            List<string> args = new List<string>();
            int depth = 0, from = start;
            bool inText = false, inName = false;
            for (end = start; end < formula.Length; end++)
            {
                char ch = formula[end];
                if (ch == '"' && !inName) inText = !inText;
                else if (ch == '\'' && !inText) inName = !inName;
                else if (inText || inName) continue;
                else if (ch == '(' || ch == '{') depth++;
                else if ((ch == ')' || ch == '}') && depth > 0) depth--;
                else if ((ch == ',' || ch == ')') && depth == 0)
                {
                    args.Add(formula.Substring(from, end - from));
                    from = end + 1;
                    if (ch == ')')
                        return args;
                }
            }
            throw new COMException("Unbalanced formula: " + formula, E_FAIL);
        }

        /// <summary>The value of a simple argument: a number or a cell reference.</summary>
        private XLCellValue ArgumentValue(string arg, int row, int column, bool r1c1)
        {
            double number;
            if (double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return number;
            RangeClass cell = this.sheet.ParseRange(arg, r1c1, row, column);
            return cell.sheet.ws.Cell(cell.Row, cell.Column).Value;
        }

        /// <summary>VLOOKUP with approximate match (by bisection over the first column, sorted in Excel's order); the value in
        /// column index of the row found, #N/A when there is none.</summary>
        internal static XLCellValue Lookup(XLCellValue value, RangeClass table, int index)
        {
            if (value.IsError)
                return value;
            if (value.IsBlank)
                value = 0;
            if (value.IsText && value.GetText().Length > 255)
                return XLError.IncompatibleValue;
            Rect t = table.First;
            if (index < 1)
                return XLError.IncompatibleValue;
            if (index > t.Width)
                return XLError.CellReference;
            IXLWorksheet ws = table.sheet.ws;
            int found = -1;
            for (int low = 0, high = t.Height - 1; low <= high;)
            {
                int middle = (low + high) / 2;
                if (ValueComparer.CompareValues(ws.Cell(t.R1 + middle, t.C1).Value, value) <= 0)
                {
                    found = middle;
                    low = middle + 1;
                }
                else
                    high = middle - 1;
            }
            if (found >= 0 && ValueComparer.TypeOrder(ws.Cell(t.R1 + found, t.C1).Value) != ValueComparer.TypeOrder(value))
                found = -1;
            if (found < 0)
                return XLError.NoValueAvailable;
            XLCellValue result = ws.Cell(t.R1 + found, t.C1 + index - 1).Value;
            return result.IsBlank ? 0 : result;
        }

        private static string Literal(XLCellValue v)
        {
            switch (v.Type)
            {
                case XLDataType.Text: return "\"" + v.GetText().Replace("\"", "\"\"") + "\"";
                case XLDataType.Boolean: return v.GetBoolean() ? "TRUE" : "FALSE";
                case XLDataType.Error: return ErrorText(v.GetError());
                default: return v.GetUnifiedNumber().ToString("R", CultureInfo.InvariantCulture);
            }
        }
    }
}
