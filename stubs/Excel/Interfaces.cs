// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel / Office core), written over ClosedXML:
// the interfaces as the Excel type library names them, with the members the add-in uses. Optional parameters
// default to null; null and Type.Missing both mean "not given". Members the add-in reaches by name only
// (InvokeMember) are members of the classes alone: Range's Formula and FormulaR1C1 (the add-in's own
// set_FormulaR1C1 extension would clash with them), the tables (ListObjects), the sort fields, FindFormat,
// AutoCorrect, Worksheet's Evaluate and Delete, WorksheetFunction's Count.
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Application
    {
        string Name { get; }
        string Version { get; }
        int Build { get; }
        int Hwnd { get; }
        bool Ready { get; }
        bool UserControl { get; set; }
        Workbooks Workbooks { get; }
        Workbook ActiveWorkbook { get; }
        object ActiveSheet { get; }
        Window ActiveWindow { get; }
        object Selection { get; }
        WorksheetFunction WorksheetFunction { get; }
        Microsoft.Office.Core.LanguageSettings LanguageSettings { get; }
        bool ScreenUpdating { get; set; }
        bool DisplayAlerts { get; set; }
        bool EnableEvents { get; set; }
        bool Interactive { get; set; }
        XlCalculation Calculation { get; set; }
        object StatusBar { get; set; }
        XlCutCopyMode CutCopyMode { get; set; }
        bool DisplayClipboardWindow { get; set; }
        XlReferenceStyle ReferenceStyle { get; set; }
        XlMousePointer Cursor { get; set; }
        Dialogs Dialogs { get; }
        object InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null,
            object HelpFile = null, object HelpContextID = null, object Type = null);
        Range get_Range(object Cell1, object Cell2 = null);
        Range Union(Range Arg1, Range Arg2);
        Range Intersect(Range Arg1, Range Arg2);
        object ConvertFormula(object Formula, XlReferenceStyle FromReferenceStyle, object ToReferenceStyle = null, object ToAbsolute = null, object RelativeTo = null);
    }

    public interface Application : _Application, AppEvents_Event { }

    public delegate void AppEvents_NewWorkbookEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);
    public delegate void AppEvents_SheetActivateEventHandler(object Sh);
    public delegate void AppEvents_SheetDeactivateEventHandler(object Sh);
    public delegate void AppEvents_WindowActivateEventHandler(Workbook Wb, Window Wn);
    public delegate void AppEvents_WindowDeactivateEventHandler(Workbook Wb, Window Wn);
    public delegate void AppEvents_WindowResizeEventHandler(Workbook Wb, Window Wn);

    public interface AppEvents_Event
    {
        event AppEvents_NewWorkbookEventHandler NewWorkbook;
        event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        event AppEvents_SheetActivateEventHandler SheetActivate;
        event AppEvents_SheetDeactivateEventHandler SheetDeactivate;
        event AppEvents_WindowActivateEventHandler WindowActivate;
        event AppEvents_WindowDeactivateEventHandler WindowDeactivate;
        event AppEvents_WindowResizeEventHandler WindowResize;
    }

    public interface Dialogs
    {
        Dialog this[XlBuiltInDialog Index] { get; }
    }

    public interface Dialog
    {
        bool Show(params object[] Args);
    }

    public interface Workbooks
    {
        int Count { get; }
        Workbook this[object Index] { get; }
        Workbook Add(object Template = null);
        /// <summary>
        /// Only the file name can be given here, unlike Excel's Workbooks.Open, which also takes
        /// optional arguments such as UpdateLinks, ReadOnly and Password.
        /// </summary>
        Workbook Open(string Filename);
    }

    public interface _Workbook
    {
        Application Application { get; }
        string Name { get; }
        string Path { get; }
        bool Saved { get; set; }
        bool HasPassword { get; }
        bool MultiUserEditing { get; }
        bool Final { get; set; }
        Sheets Worksheets { get; }
        Windows Windows { get; }
        object ActiveSheet { get; }
        object get_Colors(object Index = null);
        void Activate();
        /// <summary>
        /// Excel's SaveAs also takes optional arguments after Filename, such as FileFormat and
        /// Password; this interface has only Filename.
        /// </summary>
        void SaveAs(object Filename = null);
        /// <summary>
        /// Excel's Close also takes optional Filename and RouteWorkbook arguments after
        /// SaveChanges; this interface has only SaveChanges.
        /// </summary>
        void Close(object SaveChanges = null);
    }

    public interface Workbook : _Workbook { }

    public interface Sheets : IEnumerable
    {
        int Count { get; }
        object this[object Index] { get; }
        object Add(object Before = null, object After = null, object Count = null, object Type = null);
    }

    public interface _Worksheet
    {
        Application Application { get; }
        object Parent { get; }
        string Name { get; set; }
        XlSheetType Type { get; }
        /// <summary>
        /// Read-only here, unlike Excel, where a sheet's Visible can also be set to hide or show
        /// it.
        /// </summary>
        XlSheetVisibility Visible { get; }
        bool ProtectContents { get; }
        bool FilterMode { get; }
        bool TransitionExpEval { get; set; }
        Names Names { get; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range UsedRange { get; }
        object Next { get; }
        Range get_Range(object Cell1, object Cell2 = null);
        void Activate();
        void Copy(object Before = null, object After = null);
    }

    public interface Worksheet : _Worksheet { }

    public interface Window
    {
        object ActiveSheet { get; }
        Sheets SelectedSheets { get; }
        bool Visible { get; set; }
        XlWindowState WindowState { get; set; }
        int Hwnd { get; }
        object Activate();
    }

    public interface Windows : IEnumerable
    {
        int Count { get; }
        Window this[object Index] { get; }
    }

    public interface Range
    {
        Worksheet Worksheet { get; }
        object this[object RowIndex, object ColumnIndex = null] { get; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range EntireRow { get; }
        Range EntireColumn { get; }
        Range CurrentRegion { get; }
        Areas Areas { get; }
        int Count { get; }
        int Row { get; }
        int Column { get; }
        int ListHeaderRows { get; }
        Range get_Offset(object RowOffset = null, object ColumnOffset = null);
        Range get_Resize(object RowSize = null, object ColumnSize = null);
        string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null);
        string get_AddressLocal(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null);
        object Value { get; set; }
        void set_Value(object RangeValueDataType, object value);
        object Value2 { get; set; }
        object Text { get; }
        object HasFormula { get; }
        /// <summary>
        /// Write-only here, unlike Excel, where NumberFormat can also be read back.
        /// </summary>
        object NumberFormat { set; }
        /// <summary>
        /// Write-only here, unlike Excel, where ColumnWidth can also be read back.
        /// </summary>
        object ColumnWidth { set; }
        object Hidden { get; set; }
        object MergeCells { get; set; }
        object OutlineLevel { get; }
        Interior Interior { get; }
        Comment Comment { get; }
        QueryTable QueryTable { get; }
        PivotTable PivotTable { get; }
        Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            XlSearchDirection SearchDirection = XlSearchDirection.xlNext, object MatchCase = null, object MatchByte = null, object SearchFormat = null);
        Range FindNext(object After = null);
        /// <summary>
        /// Excel's Replace also takes optional SearchFormat and ReplaceFormat arguments; this
        /// interface stops at MatchByte.
        /// </summary>
        bool Replace(object What, object Replacement, object LookAt = null, object SearchOrder = null, object MatchCase = null, object MatchByte = null);
        Range SpecialCells(XlCellType Type, object Value = null);
        object Sort(object Key1 = null, XlSortOrder Order1 = XlSortOrder.xlAscending, object Key2 = null, object Type = null,
            XlSortOrder Order2 = XlSortOrder.xlAscending, object Key3 = null, XlSortOrder Order3 = XlSortOrder.xlAscending,
            XlYesNoGuess Header = XlYesNoGuess.xlNo, object OrderCustom = null, object MatchCase = null,
            XlSortOrientation Orientation = XlSortOrientation.xlSortColumns, XlSortMethod SortMethod = XlSortMethod.xlPinYin,
            XlSortDataOption DataOption1 = XlSortDataOption.xlSortNormal, XlSortDataOption DataOption2 = XlSortDataOption.xlSortNormal,
            XlSortDataOption DataOption3 = XlSortDataOption.xlSortNormal);
        object Insert(object Shift = null);
        object Delete(object Shift = null);
        object Copy(object Destination = null);
        object PasteSpecial(XlPasteType Paste = XlPasteType.xlPasteAll, XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone,
            object SkipBlanks = null, object Transpose = null);
        object AutoFill(Range Destination, XlAutoFillType Type);
        object AutoFit();
        object Clear();
        object ClearContents();
        object Select();
    }

    public interface Areas
    {
        int Count { get; }
        Range this[int Index] { get; }
    }

    public interface Interior
    {
        object Color { get; set; }
    }

    public interface Names
    {
        Name Item(object Index = null, object IndexLocal = null, object RefersTo = null);
    }

    public interface Name
    {
        Range RefersToRange { get; }
    }

    public interface WorksheetFunction
    {
        double CountIf(Range Arg1, object Arg2);
    }

    /// <summary>
    /// No members here, unlike Excel's Comment, which has members such as Text and Delete.
    /// </summary>
    public interface Comment { }

    public interface QueryTable { }

    public interface PivotTable { }
}
