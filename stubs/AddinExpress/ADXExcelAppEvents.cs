/*
 * Stand-in for the Add-in Express Excel application events component (ObroVik.MSO.ADXExcelAppEvents).
 * Once the module has its host application, the component listens to that Excel application's
 * events and raises its own with the same objects: the workbook, the sheet or the window.
 * The protected-view window events are there for the add-in to subscribe to; nothing raises them.
 */
using System;
using System.ComponentModel;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.MSO
{
    /// <summary>
    /// Each handler gets the same workbook, sheet or window objects Excel passes, except before a
    /// workbook closes: its handlers get empty arguments, whereas Add-in Express passes the
    /// workbook and a Cancel flag that goes back to Excel.
    /// </summary>
    public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);

    public delegate void ADXHostActiveObjectWindow_EventHandler(object sender, object hostObj, object window);

    public delegate void ADXHostBeforeAction_EventHandler(object sender, ADXHostBeforeActionEventArgs e);

    public delegate void ADXExcelProtectedViewWindowBeforeClose_EventHandler(object sender, ADXExcelProtectedViewWindowBeforeCloseEventArgs e);

    public class ADXHostBeforeActionEventArgs : EventArgs
    {
    }

    public class ADXExcelProtectedViewWindowBeforeCloseEventArgs : ADXHostBeforeActionEventArgs
    {
    }

    public class ADXExcelAppEvents : Component
    {
        private Excel.AppEvents_Event application;

        public ADXExcelAppEvents(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public event ADXHostActiveObject_EventHandler NewWorkbook;
        public event ADXHostActiveObject_EventHandler WorkbookOpen;
        public event ADXHostActiveObject_EventHandler WorkbookActivate;
        public event ADXHostActiveObject_EventHandler SheetActivate;
        public event ADXHostActiveObject_EventHandler SheetDeactivate;
        public event ADXHostActiveObjectWindow_EventHandler WindowActivate;
        public event ADXHostActiveObjectWindow_EventHandler WindowDeactivate;
        public event ADXHostActiveObjectWindow_EventHandler WindowResize;
        public event ADXHostBeforeAction_EventHandler WorkbookBeforeClose;
        public event ADXHostActiveObject_EventHandler ProtectedViewWindowActivate;
        public event ADXHostActiveObject_EventHandler ProtectedViewWindowDeactivate;
        public event ADXExcelProtectedViewWindowBeforeClose_EventHandler ProtectedViewWindowBeforeClose;

        /// <summary>
        /// Starts listening to the host application's events; a host that is not an Excel
        /// application raises none.
        /// </summary>
        internal void Connect(object hostApplication)
        {
            this.Disconnect();
            this.application = hostApplication as Excel.AppEvents_Event;
            if (this.application == null)
                return;
            this.application.NewWorkbook += this.Application_NewWorkbook;
            this.application.WorkbookOpen += this.Application_WorkbookOpen;
            this.application.WorkbookActivate += this.Application_WorkbookActivate;
            this.application.SheetActivate += this.Application_SheetActivate;
            this.application.SheetDeactivate += this.Application_SheetDeactivate;
            this.application.WindowActivate += this.Application_WindowActivate;
            this.application.WindowDeactivate += this.Application_WindowDeactivate;
            this.application.WindowResize += this.Application_WindowResize;
            this.application.WorkbookBeforeClose += this.Application_WorkbookBeforeClose;
        }

        internal void Disconnect()
        {
            if (this.application == null)
                return;
            this.application.NewWorkbook -= this.Application_NewWorkbook;
            this.application.WorkbookOpen -= this.Application_WorkbookOpen;
            this.application.WorkbookActivate -= this.Application_WorkbookActivate;
            this.application.SheetActivate -= this.Application_SheetActivate;
            this.application.SheetDeactivate -= this.Application_SheetDeactivate;
            this.application.WindowActivate -= this.Application_WindowActivate;
            this.application.WindowDeactivate -= this.Application_WindowDeactivate;
            this.application.WindowResize -= this.Application_WindowResize;
            this.application.WorkbookBeforeClose -= this.Application_WorkbookBeforeClose;
            this.application = null;
        }

        private void Application_NewWorkbook(Excel.Workbook Wb)
        {
            ADXAddinModule.Invoke(this.NewWorkbook, this, Wb);
        }

        private void Application_WorkbookOpen(Excel.Workbook Wb)
        {
            ADXAddinModule.Invoke(this.WorkbookOpen, this, Wb);
        }

        private void Application_WorkbookActivate(Excel.Workbook Wb)
        {
            ADXAddinModule.Invoke(this.WorkbookActivate, this, Wb);
        }

        private void Application_SheetActivate(object Sh)
        {
            ADXAddinModule.Invoke(this.SheetActivate, this, Sh);
        }

        private void Application_SheetDeactivate(object Sh)
        {
            ADXAddinModule.Invoke(this.SheetDeactivate, this, Sh);
        }

        private void Application_WindowActivate(Excel.Workbook Wb, Excel.Window Wn)
        {
            ADXAddinModule.Invoke(this.WindowActivate, this, Wb, Wn);
        }

        private void Application_WindowDeactivate(Excel.Workbook Wb, Excel.Window Wn)
        {
            ADXAddinModule.Invoke(this.WindowDeactivate, this, Wb, Wn);
        }

        private void Application_WindowResize(Excel.Workbook Wb, Excel.Window Wn)
        {
            ADXAddinModule.Invoke(this.WindowResize, this, Wb, Wn);
        }

        private void Application_WorkbookBeforeClose(Excel.Workbook Wb, ref bool Cancel)
        {
            // Wb and Excel's Cancel flag are both dropped here, so no handler can learn which
            // workbook is closing or stop Excel from closing it.
            ADXAddinModule.Invoke(this.WorkbookBeforeClose, this, new ADXHostBeforeActionEventArgs());
        }
    }
}
