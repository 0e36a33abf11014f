/*
 * The conditions checked before a wizard starts and before the engine works on a range. A failed
 * condition is told to the user with the product's icon and caption, except where the caller tells
 * it in its own words.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValriVia.XL
{
    public class LaunchConditions
    {
        public enum lcKind
        {
            lckEditMode,
            lckPassword,
            lckWorkbookNotSaved,
            lckWorksheetNotSaved,
            lcIsEmptySelectionAbortException,
            lcIsValidSelection,
            lcMergedCellsContainingCommentsOrFilteredRange,
            CheckSourceHasNoMergedCells,
            CheckSourceRangesDontIntersected,
            CheckFirstRangeIsValid
        }

        /// <summary>
        /// NotAllowed: Excel's state does not allow the start (the lck kinds). Cancel: the user was
        /// told and the caller stops. lcNotOk: the condition failed and nothing was shown.
        /// </summary>
        public enum CheckResult
        {
            OK,
            Cancel,
            NotAllowed,
            lcNotOk
        }

        /// <summary>
        /// None: the check shows nothing and a failed range condition gives lcNotOk. Always: the check
        /// tells the user where it has words of its own, and a failed range condition gives Cancel.
        /// </summary>
        public enum MessageType
        {
            None,
            Always
        }

        internal const string msgNoActiveWorkbook = "{0} needs an open workbook. Open or create a workbook and try again.";
        internal const string msgEditMode = "{0} cannot start while a cell is being edited. Press Enter or Esc to finish editing and try again.";
        internal const string msgPassword = "The workbook \"{1}\" is protected with a password. Remove the password and run {0} again.";
        internal const string msgWorkbookNotSaved = "The workbook \"{1}\" has never been saved. Save it and run {0} again.";
        internal const string msgWorksheetNotSaved = "The workbook \"{1}\" has unsaved changes. Save it and run {0} again.";
        internal const string msgNotUserControl = "{0} cannot start while Excel is controlled by another program.";
        internal const string msgRangesIntersect = "The areas of the selected range overlap. Select one block of cells and run {0} again.";

        /// <summary>
        /// The first check on every ribbon click: there must be a workbook to work on.
        /// </summary>
        public static bool CheckBeforeStartAnyAddin(Icon icon, string caption)
        {
            Excel.Workbook workbook = adxExcelUtils.Application.ActiveWorkbook;
            if (workbook == null)
            {
                Messages.ShowWarning(icon, string.Format(msgNoActiveWorkbook, caption), caption);
                return false;
            }

            Marshal.ReleaseComObject(workbook);
            return true;
        }

        /// <summary>
        /// False, after telling the user, when Excel is not under user control.
        /// </summary>
        public static bool IsUserControlWhenRibbonClick(string caption)
        {
            if (adxExcelUtils.Application.excelApp.UserControl)
                return true;

            Messages.ShowWarning(null, string.Format(msgNotUserControl, caption), caption);
            return false;
        }

        public static CheckResult Check(Icon icon, string caption, params lcKind[] kinds)
        {
            return Check(icon, caption, kinds, null, MessageType.Always);
        }

        /// <summary>
        /// Checks the kinds in order and stops at the first that fails. The lck kinds look at Excel
        /// and its active workbook, the others at the range.
        /// </summary>
        public static CheckResult Check(Icon icon, string caption, lcKind[] kinds, Excel.Range range, MessageType messageType = MessageType.Always)
        {
            foreach (lcKind kind in kinds)
            {
                string message;
                bool workbookState = kind <= lcKind.lckWorksheetNotSaved;
                if (!(workbookState ? IsWorkbookStateFailed(kind, caption, out message) : IsRangeFailed(kind, range, caption, out message)))
                    continue;

                if (messageType == MessageType.Always && message != null)
                    Messages.ShowWarning(icon, message, caption);
                if (workbookState)
                    return CheckResult.NotAllowed;
                return messageType == MessageType.Always ? CheckResult.Cancel : CheckResult.lcNotOk;
            }

            return CheckResult.OK;
        }

        private static bool IsWorkbookStateFailed(lcKind kind, string caption, out string message)
        {
            if (kind == lcKind.lckEditMode)
            {
                message = string.Format(msgEditMode, caption);
                return !adxExcelUtils.Application.excelApp.Ready;
            }

            message = null;
            Excel.Workbook workbook = adxExcelUtils.Application.ActiveWorkbook;
            if (workbook == null)
                return false;
            try
            {
                switch (kind)
                {
                    case lcKind.lckPassword:
                        message = string.Format(msgPassword, caption, workbook.Name);
                        return workbook.HasPassword;
                    case lcKind.lckWorkbookNotSaved:
                        message = string.Format(msgWorkbookNotSaved, caption, workbook.Name);
                        return string.IsNullOrEmpty(workbook.Path);
                    default:
                        message = string.Format(msgWorksheetNotSaved, caption, workbook.Name);
                        return !workbook.Saved;
                }
            }
            finally
            {
                Marshal.ReleaseComObject(workbook);
            }
        }

        /// <summary>
        /// The merged-cell kinds have no words of their own: their callers tell the user.
        /// </summary>
        private static bool IsRangeFailed(lcKind kind, Excel.Range range, string caption, out string message)
        {
            message = Templates.Localization.messages.WarningSelectValidRange;
            switch (kind)
            {
                case lcKind.lcIsEmptySelectionAbortException:
                    return range == null;
                case lcKind.lcIsValidSelection:
                case lcKind.CheckFirstRangeIsValid:
                    return range == null || range.RangeAreasCount() != 1;
                case lcKind.CheckSourceRangesDontIntersected:
                    message = string.Format(msgRangesIntersect, caption);
                    return AreasIntersect(range);
                case lcKind.CheckSourceHasNoMergedCells:
                    message = null;
                    return Common.XL.adxRangeUtils.ContainsMergedCells(range);
                default:
                    message = null;
                    return range.IsRangeFiltered() || HasMergedCellsWithComments(range);
            }
        }

        private static bool AreasIntersect(Excel.Range range)
        {
            Excel.Areas areas = range.Areas;
            try
            {
                for (int i = 1; i < areas.Count; i++)
                    for (int j = i + 1; j <= areas.Count; j++)
                        if (adxExcelUtils.Application.Intersect(areas[i], areas[j]) != null)
                            return true;
                return false;
            }
            finally
            {
                Marshal.ReleaseComObject(areas);
            }
        }

        private static bool HasMergedCellsWithComments(Excel.Range range)
        {
            Excel.Range comments = null;
            try
            {
                comments = range.SpecialCells(Excel.XlCellType.xlCellTypeComments, Type.Missing);
            }
            catch (COMException)
            {
                return false;
            }

            try
            {
                return Common.XL.adxRangeUtils.ContainsMergedCells(comments);
            }
            finally
            {
                Marshal.ReleaseComObject(comments);
            }
        }
    }
}
