/*
 * Tracks whether Excel is showing a worksheet in a window that is not minimized, and enables or
 * disables a set of command-bar and ribbon controls to match. The constructor stores the control
 * collections and subscribes five Excel application event handlers. Each handler works out a
 * true/false value from the event's sheet or window and passes it to EnableButtons. EnableButtons
 * sets every non-null control and then raises EnabledChanged. COM objects fetched inside the
 * handlers are released in finally blocks.
 */
using ValriVia.XL;
using ValriVia.XLDupRemover;
using ObroVik.MSO;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ValriVia.Common
{
    [ComVisible(false)]
    public sealed class ExcelButtonEnabledStateHandler
    {
        /// <summary>
        /// Either collection may be null, as the single-argument constructor passes. A null
        /// collection is skipped, so only EnabledChanged reports the state.
        /// </summary>
        private IEnumerable<ADXCommandBarControl> commandbarControls;
        private IEnumerable<IADXRibbonComponent> ribbonControls;

        [ComVisible(false)]
        public delegate void EnabledChangedEventHandler(object sender, bool enabled);
        /// <summary>
        /// Raised after the controls are updated, carrying the value just applied.
        /// </summary>
        public event EnabledChangedEventHandler EnabledChanged;

        public ExcelButtonEnabledStateHandler(ADXExcelAppEvents excelAppEvents, IEnumerable<ADXCommandBarControl> commandbarControls, IEnumerable<IADXRibbonComponent> ribbonControls)
        {
            this.commandbarControls = commandbarControls;
            this.ribbonControls = ribbonControls;
            ConnectEvents(excelAppEvents);
        }

        /// <summary>
        /// With no controls to manage, subscribers to EnabledChanged are the only ones that react
        /// to the computed state.
        /// </summary>
        public ExcelButtonEnabledStateHandler(ADXExcelAppEvents excelAppEvents) : this(excelAppEvents, null, null)
        { }

        private void ConnectEvents(ADXExcelAppEvents excelAppEvents)
        {
            excelAppEvents.SheetActivate += adxExcelEvents_SheetActivate;
            excelAppEvents.SheetDeactivate += adxExcelEvents_SheetDeactivate;
            excelAppEvents.WindowActivate += adxExcelEvents_WindowActivate;
            excelAppEvents.WindowDeactivate += adxExcelEvents_WindowDeactivate;
            excelAppEvents.WindowResize += adxExcelEvents_WindowResize;
        }

        public void EnableButtons(bool enabled)
        {
            EnableCommandbarControls(enabled);
            EnableRibbonControls(enabled);

            // The null check avoids invoking the event when there are no subscribers.
            if (EnabledChanged != null)
                EnabledChanged(this, enabled);
        }

        private void EnableRibbonControls(bool enabled)
        {
            if (ribbonControls != null)
            {
                foreach (IADXRibbonComponent c in ribbonControls)
	            {
                    // Null entries in the sequence are skipped rather than stopping the loop.
                    if (c != null)
                        c.Enabled = enabled;
	            }
            }
        }

        private void EnableCommandbarControls(bool enabled)
        {
            if (commandbarControls != null)
            {
                foreach (ADXCommandBarControl c in commandbarControls)
	            {
                    if (c != null)
                        c.Enabled = enabled;
	            }
            }
        }
        

        private void adxExcelEvents_SheetActivate(object sender, object hostObj)
        {
            // Activating a sheet that is not a worksheet, such as a chart sheet, disables the
            // controls.
            EnableButtons(adxWorksheetUtils.IsWorksheet(hostObj));
        }

        private void adxExcelEvents_SheetDeactivate(object sender, object hostObj)
        {
            object sheet = null;
            try
            {
                // Reads whichever sheet is active after the deactivation. If there is none, the
                // controls keep their current state.
                sheet = adxExcelUtils.Application.ActiveSheet;
                
                if (sheet != null)
                {
                    EnableButtons(adxWorksheetUtils.IsWorksheet(sheet));
                }
            }
            finally
            {
                // Runs even if IsWorksheet throws, so the fetched sheet is released on every path.
                adxUtils.ReleaseComObject(sheet);
            }
        }

        private void adxExcelEvents_WindowActivate(object sender, object hostObj, object window)
        {
            object worksheet = null;

            try
            {
                // WindowState is read through late binding, with the Excel culture passed to the
                // call.
                XlWindowState windowState = (XlWindowState)window.GetType().InvokeMember(
                    "WindowState", System.Reflection.BindingFlags.GetProperty, null, window, null, adxExcelUtils.Application.excelCulture);
                worksheet = (window as Window).ActiveSheet;                

                // Example: a normal window on a worksheet gives true. A minimized window gives
                // false even when its sheet is a worksheet.
                EnableButtons((windowState != XlWindowState.xlMinimized && adxWorksheetUtils.IsWorksheet(worksheet)));
            }
            finally
            {
                adxUtils.ReleaseComObject(worksheet);
            }
        }

        private void adxExcelEvents_WindowDeactivate(object sender, object hostObj, object window)
        {
            Workbooks workbooks = null;
            Workbook workbook = null;
            try
            {
                workbook = adxExcelUtils.Application.ActiveWorkbook;
                workbooks = adxExcelUtils.Application.Workbooks;

                // This handler only ever disables. It does so when no workbook is active or at
                // most one is open; otherwise the state is left unchanged.
                if (workbook == null || workbooks.Count <= 1)
                {
                    EnableButtons(false);
                }
            }
            finally
            {
                // Both references are released on every path, including when an earlier step
                // fails.
                adxUtils.ReleaseComObject(workbook);
                adxUtils.ReleaseComObject(workbooks);
            }
        }

        private void adxExcelEvents_WindowResize(object sender, object hostObj, object window)
        {
            object worksheet = null;
            try
            {
                XlWindowState windowState = (XlWindowState)window.GetType().InvokeMember(
                    "WindowState", System.Reflection.BindingFlags.GetProperty, null, window, null, adxExcelUtils.Application.excelCulture);
                worksheet = (window as Window).ActiveSheet;                

                // Applies the same rule as WindowActivate, so minimizing disables the controls and
                // restoring a window on a worksheet re-enables them.
                EnableButtons((windowState != XlWindowState.xlMinimized && adxWorksheetUtils.IsWorksheet(worksheet)));
            }
            finally
            {
                adxUtils.ReleaseComObject(worksheet);
            }
        }
    }
}
