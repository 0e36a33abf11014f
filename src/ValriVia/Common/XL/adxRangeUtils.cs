/*
 * Static helpers for Excel interop ranges that measure, locate, address, search and convert cell
 * contents. Most methods read properties of a Range, hand each intermediate COM object they create
 * to adxUtils.ReleaseComObject in a finally block, and leave any returned Range for the caller to
 * manage. IsSingleCellRange is the usual branch point: single cells go through the per-cell
 * emulation in SingleValueSpecialCells and GetSpecialCellsValueType, while larger ranges use
 * Excel's own SpecialCells, Find or Replace. SpecialCells splits tall single-area ranges into row
 * blocks and unions the per-block results. The shared adxExcelUtils.Application wrapper supplies
 * the version checks, reference style, Union and Intersect, and the culture used for late-bound
 * property calls.
 */
using System;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValriVia.Common.XL {
  public static class adxRangeUtils {
    #region Public constants
    public const int EXCEL_LIMIT_AREASCOUNT_MAX = 32767;
    /// <summary>
    /// Row limit for one SpecialCells call: SpecialCells handles ranges with more rows than this
    /// block by block.
    /// </summary>
    public const int EXCEL_LIMIT_SPECIALCELLS_ROWS_COUNT_MAX = 16384;
    public const int EXCEL_LIMIT_LOOKUP_VALUE_LENGTH_MAX = 255;
    public const int xlPasteValuesAndNumberFormats_EXCEL2002UP = 12;
    #endregion
    #region Private constants
    /// <summary>
    /// Replacement pairs for ReplaceHyphenAndApostrophe: the string forms feed Range.Replace on
    /// multi-cell ranges, and the char forms feed StringBuilder.Replace on a single cell.
    /// </summary>
    private const string HYPHEN_SEARCH_STRING = "-";
    private const string APOSTROPHE_SEARCH_STRING = "\'";
    private const string HYPHEN_REPLACEMENT_STRING = "\v"; // VERTICAL TABULATION = U+000B
    private const string APOSTROPHE_REPLACEMENT_STRING = "\f"; // FORM FEED = U+000C
    private const char HYPHEN_SEARCH_CHAR = '-';
    private const char APOSTROPHE_SEARCH_CHAR = '\'';
    private const char HYPHEN_REPLACEMENT_CHAR = '\v'; // VERTICAL TABULATION = U+000B
    private const char APOSTROPHE_REPLACEMENT_CHAR = '\f'; // FORM FEED = U+000C
    /// <summary>
    /// Zero is not a named XlSpecialCellsValue flag, so it serves as the "no value" result of
    /// GetSpecialCellsValueType. Because it has no bits, it never matches a requested value mask.
    /// </summary>
    private const Excel.XlSpecialCellsValue EMPTY_VALUES = 0;
    #endregion

    #region Public structures
    /// <summary>
    /// Selects how RangeValueToConst replaces formulas with values: by assigning Value2 back onto
    /// each area, or by copying each area and pasting values over it.
    /// </summary>
    public enum ConstConversionType {
      cctAssignment = 0, cctClipboard = 1
    }

    /// <summary>
    /// One-based worksheet row and column, as reported by Range.Row and Range.Column.
    /// </summary>
    public struct TExcelCellPos {
      public int Row, Column; 
    }

    /// <summary>
    /// Corner pair filled by GetRangePos and turned back into a Range by RangeByPos, so a range can
    /// round-trip through plain integers.
    /// </summary>
    public struct TExcelRangePos {
      public TExcelCellPos TopLeft;
      public TExcelCellPos BottomRight;
    }
    #endregion

    #region Public static methods
    /// <summary>
    /// Compares absolute external A1 addresses, which include the workbook and sheet, so two
    /// distinct Range objects covering the same cells match. Either argument being null gives
    /// false.
    /// </summary>
    public static bool SameRange(Excel.Range range1, Excel.Range range2) {
      return 
        ((range1 != null) && (range2 != null)) &&
        (AddressA1(range1, true, true, true, System.Type.Missing) == 
         AddressA1(range2, true, true, true, System.Type.Missing));
    } // public static bool SameRange
    
    /// <summary>
    /// Converts a one-based column number to letters in bijective base 26. Zero or a negative
    /// number gives an empty string.
    /// </summary>
    public static string ColumnNumberToName(int ColumnNumber) {
      string columnName = String.Empty;
      int mod = 0;
      int letterA = (int)'A';
      int alphabetCount = (int)'Z' - letterA + 1;

      while (ColumnNumber > 0) {
        // Subtracting one before dividing maps 1..26 onto remainders 0..25. For 28: DivRem(27, 26)
        // gives quotient 1, remainder 1, which yields "B". Then DivRem(0, 26) gives remainder 0,
        // which yields "A". The loop stops at quotient 0, giving "AB". For 26: DivRem(25, 26)
        // gives remainder 25, which yields "Z" alone.
        ColumnNumber = Math.DivRem(ColumnNumber - 1, alphabetCount, out mod);
        columnName = ((char)(mod + letterA)).ToString() + columnName;
      }
      return columnName;
    } // public static string ColumnNumberToName

    /// <summary>
    /// Top-left comes from Row and Column, and bottom-right from the cell at (RowsCount,
    /// ColumnsCount) within the range. For B2:D5, RowsCount is 4 and ColumnsCount is 3, so
    /// Cells[4,3] is D5 and BottomRight becomes row 5, column 4.
    /// </summary>
    public static TExcelRangePos GetRangePos(Excel.Range ARange) {
      TExcelRangePos result = new TExcelRangePos();
      Excel.Range rangePos = null;
      try {
        result.TopLeft.Column = ARange.Column;
        result.TopLeft.Row = ARange.Row;

        // Only this indexed cell is released. ARange belongs to the caller.
        rangePos = (Excel.Range)ARange.Cells[RowsCount(ARange), ColumnsCount(ARange)];
        result.BottomRight.Column = rangePos.Column;
        result.BottomRight.Row = rangePos.Row;

        return result;
      }
      finally {
        adxUtils.ReleaseComObject(rangePos);
      }
    } // public static TExcelRangePos GetRangePos

    /// <summary>
    /// Builds a rectangular range on AWorksheet from two corner cells. The corner cells are
    /// released, but the returned range is the caller's to release.
    /// </summary>
    public static Excel.Range RangeByPos(Excel.Worksheet AWorksheet, TExcelRangePos ARangePos) {
      Excel.Range topLeftCell = null;
      Excel.Range bottomRightCell = null;
      Excel.Range result = null;
      try {
        topLeftCell = (Excel.Range)AWorksheet.Cells[ARangePos.TopLeft.Row, ARangePos.TopLeft.Column];
        bottomRightCell = (Excel.Range)AWorksheet.Cells[ARangePos.BottomRight.Row, ARangePos.BottomRight.Column];
        // get_Range with two Range arguments spans the rectangle between them, whatever order the
        // corners are in.
        result = (Excel.Range)AWorksheet.get_Range(topLeftCell, bottomRightCell);
        return result;
      }
      finally {
        adxUtils.ReleaseComObject(topLeftCell);
        adxUtils.ReleaseComObject(bottomRightCell);
      }
    } // public static Excel.Range RangeByPos

    /// <summary>
    /// Resolves an address typed in the user's locale and reference style into a Range.
    /// </summary>
    public static Excel.Range RangeByAddressLocal(string ARangeAddressLocal) {
      try {
        // get_Range takes an A1 address, so in R1C1 mode the text is first run through
        // ConvertFormulaLocal from R1C1 to A1.
        if (adxExcelUtils.Application.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
          return adxExcelUtils.Application.excelApp.get_Range(ARangeAddressLocal, System.Type.Missing);
        else {
          return adxExcelUtils.Application.excelApp.get_Range(
            adxExcelUtils.Application.ConvertFormulaLocal(
              ARangeAddressLocal, Excel.XlReferenceStyle.xlR1C1, Excel.XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing), 
            System.Type.Missing);
        }
      }
      catch {
        // Any failure, whether a conversion or lookup error, is rethrown as this single error
        // kind, and the original exception is discarded.
        throw new EAdxExcelUtilsException("Range reference is not valid!", (int)EAdxExcelUtilsException.ExceptionKind.ek_InvalidLocalRangeAddress);
      }
    } // public static Excel.Range RangeByAddressLocal

    /// <summary>
    /// A single or merged cell is empty when its top-left Value2 is null. Larger ranges are
    /// searched for "*" in displayed values, so a cell with a formula returning "" is still treated
    /// as empty.
    /// </summary>
    public static bool IsEmptyValuesRange(Excel.Range ARange) {
      if (adxRangeUtils.IsSingleCellRange(ARange))
        return adxRangeUtils.GetSpecialCellsValueType(ARange) == EMPTY_VALUES;
      else {
        Excel.Range range = null;
        try {
          // Find returns null when no cell in the range matches the wildcard.
          range = ARange.Find("*", System.Type.Missing, Excel.XlFindLookIn.xlValues,
                              Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByRows,
                              Excel.XlSearchDirection.xlNext, false, false);
          return (range == null);
        }
        finally {
          adxUtils.ReleaseComObject(range);
        }
      }
    } // public static bool IsEmptyValuesRange

    /// <summary>
    /// Classifies the top-left cell's Value2 into the XlSpecialCellsValue flags. A null value gives
    /// EMPTY_VALUES, a bool gives xlLogical, a string gives xlTextValues and a double gives
    /// xlNumbers. Value2 returns dates and currency as doubles, so they count as numbers. Any other
    /// runtime type falls to xlErrors.
    /// </summary>
    public static Excel.XlSpecialCellsValue GetSpecialCellsValueType(Excel.Range ACellRange) {
      Excel.Range range = null;
      object value = null;
      Excel.XlSpecialCellsValue result = EMPTY_VALUES;

      try {
        range = (Excel.Range)ACellRange.Cells[1, 1];
        value = range.Value2;
        if (value == null)
          return EMPTY_VALUES;

        // Switching on the TypeCode of the boxed value avoids separate type tests for each case.
        TypeCode vtc = Type.GetTypeCode(value.GetType());
        if (vtc == TypeCode.Boolean)
          result = Excel.XlSpecialCellsValue.xlLogical;
        else if (vtc == TypeCode.String)
          result = Excel.XlSpecialCellsValue.xlTextValues;
        else if (vtc == TypeCode.Double)
          result = Excel.XlSpecialCellsValue.xlNumbers;
        else
          result = Excel.XlSpecialCellsValue.xlErrors;
        return result;
      }
      finally {
        adxUtils.ReleaseComObject(range);
      }
    } // public static Excel.XlSpecialCellsValue GetSpecialCellsValueType

    /// <summary>
    /// Answers a SpecialCells query for one cell without calling Excel's SpecialCells for the
    /// common cell types. It returns the same ASingleValueRange object when the cell qualifies and
    /// null otherwise. Callers compare the result by reference, so no new COM object is created on
    /// a match.
    /// </summary>
    private static Excel.Range SingleValueSpecialCells
        (Excel.Range ASingleValueRange, Excel.XlCellType specialCellsType, Excel.XlSpecialCellsValue specialCellsValue) {
      Excel.Range result = null;
      Excel.Range range = null;
      int valuesMask = 0;
      Excel.XlSpecialCellsValue valueType = EMPTY_VALUES;

      // Blanks, Constants, Formulas, Visible and Comments are checked on the cell itself. Every
      // other cell type is passed to Excel.
      switch (specialCellsType) {
        case Excel.XlCellType.xlCellTypeBlanks:
          if (adxRangeUtils.GetSpecialCellsValueType(ASingleValueRange) == EMPTY_VALUES)
            result = ASingleValueRange;
          break;
        case Excel.XlCellType.xlCellTypeConstants:
          try {
            range = (Excel.Range)ASingleValueRange.Cells[1, 1];
            if (!(bool)range.HasFormula) {
              // The mask holds the four value flags. For a request of xlNumbers|xlTextValues on a
              // cell holding "abc", both tests are non-zero, so the cell is returned. A request of
              // EMPTY_VALUES fails the first test and yields null.
              valuesMask =
                (int)(Excel.XlSpecialCellsValue.xlErrors | Excel.XlSpecialCellsValue.xlLogical | Excel.XlSpecialCellsValue.xlTextValues | Excel.XlSpecialCellsValue.xlNumbers);
              valueType = adxRangeUtils.GetSpecialCellsValueType(ASingleValueRange);
              // specialCellsValue & valueType is an enum-typed AND, so a cell whose type is
              // EMPTY_VALUES never matches.
              if (((((int)specialCellsValue) & valuesMask) != 0) && (specialCellsValue & valueType) != 0)
                result = ASingleValueRange;
            }
          }
          finally {
            adxUtils.ReleaseComObject(range); ;
          }
          break;
        case Excel.XlCellType.xlCellTypeFormulas:
          try {
            range = (Excel.Range)ASingleValueRange.Cells[1, 1];
            if ((bool)range.HasFormula) {
              valuesMask =
                (int)(Excel.XlSpecialCellsValue.xlErrors | Excel.XlSpecialCellsValue.xlLogical | Excel.XlSpecialCellsValue.xlTextValues | Excel.XlSpecialCellsValue.xlNumbers);
              valueType = adxRangeUtils.GetSpecialCellsValueType(ASingleValueRange);
              if (((((int)specialCellsValue) & valuesMask) != 0) && (specialCellsValue & valueType) != 0)
                result = ASingleValueRange;
            }
          }
          finally {
            adxUtils.ReleaseComObject(range);
          }
          break;
        // A cell is visible only when neither its whole row nor its whole column is hidden. Each
        // property is read as a boxed bool.
        case Excel.XlCellType.xlCellTypeVisible:
          Excel.Range entireRow = null;
          Excel.Range entireColumn = null;
          try {
            entireRow = ASingleValueRange.EntireRow;
            entireColumn = ASingleValueRange.EntireColumn;
            if (!(bool)entireRow.Hidden && !(bool)entireColumn.Hidden)
              result = ASingleValueRange;
          }
          finally {
            adxUtils.ReleaseComObject(entireRow);
            adxUtils.ReleaseComObject(entireColumn);
          }
          break;
        // A cell qualifies when its Comment property is non-null.
        case Excel.XlCellType.xlCellTypeComments:
          Excel.Comment comment = null;
          try {
            range = (Excel.Range)ASingleValueRange.Cells[1, 1];
            comment = range.Comment;
            if (comment != null)
              result = ASingleValueRange;
          }
          finally {
            adxUtils.ReleaseComObject(comment);
            adxUtils.ReleaseComObject(range);
          }
          break;
        // For other cell types Excel's SpecialCells is used, and any exception, including the one
        // raised when nothing matches, becomes null.
        default:
          try {
            result = ASingleValueRange.SpecialCells(specialCellsType, specialCellsValue);
          }
          catch {
            result = null;
          }
          break;
      }
      return result;
    } // private static Excel.Range SingleValueSpecialCells

    /// <summary>
    /// Number of separate rectangular areas. A contiguous range has 1.
    /// </summary>
    public static int RangeAreasCount(Excel.Range ARange) {
      Excel.Areas areas = (Excel.Areas)ARange.Areas;
      try {
        return areas.Count;
        }
      finally {
        adxUtils.ReleaseComObject(areas);
      }
    } // RangeAreasCount

    public static int CellsCount(Excel.Range ARange) {
      Excel.Range cells = (Excel.Range)ARange.Cells;
      try {
        return cells.Count;
      }
      finally {
        adxUtils.ReleaseComObject(cells);
      }
    } // public static int CellsCount

    /// <summary>
    /// Rows.Count of the range. RowsCount and ColumnsCount both release the intermediate Rows or
    /// Columns object before returning.
    /// </summary>
    public static int RowsCount(Excel.Range ARange) {
      Excel.Range rows = null;
      try {
        rows = (Excel.Range)ARange.Rows;
        return rows.Count;
      } 
      finally {
        adxUtils.ReleaseComObject(rows);
      }
    } // RowsCount

    public static int ColumnsCount(Excel.Range ARange) {
      Excel.Range columns = (Excel.Range)ARange.Columns;
      try {
        return columns.Count;
      }
      finally {
        adxUtils.ReleaseComObject(columns);
      }
    } // ColumnsCount

    /// <summary>
    /// SpecialCells with three additions: a single-cell emulation, no-match errors turned into a
    /// null result, and row-block splitting for ranges taller than
    /// EXCEL_LIMIT_SPECIALCELLS_ROWS_COUNT_MAX. The workbook's Saved flag is captured first and put
    /// back in the finally block if the search changed it.
    /// </summary>
    public static Excel.Range SpecialCells(Excel.Range ARange, Excel.XlCellType Type_, Excel.XlSpecialCellsValue Value) {
      Excel.Range result = null;
      Excel.Worksheet rgWorksheet = null; 
      Excel.Workbook rgWorkbook = null;
      bool isWorkbookSaved = false;

      try {
        rgWorksheet = (Excel.Worksheet)ARange.Worksheet;
        rgWorkbook = (Excel.Workbook)rgWorksheet.Parent;
        // Saved is read before any SpecialCells call so the restore in the finally block can
        // compare against it.
        isWorkbookSaved = rgWorkbook.Saved;
        // Ranges within the limit take one call. Both the emulation and the native call collapse
        // any error to null.
        if (adxRangeUtils.RowsCount(ARange) <= adxRangeUtils.EXCEL_LIMIT_SPECIALCELLS_ROWS_COUNT_MAX) {
          try {
            if (adxRangeUtils.IsSingleCellRange(ARange))
              result = adxRangeUtils.SingleValueSpecialCells(ARange, Type_, Value);
            else
              result = ARange.SpecialCells(Type_, Value);
          }
          catch {
            result = null;
          }
        }
        else {
          // Row blocking is only done for one area. A multi-area range above the row limit is
          // rejected with ek_InvalidRange.
          if (adxRangeUtils.RangeAreasCount(ARange) > 1)
            throw new EAdxExcelUtilsException(
              "Execute SpecialCells doesn''t support range with multiple areas!",
              (int)EAdxExcelUtilsException.ExceptionKind.ek_InvalidRange);
          else {
            Excel.Range rangeBlock = null;
            Excel.Range rangeBlockSpecial = null;
            // The blocks are indexed from LowerBound to UpperBound inclusive. Null blocks are
            // skipped, and errors from one block are swallowed so the remaining blocks still run.
            adxExcelRowBlocks rangeBlocks = new adxExcelRowBlocks(ARange, adxRangeUtils.EXCEL_LIMIT_SPECIALCELLS_ROWS_COUNT_MAX);
            for (int i = rangeBlocks.LowerBound; i <= rangeBlocks.UpperBound; i++ ) {
              rangeBlock = rangeBlocks[i];
              if (rangeBlock != null) {
                try {
                  try {
                    if (adxRangeUtils.IsSingleCellRange(rangeBlock))
                      rangeBlock = adxRangeUtils.SingleValueSpecialCells(rangeBlock, Type_, Value);
                    else
                      rangeBlock = rangeBlock.SpecialCells(Type_, Value);
                    // The first non-null block result becomes result and is remembered in
                    // rangeBlockSpecial. Later block results are merged in with Application.Union,
                    // which returns a new range object.
                    if (rangeBlock != null) {
                      if (result == null) {
                        result = rangeBlock;
                        rangeBlockSpecial = rangeBlock;
                      }
                    else
                        result = adxExcelUtils.Application.Union(result, rangeBlock);
                    }
                  }
                  catch { 
                    // This block intentionally here is left blank - 
                    // the goal is to process exceptions thrown by the SpecialCells method without passing them up the execution stack.
                  }
                }
                finally {
                  // Any per-block object except the first stored result is released after its
                  // iteration, including blocks already merged by Union.
                  if (rangeBlock != rangeBlockSpecial) {
                    adxUtils.ReleaseComObject(rangeBlock);
                    rangeBlock = null;
                  }
                  // On the last block, if result has been replaced by a Union, the first stored
                  // block result is no longer referenced by result and is released. If no Union
                  // happened, it is the returned object and is kept.
                  if ((i == rangeBlocks.UpperBound) && (result != rangeBlockSpecial)) {
                    adxUtils.ReleaseComObject(rangeBlockSpecial);
                    rangeBlockSpecial = null;
                  }
                }
              }
            }
          }
        }
        return result;
      }
      finally {
        // Writing Saved only when it differs restores the flag without touching the workbook when
        // nothing changed.
        if (rgWorkbook.Saved != isWorkbookSaved) {
          rgWorkbook.Saved = isWorkbookSaved;
        }
        adxUtils.ReleaseComObject(rgWorkbook);
        adxUtils.ReleaseComObject(rgWorksheet);
      }
    } // SpecialCells

    /// <summary>
    /// Returns the sheet's AutoFilter range, read from the sheet-level name "_FilterDatabase", when
    /// ARange shares at least one row with it. For example, with a filter range of A1:D50, a single
    /// cell F10 lies in rows 1 to 50 and gets A1:D50 back. The returned range is not released here,
    /// so the caller owns it.
    /// </summary>
    public static Excel.Range GetFilterRange(Excel.Range ARange, bool CheckFilterMode, bool AFilterMode) {
      Excel.Range result = null;
      Excel.Worksheet rgWorksheet = null;
      Excel.Names rgWorksheetNames = null;
      Excel.Name rgFilterDatabaseName = null;
      Excel.Range rgFilterDatabaseRange = null;
      Excel.Range rgFilterDatabaseEntireRow = null;
      Excel.Range rgIntersect = null;

      try {
        rgWorksheet = ARange.Worksheet;
        // With CheckFilterMode set, the lookup runs only when the sheet's FilterMode equals
        // AFilterMode. Otherwise the filter mode is ignored.
        if (!CheckFilterMode || ((CheckFilterMode) && (rgWorksheet.FilterMode == AFilterMode))) {
          try {
            rgWorksheetNames = rgWorksheet.Names;
            // Names.Item throws when the sheet has no such name. The catch below turns that into a
            // null result.
            rgFilterDatabaseName = rgWorksheetNames.Item("_FilterDatabase", System.Type.Missing, System.Type.Missing);
            rgFilterDatabaseRange = rgFilterDatabaseName.RefersToRange;
            if (rgFilterDatabaseRange != null) {
              rgFilterDatabaseEntireRow = rgFilterDatabaseRange.EntireRow;
              // Intersecting with the filter range's entire rows, rather than the range itself,
              // lets a cell beside the filtered columns still match.
              rgIntersect = adxExcelUtils.Application.Intersect(ARange, rgFilterDatabaseEntireRow);
              if (rgIntersect != null)
                result = rgFilterDatabaseRange;
            }
          }
          catch {
            rgFilterDatabaseRange = null;
          }
        }
        return result;
      }
      finally {
        adxUtils.ReleaseComObject(rgIntersect);
        adxUtils.ReleaseComObject(rgFilterDatabaseEntireRow);
        adxUtils.ReleaseComObject(rgFilterDatabaseName);
        adxUtils.ReleaseComObject(rgWorksheetNames);
        adxUtils.ReleaseComObject(rgWorksheet);
      }
    } // public static Excel.Range GetFilterRange

    /// <summary>
    /// Widens a selection to the data block it belongs to. Inside a list object this is the
    /// object's data body range. A single or merged cell grows to its CurrentRegion, and any other
    /// range is returned unchanged.
    /// </summary>
    public static Excel.Range ExpandRange(Excel.Range ARange, bool ACheckFilterMode = false) {
      Excel.Range result = null;
      // ListObject is read by late binding and is only present from application version 11. On
      // earlier versions HasListObject is false and the other branches decide.
      if (HasListObject(ARange)) {
        object listObject = null;
          try {
            listObject = GetListObject(ARange);
            result = adxListObjectUtils.Get_DataBodyRange(listObject);
          }
          finally {
            adxUtils.ReleaseComObject(listObject);
          }
      }
      else if (IsSingleCellRange(ARange)) {
        // CurrentRegion spans the block bounded by empty rows and columns around the cell.
        result = ARange.CurrentRegion;
        // When the cell's region shares rows with the AutoFilter range, the top edge is moved up
        // to the filter range's first row. The region's left column and bottom-right cell are
        // kept. Passing false means that with ACheckFilterMode set, this only happens while the
        // sheet is not in filter mode.
        Excel.Range filterRange = GetFilterRange(result, ACheckFilterMode, false);
        if (filterRange != null)
          result = result.Worksheet.get_Range(
            result.Worksheet.Cells[filterRange.Row, result.Column],
            result.Cells[RowsCount(result), ColumnsCount(result)]);
        // ListHeaderRows is Excel's count of header rows in the region. For A1:C10 with 3 header
        // rows, the range is resized to 8 rows (A1:C8) and offset by 2 rows (A3:C10). This leaves
        // the last header row on top and drops the rows above it.
        int ListHeaderRows = result.ListHeaderRows;
        if (ListHeaderRows > 1) {
          result = result
                    .get_Resize(RowsCount(result) - (ListHeaderRows - 1), ColumnsCount(result))
                    .get_Offset(ListHeaderRows - 1, 0);
        }
      } else
        result = ARange;
      return result;
    } // public static Excel.Range ExpandRange

    /// <summary>
    /// Adds up the row counts of every area. Areas sharing rows are counted once per area, so A1:A3
    /// plus C2:C5 gives 3 + 4 = 7.
    /// </summary>
    public static int CalculateRowsCount(Excel.Range ARange) {
      int result = 0;
      Excel.Areas areas = null;
      Excel.Range areaRange = null;
      try {
        areas = ARange.Areas;
        for (int i = 1; i <= areas.Count; i++) {
          try {
            areaRange = areas[i];
            result += adxRangeUtils.RowsCount(areaRange);
          }
          finally {
            adxUtils.ReleaseComObject(areaRange);
            areaRange = null;
          }
        }
        return result;
      }
      finally {
        adxUtils.ReleaseComObject(areas);
      }
    } // public static int CalculateRowsCount

    /// <summary>
    /// Builds an external reference in the form '[Book]Sheet'!Address around an address that is
    /// already formatted.
    /// </summary>
    public static string CompileFullAddress(Excel.Worksheet AWorkSheet, string ALocalRangeAddress) {
      string result = String.Empty;
      Excel.Workbook parentExcelWorkbook = null;
      try {
        parentExcelWorkbook = (Excel.Workbook)AWorkSheet.Parent;

        StringBuilder escapedWookbookName = new StringBuilder(parentExcelWorkbook.Name);
        // Inside a quoted reference an apostrophe is doubled, so a sheet named Year's Plan is
        // written as '[Book.xlsx]Year''s Plan'!A1.
        escapedWookbookName.Replace("\'", "\'\'");
        StringBuilder escapedWorkSheetName = new StringBuilder(AWorkSheet.Name);
        escapedWorkSheetName.Replace("\'", "\'\'");

        result = String.Format("'[{0}]{1}'!{2}", escapedWookbookName.ToString(), escapedWorkSheetName.ToString(), ALocalRangeAddress);
        return result;

      }
      finally {
        adxUtils.ReleaseComObject(parentExcelWorkbook);
      }
    } // public static string CompileFullAddress

    public static bool IsRowsOutlined(Excel.Range ARange) {
      Excel.Range rgRows = null;
      try {
        rgRows = ARange.Rows;
        return (rgRows.OutlineLevel == null);
      }
      finally {
        adxUtils.ReleaseComObject(rgRows);
      }
    } // public static bool IsRowsOutlined

    public static bool IsColumnsOutlined(Excel.Range ARange) {
      Excel.Range rgColumns = null;
      try {
        rgColumns = ARange.Columns;
        return (rgColumns.OutlineLevel == null);
      }
      finally {
        adxUtils.ReleaseComObject(rgColumns);
      }
    } // public static bool IsColumnsOutlined

    /// <summary>
    /// A range counts as filtered when its list object reports a filter, or when the sheet is in
    /// filter mode and its AutoFilter range shares rows with ARange.
    /// </summary>
    public static bool IsRangeFiltered(Excel.Range ARange) {
      bool result = false;
      
      bool rgListIsFiltered = false;

      object rgListObject = GetListObject(ARange);
      if (rgListObject != null) {
        try {
          rgListIsFiltered = adxListObjectUtils.IsFiltered(rgListObject);
        }
        finally {
          adxUtils.ReleaseComObject(rgListObject);
        }
      }

      // GetFilterRange with CheckFilterMode and AFilterMode both true returns non-null only while
      // the sheet's FilterMode is true.
      result = (rgListIsFiltered || (GetFilterRange(ARange, true, true) != null));
      
      return result;
    }

    /// <summary>
    /// True for one area that is either a single cell or reports MergeCells as true. Because of the
    /// merged case, callers reading Cells[1,1] act on a merged block's top-left cell.
    /// </summary>
    public static bool IsSingleCellRange(Excel.Range ARange) {
      return ((adxRangeUtils.RangeAreasCount(ARange) == 1) &&
              ((adxRangeUtils.ColumnsCount(ARange) == 1 && adxRangeUtils.RowsCount(ARange) == 1) ||
               (adxRangeUtils.IsMergedCell(ARange))));
    } // public static bool IsSingleCellRange

    /// <summary>
    /// MergeCells comes back as a boxed object. A null or non-bool value counts as not merged.
    /// </summary>
    public static bool IsMergedCell(Excel.Range ARange) {
      object mergeCellsValue = ARange.MergeCells;
      return ((mergeCellsValue != null) && (mergeCellsValue is bool) && ((bool)mergeCellsValue));
    } // public static bool IsMergedCell

    /// <summary>
    /// Replaces formulas in ARange with their current values, using either value assignment or copy
    /// and paste values.
    /// </summary>
    public static void RangeValueToConst(Excel.Range ARange, ConstConversionType AConversionType) {
      Excel.Range area = null;
      Excel.Range rgSingleCell;
      Excel.Areas areas = null;

      switch (AConversionType) {

        case ConstConversionType.cctAssignment:

          if (adxRangeUtils.IsSingleCellRange(ARange)) {
            rgSingleCell = null;
            try {
              rgSingleCell = (Excel.Range)ARange.Cells[1, 1];
              // Reading Value2 and writing it back replaces the formula with its evaluated value.
              // For a merged cell only the top-left cell is written.
              rgSingleCell.Value2 = rgSingleCell.Value2;
            }
            finally {
              adxUtils.ReleaseComObject(rgSingleCell);
            }
          }
          else {
            try {
              areas = ARange.Areas;
              for (int i = 1; i <= areas.Count; i++) {
                try {
                  area = areas[i];
                  // Each area is handled separately. Any COMException from the write is rethrown
                  // as ek_SetValueFailed, with a message pointing at long strings.
                  area.Value2 = area.Value2;
                }
                catch (COMException) {
                  throw new EAdxExcelUtilsException(
                    "Setting Value property of Range class failed.\nThe source array of values contain large strings.",
                    (int)EAdxExcelUtilsException.ExceptionKind.ek_SetValueFailed);
                }
                finally {
                  adxUtils.ReleaseComObject(area);
                  area = null;
                }
              }
            }
            finally {
              adxUtils.ReleaseComObject(areas);
            }
          }

          break;

        // Copy followed by PasteSpecial with xlPasteValues onto the same area overwrites formulas
        // with values through the clipboard.
        case ConstConversionType.cctClipboard:

          try {
            areas = ARange.Areas;
            for (int i = 1; i <= areas.Count; i++) {
              try {
                area = areas[i];
                area.Copy(System.Type.Missing);
                area.PasteSpecial(
                  Excel.XlPasteType.xlPasteValues,
                  Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                  false,
                  false);
              }
              finally {
                adxUtils.ReleaseComObject(area);
                area = null;
              }
            }
          }
          finally {
            adxUtils.ReleaseComObject(areas);
            // Clearing CutCopyMode in the finally block ends the copy state even when a paste
            // fails.
            adxExcelUtils.Application.CutCopyMode = false;
          }

          break;
      }

    } // public static void RangeValueToConst

    /// <summary>
    /// Trims ARange to the rectangle that actually holds content. If the range is filtered, it is
    /// simply intersected with the sheet's used range. Otherwise the bounds are found with Find and
    /// intersected back with ARange. For A1:Z100 with content only in C5:F20, the bounds become
    /// rows 5 to 20 and columns 3 to 6, giving C5:F20.
    /// </summary>
    public static Excel.Range GetUsedDataRange(Excel.Range ARange) {
      Excel.Range result = null;
      Excel.Worksheet rgWorksheet = null;
      Excel.Range firstCell = null;
      Excel.Range usedRange = null;
      Excel.Range rgFind1 = null;
      Excel.Range rgFind2 = null;
      Excel.Range rgFind3 = null;
      Excel.Range rgFind4 = null;
      Excel.Range rangeByPosition = null;
      TExcelRangePos rangePos = new TExcelRangePos();

      try {
        rgWorksheet = ARange.Worksheet;
        // For filtered ranges the Find-based bounds below are not used, and the sheet's used range
        // gives the limits instead.
        if (IsRangeFiltered(ARange)) {
          usedRange = adxWorksheetUtils.UsedRange(rgWorksheet);
          result = adxExcelUtils.Application.Intersect(ARange, usedRange);
        }
        else {
          // The bounds start as the top-left corner. Each Find that hits widens one edge, so a
          // range with no content ends as its top-left cell.
          firstCell = (Excel.Range)ARange.Cells[1, 1];

          rangePos.TopLeft.Row = ARange.Row;
          rangePos.TopLeft.Column = ARange.Column;
          rangePos.BottomRight.Row = rangePos.TopLeft.Row;
          rangePos.BottomRight.Column = rangePos.TopLeft.Column;

          if (!IsSingleCellRange(ARange)) {
            // Find with no After argument starts after the top-left cell. The top and left edges
            // are only searched when that cell has no formula text, so a filled first cell keeps
            // them at the corner. rgFind1, searching by rows, supplies the first row, and rgFind2,
            // searching by columns, supplies the first column.
            if (string.IsNullOrEmpty(adxRangeUtils.get_FormulaR1C1(firstCell))) {
              rgFind1 = ARange.Find("*",
                                    System.Type.Missing,
                                    Excel.XlFindLookIn.xlFormulas,
                                    System.Type.Missing,
                                    Excel.XlSearchOrder.xlByRows,
                                    Excel.XlSearchDirection.xlNext,
                                    true,
                                    System.Type.Missing
                                    );
              if (rgFind1 != null)
                rangePos.TopLeft.Row = rgFind1.Row;

              rgFind2 = ARange.Find("*",
                                    System.Type.Missing,
                                    Excel.XlFindLookIn.xlFormulas,
                                    System.Type.Missing,
                                    Excel.XlSearchOrder.xlByColumns,
                                    Excel.XlSearchDirection.xlNext,
                                    true,
                                    System.Type.Missing
                                    );
              if (rgFind2 != null)
                rangePos.TopLeft.Column = rgFind2.Column;
            }

            // Searching backwards from the top-left cell wraps to the end of the range. Searching
            // by rows then gives the last filled row, and searching by columns gives the last
            // filled column.
            rgFind3 = ARange.Find("*",
                                  System.Type.Missing,
                                  Excel.XlFindLookIn.xlFormulas,
                                  System.Type.Missing,
                                  Excel.XlSearchOrder.xlByRows,
                                  Excel.XlSearchDirection.xlPrevious,
                                  true,
                                  System.Type.Missing
                                  );
            if (rgFind3 != null)
              rangePos.BottomRight.Row = rgFind3.Row;

            rgFind4 = ARange.Find("*",
                                  System.Type.Missing,
                                  Excel.XlFindLookIn.xlFormulas,
                                  System.Type.Missing,
                                  Excel.XlSearchOrder.xlByColumns,
                                  Excel.XlSearchDirection.xlPrevious,
                                  true,
                                  System.Type.Missing
                                  );
            if (rgFind4 != null)
              rangePos.BottomRight.Column = rgFind4.Column;
          }

          // The intersection with ARange keeps the result inside the caller's range.
          rangeByPosition = adxRangeUtils.RangeByPos(rgWorksheet, rangePos);
          result = adxExcelUtils.Application.Intersect(rangeByPosition, ARange);
        }
        return result;
      }
      finally {
        adxUtils.ReleaseComObject(rangeByPosition);
        adxUtils.ReleaseComObject(rgFind4);
        adxUtils.ReleaseComObject(rgFind3);
        adxUtils.ReleaseComObject(rgFind2);
        adxUtils.ReleaseComObject(rgFind1);
        adxUtils.ReleaseComObject(usedRange);
        adxUtils.ReleaseComObject(firstCell);
        adxUtils.ReleaseComObject(rgWorksheet);
      }
    } // GetUsedDataRange

    /// <summary>
    /// Reads the ListObject property by late binding, only on version 11 and later. The object is
    /// released at once, so only the true or false answer leaves the method.
    /// </summary>
    public static bool HasListObject(Excel.Range ARange) {
      bool result = false;
      object rangeListObject = null;
      try {
        if ((int)adxExcelUtils.Application.appVersion >= 11) {
          rangeListObject = ARange.GetType().InvokeMember("ListObject", BindingFlags.GetProperty, null, ARange, null);
          result = (rangeListObject != null);
        }
      }
      finally {
        adxUtils.ReleaseComObject(rangeListObject);
      }
      return result;
    } // public static bool HasListObject

    // ContainsMergedCells - intended for the discontinuous ranges
    public static bool ContainsMergedCells(Excel.Range ARange) {
      // Checks the first cell directly. If it is not merged, uses the application's shared
      // FindFormat with MergeCells set and calls Find with SearchFormat true, so any merged cell
      // in any area is found.
      bool result = false;
      object rangeFindFormat = null;
      Excel.Range firstRangeCell = null;
      try {
        firstRangeCell = (Excel.Range)ARange.Cells[1, 1];
        result = adxRangeUtils.IsMergedCell(firstRangeCell);
        // FindFormat is read by late binding and only from version 10 on. Earlier versions report
        // only on the first cell.
        if (!result && ((int)adxExcelUtils.Application.appVersion >= 10)) {
          rangeFindFormat = adxExcelUtils.Application.excelApp.GetType().InvokeMember(
             "FindFormat", BindingFlags.GetProperty,
             null, adxExcelUtils.Application.excelApp, null);
          // FindFormat is application-wide state shared with other searches. It is cleared before
          // setting MergeCells so earlier criteria do not narrow the match, and cleared again
          // afterward so this criterion does not affect later Find calls.
          rangeFindFormat.GetType().InvokeMember("Clear", BindingFlags.InvokeMethod,
             null, rangeFindFormat, null);
          rangeFindFormat.GetType().InvokeMember("MergeCells", BindingFlags.SetProperty,
             null, rangeFindFormat, new object[] { true });
          // The ninth argument is SearchFormat, set to true. The empty search text together with
          // xlPart matches on format alone.
          result = (null != ARange.GetType().InvokeMember(
             "Find", BindingFlags.InvokeMethod,
             null, ARange, new object[] { "", System.Type.Missing, Excel.XlFindLookIn.xlFormulas,
                                          Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByRows,
                                          Excel.XlSearchDirection.xlNext, false, System.Type.Missing, true }));
          rangeFindFormat.GetType().InvokeMember("Clear", BindingFlags.InvokeMethod,
             null, rangeFindFormat, null);
        }
      }
      finally {
        adxUtils.ReleaseComObject(firstRangeCell);
        adxUtils.ReleaseComObject(rangeFindFormat);
      }
      return result;
    } // public static bool ContainsMergedCells

    // HasFormulaCells - intended for the discontinuous ranges
    public static bool HasFormulaCells(Excel.Range ARange) {
      // A cell is found when its formula text contains "=" followed by anything, searched across
      // every area.
      bool result = false;
      Excel.Range found = null;
      try {
        found = ARange.Find("=*",
             System.Type.Missing, Excel.XlFindLookIn.xlFormulas,
             Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByRows,
             Excel.XlSearchDirection.xlNext, true, System.Type.Missing
        );
        result = !(found == null);
      }
      finally {
        adxUtils.ReleaseComObject(found);
      }
      return result;
    } // public static bool HasFormulaCells

    /// <summary>
    /// Reading QueryTable may throw when the range has none. Any exception is treated the same as a
    /// null result, giving false.
    /// </summary>
    public static bool HasQueryTable(Excel.Range ARange) {
      bool result = false;
      Excel.QueryTable rangeQueryTable = null;
      try {
        try {
          rangeQueryTable = ARange.QueryTable;
          result = !(rangeQueryTable == null);
        }
        catch {
          result = false;
        }
      }
      finally {
        adxUtils.ReleaseComObject(rangeQueryTable);
      }
      return result;
    } // public static bool HasQueryTable

    /// <summary>
    /// As in HasQueryTable, an exception while reading PivotTable counts as no pivot table.
    /// </summary>
    public static bool HasPivotTable(Excel.Range ARange) {
      bool result = false;
      Excel.PivotTable rangePivotTable = null;
      try {
        try {
          rangePivotTable = ARange.PivotTable;
          result = !(rangePivotTable == null);
        }
        catch {
          result = false;
        }
      }
      finally {
        adxUtils.ReleaseComObject(rangePivotTable);
      }
      return result;
    } // public static bool HasPivotTable

    /// <summary>
    /// The last row needed is Row + NewRowsCount - 1. On a sheet of 1,048,576 rows, a range
    /// starting at row 1,048,570 that needs 10 rows ends at 1,048,579 and throws
    /// ek_LackFreeSpaceForResize.
    /// </summary>
    public static void CheckRangeResize(Excel.Range ARange, int NewRowsCount) {
      Excel.Worksheet rgWorksheet = null;
      Excel.Range rgRows = null;
      try {
        rgWorksheet = ARange.Worksheet;
        rgRows = rgWorksheet.Rows;
        if (ARange.Row + NewRowsCount - 1 > rgRows.Count)
          throw new EAdxExcelUtilsException(
            "There is not enough space to insert new rows into the worksheet.",
            (int)EAdxExcelUtilsException.ExceptionKind.ek_LackFreeSpaceForResize);
      }
      finally {
        adxUtils.ReleaseComObject(rgRows);
        adxUtils.ReleaseComObject(rgWorksheet);
      }
    } // public static void CheckRangeResize

    /// <summary>
    /// Offset throws a COMException when the shifted range would fall off the sheet. That error is
    /// rethrown as ek_RangeOffsetFailed.
    /// </summary>
    public static Excel.Range RangeOffset(Excel.Range ARange, int RowOffset, int ColumnOffset) {
      try {
        return ARange.get_Offset(RowOffset, ColumnOffset);
      }
      catch (COMException) {
        throw new EAdxExcelUtilsException(
          "There is not enough space to move the data within the worksheet.",
          (int)EAdxExcelUtilsException.ExceptionKind.ek_RangeOffsetFailed);
      }
    } // public static Excel.Range RangeOffset

    /// <summary>
    /// Returns the late-bound ListObject, or null before version 11. Unlike HasListObject, the
    /// object is not released, so the caller owns it.
    /// </summary>
    public static object GetListObject(Excel.Range ARange) {
      if ((int)adxExcelUtils.Application.appVersion >= 11)
        return ARange.GetType().InvokeMember(
          "ListObject", BindingFlags.GetProperty,
          null, ARange, null);
      else return null;
    } // public static object GetListObject

    public static void RangeSelect(Excel.Range ARange) {
      Excel.Worksheet rgWorksheet = null;
      try {
        rgWorksheet = ARange.Worksheet;
        // The worksheet is activated first because Select on a range of an inactive sheet fails.
        adxWorksheetUtils.Activate(rgWorksheet);
        ARange.Select();
      }
      finally {
        adxUtils.ReleaseComObject(rgWorksheet);
      }
    } // public static void RangeSelect

    public static string Address(Excel.Range ARange,
      bool RowAbsolute, bool ColumnAbsolute,
      Excel.XlReferenceStyle ReferenceStyle, bool External, object RelativeTo) {
      // Address is read by late binding with adxExcelUtils.Application.EnglishCulture as the
      // call's culture, rather than the thread's culture. AddressA1 and AddressR1C1 below do the
      // same with a fixed reference style.
      return (string)ARange.GetType().InvokeMember("Address", BindingFlags.GetProperty, null, ARange,
        new object[] { RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo }, adxExcelUtils.Application.EnglishCulture);
    } // public static string Address

    public static string AddressR1C1(Excel.Range ARange,
      bool RowAbsolute, bool ColumnAbsolute, bool External, object RelativeTo) {
      return (string)ARange.GetType().InvokeMember("Address", BindingFlags.GetProperty, null, ARange,
        new object[] { RowAbsolute, ColumnAbsolute, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlR1C1, External, RelativeTo }, adxExcelUtils.Application.EnglishCulture);
    } // public static string AddressR1C1

    public static string AddressA1(Excel.Range ARange,
      bool RowAbsolute, bool ColumnAbsolute, bool External, object RelativeTo) {
      return (string)ARange.GetType().InvokeMember("Address", BindingFlags.GetProperty, null, ARange,
        new object[] { RowAbsolute, ColumnAbsolute, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, External, RelativeTo }, adxExcelUtils.Application.EnglishCulture);
    } // public static string AddressA1

    public static string AddressLocal(Excel.Range ARange,
      bool RowAbsolute, bool ColumnAbsolute,
      Excel.XlReferenceStyle ReferenceStyle, bool External, object RelativeTo) {
      // Early-bound AddressLocal, which formats the address in the user's locale, unlike the
      // culture-fixed Address variants.
      return ARange.get_AddressLocal(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);
    } // public static string AddressLocal

    /// <summary>
    /// The formula getters and setters all go through late binding with the same culture as
    /// Address, so A1 and R1C1 formula text uses that culture and not the thread's.
    /// </summary>
    public static string get_FormulaA1(Excel.Range ARange) {
      return (string)ARange.GetType().InvokeMember("Formula", BindingFlags.GetProperty, null, ARange,
        null, adxExcelUtils.Application.EnglishCulture);
    } // public static string get_FormulaA1

    public static string set_FormulaA1(Excel.Range ARange, string AFormulaA1) {
      return (string)ARange.GetType().InvokeMember("Formula", BindingFlags.SetProperty, null, ARange,
        new object[] {AFormulaA1}, adxExcelUtils.Application.EnglishCulture);
    } // public static string set_FormulaA1

    public static string get_FormulaR1C1(Excel.Range ARange) {
      return (string)ARange.GetType().InvokeMember("FormulaR1C1", BindingFlags.GetProperty, null, ARange,
        null, adxExcelUtils.Application.EnglishCulture);
    } // public static string get_FormulaR1C1

    public static void set_FormulaR1C1(Excel.Range ARange, string AFormulaR1C1) {
      ARange.GetType().InvokeMember("FormulaR1C1", BindingFlags.SetProperty, null, ARange,
        new object[] { AFormulaR1C1 }, adxExcelUtils.Application.EnglishCulture);
    } // public static void set_FormulaR1C1

    /// <summary>
    /// This method creates hyphen and apostrophe substitutes for all single- or multi-cell ranges that contain textual values.
    /// VBScript does not recognize TAB character sequences delimited by either apostrophe or hyphen as String data type values.
    /// Use this method only if you listen to the recommendation posted on page #1 of the comments following full article shown 
    /// at http://support.microsoft.com/kb/320369. Be warned that adopting the recommendation may lead to more serious problems!
    /// </summary>
    /// <param name="ARange">A spreadsheet range on the active Worksheet of the Workbook.</param>
    public static void ReplaceHyphenAndApostrophe(Microsoft.Office.Interop.Excel.Range ARange) {
      Excel.Range rangeCell = null;
      // A single or merged cell is edited in memory through its Value string. Non-string values
      // are left as they are.
      if (adxRangeUtils.IsSingleCellRange(ARange)) {
        try {
          rangeCell = ARange.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range;
          if (rangeCell.Value is System.String) {
            StringBuilder sb = new StringBuilder((string)rangeCell.Value);
            sb.Replace(adxRangeUtils.APOSTROPHE_SEARCH_CHAR, adxRangeUtils.APOSTROPHE_REPLACEMENT_CHAR);
            sb.Replace(adxRangeUtils.HYPHEN_SEARCH_CHAR, adxRangeUtils.HYPHEN_REPLACEMENT_CHAR);
            rangeCell.Value = sb.ToString();
          }
        }
        finally {
          adxUtils.ReleaseComObject(rangeCell);
        }
      }
      else {
        // DisplayAlerts is turned off around Range.Replace so Excel shows no prompts. It is
        // restored in the finally block only if it now differs from the saved value.
        bool savedDisplayAlerts = adxExcelUtils.Application.DisplayAlerts;
        adxExcelUtils.Application.DisplayAlerts = false;
        try {
          // Apostrophes are replaced before hyphens. Each Replace matches parts of cell contents.
          ARange.Replace(
            adxRangeUtils.APOSTROPHE_SEARCH_STRING,
            adxRangeUtils.APOSTROPHE_REPLACEMENT_STRING,
            Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByRows, true, System.Type.Missing);
          ARange.Replace(
            adxRangeUtils.HYPHEN_SEARCH_STRING,
            adxRangeUtils.HYPHEN_REPLACEMENT_STRING,
            Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByRows, true, System.Type.Missing);
        }
        finally {
          if (adxExcelUtils.Application.DisplayAlerts != savedDisplayAlerts) {
            adxExcelUtils.Application.DisplayAlerts = savedDisplayAlerts;
          }
        }
      }
    }
    #endregion
  } // adxRangeUtils
} // namespace ValriVia.Common.XL
