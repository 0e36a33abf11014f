// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel / Office core), written over ClosedXML:
// the enumerations the add-in uses, with the values of the Excel type library.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlCellType { xlCellTypeConstants = 2, xlCellTypeBlanks = 4, xlCellTypeVisible = 12, xlCellTypeFormulas = -4123, xlCellTypeComments = -4144 }
    public enum XlSpecialCellsValue { xlNumbers = 1, xlTextValues = 2, xlLogical = 4, xlErrors = 16 }
    public enum XlSortOrder { xlAscending = 1 }
    public enum XlSortOrientation { xlSortColumns = 1 }
    public enum XlSortMethod { xlPinYin = 1 }
    public enum XlSortDataOption { xlSortNormal = 0 }
    public enum XlYesNoGuess { xlYes = 1, xlNo = 2 }
    public enum XlDeleteShiftDirection { xlShiftToLeft = -4159 }
    public enum XlInsertShiftDirection { xlShiftDown = -4121, xlShiftToRight = -4161 }
    public enum XlPasteType { xlPasteAll = -4104, xlPasteValues = -4163, xlPasteValuesAndNumberFormats = 12 }
    public enum XlPasteSpecialOperation { xlPasteSpecialOperationNone = -4142 }
    public enum XlFindLookIn { xlFormulas = -4123, xlValues = -4163 }
    public enum XlLookAt { xlWhole = 1, xlPart = 2 }
    public enum XlSearchOrder { xlByRows = 1, xlByColumns = 2 }
    public enum XlSearchDirection { xlNext = 1, xlPrevious = 2 }
    public enum XlAutoFillType { xlFillSeries = 2 }
    public enum XlCalculation { xlCalculationAutomatic = -4105, xlCalculationManual = -4135 }
    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }
    public enum XlSheetType { xlWorksheet = -4167 }
    /// <summary>
    /// Excel's xlSheetVeryHidden = 2 is not declared here.
    /// </summary>
    public enum XlSheetVisibility { xlSheetVisible = -1, xlSheetHidden = 0 }
    public enum XlWindowState { xlMinimized = -4140, xlNormal = -4143 }
    /// <summary>
    /// Excel also defines xlCut = 2, but only xlCopy is declared here.
    /// </summary>
    public enum XlCutCopyMode { xlCopy = 1 }
    public enum XlMousePointer { xlDefault = -4143, xlNorthwestArrow = 1 }
    public enum XlBuiltInDialog { xlDialogEditColor = 223 }
}
