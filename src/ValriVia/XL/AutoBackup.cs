/*
 * Workbook auto backup: before an operation changes a workbook, a copy of all its worksheets is
 * saved as a workbook of its own in the user's backup folder, named after the workbook, the
 * operation and the time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using ValriVia.AdxControls;
using ValriVia.Common;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValriVia.XL
{
    [ComVisible(false)]
    public static class AutoBackup
    {
        public const AutoBackupActions DefaultAutoBackupAction = AutoBackupActions.BackupWorksheet;

        public static readonly AutoBackupSettings Settings = new AutoBackupSettings();

        /// <summary>
        /// Saves the backup of the worksheet's workbook. When it cannot be saved the user is told so
        /// and the result is false: the operation must stop.
        /// </summary>
        public static bool CreateBackup(object owner, string operationCaption, Excel._Worksheet worksheet, Icon icon, string caption)
        {
            Excel.Workbook workbook = worksheet.Parent as Excel.Workbook;
            Excel.Workbook backup = null;
            bool screenUpdating = adxExcelUtils.Application.ScreenUpdating;
            try
            {
                adxExcelUtils.Application.ScreenUpdating = false;
                backup = adxExcelUtils.Application.Workbooks.Add();
                Excel.Sheets backupSheets = backup.Worksheets;
                Excel.Worksheet target = null;
                foreach (Excel.Worksheet sheet in workbook.Worksheets)
                {
                    target = (Excel.Worksheet)(target == null ? backupSheets[1] : backupSheets.Add(Type.Missing, target));
                    target.Name = sheet.Name;
                    Excel.Range usedRange = sheet.UsedRange;
                    usedRange.Copy(target.Cells[usedRange.Row, usedRange.Column]);
                }
                Directory.CreateDirectory(Settings.Folder);
                backup.SaveAs(Path.Combine(Settings.Folder, string.Format("{0} - {1} - {2:yyyy-MM-dd HH-mm-ss}.xlsx",
                    Path.GetFileNameWithoutExtension(workbook.Name), operationCaption, DateTime.Now)));
                return true;
            }
            catch (Exception ex)
            {
                Messages.ShowWarning(icon, string.Format("The backup copy of the workbook \"{0}\" could not be saved: {1}",
                    workbook.Name, ex.Message), caption);
                return false;
            }
            finally
            {
                if (backup != null)
                    backup.Close(false);
                adxExcelUtils.Application.CutCopyMode = false;
                workbook.Activate();
                worksheet.Activate();
                adxExcelUtils.Application.ScreenUpdating = screenUpdating;
                adxUtils.ReleaseComObject(backup);
                adxUtils.ReleaseComObject(workbook);
            }
        }
    }

    /// <summary>
    /// The user's auto backup settings, kept in the registry.
    /// </summary>
    [ComVisible(false)]
    public class AutoBackupSettings
    {
        private static readonly string key = adxRegSettings.GetOptionsRegistryKey("AutoBackup", string.Empty);

        public bool Enabled
        {
            get { return adxRegSettings.RegGetBoolValue(key, "Enabled", false); }
        }

        public string Folder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ValriVia", "AutoBackup"); }
        }
    }
}
