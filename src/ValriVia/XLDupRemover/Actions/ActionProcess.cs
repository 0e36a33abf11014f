/*
 * Finds duplicate or unique rows in one Excel table, or compares two tables, and then applies the
 * chosen action to the matching rows. The constructor stores the options, creates the result
 * holder and the range descriptors for the single table (SourceSSR) or the two compared tables
 * (FirstSourceCTR, SecondSourceCTR), and publishes itself through the static instance field.
 * Callers check the chosen ranges with ValidateSourceRange and ValidateSecondRange and then call
 * Run. Run raises BeforeStart, freezes several application settings, hands the work to the nested
 * ActionProcessSSR or ActionProcessCTR worker, restores the settings and raises AfterFinish. The
 * workers share this object's Options, ActionResult, DataChanged, ProcessedRowsCount and
 * searchStopped, and they build their row keys with the compound-key helpers defined here.
 * GetFinalMessage turns the counts left in ActionResult into the closing message.
 */
using ValriVia.Common;
using ValriVia.Controllers;
using ValriVia.Templates;
using ValriVia.XL;
using ValriVia.XLDupRemover;
using ValriVia.XLDupRemover.Classes;
using ValriVia.XLDupRemover.Localization;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValriVia.XLDupRemover.Actions
{
  [ComVisible(false)]
  internal sealed partial class ActionProcess
  {
    #region Static members

    /// <summary>
    /// Holds the most recently constructed ActionProcess. CheckIfRangeOnAnotherSheet reads the
    /// source ranges through this field rather than through this, so those checks follow whichever
    /// object was created last.
    /// </summary>
    internal static ActionProcess instance = null;

    #endregion
    #region Type declarations

    /// <summary>
    /// Handler shapes for the three events: BeforeStart and ProcessRows pass only the sender, and
    /// AfterFinish also passes whether the run ended without InterruptSearch being called.
    /// </summary>
    public delegate void ActionProcessEvent(ActionProcess Sender);
    public delegate void ActionProcessFinishEvent(ActionProcess Sender, bool Success);

    #endregion
    #region Public declarations
    /// <summary>
    /// Raised by DoStartSearch at the very start of Run, after ProcessedRowsCount and searchStopped
    /// have been reset and before any Excel setting is changed.
    /// </summary>
    public event ActionProcessEvent BeforeStart;
    /// <summary>
    /// Raised from the finally block of Run, so it fires even when the search throws. The flag it
    /// carries is the negation of searchStopped.
    /// </summary>
    public event ActionProcessFinishEvent AfterFinish;
    /// <summary>
    /// Raised through DoProcessRows by the two-table search after each block of rows, and after
    /// each key that processBigData checks one by one. In the code shown, the single-range search
    /// never raises it.
    /// </summary>
    public event ActionProcessEvent ProcessRows;

    /// <summary>
    /// Set to true by the result step whenever it writes a status column, colours rows or clears
    /// rows in the source table. Nothing in this class resets it to false.
    /// </summary>
    public bool DataChanged;

    /// <summary>
    /// Settings for the run. Every branch in Run and in both nested workers reads them, including
    /// SearchSingleRange, ProcessAction, CopyOption, FindDuplicatesMode, IgnoreEmptyValues and
    /// QuickForm.
    /// </summary>
    public readonly AppOptions Options;
    /// <summary>
    /// Created once for each ActionProcess. The workers clear it and refill it with the counts and
    /// ranges that GetFinalMessage and the selection step read, and Dispose disposes it.
    /// </summary>
    public readonly ActionResult ActionResult;
    /// <summary>
    /// Describes the table used when SearchSingleRange is set. Its Item supplies the data, header
    /// and full ranges, and its KeyColumns lists the columns joined into each row's key.
    /// </summary>
    public readonly xlRange SourceSSR;
    /// <summary>
    /// The first table in two-table mode. Its rows receive the result markers and are the ones that
    /// get selected, coloured, labelled, copied or cleared.
    /// </summary>
    public readonly xlRange FirstSourceCTR;
    /// <summary>
    /// The second table in two-table mode. Its keys form the sorted lookup column, and the action
    /// itself never writes into its rows.
    /// </summary>
    public readonly xlRange SecondSourceCTR;
    /// <summary>
    /// Destination chosen for copy or move into an existing worksheet. When it is null,
    /// ValidateCopyDestRange returns at once, and the two-table Run skips its whole restore step.
    /// </summary>
    public SelectRangeControllerItem CopyDestRangeItem;

    // The older forms' progress bar and copy destination.
    public IProgressControl ProgressIndicator { get; set; }
    /// <summary>
    /// Destination handed over by the older forms. ValidateCopyDestRange() wraps it in a new
    /// CopyDestRangeItem before running the checks.
    /// </summary>
    public Excel.Range CopyDestRange { get; set; }
    public string CopyDestRangeAddress { get; set; }
    #endregion
    #region Protected declarations

    /// <summary>
    /// Set by InterruptSearch and read by CancelProcessing. In QuickForm mode the single-range
    /// worker polls this flag at most of its cancel points instead of the progress dialog's Cancel
    /// flag.
    /// </summary>
    public bool searchStopped = false;

    #endregion
    #region Constructors & Destructor
    /// <summary>
    /// Registers itself as instance before any range descriptor is built, and passes itself to each
    /// xlRange it creates.
    /// </summary>
    public ActionProcess(AppOptions AOptions)
    {
      instance = this;
      this.Options = AOptions;
      this.ActionResult = new ActionResult();

      this.SourceSSR = new xlRange(this);

      this.FirstSourceCTR = new xlRange(this);
      this.SecondSourceCTR = new xlRange(this);
    }

    /// <summary>
    /// Disposes the result holder and drops the reference to the copy destination item. The xlRange
    /// descriptors are left untouched.
    /// </summary>
    public void Dispose()
    {
      if (this.ActionResult != null)
        this.ActionResult.Dispose();
      if (CopyDestRangeItem != null)
        CopyDestRangeItem = null;
    }

    #endregion


    #region Compound Key Handling

    /// <summary>
    /// Returns the length of the longest value in the range by having Excel evaluate MAX over LEN
    /// of every cell, with cells whose LEN is an error counted as 0. The two-table search calls
    /// this on each key block and sends the block to processBigData when the result exceeds 255.
    /// Example: keys of lengths 12, 300 and 40 give 300.
    /// </summary>
    private int calculateMaxValueLength(Excel.Range range)
    {
      Excel.Range rangeFormula = null;
      string formulaContent;
      Excel.Worksheet worksheet = null;
      Excel.Areas areas = null;
      Excel.Range firstArea = null;
      Excel.Range lastArea = null;
      Excel.Range rawFirstCells = null;
      Excel.Range rawLastCells = null;
      Excel.Range firstCell = null;
      Excel.Range lastCell = null;
      try
      {
        worksheet = range.Worksheet;
        areas = range.Areas;
        firstArea = areas[1];
        lastArea = areas[areas.Count];

        rawFirstCells = firstArea.Cells;
        rawLastCells = lastArea.Cells;

        // Corners of the bounding block: the top-left cell of the first area and the bottom-right
        // cell of the last area. A range with several areas is therefore measured as one
        // rectangle, which can include cells lying between its areas.
        firstCell = rawFirstCells[1, 1] as Excel.Range;
        lastCell = rawLastCells[rawLastCells.RowsCount(), rawLastCells.ColumnsCount()] as Excel.Range;

        rangeFormula = worksheet.get_Range(firstCell, lastCell);

        // IFERROR is only available from Excel 2007 on, so earlier versions get the same result
        // through IF(ISERROR(LEN(...)),0,LEN(...)). The address is absolute and written in the
        // application's current reference style, so that Evaluate can parse it.
        if (adxExcelUtils.Application.appVersion >= ExcelVersion.Excel2007)
          formulaContent = string.Format("=MAX(IFERROR(LEN({0}),0))", adxRangeUtils.Address(rangeFormula, true, true, adxExcelUtils.Application.ReferenceStyle, false));
        else
          formulaContent = string.Format("=MAX(IF(ISERROR(LEN({0})),0,LEN({0})))", adxRangeUtils.Address(rangeFormula, true, true, adxExcelUtils.Application.ReferenceStyle, false));

        // Worksheet.Evaluate computes the array formula and returns a double, which is truncated
        // to int here.
        return (int)(double)adxExcelUtils.InvokeMethod(worksheet, "Evaluate", new object[] { formulaContent });
      }
      finally
      {
        // Every COM object obtained above is released in this block, even when Evaluate throws.
        if (areas != null)
          adxUtils.ReleaseComObject(areas);
        areas = null;

        if (worksheet != null)
          adxUtils.ReleaseComObject(worksheet);
        worksheet = null;

        if (firstArea != null)
          adxUtils.ReleaseComObject(firstArea);
        firstArea = null;

        if (rangeFormula != null)
          adxUtils.ReleaseComObject(rangeFormula);
        rangeFormula = null;

        if (lastArea != null)
          adxUtils.ReleaseComObject(lastArea);
        lastArea = null;

        if (rawFirstCells != null)
          adxUtils.ReleaseComObject(rawFirstCells);
        rawFirstCells = null;

        if (rawLastCells != null)
          adxUtils.ReleaseComObject(rawLastCells);
        rawLastCells = null;

        if (firstCell != null)
          adxUtils.ReleaseComObject(firstCell);
        firstCell = null;

        if (lastCell != null)
          adxUtils.ReleaseComObject(lastCell);
        lastCell = null;
      }
    }

    /// <summary>
    /// Gives the key length that stands for a row whose key cells are all empty. The key formula
    /// puts one tab between each pair of key columns, so the base is Count - 1, and one more is
    /// added for Excel versions before 2010. Example: three key columns give 2, or 3 before Excel
    /// 2010. Both workers compare key lengths against this value when IgnoreEmptyValues is set.
    /// </summary>
    private int compoundKey_GetEmptyCellLength(List<ColumnData> keyColumnList)
    {
      int cnt = keyColumnList.Count - 1;
      adxRangeUtils.ConstConversionType cellConversionConstantState = adxRangeUtils.ConstConversionType.PLAIN_TEXT_ENCODING;
      if (adxExcelUtils.Application.appVersion < ExcelVersion.Excel2010)
        cellConversionConstantState = adxRangeUtils.ConstConversionType.XML_ENCODING;

      // The conversion type only decides this extra 1; it is not used anywhere else in this
      // method.
      int constTrueTurn = 0;
      if (cellConversionConstantState == adxRangeUtils.ConstConversionType.XML_ENCODING)
        constTrueTurn = 1;

      return cnt + constTrueTurn;
    }

    /// <summary>
    /// Builds the R1C1 formula that joins a row's key cells into one upper-case text key. It is
    /// written relative to the first cell of formulaRange, so the same formula can be filled down
    /// the whole column. The text starts with a quoted apostrophe, the key cells follow in list
    /// order with a tab between neighbours, and UPPER makes later comparisons ignore case. Example:
    /// data starting in column A, key columns 2 and 4, formula in column F, IgnoreExtraSpaces off:
    /// =UPPER("'"&amp;RC[-4]&amp;"&lt;tab&gt;"&amp;RC[-2]).
    /// </summary>
    private string CompoundKey_CreateConcatenationFormulaR1C1(Excel.Range dataRange, Excel.Range formulaRange, List<ColumnData> keyColumnList)
    {
      string sRes = string.Empty;

      Excel.Range firstCell = null;
      try
      {
        Excel.Range cellA = null;

        // The capacity of 3000 is only a starting size; the builder grows when a formula needs
        // more.
        StringBuilder strBuilder = new StringBuilder(3000);
        strBuilder.Append("\"'\"&");
        firstCell = formulaRange.Cells[1, 1] as Excel.Range;

        int counter = 0;
        foreach (ColumnData columnData in keyColumnList)
        {
          counter += 1;
          try
          {
            // Takes the cell in the first data row at the key column's position within dataRange.
            // AddressR1C1 turns it into an offset from firstCell, so only row 1 of dataRange is
            // needed to describe every row.
            cellA = dataRange.Cells[1, columnData.Index] as Excel.Range;
            strBuilder.Append(counter > 1 ? "&" : string.Empty);

            // With IgnoreExtraSpaces, CLEAN removes non-printing characters and TRIM removes
            // leading and trailing spaces and collapses inner runs of spaces before the value
            // joins the key.
            string sTemplate = Options.IgnoreExtraSpaces ? "TRIM(CLEAN({0}))" : "{0}";

            strBuilder.AppendFormat(sTemplate, cellA.AddressR1C1(false, false, false, firstCell));
            // A tab follows every key cell except the last, which gives Count - 1 separators.
            // compoundKey_GetEmptyCellLength relies on that count.
            strBuilder.Append(counter >= 1 && counter < keyColumnList.Count ? string.Format("&\"{0}\"", "\t") : string.Empty);
          }
          finally
          {
            // Each cell is released inside the loop, so only one cell reference is held at a time.
            adxUtils.ReleaseComObject(cellA);
            cellA = null;
          }
        }
        sRes = string.Format("=UPPER({0})", strBuilder.ToString());
        return sRes;
      }
      finally
      {
        adxUtils.ReleaseComObject(firstCell);
        firstCell = null;
      }
    }

    #endregion

    /// <summary>
    /// Reset by DoStartSearch. The two-table search adds each block's row count, or 1 per key in
    /// processBigData, before it raises ProcessRows.
    /// </summary>
    public int ProcessedRowsCount { get; private set; }

    /// <summary>
    /// Runs the whole action synchronously. It raises BeforeStart, then turns off screen updating,
    /// the clipboard pane, events, automatic list expansion and automatic calculation, so that the
    /// helper columns and fills made by the search run without event handlers or recalculation. It
    /// then dispatches to the single-range or two-table path. The finally block restores these
    /// settings and raises AfterFinish even if the search throws. Screen updating is set to true
    /// rather than to its earlier value, and setting StatusBar to false hands the status bar back
    /// to Excel.
    /// </summary>
    public void Run()
    {
      bool enableEventsOld = false;
      bool autoExpandOld = false;
      // Runs before any setting is changed, so a BeforeStart handler sees the application as the
      // user left it.
      DoStartSearch();

      adxExcelUtils.Application.ScreenUpdating = false;
      bool clipboardWindowVisibleOld = adxExcelUtils.Application.ClipboardWindowVisible;
      adxExcelUtils.Application.ClipboardWindowVisible = false;
      enableEventsOld = adxExcelUtils.Application.EnableEvents;
      adxExcelUtils.Application.EnableEvents = false;

      object autoCorrect = null;
      // AutoCorrect is reached through late binding. From Excel 2003 on, AutoExpandListRange is
      // saved and switched off, so that writing into columns next to a list does not extend the
      // list. On older versions autoCorrect stays null.
      if (adxExcelUtils.Application.appVersion >= ExcelVersion.Excel2003)
      {
        autoCorrect = adxExcelUtils.Application.excelApp.GetType().InvokeMember("AutoCorrect", BindingFlags.GetProperty, null, adxExcelUtils.Application.excelApp, null);

        autoExpandOld = (bool)autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.GetProperty, null, autoCorrect, null);
        autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.SetProperty, null, autoCorrect, new object[] { false });
      }
      // Calculation stays manual for the whole run, and the previous mode is restored last in the
      // finally block, after the other settings.
      Excel.XlCalculation calculationOld = adxExcelUtils.Application.Calculation;
      adxExcelUtils.Application.Calculation = Excel.XlCalculation.xlCalculationManual;

      try
      {
        // The action's message is joined with the product caption and then used as a format
        // string, with Options.FindDataTypeName filling its placeholder.
        adxExcelUtils.Application.StatusBar = string.Format(strings.ProductCompanyName + " " + AddinManager.CaptionProductNameShort + ": " + Consts.EXCEL_STATUSBAR_PROCESS_ACTION_MESSAGES[this.Options.ProcessAction] + "...", Options.FindDataTypeName);

        // Each path creates its own worker, runs the search, and then shows the worker's outcome.
        if (Options.SearchSingleRange)
          this.processSingleRange();
        else
          this.processCompareTwoRanges();
      }
      finally
      {
        // Uses the same version test as above, so the setting is only written back when
        // autoCorrect was obtained.
        if (adxExcelUtils.Application.appVersion >= ExcelVersion.Excel2003)
          autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.SetProperty, null, autoCorrect, new object[] { autoExpandOld });

        adxExcelUtils.Application.EnableEvents = enableEventsOld;
        adxExcelUtils.Application.ClipboardWindowVisible = clipboardWindowVisibleOld;
        adxExcelUtils.Application.StatusBar = false;
        adxExcelUtils.Application.ScreenUpdating = true;
        adxUtils.ReleaseComObject(autoCorrect);
        adxExcelUtils.Application.Calculation = calculationOld;

        // Raised only after every setting has been restored, so AfterFinish handlers see the
        // normal application state.
        DoFinishSearch();
      }
    }

    /// <summary>
    /// Reports success as the negation of searchStopped. Errors caught inside the workers do not
    /// change this flag.
    /// </summary>
    private void DoFinishSearch()
    {
      if (AfterFinish != null)
        AfterFinish(this, !this.searchStopped);
    }

    /// <summary>
    /// Returns searchStopped. The single-range worker calls this in QuickForm mode, where
    /// InterruptSearch is the way a run gets stopped.
    /// </summary>
    private bool CancelProcessing()
    {
      if (this.searchStopped)
        return true;

      return false;
    }

    /// <summary>
    /// Clears the row counter and the stop flag left by any earlier run on this object before
    /// BeforeStart handlers run.
    /// </summary>
    private void DoStartSearch()
    {
      ProcessedRowsCount = 0;
      this.searchStopped = false;

      if (BeforeStart != null)
        BeforeStart(this);
    }

    private void DoProcessRows()
    {
      if (ProcessRows != null)
        ProcessRows(this);
    }

    /// <summary>
    /// Creates a new single-range worker for each run. Its Run performs the checks and the search
    /// behind the progress dialog. RunCompleted then shows the result, with screen updating turned
    /// on for the messages and afterwards set back to its previous value.
    /// </summary>
    private void processSingleRange()
    {
      ActionProcessSSR actionProcessSSR = new ActionProcessSSR(this);

      actionProcessSSR.Run();

      bool screenUpdatingOld = adxExcelUtils.Application.ScreenUpdating;
      adxExcelUtils.Application.ScreenUpdating = true;
      try
      {
        actionProcessSSR.RunCompleted();
      }
      finally
      {
        adxExcelUtils.Application.ScreenUpdating = screenUpdatingOld;
      }
    }

    /// <summary>
    /// Two-table counterpart of processSingleRange, in the same order: first the search, then
    /// RunCompleted with screen updating on, then the previous screen-updating value restored.
    /// </summary>
    private void processCompareTwoRanges()
    {
      ActionProcessCTR actionProcessCTR = new ActionProcessCTR(this);

      actionProcessCTR.Run();

      bool screenUpdatingOld = adxExcelUtils.Application.ScreenUpdating;
      adxExcelUtils.Application.ScreenUpdating = true;
      try
      {
        actionProcessCTR.RunCompleted();
      }
      finally
      {
        adxExcelUtils.Application.ScreenUpdating = screenUpdatingOld;
      }
    }

    /// <summary>
    /// Only sets the flag. The single-range worker stops at the next point where it calls
    /// CancelProcessing in QuickForm mode.
    /// </summary>
    public void InterruptSearch()
    {
      this.searchStopped = true;
    }

    /// <summary>
    /// Overload for a range chosen in a selector. A selector without a range returns with no check
    /// at all; otherwise the range is validated and its COM reference released.
    /// </summary>
    public void ValidateSourceRange(SelectRangeControllerItem item)
    {
      Excel.Range range = null;
      try
      {
        range = item.GetRange();
        if (range == null)
          return;

        ValidateSourceRange(range);
      }
      finally
      {
        if (range != null)
          Marshal.ReleaseComObject(range);
        range = null;
      }
    }

    /// <summary>
    /// Checks in a fixed order that the source range is usable. The first failure throws
    /// EAdxExcelAddinWarning with its message, and a declined prompt throws
    /// EAdxExcelAddinAbortException. The order is: one sheet selected in the active window,
    /// workbook not shared, not marked final, sheet not protected, transition formula evaluation
    /// off (the user may switch it off here), some non-empty value, at least two rows in a single
    /// area, no filter, no query table on early Excel 2003 builds, and last the first-range launch
    /// check.
    /// </summary>
    public void ValidateSourceRange(Excel.Range sourceRange)
    {
      Excel.Window activeWindow = null;
      Excel.Sheets selectedSheets = null;
      Excel.Workbook activeWorkbook = null;
      Excel.Workbook sourceWorkbook = null;
      object sourceWorksheets = null;

      try
      {
        activeWindow = adxExcelUtils.Application.ActiveWindow;
        if (activeWindow != null)
          selectedSheets = activeWindow.SelectedSheets;
        activeWorkbook = adxExcelUtils.Application.ActiveWorkbook;
        sourceWorksheets = sourceRange.Worksheet;
        sourceWorkbook = (sourceWorksheets as Excel.Worksheet).Parent as Excel.Workbook;
        // Only the active window's sheet selection is examined, and the workbook named in the
        // warning is the active workbook.
        if (activeWindow != null && selectedSheets.Count > 1)
          throw new EAdxExcelAddinWarning(String.Format(messages.msgWarningMultipleSheetsSelected, activeWorkbook.Name, AddinManager.CaptionProductNameShort));

        CheckSharedWorkbook(sourceWorkbook);
        if (sourceRange.IsFinal())
          throw new EAdxExcelAddinWarning(Templates.Localization.messages.MarkedAsFinal);

        WorksheetHelper.CheckWorksheetIsProtected(sourceRange);
        // When the sheet evaluates formulas by transition rules, the user is asked to switch that
        // off, because the search relies on its own formulas. The menu path shown in the message
        // depends on the Excel version.
        if ((sourceWorksheets as Excel.Worksheet).TransitionExpEval)
        {
          string sMsg = string.Empty;
          switch (adxExcelUtils.Application.appVersion)
          {
            case ExcelVersion.Excel2000:
            case ExcelVersion.Excel2002:
            case ExcelVersion.Excel2003:
              sMsg = messages.msgWorksheetOptionTransitionExpEval_MenuPath_2003;
              break;
            case ExcelVersion.Excel2007:
              sMsg = messages.msgWorksheetOptionTransitionExpEval_MenuPath_2007;
              break;
            default:
              sMsg = messages.msgWorksheetOptionTransitionExpEval_MenuPath_2010;
              break;
          }

          // Yes switches the option off on that worksheet and validation continues. Any other
          // answer ends validation with the abort exception instead of a warning.
          if (Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64, String.Format(messages.msgWorksheetOptionTransitionExpEval,
            AddinManager.CaptionProductNameShort,
            (sourceWorksheets as Excel.Worksheet).Name, sMsg),
            AddinManager.CaptionProductNameShort, MessageBoxButtons.YesNo) == DialogResult.Yes)
            (sourceWorksheets as Excel.Worksheet).TransitionExpEval = false;
          else
            throw new EAdxExcelAddinAbortException();
        }

        if (sourceRange.IsEmptyValuesRange())
          throw new EAdxExcelAddinWarning(messages.msgWarningRangeContainsNOData);

        // The single table needs rows to compare against one another, so a single row or a range
        // with several areas is rejected. ValidateSecondRange accepts a single row.
        if (sourceRange.RowsCount() < 2 || sourceRange.RangeAreasCount() > 1)
          throw new EAdxExcelAddinWarning(messages.msgWarningRangeIsNotValid);

        if (sourceRange.IsRangeFiltered())
          throw new EAdxExcelAddinWarning(String.Format(messages.msgWarningRangeIsFiltered, AddinManager.CaptionProductNameShort));

        // Query tables are refused only in Excel 2003 below build 8000; every other version and
        // build passes this check.
        if (sourceRange.HasQueryTable() && adxExcelUtils.Application.appVersion == ExcelVersion.Excel2003 && adxExcelUtils.Application.Build < 8000)
          throw new EAdxExcelAddinWarning(messages.msgWarningQueryTableInRange);

        // Runs after all the fixed checks. A Cancel result from the launch check becomes an abort.
        if (LaunchConditions.Check(
          AddinImages.duplicate_remover_all_16_64,
          AddinManager.CaptionProductNameShort,
          new LaunchConditions.lcKind[] { LaunchConditions.lcKind.CheckFirstRangeIsValid }, sourceRange) == LaunchConditions.CheckResult.Cancel)
          throw new EAdxExcelAddinAbortException();
      }
      finally
      {
        // Releases every COM object obtained above, whether validation passed or threw.
        if (activeWindow != null)
          Marshal.ReleaseComObject(activeWindow);
        activeWindow = null;
        if (selectedSheets != null)
          Marshal.ReleaseComObject(selectedSheets);
        selectedSheets = null;
        if (activeWorkbook != null)
          Marshal.ReleaseComObject(activeWorkbook);
        activeWorkbook = null;
        if (sourceWorkbook != null)
          Marshal.ReleaseComObject(sourceWorkbook);
        sourceWorkbook = null;
        if (sourceWorksheets != null)
          Marshal.ReleaseComObject(sourceWorksheets);
        sourceWorksheets = null;
      }
    }

    /// <summary>
    /// Validates the second table in two-table mode. It runs the same checks as ValidateSourceRange
    /// up to the empty-data test, with these differences: the selected-sheet count comes from
    /// ExcelHelper for the whole application, the workbook is reached through callbacks, any row
    /// count is accepted, and neither the query-table check nor the launch check runs. The messages
    /// name the second range.
    /// </summary>
    public void ValidateSecondRange(Excel.Range sourceRange)
    {
      object sourceWorksheets = null;

      try
      {
        sourceWorksheets = sourceRange.Worksheet;
        if (ExcelHelper.GetSelectedSheetsCount(adxExcelUtils.Application.excelApp) > 1)
        {
          string workbookName = string.Empty;
          // The callback only captures the active workbook's name for the message; the warning is
          // thrown after it returns.
          ExcelHelper.GetActiveWorkbook(adxExcelUtils.Application.excelApp, (wb) => { workbookName = wb.Name; });
          throw new EAdxExcelAddinWarning(String.Format(messages.msgWarningMultipleSheetsSelected, workbookName, AddinManager.CaptionProductNameShort));
        }
        ExcelHelper.GetWorkbook(sourceRange, (wb, sheet) => { CheckSharedWorkbook(wb); });
        if (sourceRange.IsFinal())
          throw new EAdxExcelAddinWarning(Templates.Localization.messages.MarkedAsFinal);

        WorksheetHelper.CheckWorksheetIsProtected(sourceRange);
        if ((sourceWorksheets as Excel.Worksheet).TransitionExpEval)
        {
          string sMsg = string.Empty;
          switch (adxExcelUtils.Application.appVersion)
          {
            case ExcelVersion.Excel2000:
            case ExcelVersion.Excel2002:
            case ExcelVersion.Excel2003:
              sMsg = messages.msgWorksheetOptionTransitionExpEval_MenuPath_2003;
              break;
            case ExcelVersion.Excel2007:
              sMsg = messages.msgWorksheetOptionTransitionExpEval_MenuPath_2007;
              break;
            default:
              sMsg = messages.msgWorksheetOptionTransitionExpEval_MenuPath_2010;
              break;
          }

          if (Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64, String.Format(messages.msgWorksheetOptionTransitionExpEval,
            AddinManager.CaptionProductNameShort,
            (sourceWorksheets as Excel.Worksheet).Name, sMsg),
            AddinManager.CaptionProductNameShort, MessageBoxButtons.YesNo) == DialogResult.Yes)
            (sourceWorksheets as Excel.Worksheet).TransitionExpEval = false;
          else
            throw new EAdxExcelAddinAbortException();
        }

        if (sourceRange.IsEmptyValuesRange())
          throw new EAdxExcelAddinWarning(messages.msgWarningRangeContainsNOData);

        // A single-row second table is allowed; only a range with several areas is refused.
        if (sourceRange.RangeAreasCount() > 1)
          throw new EAdxExcelAddinWarning(messages.msgWarningSecondRangeIsNotValid);

        if (sourceRange.IsRangeFiltered())
          throw new EAdxExcelAddinWarning(String.Format(messages.msgWarningSecondRangeIsFiltered, AddinManager.CaptionProductNameShort));

      }
      finally
      {
        if (sourceWorksheets != null)
          Marshal.ReleaseComObject(sourceWorksheets);
        sourceWorksheets = null;
      }
    }

    /// <summary>
    /// Reports whether the window showing the range's worksheet has more than one sheet selected.
    /// It activates that worksheet to reach its window, reads SelectedSheets, and then switches
    /// back to the window that was active before, all with screen updating off. The finally block
    /// restores screen updating and releases the COM objects. ValidateCopyDestRange uses this
    /// check, because the destination can lie in a workbook other than the active one.
    /// </summary>
    private bool multipleSheetsSelected(Excel.Range range)
    {
      bool screenUpdatingOld;
      Excel.Window currentWindow = null;
      Excel.Window sourceWindow = null;
      Excel.Worksheet sourceWorksheet = null;
      Excel.Sheets sourceSheets = null;

      screenUpdatingOld = adxExcelUtils.Application.ScreenUpdating;
      try
      {
        adxExcelUtils.Application.ScreenUpdating = false;
        currentWindow = adxExcelUtils.Application.ActiveWindow;
        sourceWorksheet = range.Worksheet;
        adxWorksheetUtils.Activate(sourceWorksheet);
        sourceWindow = adxExcelUtils.Application.ActiveWindow;
        sourceSheets = sourceWindow.SelectedSheets;
        bool multipleSheetsSelected = sourceSheets.Count > 1;
        // Switches back to the window that was active when the check began, before the result is
        // returned.
        currentWindow.Activate();
        return multipleSheetsSelected;
      }
      finally
      {
        if (currentWindow != null)
          Marshal.ReleaseComObject(currentWindow);
        currentWindow = null;
        if (sourceWindow != null)
          Marshal.ReleaseComObject(sourceWindow);
        sourceWindow = null;
        if (sourceWorksheet != null)
          Marshal.ReleaseComObject(sourceWorksheet);
        sourceWorksheet = null;
        if (sourceSheets != null)
          Marshal.ReleaseComObject(sourceSheets);
        sourceSheets = null;
        adxExcelUtils.Application.ScreenUpdating = screenUpdatingOld;
      }
    }

    /// <summary>
    /// Throws a warning naming the workbook when it is shared, and returns normally otherwise. It
    /// is static, so the two-table validation can also call it from inside a callback.
    /// </summary>
    public static void CheckSharedWorkbook(Excel.Workbook workbook)
    {
      if (workbook.IsShared())
        throw new EAdxExcelAddinWarning(String.Format(messages.msgWarningCantProcessSharedWorkbook, AddinManager.CaptionProductNameShort, workbook.Name));
    }

    /// <summary>
    /// Builds the closing message from ActionResult.ResultRowsCount. When the count is zero it uses
    /// a no-rows text; otherwise it states the count, the data type name and the action text, and
    /// for copy and move the action text also names the chosen copy option. Single-range and
    /// two-table runs use separate message sets.
    /// </summary>
    public string GetFinalMessage()
    {
      string actionResultStr = string.Empty;
      string sResult = string.Empty;

      if (Options.SearchSingleRange)
      {
        if (this.ActionResult.ResultRowsCount == 0)
        {
          sResult = String.Format(messages.msgNoRowsFoundSSR, Options.FindDataTypeName);
        }
        else
        {
          if ((Options.ProcessAction == ProcessAction.daCopy) || (Options.ProcessAction == ProcessAction.daMove))
            actionResultStr = string.Format(messages.msgFinalResult_CopyMoveToSelectedLocation, Consts.ACTION_RESULT_NAMES[Options.ProcessAction], Consts.COPYOPTIONS_RESULT_NAMES[Options.CopyOption]);
          else
            actionResultStr = Consts.ACTION_RESULT_NAMES[Options.ProcessAction];

          sResult = String.Format(messages.msgRowsFoundSSR, this.ActionResult.ResultRowsCount, Options.FindDataTypeName, actionResultStr);
        }
      }
      else
      {
        if (this.ActionResult.ResultRowsCount == 0)
        {
          sResult = String.Format(messages.msgNoRowsFoundCTR, Options.FindDataTypeName);
        }
        else
        {
          if ((Options.ProcessAction == ProcessAction.daCopy) || (Options.ProcessAction == ProcessAction.daMove))
            actionResultStr = string.Format(messages.msgFinalResult_CopyMoveToSelectedLocation, Consts.ACTION_RESULT_NAMES[Options.ProcessAction], Consts.COPYOPTIONS_RESULT_NAMES[Options.CopyOption]);
          else
            actionResultStr = Consts.ACTION_RESULT_NAMES[Options.ProcessAction];

          sResult = String.Format(messages.msgRowsFoundCTR, this.ActionResult.ResultRowsCount, Options.FindDataTypeName, actionResultStr);
        }
      }
      return sResult;
    }
  }
}
