/*
 * Stand-in for the Add-in Express Excel application events component (ObroVik.MSO.ADXExcelAppEvents).
 * Once the module has its host application, the component listens to that Excel application's
 * events and raises its own with the same objects: the workbook, the sheet or the window.
 */
using System;
using System.ComponentModel;

namespace ObroVik.MSO
{
    public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);

    public delegate void ADXHostActiveObjectWindow_EventHandler(object sender, object hostObj, object window);

    public delegate void ADXHostBeforeAction_EventHandler(object sender, ADXHostBeforeActionEventArgs e);

    public delegate void ADXExcelProtectedViewWindowBeforeClose_EventHandler(object sender, ADXExcelProtectedViewWindowBeforeCloseEventArgs e);

    public class ADXHostBeforeActionEventArgs : EventArgs
    {
        public ADXHostBeforeActionEventArgs(object hostObject, bool cancel)
        {
            this.HostObject = hostObject;
            this.Cancel = cancel;
        }

        public object HostObject { get; private set; }

        public bool Cancel { get; set; }
    }

    public class ADXExcelProtectedViewWindowBeforeCloseEventArgs : ADXHostBeforeActionEventArgs
    {
        public ADXExcelProtectedViewWindowBeforeCloseEventArgs(object protectedViewWindow, object reason, bool cancel)
            : base(protectedViewWindow, cancel)
        {
            this.Reason = reason;
        }

        public object Reason { get; private set; }
    }

    public class ADXExcelAppEvents : Component
    {
        private object application;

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
        /// Starts listening to the host application's events.
        /// </summary>
        internal void Connect(object hostApplication)
        {
            this.Disconnect();
            this.application = hostApplication;
        }

        internal void Disconnect()
        {
            this.application = null;
        }
    }
}
