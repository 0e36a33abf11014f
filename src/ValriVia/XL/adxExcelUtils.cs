/*
 * The add-in's access to the host Excel: one shared wrapper of the host Application, made when
 * the add-in initializes, and the helpers that work on the host as a whole.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.MSO;
using ValriVia.Common;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace ValriVia.XL
{
    [ComVisible(false)]
    public static class adxExcelUtils
    {
        private static adxExcelApplication application = null;

        /// <summary>
        /// The host's Application, null until Initialize.
        /// </summary>
        public static adxExcelApplication Application
        {
            get { return application; }
        }

        public static void Initialize(Excel._Application excelApp, ADXAddinModule module)
        {
            application = excelApp != null ? new adxExcelApplication(excelApp) : null;
        }

        /// <summary>
        /// Lets the runtime free the wrappers of host objects that the last operation left behind.
        /// </summary>
        public static void ReleaseMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Window handle of the host's active window (its main window when no workbook window is
        /// active), IntPtr.Zero when the host shows none.
        /// </summary>
        public static IntPtr GetActiveWindowHandle(Excel._Application excelApp)
        {
            if (excelApp == null)
                return IntPtr.Zero;
            Excel.Window window = excelApp.ActiveWindow;
            try
            {
                return new IntPtr(window != null ? window.Hwnd : excelApp.Hwnd);
            }
            finally
            {
                adxUtils.ReleaseComObject(window);
            }
        }

        /// <summary>
        /// Hands an open form of the add-in to the host window that is active now, so that it stays
        /// in front of the workbook the user switched to (hosts with one window per workbook).
        /// </summary>
        public static void ChangeFormOwner(Form form)
        {
            if (application == null || form == null || !form.Visible)
                return;
            IntPtr owner = GetActiveWindowHandle(application.excelApp);
            if (owner != IntPtr.Zero && Environment.OSVersion.Platform == PlatformID.Win32NT)
                SetWindowLongPtr(form.Handle, GWL_HWNDPARENT, owner);
        }

        private const int GWL_HWNDPARENT = -8;

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        /// <summary>
        /// Copies the worksheet to a new sheet right after it, named after it, and keeps the worksheet
        /// active. backupName receives the copy's reference for adxWorksheetUtils.Delete. When the copy
        /// cannot be made the result is false, and the user is told so if showWarning.
        /// </summary>
        public static bool BackupWorksheet(Excel._Worksheet worksheet, string caption, Icon icon, bool showWarning, out string backupName)
        {
            backupName = string.Empty;
            Excel.Workbook workbook = worksheet.Parent as Excel.Workbook;
            Excel.Sheets sheets = null;
            Excel.Worksheet backup = null;
            Excel.Range usedRange = null;
            bool screenUpdating = application.ScreenUpdating;
            try
            {
                application.ScreenUpdating = false;
                sheets = workbook.Worksheets;
                backup = (Excel.Worksheet)sheets.Add(Type.Missing, worksheet, 1, Excel.XlSheetType.xlWorksheet);
                backup.Name = getBackupSheetName(sheets, worksheet.Name);
                usedRange = worksheet.UsedRange;
                usedRange.Copy(backup.Cells[usedRange.Row, usedRange.Column]);
                application.CutCopyMode = false;
                worksheet.Activate();
                backupName = adxWorksheetUtils.GetSheetReference(backup);
                return true;
            }
            catch (Exception ex)
            {
                if (backup != null)
                    adxWorksheetUtils.Delete(backup, false);
                worksheet.Activate();
                if (showWarning)
                    Messages.ShowWarning(icon, string.Format("The backup copy of the worksheet \"{0}\" could not be created: {1}", worksheet.Name, ex.Message), caption);
                return false;
            }
            finally
            {
                application.ScreenUpdating = screenUpdating;
                adxUtils.ReleaseComObject(usedRange);
                adxUtils.ReleaseComObject(backup);
                adxUtils.ReleaseComObject(sheets);
                adxUtils.ReleaseComObject(workbook);
            }
        }

        private static string getBackupSheetName(Excel.Sheets sheets, string name)
        {
            for (int i = 1; ; i++)
            {
                string suffix = i == 1 ? " (backup)" : string.Format(" (backup {0})", i);
                string candidate = name.Length + suffix.Length > 31 ? name.Substring(0, 31 - suffix.Length) + suffix : name + suffix;
                bool exists = false;
                foreach (object sheet in sheets)
                {
                    exists |= string.Equals((sheet as Excel.Worksheet).Name, candidate, StringComparison.OrdinalIgnoreCase);
                    adxUtils.ReleaseComObject(sheet);
                }
                if (!exists)
                    return candidate;
            }
        }

        /// <summary>
        /// Calls a method of a host object by name, in the host's culture.
        /// </summary>
        public static object InvokeMethod(object target, string name, object[] args)
        {
            return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, args,
                application != null ? application.excelCulture : CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The host's Application as the add-in uses it: its state, the version it reports, the culture
    /// it works in and the range operations that Excel does on the application level.
    /// </summary>
    [ComVisible(false)]
    public class adxExcelApplication
    {
        public readonly Excel._Application excelApp;
        public readonly ExcelVersion appVersion;
        public readonly CultureInfo excelCulture;
        public readonly CultureInfo EnglishCulture = new CultureInfo(1033);

        public adxExcelApplication(Excel._Application excelApp)
        {
            this.excelApp = excelApp;
            double version;
            this.appVersion = double.TryParse(excelApp.Version, NumberStyles.Float, CultureInfo.InvariantCulture, out version)
                ? (ExcelVersion)(int)version : ExcelVersion.xlUnknown;
            this.excelCulture = new CultureInfo(excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI));
        }

        public object ActiveSheet { get { return excelApp.ActiveSheet; } }
        public Excel.Window ActiveWindow { get { return excelApp.ActiveWindow; } }
        public Excel.Workbook ActiveWorkbook { get { return excelApp.ActiveWorkbook; } }
        public Excel.Workbooks Workbooks { get { return excelApp.Workbooks; } }
        public object Selection { get { return excelApp.Selection; } }
        public Excel.WorksheetFunction WorksheetFunction { get { return excelApp.WorksheetFunction; } }
        public int Build { get { return excelApp.Build; } }
        public Excel.XlReferenceStyle ReferenceStyle { get { return excelApp.ReferenceStyle; } }

        public Excel.XlCalculation Calculation
        {
            get { return excelApp.Calculation; }
            set { excelApp.Calculation = value; }
        }

        public bool ClipboardWindowVisible
        {
            get { return excelApp.DisplayClipboardWindow; }
            set { excelApp.DisplayClipboardWindow = value; }
        }

        /// <summary>
        /// False cancels the copy marquee and empties the host's clipboard.
        /// </summary>
        public bool CutCopyMode
        {
            get { return excelApp.CutCopyMode != 0; }
            set { excelApp.CutCopyMode = value ? Excel.XlCutCopyMode.xlCopy : 0; }
        }

        public bool DisplayAlerts
        {
            get { return excelApp.DisplayAlerts; }
            set { excelApp.DisplayAlerts = value; }
        }

        public bool EnableEvents
        {
            get { return excelApp.EnableEvents; }
            set { excelApp.EnableEvents = value; }
        }

        public bool Interactive
        {
            get { return excelApp.Interactive; }
            set { excelApp.Interactive = value; }
        }

        public bool ScreenUpdating
        {
            get { return excelApp.ScreenUpdating; }
            set { excelApp.ScreenUpdating = value; }
        }

        public Excel.XlMousePointer Cursor
        {
            get { return excelApp.Cursor; }
            set { excelApp.Cursor = value; }
        }

        /// <summary>
        /// A text shows it in the status bar, false gives the status bar back to the host.
        /// </summary>
        public object StatusBar
        {
            get { return excelApp.StatusBar; }
            set { excelApp.StatusBar = value; }
        }

        /// <summary>
        /// The host's major version as the help pages name it.
        /// </summary>
        public string HelpUrlOfficeVersion
        {
            get { return ((int)appVersion).ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The host's main window as the owner of the add-in's message boxes.
        /// </summary>
        public object MainWindowWrapper
        {
            get { return new WindowWrapper(new IntPtr(excelApp.Hwnd)); }
        }

        public IntPtr MainWindowHandle { get { return new IntPtr(excelApp.Hwnd); } }
        public string ProductName { get { return excelApp.Name; } }
        public string ProductVersion { get { return excelApp.Version; } }
        public string ProductServicePack { get { return "build " + excelApp.Build.ToString(CultureInfo.InvariantCulture); } }
        public bool Is64bit { get { return Environment.Is64BitProcess; } }

        /// <summary>
        /// The cells common to both ranges, null when they have none.
        /// </summary>
        public Excel.Range Intersect(Excel.Range range1, Excel.Range range2)
        {
            return excelApp.Intersect(range1, range2);
        }

        /// <summary>
        /// Both ranges as one; EAdxExcelUtilsException with ErrorCode.ECUT_NOT_UNION_SOURCE_AREA when
        /// the host cannot unite them.
        /// </summary>
        public Excel.Range Union(Excel.Range range1, Excel.Range range2)
        {
            try
            {
                return excelApp.Union(range1, range2);
            }
            catch (Exception ex)
            {
                throw new EAdxExcelUtilsException(ex.Message, (int)ErrorCode.ECUT_NOT_UNION_SOURCE_AREA);
            }
        }

        /// <summary>
        /// The host's input box; type 8 asks for a range and gives it, Cancel gives false.
        /// </summary>
        public object InputBox(string prompt, object title, object defaultValue, object left, object top, object helpFile, object helpContextID, object type)
        {
            return excelApp.InputBox(prompt, title, defaultValue, left, top, helpFile, helpContextID, type);
        }

        public string ConvertFormulaLocal(string formula, Excel.XlReferenceStyle fromStyle, Excel.XlReferenceStyle toStyle, object toAbsolute, object relativeTo)
        {
            return (string)excelApp.ConvertFormula(formula, fromStyle, toStyle, toAbsolute, relativeTo);
        }

        private class WindowWrapper : IWin32Window
        {
            private readonly IntPtr handle;

            public WindowWrapper(IntPtr handle)
            {
                this.handle = handle;
            }

            public IntPtr Handle
            {
                get { return handle; }
            }
        }
    }
}
