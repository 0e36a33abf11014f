// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel / Office core), written over ClosedXML:
// the interfaces as the Excel type library names them, with the members the add-in uses. Optional parameters
// default to null; null and Type.Missing both mean "not given". Formula and FormulaR1C1 are reached by name only,
// so they are members of the Range class alone (the add-in's own set_FormulaR1C1 extension would clash with them).
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Application
    {
        Application Application { get; }
        string Name { get; }
        string Version { get; }
        int Build { get; }
        int Hwnd { get; }
        bool Ready { get; }
        bool UserControl { get; set; }
        bool Visible { get; set; }
        Workbooks Workbooks { get; }
        Workbook ActiveWorkbook { get; }
        object ActiveSheet { get; }
        Window ActiveWindow { get; }
        Range ActiveCell { get; }
        object Selection { get; }
        Windows Windows { get; }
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
        CellFormat FindFormat { get; set; }
        AutoCorrect AutoCorrect { get; }
        XlMousePointer Cursor { get; set; }
        Dialogs Dialogs { get; }
        object InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null,
            object HelpFile = null, object HelpContextID = null, object Type = null);
        Range get_Range(object Cell1, object Cell2 = null);
        Range Union(Range Arg1, Range Arg2, params object[] Args);
        Range Intersect(Range Arg1, Range Arg2, params object[] Args);
        object ConvertFormula(object Formula, XlReferenceStyle FromReferenceStyle, object ToReferenceStyle = null, object ToAbsolute = null, object RelativeTo = null);
        object Evaluate(object Name);
        void Quit();
    }

    public interface Application : _Application, AppEvents_Event { }

    public delegate void AppEvents_NewWorkbookEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookDeactivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);
    public delegate void AppEvents_SheetActivateEventHandler(object Sh);
    public delegate void AppEvents_SheetDeactivateEventHandler(object Sh);
    public delegate void AppEvents_WindowActivateEventHandler(Workbook Wb, Window Wn);
    public delegate void AppEvents_WindowDeactivateEventHandler(Workbook Wb, Window Wn);
    public delegate void AppEvents_WindowResizeEventHandler(Workbook Wb, Window Wn);
    public delegate void AppEvents_ProtectedViewWindowActivateEventHandler(ProtectedViewWindow Pvw);
    public delegate void AppEvents_ProtectedViewWindowDeactivateEventHandler(ProtectedViewWindow Pvw);
    public delegate void AppEvents_ProtectedViewWindowBeforeCloseEventHandler(ProtectedViewWindow Pvw, XlProtectedViewCloseReason Reason, ref bool Cancel);

    public interface AppEvents_Event
    {
        event AppEvents_NewWorkbookEventHandler NewWorkbook;
        event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        event AppEvents_WorkbookDeactivateEventHandler WorkbookDeactivate;
        event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        event AppEvents_SheetActivateEventHandler SheetActivate;
        event AppEvents_SheetDeactivateEventHandler SheetDeactivate;
        event AppEvents_WindowActivateEventHandler WindowActivate;
        event AppEvents_WindowDeactivateEventHandler WindowDeactivate;
        event AppEvents_WindowResizeEventHandler WindowResize;
        event AppEvents_ProtectedViewWindowActivateEventHandler ProtectedViewWindowActivate;
        event AppEvents_ProtectedViewWindowDeactivateEventHandler ProtectedViewWindowDeactivate;
        event AppEvents_ProtectedViewWindowBeforeCloseEventHandler ProtectedViewWindowBeforeClose;
    }

    public interface Dialogs
    {
        Dialog this[XlBuiltInDialog Index] { get; }
    }

    public interface Dialog
    {
        bool Show(params object[] Args);
    }

    public interface ProtectedViewWindow
    {
        string Caption { get; }
        Workbook Workbook { get; }
    }

    public interface Workbooks : IEnumerable
    {
        Application Application { get; }
        int Count { get; }
        Workbook this[object Index] { get; }
        Workbook Add(object Template = null);
        Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null);
        void Close();
    }

    public interface _Workbook
    {
        Application Application { get; }
        object Parent { get; }
        string Name { get; }
        string Path { get; }
        string FullName { get; }
        bool Saved { get; set; }
        bool HasPassword { get; }
        bool MultiUserEditing { get; }
        bool Final { get; set; }
        bool ReadOnly { get; }
        Sheets Worksheets { get; }
        Sheets Sheets { get; }
        Windows Windows { get; }
        object ActiveSheet { get; }
        object get_Colors(object Index = null);
        void Activate();
        void Save();
        void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null);
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }

    public interface Workbook : _Workbook { }

    public interface Sheets : IEnumerable
    {
        Application Application { get; }
        object Parent { get; }
        int Count { get; }
        object this[object Index] { get; }
        object Add(object Before = null, object After = null, object Count = null, object Type = null);
    }

    public interface _Worksheet
    {
        Application Application { get; }
        object Parent { get; }
        string Name { get; set; }
        int Index { get; }
        XlSheetType Type { get; }
        XlSheetVisibility Visible { get; set; }
        bool ProtectContents { get; }
        bool FilterMode { get; }
        bool TransitionExpEval { get; set; }
        Names Names { get; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range UsedRange { get; }
        ListObjects ListObjects { get; }
        Sort Sort { get; }
        object Next { get; }
        Range get_Range(object Cell1, object Cell2 = null);
        object Evaluate(object Name);
        void Activate();
        void Select(object Replace = null);
        void Copy(object Before = null, object After = null);
        void Delete();
    }

    public interface Worksheet : _Worksheet { }

    public interface Window
    {
        Application Application { get; }
        object Parent { get; }
        string Caption { get; }
        object ActiveSheet { get; }
        Range ActiveCell { get; }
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

    public interface Range : IEnumerable
    {
        Application Application { get; }
        object Parent { get; }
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
        object get_Value(object RangeValueDataType = null);
        void set_Value(object RangeValueDataType, object value);
        object Value2 { get; set; }
        object Text { get; }
        object HasFormula { get; }
        object NumberFormat { get; set; }
        object ColumnWidth { get; set; }
        object Hidden { get; set; }
        object MergeCells { get; set; }
        object OutlineLevel { get; }
        Interior Interior { get; }
        Comment Comment { get; }
        QueryTable QueryTable { get; }
        PivotTable PivotTable { get; }
        ListObject ListObject { get; }
        Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            XlSearchDirection SearchDirection = XlSearchDirection.xlNext, object MatchCase = null, object MatchByte = null, object SearchFormat = null);
        Range FindNext(object After = null);
        bool Replace(object What, object Replacement, object LookAt = null, object SearchOrder = null, object MatchCase = null,
            object MatchByte = null, object SearchFormat = null, object ReplaceFormat = null);
        Range SpecialCells(XlCellType Type, object Value = null);
        object Sort(object Key1 = null, XlSortOrder Order1 = XlSortOrder.xlAscending, object Key2 = null, object Type = null,
            XlSortOrder Order2 = XlSortOrder.xlAscending, object Key3 = null, XlSortOrder Order3 = XlSortOrder.xlAscending,
            XlYesNoGuess Header = XlYesNoGuess.xlNo, object OrderCustom = null, object MatchCase = null,
            XlSortOrientation Orientation = XlSortOrientation.xlSortColumns, XlSortMethod SortMethod = XlSortMethod.xlPinYin,
            XlSortDataOption DataOption1 = XlSortDataOption.xlSortNormal, XlSortDataOption DataOption2 = XlSortDataOption.xlSortNormal,
            XlSortDataOption DataOption3 = XlSortDataOption.xlSortNormal);
        object Insert(object Shift = null, object CopyOrigin = null);
        object Delete(object Shift = null);
        object Copy(object Destination = null);
        object PasteSpecial(XlPasteType Paste = XlPasteType.xlPasteAll, XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone,
            object SkipBlanks = null, object Transpose = null);
        object AutoFill(Range Destination, XlAutoFillType Type = XlAutoFillType.xlFillDefault);
        object AutoFit();
        object Clear();
        object ClearContents();
        object Select();
        object Activate();
    }

    public interface Areas : IEnumerable
    {
        int Count { get; }
        Range this[int Index] { get; }
    }

    public interface Interior
    {
        object Color { get; set; }
    }

    public interface Names : IEnumerable
    {
        int Count { get; }
        Name Item(object Index = null, object IndexLocal = null, object RefersTo = null);
    }

    public interface Name
    {
        string Name { get; }
        object RefersTo { get; }
        Range RefersToRange { get; }
    }

    public interface WorksheetFunction
    {
        double CountIf(Range Arg1, object Arg2);
        double Count(params object[] Args);
    }

    public interface CellFormat
    {
        object MergeCells { get; set; }
        void Clear();
    }

    public interface AutoCorrect
    {
        bool AutoExpandListRange { get; set; }
    }

    public interface Sort
    {
        SortFields SortFields { get; }
    }

    public interface SortFields
    {
        int Count { get; }
        void Clear();
    }

    public interface Comment
    {
        string Text(object Text = null, object Start = null, object Overwrite = null);
    }

    public interface QueryTable { }

    public interface PivotTable { }

    public interface ListObjects : IEnumerable
    {
        int Count { get; }
        ListObject this[object Index] { get; }
    }

    public interface ListObject
    {
        string Name { get; }
        Range Range { get; }
        Range DataBodyRange { get; }
        Range HeaderRowRange { get; }
        Range TotalsRowRange { get; }
        Range InsertRowRange { get; }
        ListRows ListRows { get; }
        ListColumns ListColumns { get; }
        bool ShowAutoFilter { get; set; }
        AutoFilter AutoFilter { get; }
        bool Active { get; }
        string SharePointURL { get; }
        void Resize(Range Range);
    }

    public interface ListRows : IEnumerable
    {
        int Count { get; }
        ListRow Add(object Position = null);
    }

    public interface ListRow
    {
        int Index { get; }
        Range Range { get; }
    }

    public interface ListColumns : IEnumerable
    {
        int Count { get; }
    }

    public interface AutoFilter
    {
        bool FilterMode { get; }
        Range Range { get; }
    }
}
