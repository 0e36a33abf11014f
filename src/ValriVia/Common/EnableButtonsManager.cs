/*
 * Keeps the add-in's ribbon buttons enabled only while Excel shows something the user can work on.
 * A single instance, created by InitializeManager from the main module, subscribes to Excel
 * window, sheet, workbook and Protected View events, plus the add-in's startup and shutdown
 * events. Each handler works out an enabled state and stores it in the shared static _enable.
 * UpdateButtons then combines it with the static disable switch and pushes the result to every
 * registered IModule. Modules join and leave through the static Add and Remove, and
 * FinalizeManager unsubscribes everything and clears the instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using ValriVia.Common;
using ObroVik.MSO;
using Microsoft.Office.Interop.Excel;
using ValriVia.XL;
using System.Reflection;
using System.Diagnostics;
using ValriVia.XLDupRemover;

namespace ValriVia.Common
{
    /// <summary>
    /// Works as a singleton: the private constructor is reached only through InitializeManager, and
    /// every static member goes through _instance.
    /// </summary>
    [ComVisible(false)]
    public class EnableButtonsManager : IDisposable
    {
        /// <summary>
        /// These modules receive EnableButtons calls; Add removes an item before adding it, so a
        /// module registered twice is still notified once per update.
        /// </summary>
        private List<IModule> items = new List<IModule>();

        /// <summary>
        /// This is the last state decided by an Excel event, shared by all modules; it starts true
        /// so the buttons stay enabled until the first event arrives.
        /// </summary>
        private static bool _enable = true;
        /// <summary>
        /// This overrides _enable: while it is true, UpdateButtons passes false to every module
        /// whatever sheet is active.
        /// </summary>
        private static bool _disableIxnenexRibbon = false;

        private static EnableButtonsManager _instance = null;

        public static bool DisableIxnenexRibbon
        {
            get { return _disableIxnenexRibbon; }
            set
            {
                _disableIxnenexRibbon = value;

                // Setting it notifies the modules at once if the manager exists; before
                // InitializeManager the value is only stored, and it takes effect at the first
                // later update.
                if (_instance != null)
                {
                    _instance.UpdateButtons();
                }
            }
        }

        /// <summary>
        /// Returns the last event-driven state without the disable switch, so it can read true
        /// while the buttons are shown disabled.
        /// </summary>
        public static bool Enable
        {
            get { return _enable; }
        }

        public static void InitializeManager(IMainModule mainModule)
        {
            // Only the first call creates the manager; later calls are ignored, even with a
            // different module, until FinalizeManager clears the instance.
            if (_instance == null)
            {
                _instance = new EnableButtonsManager(mainModule);
            }
        }

        public static void Add(IModule item)
        {
            // Calls made before InitializeManager or after FinalizeManager are dropped. Adding a
            // module does not call EnableButtons on it, so it gets the state only at the next
            // update.
            if (_instance != null)
            {
                _instance.items.Remove(item);
                _instance.items.Add(item);
            }
        }

        public static void Remove(IModule item)
        {
            if (_instance != null)
            {
                _instance.items.Remove(item);
            }
        }

        public static void FinalizeManager()
        {
            if (_instance != null)
            {
                // The list is cleared before Dispose so no module is notified afterwards, and
                // _instance is nulled so a later InitializeManager can build a new manager.
                _instance.items.Clear();
                _instance.Dispose();
                _instance = null;
            }
        }

        /// <summary>
        /// Both fields stay null when mainModule is null, and the constructor then subscribes to
        /// nothing.
        /// </summary>
        private ADXAddinModule module;
        private ADXExcelAppEvents events;

        private EnableButtonsManager(IMainModule mainModule)
        {
            // The shared instance is set before any handler is attached, so the static members
            // reach this object as soon as events can fire.
            _instance = this;

            if (mainModule != null)
            {
                this.events = mainModule.GetEvents();
                this.module = mainModule.Instance;
            }

            if (this.module != null)
            {
                this.module.AddinInitialize += module_AddinInitialize;
                this.module.AddinFinalize += module_AddinFinalize;
                this.module.AddinStartupComplete += module_AddinStartupComplete;
            }

            if (this.events != null)
            {
                this.events.WindowActivate += ExcelEvents_WindowActivate;
                this.events.WindowDeactivate += ExcelEvents_WindowDeactivate;

                this.events.SheetActivate += ExcelEvents_SheetActivate;
                this.events.SheetDeactivate += ExcelEvents_SheetDeactivate;

                // New and opened workbooks share one handler, which simply enables the buttons.
                this.events.NewWorkbook += ExcelEvents_WorkbookOpen;
                this.events.WorkbookOpen += ExcelEvents_WorkbookOpen;

                this.events.WorkbookActivate += ExcelEvents_WorkbookActivate;
                this.events.WindowResize += ExcelEvents_WindowResize;
                this.events.WorkbookBeforeClose += ExcelEvents_WorkbookBeforeClose;

                // Activating a Protected View window disables the buttons, while leaving or
                // closing one enables them again.
                this.events.ProtectedViewWindowBeforeClose += ExcelEvents_ProtectedViewWindowBeforeClose;
                this.events.ProtectedViewWindowActivate += ExcelEvents_ProtectedViewWindowActivate;
                this.events.ProtectedViewWindowDeactivate += ExcelEvents_ProtectedViewWindowDeactivate;
            }
        }

        void ExcelEvents_ProtectedViewWindowDeactivate(object sender, object protectedViewWindow)
        {
            this.SetEnableButtonsState(true);
        }

        void ExcelEvents_ProtectedViewWindowActivate(object sender, object protectedViewWindow)
        {
            this.SetEnableButtonsState(false);
        }

        void ExcelEvents_ProtectedViewWindowBeforeClose(object sender, ADXExcelProtectedViewWindowBeforeCloseEventArgs e)
        {
            this.SetEnableButtonsState(true);
        }

        /// <summary>
        /// Set by WorkbookBeforeClose and always reset by the next WindowDeactivate, which uses it
        /// to tell a window closing with its workbook from a plain switch between windows.
        /// </summary>
        private bool WorkbookBeforeCloseOccured = false;

        private void ExcelEvents_WorkbookBeforeClose(object sender, ADXHostBeforeActionEventArgs e)
        {
            Trace.WriteLine("@@@ ExcelEvents_WorkbookBeforeClose");
            this.WorkbookBeforeCloseOccured = true;
        }

        private void ExcelEvents_WindowResize(object sender, object hostObj, object window)
        {
            try
            {
                // Events are ignored when there is no window, or when Excel is not under user
                // control (UserControl false, as when it is started through automation).
                if (window == null || hostObj == null || adxExcelUtils.Application == null || adxExcelUtils.Application.excelApp == null || !adxExcelUtils.Application.excelApp.UserControl)
                {
                    return;
                }

                object activeSheet = null;
                try
                {
                    // The active sheet may be a chart sheet, so IsWorksheet decides; a null sheet
                    // leaves the state unchanged.
                    activeSheet = (window as Microsoft.Office.Interop.Excel.Window).ActiveSheet;
                    if (activeSheet != null)
                    {
                        bool enable = adxWorksheetUtils.IsWorksheet(activeSheet);
                        this.SetEnableButtonsState(enable);
                    }
                }
                finally
                {
                    if (activeSheet != null)
                    {
                        // The COM reference taken here is released in finally, so it is freed even
                        // if the check throws.
                        adxUtils.ReleaseComObject(activeSheet);
                        activeSheet = null;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void ExcelEvents_WorkbookActivate(object sender, object hostObj)
        {
            try
            {
                if ((adxExcelUtils.Application == null) || (adxExcelUtils.Application.excelApp == null) || !adxExcelUtils.Application.excelApp.UserControl)
                {
                    return;
                }

                // Any activated workbook enables the buttons without checking which sheet is
                // active.
                this.SetEnableButtonsState(true);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        public void Dispose()
        {
            // Only detaches the handlers; FinalizeManager clears items and resets _instance around
            // this call.
            if (this.module != null)
            {
                this.module.AddinInitialize -= module_AddinInitialize;
                this.module.AddinFinalize -= module_AddinFinalize;
                this.module.AddinStartupComplete -= module_AddinStartupComplete;
            }

            if (this.events != null)
            {
                this.events.WindowActivate -= ExcelEvents_WindowActivate;
                this.events.WindowDeactivate -= ExcelEvents_WindowDeactivate;

                this.events.SheetActivate -= ExcelEvents_SheetActivate;
                this.events.SheetDeactivate -= ExcelEvents_SheetDeactivate;

                this.events.NewWorkbook -= ExcelEvents_WorkbookOpen;
                this.events.WorkbookOpen -= ExcelEvents_WorkbookOpen;

                this.events.WorkbookActivate -= ExcelEvents_WorkbookActivate;
                this.events.WindowResize -= ExcelEvents_WindowResize;

                this.events.WorkbookBeforeClose -= ExcelEvents_WorkbookBeforeClose;

                this.events.ProtectedViewWindowBeforeClose -= ExcelEvents_ProtectedViewWindowBeforeClose;
                this.events.ProtectedViewWindowActivate -= ExcelEvents_ProtectedViewWindowActivate;
                this.events.ProtectedViewWindowDeactivate -= ExcelEvents_ProtectedViewWindowDeactivate;
            }
        }

        private void SetEnableButtonsState(bool enable)
        {
            // Stores the state and notifies every module, even when the value did not change.
            _enable = enable;

            UpdateButtons();
        }

        private void UpdateButtons()
        {
            foreach (var item in items)
            {
                try
                {
                    // A module gets true only when the disable switch is off and the last event
                    // allowed it; for example, _enable true with the switch on gives false.
                    item.EnableButtons(!DisableIxnenexRibbon && _enable);
                }
                catch (Exception e)
                {
                    // An exception from one module is logged and skipped, so the remaining modules
                    // are still updated.
                    Trace.WriteLine("@@@ EnableButtons.Error: " + e.Message);
                }
            }
        }

        private void module_AddinInitialize(object sender, EventArgs e)
        {
        }

        private void module_AddinStartupComplete(object sender, EventArgs e)
        {
            if (adxExcelUtils.Application == null)
            {
                return;
            }

            if (adxExcelUtils.Application == null || adxExcelUtils.Application.excelApp == null || !adxExcelUtils.Application.excelApp.UserControl)
            {
                return;
            }

            Workbooks wbs = null;
            try
            {
                wbs = adxExcelUtils.Application.excelApp.Workbooks;

                // At startup the buttons are enabled only if a workbook is open; with zero
                // workbooks they start disabled until a workbook is opened or created.
                bool hasWorkbooks = wbs.Count >= 1;

                this.SetEnableButtonsState(hasWorkbooks);
            }
            finally
            {
                if (wbs != null)
                {
                    // The Workbooks collection obtained here is released in finally, even if Count
                    // throws.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(wbs);
                    wbs = null;
                }
            }
        }

        private void module_AddinFinalize(object sender, EventArgs e)
        {
            // Re-enables the modules before shutdown. FinalizeManager then unsubscribes and drops
            // the singleton, so later Add and Remove calls do nothing.
            this.SetEnableButtonsState(true);

            FinalizeManager();
        }

        private void ExcelEvents_WindowActivate(object sender, object hostObj, object window)
        {
            try
            {
                if (window == null || hostObj == null || adxExcelUtils.Application == null || adxExcelUtils.Application.excelApp == null || !adxExcelUtils.Application.excelApp.UserControl)
                {
                    return;
                }

                object activeSheet = null;
                try
                {
                    // IsWorksheet decides from the window's active sheet, so a chart sheet
                    // disables the buttons.
                    activeSheet = (window as Microsoft.Office.Interop.Excel.Window).ActiveSheet;
                    var enable = adxWorksheetUtils.IsWorksheet(activeSheet);
                    this.SetEnableButtonsState(enable);
                }
                finally
                {
                    if (activeSheet != null)
                    {
                        adxUtils.ReleaseComObject(activeSheet);
                        activeSheet = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        private void ExcelEvents_WindowDeactivate(object sender, object hostObj, object window)
        {
            try
            {
                if ((adxExcelUtils.Application == null) || (adxExcelUtils.Application.excelApp == null) || !adxExcelUtils.Application.excelApp.UserControl)
                {
                    return;
                }

                Workbooks workbooks = adxExcelUtils.Application.excelApp.Workbooks;
                if (workbooks != null)
                {
                    try
                    {
                        // Disables only when this deactivation follows a WorkbookBeforeClose and
                        // at most one workbook is counted. For example, closing one of two
                        // workbooks (Count 2) keeps the buttons enabled.
                        if (workbooks.Count <= 1 && this.WorkbookBeforeCloseOccured)
                        {
                            this.SetEnableButtonsState(false);
                        }
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(workbooks);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            finally
            {
                // The reset sits in finally, so the close flag never carries over to a later
                // window switch, even after an early return or an exception.
                this.WorkbookBeforeCloseOccured = false;
            }
        }

        private void ExcelEvents_SheetActivate(object sender, object hostObj)
        {
            try
            {
                if (hostObj == null || (adxExcelUtils.Application == null) || (adxExcelUtils.Application.excelApp == null) || !adxExcelUtils.Application.excelApp.UserControl)
                {
                    return;
                }

                // hostObj is the sheet being activated and is tested directly.
                bool enable = adxWorksheetUtils.IsWorksheet(hostObj);

                this.SetEnableButtonsState(enable);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        private void ExcelEvents_SheetDeactivate(object sender, object hostObj)
        {
            try
            {
                if ((adxExcelUtils.Application == null) || (adxExcelUtils.Application.excelApp == null) || !adxExcelUtils.Application.excelApp.UserControl)
                {
                    return;
                }

                // Excel's current active sheet is checked rather than the one being left; when
                // there is none, the buttons are enabled.
                object activeSheet = adxExcelUtils.Application.excelApp.ActiveSheet;
                if (activeSheet != null)
                {
                    try
                    {
                        bool enable = adxWorksheetUtils.IsWorksheet(activeSheet);

                        this.SetEnableButtonsState(enable);
                    }
                    finally
                    {
                        adxUtils.ReleaseComObject(activeSheet);
                    }
                }
                else
                {
                    this.SetEnableButtonsState(true);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        private void ExcelEvents_NewWorkbook(object sender, object hostObj)
        {
            if ((adxExcelUtils.Application == null) || (adxExcelUtils.Application.excelApp == null) || !adxExcelUtils.Application.excelApp.UserControl)
            {
                return;
            }

            this.SetEnableButtonsState(true);
        }

        /// <summary>
        /// Handles both WorkbookOpen and NewWorkbook, enabling the buttons whenever a workbook
        /// appears while the user is in control.
        /// </summary>
        private void ExcelEvents_WorkbookOpen(object sender, object hostObj)
        {
            if ((adxExcelUtils.Application == null) || (adxExcelUtils.Application.excelApp == null) || !adxExcelUtils.Application.excelApp.UserControl)
            {
                return;
            }

            this.SetEnableButtonsState(true);
        }
    }
}
