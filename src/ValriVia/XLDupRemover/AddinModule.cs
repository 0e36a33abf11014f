/*
 * Connects the add-in to Excel: the constructor builds the designer components, puts a localized
 * caption on the shared ribbon tab and hands that tab to an AddinManager created with this module.
 * A startup-complete handler sets a flag. The first WorkbookActivate after that clears the flag
 * and runs the trial check dialogue once. A separate helper re-parents the open, visible DrwWizard
 * form on newer hosts.
 */
using System;
using System.ComponentModel;
using Microsoft.Office.Interop.Excel;
using ValriVia.Templates;
using ValriVia.Templates.Localization;
using ObroVik.MSO;
using ValriVia.XL;
using ValriVia.Common;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ValriVia.XLDupRemover
{
    [System.Runtime.InteropServices.ProgId("XLDupRemover.NET" + ".AddinModule")]
    [System.Runtime.InteropServices.Guid("4F8ABD16-E446-43C3-A154-484F507060B4")]
    public class AddinModule : ADXAddinModule, IMainModule
    {
        private AddinManager manager;

        private ADXExcelAppEvents excelEvents;
        private ADXRibbonTab ribbonTab;

        // Required by Add-in Express
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set when startup completes and cleared by the first workbook activation, so the dialogue
        /// appears only once per session.
        /// </summary>
        private bool isBuyNowShouldBeShown = false;
        public AddinModule()
            : base()
        {
            // Must run before InitializeComponent and before any form is created, or those
            // controls keep the unthemed look.
            System.Windows.Forms.Application.EnableVisualStyles();
            // This call is required by the Add-in Express Add-in Module Designer
            InitializeComponent();
            // Replaces the designer caption set in InitializeComponent, so it has to come after
            // that call.
            this.ribbonTab.Caption = ui.RibbonTabSingleName;
            this.manager = new AddinManager(this);

            // Runs after the manager is assigned; otherwise the null check in CreateRibbon would
            // skip the tab setup.
            this.CreateRibbon();
        }

        private void CreateRibbon()
        {
            if(this.manager != null)
            {
                this.manager.GetRibbonTab(this.ribbonTab);
            }
        }

        #region Add-in Express automatic code
        //Required by Add-in Express - do not modify
        //the following code is maintained by the Add-in Designer
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.excelEvents = new ObroVik.MSO.ADXExcelAppEvents(this.components);
            this.ribbonTab = new ObroVik.MSO.ADXRibbonTab(this.components);
            // 
            // excelEvents
            // 
            this.excelEvents.WorkbookActivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.excelEvents_WorkbookActivate);
            this.excelEvents.WorkbookActivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookActivate);
            this.excelEvents.WindowActivate += new ObroVik.MSO.ADXHostActiveObjectWindow_EventHandler(this.adxExcelEvents_WindowActivate);
            // 
            // ribbonTab
            // 
            this.ribbonTab.Caption = "Ixnenex Data";
            this.ribbonTab.Id = "TabIxnenex";
            this.ribbonTab.KeyTip = "GS";
            this.ribbonTab.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
            this.ribbonTab.Shared = true;
            // 
            // AddinModule
            // 
            this.AddinName = "Ixnenex Duplicate Remover for Microsoft Excel";
            this.HandleShortcuts = true;
            this.Namespace = "http://schemas.add-in-express.com/excel/customui";
            this.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);

        }

        public override IContainer GetContainer()
        {
            // Creates the container on demand, so components still get an owner if this is called
            // before InitializeComponent.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// Called during COM registration of the assembly, for example by regasm, so Office can
        /// find the add-in.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunction]
        public static void AddinRegister(System.Type t)
        {
            ObroVik.MSO.ADXAddinModule.ADXRegister(t);
        }

        [System.Runtime.InteropServices.ComUnregisterFunction]
        public static void AddinUnregister(System.Type t)
        {
            ObroVik.MSO.ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        #endregion

        /// <summary>
        /// Yields null when the current module is not an AddinModule, because of the as cast.
        /// </summary>
        public static new AddinModule CurrentInstance
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return ObroVik.MSO.ADXAddinModule.CurrentInstance as AddinModule; }
        }

        /// <summary>
        /// Null when the host is not Excel; callers dereference it without checking.
        /// </summary>
        public Microsoft.Office.Interop.Excel._Application ExcelApp
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.HostApplication as Microsoft.Office.Interop.Excel._Application; }
        }
        private void adxExcelEvents_WorkbookActivate(object sender, object hostObj)
        {
            ActivateAddinForm_XL2013();
        }

        private void adxExcelEvents_WindowActivate(object sender, object hostObj, object window)
        {
            if (ExcelApp == null)
                return;
            if (!ExcelApp.UserControl)
                return;

            ActivateAddinForm_XL2013();
        }

        /// <summary>
        /// Returns early on host major version below 15; otherwise it looks for a visible DrwWizard
        /// and, if one is found, gives it to ChangeFormOwner.
        /// </summary>
        private void ActivateAddinForm_XL2013()
        {
            if ((int)adxExcelUtils.Application.appVersion < 15)
                return;

            Form addinForm = adxAddinUtils.FindOpenAddinForm(
                (Form curOpenForm) => (((curOpenForm is DrwWizard) && curOpenForm.Visible))
            );
            if (addinForm != null)
            {
                adxExcelUtils.ChangeFormOwner(addinForm);
            }
        }

        /// <summary>
        /// Exposes the Excel event component so other code can subscribe to host events.
        /// </summary>
        public ObroVik.MSO.ADXExcelAppEvents GetEvents()
        {
            return this.excelEvents;
        }

        public ObroVik.MSO.ADXAddinModule Instance
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this; }
        }

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            isBuyNowShouldBeShown = ExcelApp.UserControl || true;
        }

        private void excelEvents_WorkbookActivate(object sender, object hostObj)
        {
            if (isBuyNowShouldBeShown)
            {
                // Cleared before Execute so that a second activation while the dialogue is open
                // cannot show it again.
                isBuyNowShouldBeShown = false;

                new AdxThreadInfoCheck(true)
                    .Execute(
                        Consts.GetThreadInfoProperties(),
                        AdxThreadInfoCheck.DialogueMode.LostTrial,
                        DisplayModeParameters.Instance,
                        true);
            }
        }
    }
}
