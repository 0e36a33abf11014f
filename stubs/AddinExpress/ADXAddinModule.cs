/*
 * Stand-in for the Add-in Express add-in module (ObroVik.MSO.ADXAddinModule): the base class of an
 * add-in, holding the host application and raising the add-in's lifecycle events. Registering
 * writes the key from which Excel loads a COM add-in; nothing is rendered. A host program drives it:
 *     module.Startup(app);                      // HostApplication, AddinInitialize, AddinStartupComplete
 *     module.ClickRibbonControl(id);            // OnClick of an enabled button or split button
 *     module.Shutdown();                        // AddinFinalize
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace ObroVik.MSO
{
    public enum ADXStartMode
    {
        stNormal
    }

    public enum ADXOfficeHostApp
    {
        ohaExcel
    }

    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);

    public class ADXAddinModule : Component
    {
        private static ADXAddinModule currentInstance;

        private object hostApplication;
        private ADXStartMode startMode = ADXStartMode.stNormal;

        public ADXAddinModule()
        {
            currentInstance = this;
        }

        public static ADXAddinModule CurrentInstance
        {
            get { return currentInstance; }
        }

        public object HostApplication
        {
            get { return this.hostApplication; }
        }

        public ADXStartMode StartMode
        {
            get { return this.startMode; }
        }

        /// <summary>
        /// The stand-in has no window of its own.
        /// </summary>
        public IntPtr NativeWindowHandle
        {
            get { return IntPtr.Zero; }
        }

        public string AddinName { get; set; }

        public bool HandleShortcuts { get; set; }

        public string Namespace { get; set; }

        public ADXOfficeHostApp SupportedApps { get; set; }

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXEvents_EventHandler AddinFinalize;

        /// <summary>
        /// The container that owns the module's components (ribbon controls, event components).
        /// </summary>
        public virtual IContainer GetContainer()
        {
            return this.Container;
        }

        public virtual void UninstallControls()
        {
        }

        /// <summary>
        /// Excel loads the COM add-ins listed under this key of HKEY_CURRENT_USER.
        /// </summary>
        private const string ExcelAddinsKey = @"Software\Microsoft\Office\Excel\Addins\";

        /// <summary>
        /// Registers the module type t with Excel: LoadBehavior 3 (load at startup) and the
        /// module's AddinName as its friendly name.
        /// </summary>
        public static void ADXRegister(Type t)
        {
            using (ADXAddinModule module = (ADXAddinModule)Activator.CreateInstance(t))
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ExcelAddinsKey + Marshal.GenerateProgIdForType(t)))
            {
                key.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                key.SetValue("FriendlyName", module.AddinName);
            }
        }

        public static void ADXUnregister(Type t)
        {
            Registry.CurrentUser.DeleteSubKeyTree(ExcelAddinsKey + Marshal.GenerateProgIdForType(t), false);
        }

        #region Host side

        /// <summary>
        /// Connects the module to the host as Excel does: sets HostApplication, lets the event
        /// components listen to the host's application events, then raises AddinInitialize and
        /// AddinStartupComplete.
        /// </summary>
        public void Startup(object hostApplication)
        {
            currentInstance = this;
            this.hostApplication = hostApplication;
            foreach (ADXExcelAppEvents events in this.Components<ADXExcelAppEvents>())
                events.Connect(hostApplication);
            Invoke(this.AddinInitialize, this, EventArgs.Empty);
            Invoke(this.AddinStartupComplete, this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises AddinFinalize, then stops listening to the host and lets go of it.
        /// </summary>
        public void Shutdown()
        {
            Invoke(this.AddinFinalize, this, EventArgs.Empty);
            foreach (ADXExcelAppEvents events in this.Components<ADXExcelAppEvents>())
                events.Disconnect();
            this.hostApplication = null;
        }

        /// <summary>
        /// The ribbon control with this Id among the module's components, or null.
        /// </summary>
        public ADXRibbonItem FindRibbonControl(string id)
        {
            foreach (ADXRibbonItem control in this.Components<ADXRibbonItem>())
                if (control.Id == id)
                    return control;
            return null;
        }

        /// <summary>
        /// Clicks the button or split button with this Id. Returns false, running nothing, when
        /// there is no such control or it is disabled.
        /// </summary>
        public bool ClickRibbonControl(string id)
        {
            ADXRibbonItem control = this.FindRibbonControl(id);
            return control != null && control.Click();
        }

        private System.Collections.Generic.IEnumerable<T> Components<T>() where T : class
        {
            IContainer container = this.GetContainer();
            if (container == null)
                yield break;
            foreach (IComponent component in container.Components)
                if (component is T)
                    yield return (T)(object)component;
        }

        /// <summary>
        /// Calls each handler in turn. An exception in one handler is reported and does not stop
        /// the handlers after it.
        /// </summary>
        internal static void Invoke(Delegate handlers, params object[] args)
        {
            if (handlers == null)
                return;
            foreach (Delegate handler in handlers.GetInvocationList())
            {
                try
                {
                    handler.DynamicInvoke(args);
                }
                catch (System.Reflection.TargetInvocationException ex)
                {
                    Console.Error.WriteLine("Add-in event handler {0} failed: {1}", handler.Method.Name, ex.InnerException);
                }
            }
        }

        #endregion
    }
}
