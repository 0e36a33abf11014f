/*
 * Runs a duplicate or unique search over one Excel table, or compares two tables, and reports the
 * outcome to the UI. The xlRange fields describe the tables, the Validate methods check them and
 * the copy target, and Run does the work. Run saves Excel's interactive settings, switches Excel
 * to a quiet batch state, hands control to ActionProcessSSR or ActionProcessCTR according to
 * Options.SearchSingleRange, and restores everything in a finally block. The nested workers share
 * this object's options, progress indicator, cancel flag, ActionResult and the key-formula helpers
 * at the end of the file. GetFinalMessage afterwards turns ActionResult into the summary text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using ValriVia.Common.XL;
using XLDupRemover.Classes;
using ValriVia.Common;
namespace XLDupRemover.Actions {
   public sealed partial class ActionProcess
   {

      /// <summary>
      /// Signature for BeforeStart and ProcessRows; the sender is the running process, so handlers
      /// can read ProcessedRowsCount or ActionResult from it.
      /// </summary>
      public delegate void ActionProcessEvent(ActionProcess Sender);
      /// <summary>
      /// Success is the negation of the cancel flag at the time DoFinishSearch runs, so it is false
      /// only after InterruptSearch was called.
      /// </summary>
      public delegate void ActionProcessFinishEvent(ActionProcess Sender, bool Success);
      public readonly AppOptions Options;
      /// <summary>
      /// Cancel flag: set by InterruptSearch, reset by DoStartSearch, and read by CancelProcessing
      /// between Excel operations.
      /// </summary>
      private bool searchStopped = false;
      /// <summary>
      /// A single result object for the life of the process; the workers clear and refill it on
      /// each run, and GetFinalMessage reads it afterwards.
      /// </summary>
      public readonly ActionResult ActionResult = new ActionResult();
      /// <summary>
      /// Table for single-range mode; FirstSourceCTR is the table that receives marks and actions
      /// in two-range mode, and SecondSourceCTR is only looked up.
      /// </summary>
      public readonly xlRange SourceSSR;
      public readonly xlRange FirstSourceCTR;
      public readonly xlRange SecondSourceCTR;

      /// <summary>
      /// Must be assigned before Run, because the workers set its bounds and call it through DoStep
      /// without a null check.
      /// </summary>
      public IProgressControl ProgressIndicator { get; set; }
      /// <summary>
      /// First paste cell for the existing-worksheet copy option; ValidateCopyDestRange
      /// dereferences it, so it must be set before that call.
      /// </summary>
      public Excel.Range CopyDestRange { get; set; }
      public string CopyDestRangeAddress { get; set; }
      /// <summary>
      /// Reset to zero by DoStartSearch; the two-range worker adds one per row in ProcessBigData
      /// and a whole block per formula block, and the single-range worker never changes it.
      /// </summary>
      public int ProcessedRowsCount { get; private set; }

      /// <summary>
      /// Backing delegates for the explicit event accessors below; they are invoked only through
      /// DoStartSearch, DoFinishSearch and DoProcessRows, each of which checks for null first.
      /// </summary>
      private ActionProcessEvent FBeforeStart;
      private ActionProcessFinishEvent FAfterFinish;
      private ActionProcessEvent FProcessRows;


      /// <summary>
      /// The three table holders are created here once, so the readonly fields are never null, even
      /// in a mode that does not use them.
      /// </summary>
      public ActionProcess(AppOptions AOptions) 
      {
         this.Options = AOptions;
         SourceSSR = new xlRange(this);
         FirstSourceCTR = new xlRange(this);
         SecondSourceCTR = new xlRange(this);
      }

      /// <summary>Cancel the current search.</summary>
      public void InterruptSearch() {
         // Only sets the flag; a running search notices it at its next CancelProcessing call,
         // after the Excel operation in progress has finished.
         searchStopped = true;
      }

      public event ActionProcessEvent BeforeStart {
         add { FBeforeStart += value; }
         remove { FBeforeStart -= value; }
      }
      public event ActionProcessFinishEvent AfterFinish {
         add { FAfterFinish += value; }
         remove { FAfterFinish -= value; }
      }

      /// <summary>
      /// Raised once per row inside ProcessBigData and once per source block in the two-range
      /// search, so handlers can show ProcessedRowsCount.
      /// </summary>
      public event ActionProcessEvent ProcessRows {
         add { FProcessRows += value; }
         remove { FProcessRows -= value; }
      }

      #region Public & Internal Members

      /// <summary>
      /// Runs algorithm using data found on source worksheet.
      /// </summary>
      public void Run() {
         // wasEnableEvents is filled below, before EnableEvents is switched off, and the finally
         // block writes it back.
         bool wasEnableEvents = false;
         // In two-range mode the second range is stored in AppOptions.TemporaryOptions before any
         // work starts, so it is saved even if the search later fails.
         if (!Options.SearchSingleRange)
         {
            AppOptions.TemporaryOptions.SecondRangeSave = SecondSourceCTR.BaseRange;
         }

         // BeforeStart fires before any Excel setting changes, so its handlers still see Excel as
         // the user left it.
         DoStartSearch();
         adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlWait;
         adxExcelUtils.Application.ScreenUpdating = false;
         adxExcelUtils.Application.Interactive = false;
         // Every setting changed from here on is read first and written back in the finally block;
         // turning ScreenUpdating and Interactive off keeps the temporary columns hidden from the
         // user and blocks input while they exist.
         bool wasClipboardWindowVisible = adxExcelUtils.Application.ClipboardWindowVisible;
         adxExcelUtils.Application.ClipboardWindowVisible = false;
         wasEnableEvents = adxExcelUtils.Application.EnableEvents;
         // With EnableEvents off, workbook event handlers do not run for each column insertion,
         // sort and paste the workers perform.
         adxExcelUtils.Application.EnableEvents = false;
         Object autoCorrect = null;
         bool wasAutoExpandListRange = false;
         //Saving state for Excel 2003 and later
         if (adxExcelUtils.Application.appVersion >= ExcelVersion.EXCEL_2003) {
            // AutoCorrect is reached through late binding on Excel 2003 and later;
            // AutoExpandListRange is turned off so that the columns and values written right next
            // to a list are not pulled into it.
            autoCorrect = adxExcelUtils.Application.excelApp.GetType().InvokeMember("AutoCorrect", BindingFlags.GetProperty, null, adxExcelUtils.Application.excelApp, null);
            wasAutoExpandListRange = (bool)autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.GetProperty, null, autoCorrect, null);
            autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.SetProperty, null, autoCorrect, new object[] { false });
         }

         // Manual calculation keeps other formulas in the workbook from recalculating on every
         // block write; the previous mode is the last setting restored in the finally block.
         Excel.XlCalculation oldCalculation = adxExcelUtils.Application.Calculation;
         adxExcelUtils.Application.Calculation = Excel.XlCalculation.xlCalculationManual;
         try {
            // The Consts message, chosen by ProcessAction, is concatenated before string.Format
            // runs, so any {0} it contains receives FindDataTypeName.
            adxExcelUtils.Application.StatusBar = string.Format("IxneNex.com Duplicate Remover: " + Consts.EXCEL_STATUSBAR_PROCESS_ACTION_MESSAGES[Options.ProcessAction] + "...",Options.FindDataTypeName);
            // DoEvents lets Excel show the new status bar text before the long search begins.
            Application.DoEvents();
            if (Options.SearchSingleRange) {
               ProcessSingleRange();
            }
            else {
               ProcessCompareTwoRanges();
            }
         }
         finally {
            //Restoring AutoExpandListRange property for Excel 2003 and later
            if (adxExcelUtils.Application.appVersion >= ExcelVersion.EXCEL_2003) {
               // autoCorrect was fetched under the same version test, so it is set whenever this
               // branch runs.
               autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.SetProperty, null, autoCorrect, new object[] { wasAutoExpandListRange });
            }
            adxExcelUtils.Application.EnableEvents = wasEnableEvents;
            adxExcelUtils.Application.ClipboardWindowVisible = wasClipboardWindowVisible;
            adxExcelUtils.Application.Interactive = true;
            adxExcelUtils.Application.StatusBar = false;
            adxExcelUtils.Application.ScreenUpdating = true;
            adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
            adxUtils.ReleaseComObject(autoCorrect);
            adxExcelUtils.Application.Calculation = oldCalculation;
            // AfterFinish fires last, after all Excel settings are back, and it also fires when
            // the search threw.
            DoFinishSearch();
         }
      }

      #endregion

      #region Private Members

      private void DoFinishSearch() {
         if (FAfterFinish != null) {
            FAfterFinish.Invoke(this, !searchStopped);
         }
      }

      /// <summary>
      /// Processes pending user events.
      /// </summary>
      /// <returns>True if the search was interrupted.</returns>
      private bool CancelProcessing() {
         // Pumps pending window messages, so a UI action that calls InterruptSearch gets to run
         // during the long loops; the workers return as soon as this reports true.
         Application.DoEvents();
         return searchStopped;
      }

      private void DoStartSearch() {
         // Counter and cancel flag are reset before BeforeStart handlers run, so a cancel left
         // over from an earlier run cannot stop this one.
         ProcessedRowsCount = 0;
         searchStopped = false;
         if (FBeforeStart != null) {
            FBeforeStart.Invoke(this);
         }
      }

      private void DoStep() {
         ProgressIndicator.PerformStep();
      }

      private void DoProcessRows() {
         if (FProcessRows != null) {
            FProcessRows(this);
         }
      }

      /// <summary>
      /// Runs algorithm for single range.
      /// </summary>
      private void ProcessSingleRange() {
         // A new worker for each run; the temporary column references it keeps live only for this
         // call.
         ActionProcessSSR actionProcSSR = new ActionProcessSSR(this);
         actionProcSSR.Run();
      }

      /// <summary>
      /// Run compare algorithm for two ranges.
      /// </summary>
      private void ProcessCompareTwoRanges() {
         ActionProcessCTR actionProcCTR = new ActionProcessCTR(this);
         actionProcCTR.Run();
      }

      #region Validation

      /// <summary>
      /// Checks run in a fixed order and the first failure throws EAdxExcelAddinWarning with the
      /// text to show; answering No to the transition-evaluation prompt throws
      /// EAdxExcelAddinAbortException instead.
      /// </summary>
      public void ValidateSourceRange(Excel.Range ARange) {
         // Grouped sheets are rejected because edits made to the active sheet would be repeated on
         // every grouped sheet.
         if (adxExcelUtils.Application.ActiveWindow != null &&
            adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1) {
            throw new EAdxExcelAddinWarning(string.Format("Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Duplicate Remover please ungroup sheets and run the add-in again.", adxExcelUtils.Application.ActiveWorkbook.Name));
         }

         // Shared workbooks are rejected through CheckSharedWorkbook before any sheet-level check.
         CheckSharedWorkbook(ARange.Worksheet.Parent as Excel.Workbook);

         // Same condition on every version; only the menu path in the message depends on whether
         // the version is 2007 or later.
         if (ARange.Worksheet.ProtectContents) {
            throw new EAdxExcelAddinWarning(
               adxExcelUtils.Application.appVersion >= ExcelVersion.EXCEL_2007 ?
               "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
               "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
         }

         //Validate TransitionExpEval
         if (ARange.Worksheet.TransitionExpEval == true) {
            // The search is built on worksheet formulas, so a sheet with transition formula
            // evaluation is either switched off with the user's consent or the run is aborted.
            string snippetName = string.Empty;
            // Menu path for the message: versions 2000 to 2003 share the old menu, 2007 has its
            // own path, and the default covers every other version, including later ones.
            switch (adxExcelUtils.Application.appVersion) {
               case ExcelVersion.EXCEL_2000:
               case ExcelVersion.EXCEL_2002:
               case ExcelVersion.EXCEL_2003:
                  snippetName = "Tools->Options->Transition";
                  break;
               case ExcelVersion.EXCEL_2007:
                  snippetName = "Excel Options->Advanced->Lotus compatibility Settings";
                  break;
               default:
                  snippetName = "File->Options->Advanced->Lotus compatibility Settings";
                  break;
            }
            // Yes clears the option on this sheet and validation continues; No aborts without a
            // warning message.
            if (MessageBox.Show(string.Format("The Duplicate Remover can not process data on the sheet \"{0}\" where option \"Transition formula evaluation\" is selected.\n\nClick \"Yes\" if you want the add-in to clear this option automatically.\nOr, click \"No\", close the add-in's window, go to \"{1}\"\nand clear \"Transition Formula Evaluation\" check box.", ARange.Worksheet.Name, snippetName), "Duplicate Remover", MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes) {
               ARange.Worksheet.TransitionExpEval = false;
            }
            else {
               throw new EAdxExcelAddinAbortException();
            }
         }

		 // Verify source range is not empty
		 if (adxRangeUtils.IsEmptyValuesRange(ARange))
		 {
			//Throw exception if Source range is empty.
			throw new EAdxExcelAddinWarning("The Duplicate Remover cannot process the selected range.\nMake sure the selection contains any data and try again.");
		 }

         // Rejects a range with fewer than two rows or with more than one area, for example A1:A5
         // together with C1:C5.
         if (ARange.Rows.Count < 2 || ARange.Areas.Count > 1) {
            throw new EAdxExcelAddinWarning("Range for search is not valid!\nIt must contain one block of contiguous cells and at least two data rows.");
         }

         // A filtered range is refused even though the worker would unhide all rows later.
         if (adxRangeUtils.IsRangeFiltered(ARange)) {
            throw new EAdxExcelAddinWarning("For correct work of the Duplicate Remover, your Table should be unfiltered.\nPlease reset your filter and try again.");
         }

         // The query table check applies only to Excel 2003 builds below 8000; later builds and
         // other versions pass it.
         if (adxRangeUtils.HasQueryTable(ARange) && adxExcelUtils.Application.appVersion == ExcelVersion.EXCEL_2003 && adxExcelUtils.Application.Build < 8000) {
            throw new EAdxExcelAddinWarning("Your worksheet contains a Query Table.\nFor correct work with Query Table data please update your Microsoft Excel.\nSelect Help -> Check for Updates from the Excel menu.");
         }
      }

      /// <summary>
      /// Same checks as ValidateSourceRange for Table 2, except that a single-row table is allowed
      /// and there is no query table check; it must still be one area and unfiltered.
      /// </summary>
      public void ValidateSecondRange(Excel.Range ARange) {
         if (adxExcelUtils.Application.ActiveWindow != null &&
            adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1) {
            throw new EAdxExcelAddinWarning(string.Format("Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Duplicate Remover please ungroup sheets and run the add-in again.", adxExcelUtils.Application.ActiveWorkbook.Name));
         }
         CheckSharedWorkbook(ARange.Worksheet.Parent as Excel.Workbook);

         if (ARange.Worksheet.ProtectContents) {
            throw new EAdxExcelAddinWarning(
               adxExcelUtils.Application.appVersion >= ExcelVersion.EXCEL_2007 ?
               "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
               "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
         }

         //Validate TransitionExpEval
         if (ARange.Worksheet.TransitionExpEval == true) {
            string snippetName = string.Empty;
            switch (adxExcelUtils.Application.appVersion) {
               case ExcelVersion.EXCEL_2000:
               case ExcelVersion.EXCEL_2002:
               case ExcelVersion.EXCEL_2003:
                  snippetName = "Tools->Options->Transition";
                  break;
               case ExcelVersion.EXCEL_2007:
                  snippetName = "Excel Options->Advanced->Lotus compatibility Settings";
                  break;
               default:
                  snippetName = "File->Options->Advanced->Lotus compatibility Settings";
                  break;
            }
            if (MessageBox.Show(string.Format("The Duplicate Remover can not process data on the sheet \"{0}\" where option \"Transition formula evaluation\" is selected.\n\nClick \"Yes\" if you want the add-in to clear this option automatically.\nOr, click \"No\", close the add-in's window, go to \"{1}\"\nand clear \"Transition Formula Evaluation\" check box.", ARange.Worksheet.Name, snippetName), "Duplicate Remover", MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes) {
               ARange.Worksheet.TransitionExpEval = false;
            }
            else {
               throw new EAdxExcelAddinAbortException();
            }
         }

		 //Verify range is not empty
		if (adxRangeUtils.IsEmptyValuesRange(ARange))
		{
			//Throw exception if Source range is empty.
			throw new EAdxExcelAddinWarning("The Duplicate Remover cannot process the selected range.\nMake sure the selection contains any data and try again.");
		}

         if (ARange.Areas.Count > 1) {
            throw new EAdxExcelAddinWarning("Table 2 is not valid!\nIt must contain one block of contiguous cells.");
         }

         if (adxRangeUtils.IsRangeFiltered(ARange)) {
            throw new EAdxExcelAddinWarning("For correct work of the Duplicate Remover, Table 2 should be unfiltered.\nPlease reset your filter and try again.");
         }
      }

      /// <summary>
      /// Activates the range's sheet to read that window's selected-sheet count, then activates the
      /// saved window again; ScreenUpdating is off meanwhile and gets its old value back even if
      /// activation throws.
      /// </summary>
      protected bool MultipleSheetsSelected(Excel.Range ARange) {
         bool bRes = false;
         bool oldSU = adxExcelUtils.Application.ScreenUpdating;
         try {
            adxExcelUtils.Application.ScreenUpdating = false;
            Excel.Window savedActiveWindow = adxExcelUtils.Application.ActiveWindow;
            adxWorksheetUtils.Activate(ARange.Worksheet);
            bRes = adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1;
            savedActiveWindow.Activate();
            return bRes;
         }
         finally {
            adxExcelUtils.Application.ScreenUpdating = oldSU;
         }
      }

      /// <summary>
      /// Validates CopyDestRange for copying or moving to an existing sheet; CopyDestRange and the
      /// table xlRange values must already be set.
      /// </summary>
      public void ValidateCopyDestRange() {
         Excel.Range variableCells = null;
         Excel.Range CopyDestArea = null;
         // The message names the pre-2007 menu path on every version.
         if (((Excel._Worksheet)CopyDestRange.Worksheet).ProtectContents) {
            throw new EAdxExcelAddinWarning(string.Format("The Duplicate Remover can not copy or move data to the protected sheet \"{0}\" !\nPlease unprotect the sheet (go to Tools -> Protection -> Unprotect Sheet) and run the add-in again.", ((Excel._Worksheet)CopyDestRange.Worksheet).Name));
         }

         // Unlike the source checks, this one activates the destination's own sheet, because that
         // sheet need not be the active one.
         if (MultipleSheetsSelected(CopyDestRange)) {
            throw new EAdxExcelAddinWarning(string.Format("Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Duplicate Remover please ungroup sheets and run the add-in again.", ((Excel._Workbook)(CopyDestRange.Worksheet.Parent as Excel.Workbook)).Name));
         }

         if (CopyDestRange.Areas.Count > 1) {
            throw new EAdxExcelAddinWarning("Selected range for copying data is not valid.\nPlease select at least one cell.");
         }

         // The paste area is sized from the table that results are copied out of: the single
         // table, or Table 1 in two-range mode.
         if (Options.SearchSingleRange) {
            variableCells = SourceSSR.BaseRange;
         }
         else {
            variableCells = FirstSourceCTR.BaseRange;
         }

         try {
            // Resizing the top-left target cell to the table's size throws when the area would
            // pass the sheet edge, for example a 100-row table aimed 50 rows above the last sheet
            // row; the catch turns that into a size warning.
            CopyDestArea = ((CopyDestRange.Cells[1, 1] as Excel.Range).get_Resize(variableCells.Rows.Count, variableCells.Columns.Count)) as Excel.Range;
         }
         catch {
            throw new EAdxExcelAddinWarning(string.Format("Selected range for copying data is not valid.\nIt must allow inserting at least {0} rows and {1} columns", variableCells.Rows.Count, variableCells.Columns.Count));
         }

		 try
		 {
			 // The overlap test uses the full resized area, so a target that starts outside the
			 // table but would spill into it is still rejected.
			 if (Options.SearchSingleRange)
			 {
				 ValidateRangeIntersected(SourceSSR.BaseRange, CopyDestArea, "Selected range for copying data is not valid.\nCopy range cannot overlap your Table.");
			 }
			 else
			 {
				 ValidateRangeIntersected(FirstSourceCTR.BaseRange, CopyDestArea, "Selected range for copying data is not valid.\nCopy range cannot overlap Table 1.");
				 ValidateRangeIntersected(SecondSourceCTR.BaseRange, CopyDestArea, "Selected range for copying data is not valid.\nCopy range cannot overlap Table 2.");
			 }
		 }
		 catch (COMException)
		 {
			 //happens when range is too big to have an overlap, thus it's never considered valid intersecting
		 }

      }

      /// <summary>
      /// Throws the given warning when the two ranges share any cell; Intersect returns null for
      /// ranges that do not touch, and any exception from Intersect, such as for ranges on
      /// different sheets, counts as no overlap. The intersection is released in the finally block
      /// whether or not the warning is thrown.
      /// </summary>
      public void ValidateRangeIntersected(Excel.Range AFirstRange, Excel.Range ASecondRange, string AErrorMessage) {
         Excel.Range AIntersectRange = null;
         try {
            try {
               AIntersectRange = adxExcelUtils.Application.Intersect(AFirstRange, ASecondRange);
            }
            catch {
               AIntersectRange = null;
            }
            if (AIntersectRange != null) {
               throw new EAdxExcelAddinWarning(AErrorMessage);
            }
         }
         finally {
            adxUtils.ReleaseComObject(AIntersectRange);
            AIntersectRange = null;
         }
      }

      /// <summary>
      /// Reads MultiUserEditing through late binding under EnglishCulture; a shared workbook raises
      /// a warning whose text carries HTML markup, so it is meant for a display that renders HTML.
      /// </summary>
      public static void CheckSharedWorkbook(Excel.Workbook AWorkbook) {
		 if ((bool)AWorkbook.GetType().InvokeMember("MultiUserEditing", BindingFlags.GetProperty, null, AWorkbook, null, adxExcelUtils.Application.EnglishCulture))
		 {
         
			 throw new EAdxExcelAddinWarning(
				   string.Format("Duplicate Remover can't process \"{0}\" workbook.<br>Please stop sharing the workbook and try again.<br>You can <a href=\"http://www.ixnenex.com/support/faq.php#unshareworkbook\">visit our support page for the instructions.</a>", AWorkbook.Name)
			   );
         }
      }
      #endregion Validation

      /// <summary>
      /// Builds the summary from ActionResult.ResultRowsCount: zero gives "No {type} values have
      /// been found.", while for example 12 found with Copy gives "12 {type} values have been found
      /// and" followed by the action name, "to" and the copy option name.
      /// </summary>
      public String GetFinalMessage()
      {
         String ActionText = String.Empty, FareweelMessage = String.Empty;

         if (Options.SearchSingleRange)
         {
            if (ActionResult.ResultRowsCount == 0)
            {
               FareweelMessage = String.Format("No {0} values have been found.", Options.FindDataTypeName);
            }
            else 
            {
               // Only Copy and Move add the destination name from COPYOPTIONS_RESULT_NAMES; other
               // actions use the action name alone.
               if (Options.ProcessAction == ProcessAction.daCopy || Options.ProcessAction == ProcessAction.daMove)
               {
                  ActionText = String.Format("{0} to {1}", Consts.ACTION_RESULT_NAMES[Options.ProcessAction],
                     Consts.COPYOPTIONS_RESULT_NAMES[Options.CopyOption]);
               }
               else
               {
                  ActionText = Consts.ACTION_RESULT_NAMES[Options.ProcessAction];
               }
               FareweelMessage = String.Format("{0} {1} values have been found and {2}.", ActionResult.ResultRowsCount, Options.FindDataTypeName, ActionText);
            }
         }
         else
         {
			if (ActionResult.ResultRowsCount == 0) 
			{
				FareweelMessage = String.Format("No {0} values have been found.", Options.FindDataTypeName);
			}
            else
            {
               if (Options.ProcessAction == ProcessAction.daCopy || Options.ProcessAction == ProcessAction.daMove)
               {
                  ActionText = String.Format("{0} to {1}", Consts.ACTION_RESULT_NAMES[Options.ProcessAction],
                        Consts.COPYOPTIONS_RESULT_NAMES[Options.CopyOption]);
               }
               else
               {
                  ActionText = Consts.ACTION_RESULT_NAMES[Options.ProcessAction];
               }
               FareweelMessage = String.Format("{0} {1} values have been found and {2}.", ActionResult.ResultRowsCount, Options.FindDataTypeName, ActionText);
            }

		 }
         return FareweelMessage;
      }

      /// <summary>Calculates length of the largest value with Length function.
      /// <param name="ARange">Range to analyze</param>
      /// </summary>
      /// <returns>Maximum cell value length in range</returns>
      protected int CalculateMaxValueLength(Excel.Range ARange) {
         // Spans one range from the first cell of the first area to the last cell of the last area
         // and has the sheet evaluate an array MAX of LEN over it; cells whose LEN is an error
         // count as 0.
         int maxLength = 0;
         Excel.Worksheet wsh = null;
         Excel.Areas areas = null;
         try {
            wsh = ARange.Worksheet;
            areas = ARange.Areas;
            Excel.Range LastArea = areas[areas.Count];
            Excel.Range testRange = wsh.get_Range(areas[1].Cells[1, 1], LastArea.Cells[LastArea.Rows.Count, LastArea.Columns.Count]);
            string ConcatFormula;
            // IFERROR is used from Excel 2007 on; older versions get the equivalent IF(ISERROR())
            // form, which computes LEN twice.
            if ((int)adxExcelUtils.Application.appVersion >= (int)ExcelVersion.EXCEL_2007) {
               ConcatFormula = string.Format("=MAX(IFERROR(LEN({0}),0))", testRange.get_Address(true, true, adxExcelUtils.Application.ReferenceStyle, false, Type.Missing));
            }
            else {
               ConcatFormula = string.Format("=MAX(IF(ISERROR(LEN({0})),0,LEN({0})))", testRange.get_Address(true, true, adxExcelUtils.Application.ReferenceStyle, false, Type.Missing));
            }
            // Evaluate is called through late binding under EnglishCulture, so the English
            // function names in the formula are understood; the numeric result comes back as
            // double and is truncated to int.
            maxLength = (int)(double)wsh.GetType().InvokeMember("Evaluate", BindingFlags.InvokeMethod, null, wsh,
                           new object[] { ConcatFormula }, adxExcelUtils.Application.EnglishCulture);
            return maxLength;
         }
         finally {
            adxUtils.ReleaseComObject(areas);
            areas = null;
            adxUtils.ReleaseComObject(wsh);
            wsh = null;
         }
      }
      
      /// <summary>
      /// Calculates the Separator Count
      /// </summary>
      /// <param name="AKeyColumnList">the key column list</param>
      /// <returns></returns>
      protected int GetKeyValueSeparatorsCount(IList<xlColumnListItem> AKeyColumnList) {
         // Equals the number of tabs CreateConcatenationFormulaR1C1 puts into each key: one per
         // gap between key columns, or one trailing tab when there is a single key column, so 3
         // columns give 2 and 1 column gives 1. Elsewhere a key whose length equals this count is
         // treated as all-empty.
         int retVal = 0;
         if (AKeyColumnList.Count == 1)
         {
            retVal = 1;
         }
         else
         {
         retVal = AKeyColumnList.Count - 1;
         }
         return retVal;
      }

      /// <summary>
      /// Creates the Concatenation R1C1Formula for the specified column list.
      /// </summary>
      /// <param name="ADataRange">the data range</param>
      /// <param name="AFormulaRange">the Array Range</param>
      /// <param name="AKeyColumnList">the key column list</param>
      /// <returns></returns>
      protected string CreateConcatenationFormulaR1C1(Excel.Range ADataRange, Excel.Range AFormulaRange, IList<xlColumnListItem> AKeyColumnList) {
         // Returns one R1C1 formula that, written down a helper column, gives each row's key text:
         // the key cells joined with tab separators, upper-cased and preceded by an apostrophe.
         string retVal = string.Empty;
         Excel.Range arrayFormulaStartUpCell = null;
         try {
            Excel.Range tempRange = null;
            StringBuilder formulaSB = new StringBuilder(3000);
            // Every key starts with an apostrophe literal, before the first key cell.
            formulaSB.Append("\"'\"&");
            // Addresses are made relative to the formula range's first cell, so the same formula
            // written over a whole helper column reads each row's own key cells.
            arrayFormulaStartUpCell = AFormulaRange.Cells[1, 1] as Excel.Range;
            int i = 0;
            foreach (xlColumnListItem item in AKeyColumnList) {
               i++;
               try {
                  tempRange = ADataRange.Cells[1, item.ColumnIndex] as Excel.Range;
                  formulaSB.Append(i > 1 ? "&" : string.Empty);
                  // With IgnoreExtraSpaces each key cell is wrapped in TRIM(CLEAN()), so values
                  // that differ only in extra spaces or nonprinting characters produce the same
                  // key.
                  formulaSB.AppendFormat(Options.IgnoreExtraSpaces ? "TRIM(CLEAN({0}))" : "{0}", adxRangeUtils.AddressR1C1(tempRange, false, false, false, arrayFormulaStartUpCell));
                  // The tab separator keeps "AB"+"C" apart from "A"+"BC"; it follows every key
                  // column except the last, or follows the single column when there is only one.
                  formulaSB.Append((AKeyColumnList.Count == 1 || i < AKeyColumnList.Count) 
                     ? string.Format("&\"{0}\"",
						"\t")
                     : string.Empty);
               }
               finally {
                  adxUtils.ReleaseComObject(tempRange);
                  tempRange = null;
               }
            }
            // UPPER makes every later key comparison case-insensitive; for example key cells "ab"
            // and " x " with IgnoreExtraSpaces yield an apostrophe, then AB, a tab and X.
            retVal = string.Format("=UPPER({0})", formulaSB.ToString());

            return retVal;
         }
         finally {
            adxUtils.ReleaseComObject(arrayFormulaStartUpCell);
            arrayFormulaStartUpCell = null;
         }
      }
      #endregion Private Members
   }
}
