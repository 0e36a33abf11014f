/*
 * Checks the destination chosen for copy and move before a run starts. ValidateCopyDestRange
 * rejects a missing or invalid destination, one on a source sheet, one on a protected sheet, one
 * whose window has several sheets selected, and one with several areas. It then sizes the
 * destination to the copied table and refuses it when that block holds data or overlaps a source
 * range. The older overload wraps CopyDestRange in a new item and calls the main check, which
 * relies on CheckIfRangeOnAnotherSheet and ValidateRangeIntersected.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValriVia.Common;
using ValriVia.XL;
using Excel = Microsoft.Office.Interop.Excel;
using ValriVia.XLDupRemover.Classes;

namespace ValriVia.XLDupRemover.Actions
{
  internal sealed partial class ActionProcess
  {
    #region DestRange Validation

    /// <summary>
    /// Each failed check throws EAdxExcelAddinWarning, and a non-empty destination block shows a
    /// warning and ends in EAdxExcelAddinAbortException. Failures inside the sizing callback are
    /// stored in error and thrown only after the ranges used there are released. The icon is passed
    /// on only to CheckIfRangeOnAnotherSheet.
    /// </summary>
    public void ValidateCopyDestRange(xdrWizardType wizardType, Icon icon)
    {
      if (this.CopyDestRangeItem == null)
        return;

      Excel.Range range = null;
      try
      {
        range = CopyDestRangeItem.GetRange();
        if (range == null || CopyDestRangeItem.Valid == false)
          throw new EAdxExcelAddinWarning(Templates.Localization.messages.WarningSelectValidRange);

        // raiseException is true, so a destination on a source sheet throws instead of returning
        // false.
        CheckIfRangeOnAnotherSheet(range, icon, wizardType, true);

        // The protection warning names the destination's worksheet.
        if (ExcelHelper.IsWorksheetProtected(range))
          throw new EAdxExcelAddinWarning(string.Format(XLDupRemover.Localization.messages.msgWarningCopyDestProtectedSheet, AddinManager.CaptionProductNameShort, range.Worksheet.Name));
        // The check briefly activates the destination's sheet to read its window's selection, then
        // switches back to the window that was active before.
        if (this.multipleSheetsSelected(range))
        {
          throw new EAdxExcelAddinWarning(String.Format(XLDupRemover.Localization.messages.msgWarningMultipleSheetsSelected, ExcelHelper.GetWorkbookName(range), AddinManager.CaptionProductNameShort));
        }
        if (ExcelHelper.GetAreasCount(range) > 1)
          throw new EAdxExcelAddinWarning(XLDupRemover.Localization.messages.msgWarningCopyDestRangeIsNotValid);

        System.Exception error = null;

        Excel.Range sourceBaseRange = null;
        Excel.Range firstSourceBaseRange = null;
        Excel.Range secondSourceBaseRange = null;


        // Receives the source's row, column, row count and column count from
        // ExcelHelper.GetMetric. Only the counts are used, to build a destination block of the
        // source's size from the destination's top-left cell; a 200-by-5 source makes a 200-by-5
        // block. A resize that throws is reported as an invalid size, naming those counts.
        Action<int, int, int, int> action = (srcRow, srcColumn, srcRowsCount, srcColumnsCount) =>
        {
          Excel.Range fullResizedCopyRange = null;
          ExcelHelper.GetCell(range, 1, 1, (cell) => 
          {
            try
            {
              fullResizedCopyRange = cell.get_Resize(srcRowsCount, srcColumnsCount);
            }
            catch (Exception)
            {
              fullResizedCopyRange = null;
              error = new EAdxExcelAddinWarning(String.Format(XLDupRemover.Localization.messages.msgWarningCopyDestRangeHasInvalidSize, srcRowsCount, srcColumnsCount));
            }
          });

          if (fullResizedCopyRange != null && error == null)
          {
            try
            {
            // Existing values in the block would be overwritten, so any non-empty cell stops
            // validation with a warning followed by an abort.
            if (!fullResizedCopyRange.IsEmptyValuesRange())
            {
              Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64, XLDupRemover.Localization.messages.msgWariningOverwriteDestinationData, AddinManager.CaptionProductNameShort, MessageBoxButtons.OK);
              error = new EAdxExcelAddinAbortException();
            }
            else if (Options.SearchSingleRange)
            {
              // With one table, the block must not overlap that table's full range; with two
              // tables, it must overlap neither.
              sourceBaseRange = SourceSSR.Item.GetRange();

              ValidateRangeIntersected(sourceBaseRange, fullResizedCopyRange, XLDupRemover.Localization.messages.msgWarningCopyAndSourceIntersected);
            }
            else
            {
              firstSourceBaseRange = FirstSourceCTR.Item.GetRange();
              secondSourceBaseRange = SecondSourceCTR.Item.GetRange();

              ValidateRangeIntersected(firstSourceBaseRange, fullResizedCopyRange, XLDupRemover.Localization.messages.msgWarningCopyAndFirstRangeCTRIntersected);
              ValidateRangeIntersected(secondSourceBaseRange, fullResizedCopyRange, XLDupRemover.Localization.messages.msgWarningCopyAndSecondRangeCTRIntersected);
            }
            }
            finally
            {
              Marshal.ReleaseComObject(fullResizedCopyRange);
            }
          }
        };

        // The size comes from the full range of the table that gets copied: the single table or,
        // in two-table mode, the first one.
        Excel.Range copyRange = null;
        try
        {
          if (Options.SearchSingleRange)
            copyRange = SourceSSR.Item.GetRange();
          else
            copyRange = FirstSourceCTR.Item.GetRange();

          // Without a source range, the sizing checks are skipped and the method returns normally.
          if (copyRange == null)
            return;


          ExcelHelper.GetMetric(copyRange, action);
        }
        finally
        {
          if (copyRange != null)
            Marshal.ReleaseComObject(copyRange);
          copyRange = null;
          if (sourceBaseRange != null)
            Marshal.ReleaseComObject(sourceBaseRange);
          sourceBaseRange = null;
          if (firstSourceBaseRange != null)
            Marshal.ReleaseComObject(firstSourceBaseRange);
          firstSourceBaseRange = null;
          if (secondSourceBaseRange != null)
            Marshal.ReleaseComObject(secondSourceBaseRange);
          secondSourceBaseRange = null;
        }

        // An error recorded inside the callback is thrown only after the finally block above has
        // released the source ranges.
        if (error != null)
          throw error;
      }
      finally
      {
        if (range != null)
          Marshal.ReleaseComObject(range);
        range = null;
      }
    }
    #endregion

    /// <summary>
    /// The older forms' check of CopyDestRange: the check above, on a range item that holds it.
    /// </summary>
    public void ValidateCopyDestRange()
    {
      // A new item is created on every call and replaces any earlier CopyDestRangeItem; it is
      // filled from CopyDestRange only when one was given.
      CopyDestRangeItem = new Controllers.SelectRangeControllerItem();
      if (CopyDestRange != null)
        CopyDestRangeItem.Reset(CopyDestRange);
      if (Options.SearchSingleRange)
        ValidateCopyDestRange(xdrWizardType.DuplicateRemover, AddinImages.duplicate_remover_all_16_64);
      else
        ValidateCopyDestRange(xdrWizardType.CompareTwoTables, AddinImages.compare_tables_all_16_64);
    }

    /// <summary>
    /// Returns true when range lies on a different worksheet from the source data, or from both
    /// tables in two-table mode. Otherwise it throws when raiseException is set, or shows a warning
    /// and returns false. The sources are read through the static instance, not through this
    /// object.
    /// </summary>
    public bool CheckIfRangeOnAnotherSheet(Excel.Range range, Icon messageIcon, xdrWizardType wizardType, bool raiseException)
    {
      if (wizardType == xdrWizardType.CompareTwoTables)
      {
        Excel.Range firstSourceDataRange = null;
        Excel.Range secondSourceDataRange = null;

        try
        {
          firstSourceDataRange = instance.FirstSourceCTR.Item.GetDataRange();
          secondSourceDataRange = instance.SecondSourceCTR.Item.GetDataRange();
          if (range.SameWorksheet(firstSourceDataRange) || range.SameWorksheet(secondSourceDataRange))
          {
            if (raiseException)
              throw new EAdxExcelAddinWarning(Templates.Localization.messages.RangeCanNotBeLocatedOnTheSourceDataSheet);
            Messages.ShowWarning(messageIcon, Templates.Localization.messages.RangeCanNotBeLocatedOnTheSourceDataSheet, AddinManager.CaptionProductNameShort);
            return false;
          }
          return true;
        }
        finally
        {
          if (firstSourceDataRange != null)
            Marshal.ReleaseComObject(firstSourceDataRange);
          firstSourceDataRange = null;
          if (secondSourceDataRange != null)
            Marshal.ReleaseComObject(secondSourceDataRange);
          secondSourceDataRange = null;
        }
      }
      else
      {
        Excel.Range sourceDataRange = null;

        try
        {
          sourceDataRange = instance.SourceSSR.Item.GetDataRange();
          if (range.SameWorksheet(sourceDataRange))
          {
            if (raiseException)
              throw new EAdxExcelAddinWarning(Templates.Localization.messages.RangeCanNotBeLocatedOnTheSourceDataSheet);
            Messages.ShowWarning(messageIcon, Templates.Localization.messages.RangeCanNotBeLocatedOnTheSourceDataSheet, AddinManager.CaptionProductNameShort);
            return false;
          }

          return true;
        }
        finally
        {
          if (sourceDataRange != null)
            Marshal.ReleaseComObject(sourceDataRange);
          sourceDataRange = null;
        }
      }
    }
    /// <summary>
    /// Throws a warning with errorMessage when the two ranges share at least one cell.
    /// </summary>
    public void ValidateRangeIntersected(Excel.Range firstRange, Excel.Range secondRange, string errorMessage)
    {
      Excel.Range intersectedRange = null;
      try
      {
        try
        {
          // A failing Intersect call is logged and treated as no overlap, so validation continues.
          intersectedRange = adxExcelUtils.Application.Intersect(firstRange, secondRange);
        }
        // #105801 - "System.Runtime.InteropServices.COMException - Intersect method of the Application class failed"
        catch (System.Exception e)
        {
          AddinManager.Logger.AddException("ValidateRangeIntersected()", e);
          intersectedRange = null;
        }

        if (intersectedRange != null)
          throw new EAdxExcelAddinWarning(errorMessage);
      }
      finally
      {
        adxUtils.ReleaseComObject(intersectedRange);
        intersectedRange = null;
      }
    }
  }
}
