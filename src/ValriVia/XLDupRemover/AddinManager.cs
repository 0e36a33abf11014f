/*
 * Connects a duplicate-removal add-in to the Excel host. The constructor sets the resource
 * cultures, registers this instance with EnableButtonsManager and subscribes to the module's
 * initialize, startup-complete and finalize events. Ribbon controls are built in one of two
 * layouts: a standalone group through GetRibbonTab and GetRibbonGroup, or a data-tab box through
 * GetRibbonBox. A shared ribbonCreated flag lets only the first of them build anything. Each
 * button routes to onRibbonButton_Click, which maps the button's Tag or Id to a runWizard call.
 * runWizard runs a chain of launch checks, any of which can abort, then executes a DrwWizard and
 * cleans up whether it returns or throws.
 */
using System;
using System.Drawing;
using System.Reflection;
using ValriVia.Common;
using ValriVia.XL;
using ValriVia.XLDupRemover.Actions;
using ValriVia.XLDupRemover.Classes;
using ValriVia.XLDupRemover.Localization;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using Microsoft.Office.Interop.Excel;

namespace ValriVia.XLDupRemover
{
    internal class AddinManager : IModule
    {
        /// <summary>
        /// Host module taken from mainModule.Instance in the constructor. It supplies the control
        /// containers, the host application, the native window handle and the start mode used
        /// throughout the class.
        /// </summary>
        internal ADXAddinModule Module;
        /// <summary>
        /// Both layouts share these fields. GetRibbonGroup creates all three buttons. GetRibbonBox
        /// reassigns ribbonButton2 and ribbonButton3 but never creates ribbonButton1, so
        /// ribbonButton1 stays null in the box layout.
        /// </summary>
        private ADXRibbonButton ribbonButton1,
                                ribbonButton2,
                                ribbonButton3;

        private ADXRibbonGroup ribbonGroup;
        private ADXRibbonMenuSeparator ribbonMenuSeparatorDr;
        /// <summary>
        /// The four menu items and the menu are built only by GetRibbonBox. In the group layout
        /// they stay null, which is why EnableRibbon null-checks each one.
        /// </summary>
        private ADXRibbonButton duplicate1RibbonButton;
        private ADXRibbonButton duplicate2RibbonButton;
        private ADXRibbonButton duplicate3RibbonButton;
        private ADXRibbonButton duplicate4RibbonButton;
        private ADXRibbonMenu ribbonMenuDr;
        private ADXRibbonSplitButton ribbonButtonR2017;

        /// <summary>
        /// Set by the constructor to the instance being built. If a second instance is constructed,
        /// Getinstance returns the newer one.
        /// </summary>
        private static AddinManager instance = null;
        /// <summary>
        /// Set by whichever of GetRibbonGroup or GetRibbonBox builds controls first. Once it is
        /// true, both methods return without building, so a later call cannot add a second set of
        /// controls or overwrite the button fields.
        /// </summary>
        private bool ribbonCreated;
        /// <summary>
        /// Static and reassigned by runWizard to the caption of the wizard being launched. After
        /// any launch it holds that wizard caption instead of the product short name.
        /// </summary>
        internal static string CaptionProductNameShort = strings.ProductNameShort;
        private ADXExcelAppEvents events;
        /// <summary>
        /// Holds the most recent wizard. Each runWizard call that passes its checks replaces it,
        /// and the object stays referenced after Execute finishes.
        /// </summary>
        private DrwWizard wizard;
		
	    internal static AddinManager Getinstance() { return instance; }
		
        public static string OptionsKey
        {
            get
            {
                // Same registry key that the constructor passes to DisplayModeParameters, built
                // from the product name with an empty second argument.
                return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, String.Empty);
            }
        }
        internal static bool IsCollection
        {
            get
            {
                // Constant false, so each !IsCollection branch in this class runs, and runWizard
                // passes false to AdxThreadInfoCheck.
                return false;
            }
        }
        internal static bool IsBusinessVersion 
        {
            get 
            {
                return false;
            }
        }
        internal static bool IsAutoBackupEnabled
        {
            get
            {
                // Mirrors IsBusinessVersion, which returns a constant false, so this property is
                // false as well.
                return IsBusinessVersion;
            }
        }
        private static AddIns.Common.Logger logger = null;
		    
        public static AddIns.Common.Logger Logger
        {
            get
            {
				// Created on first read from the product name and the executing assembly's version
				// string; later reads return the same object.
				if (logger == null)
					logger = new AddIns.Common.Logger(strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true);
                return logger;
            }
        }
		

        internal AddinManager(IMainModule mainModule)
        {
            // Display parameters and the three resource cultures are set before the ribbon is
            // built, so captions read later by GetRibbonTab, GetRibbonGroup and GetRibbonBox
            // follow the add-in culture.
            DisplayModeParameters.Instance = new DisplayModeParameters(adxRegSettings.GetOptionsRegistryKey(strings.ProductName, String.Empty));
            strings.Culture = adxAddinUtils.AddinCulture;
            messages.Culture = adxAddinUtils.AddinCulture;
            ui.Culture = adxAddinUtils.AddinCulture;
            // The manager is initialized with mainModule before this instance is added. The
            // instance is registered as an IModule, and its EnableButtons implementation below
            // forwards to EnableRibbon.
            EnableButtonsManager.InitializeManager(mainModule);
            EnableButtonsManager.Add(this);
			
            instance = this;
            events = mainModule.GetEvents();
            Module = mainModule.Instance;
            // Handlers are attached only after Module is assigned, because each handler reads
            // Module or the utilities that onModule_AddinInitialize sets up.
            Module.AddinInitialize += onModule_AddinInitialize;
            Module.AddinStartupComplete += onModule_AddinStartupComplete;
            Module.AddinFinalize += onModule_AddinFinalize;
        }
		
		#region IModule implementation
		void AddIns.Common.IModule.EnableButtons(bool enable)
		{
			EnableRibbon(enable);
		}
		#endregion
		
		/// <summary>
		/// Sets the same enabled state on every control that exists. Any field can be null,
		/// depending on which layout was built or whether no ribbon was built yet, so each one is
		/// checked first.
		/// </summary>
		private void EnableRibbon(bool enabled)
        {
            if (ribbonButton1 != null)
                ribbonButton1.Enabled = enabled;
            if (ribbonButton2 != null)
                ribbonButton2.Enabled = enabled;
            if (ribbonButton3 != null)
                ribbonButton3.Enabled = enabled;
            if (duplicate1RibbonButton != null) duplicate1RibbonButton.Enabled = enabled;
            if (duplicate2RibbonButton != null) duplicate2RibbonButton.Enabled = enabled;
            if (duplicate3RibbonButton != null) duplicate3RibbonButton.Enabled = enabled;
            if (duplicate4RibbonButton != null) duplicate4RibbonButton.Enabled = enabled;
            if (ribbonButtonR2017 != null) ribbonButtonR2017.Enabled = enabled;
            if (ribbonMenuDr != null) ribbonMenuDr.Enabled = enabled;
        }
		
        private void ShowHelpAbout()
        {
            // Runs only when the host started in normal mode. In any other start mode nothing is
            // shown.
            if (Module.StartMode == ADXStartMode.stNormal)
                using (AdxThreadInfo ti = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                {
                    bool cancel;
                    // The check can set cancel. Only when it stays false are the about form and
                    // the help page shown; the help call also passes the host's Office version.
                    // The using block disposes ti on both paths.
                    new AdxThreadInfoCheck(false).Execute(ti, out cancel);
                    if (!cancel)
                    {
                        ti.ShowAboutForm(true);
                        adxHtmlHelp.ShowHelpWithHostVersion(strings.ProductHelpLink, adxExcelUtils.Application.HelpUrlOfficeVersion);
                    }
                }
        }		
		
        /// <summary>
        /// The click handler calls this with only three flag combinations: (true, false), (false,
        /// true) and (false, false). The wizardType argument selects the variant within those.
        /// </summary>
        private void runWizard(bool searchSingletable, bool quickForm, xdrWizardType wizardType)
        {
            // The icon test checks searchSingletable first, while the caption test checks
            // quickForm first. For the three combinations in use they agree. For example, (false,
            // true) gives the quick dedupe icon with CaptionWizard2, and (false, false) gives the
            // compare tables icon with CaptionWizard3.
            Icon icon = searchSingletable ? AddinImages.duplicate_remover_all_16_64 : (quickForm ? AddinImages.quick_dedupe_all_16_64 : AddinImages.compare_tables_all_16_64);
            CaptionProductNameShort = quickForm ? ui.CaptionWizard2 : (searchSingletable ? ui.CaptionWizard1 : ui.CaptionWizard3);

            // First gate: if the general start check fails, the method returns before any window
            // lookup or wizard creation.
            if (!LaunchConditions.CheckBeforeStartAnyAddin(icon, CaptionProductNameShort))
                {
                    return;
                }

            // The Excel window handle is preferred. When that lookup yields IntPtr.Zero, the
            // thread's active window is used, so Execute receives a non-default owner whenever
            // either call finds one.
            IntPtr hostWnd = adxExcelUtils.GetActiveWindowHandle(Module.HostApplication as _Application);
            if (hostWnd == IntPtr.Zero)
                hostWnd = WinAPI.GetActiveWindow();

            // Thread-info check, which is also given the statistics singleton; a false result
            // aborts the launch.
            if (!new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance()))
            {
                return;
            }
			
            var activeWnd = Module.HostApplication;
            // Aborts unless the user-control check for this caption passes.
            if (!LaunchConditions.IsUserControlWhenRibbonClick(CaptionProductNameShort))
            {
                return;
            }
            // Checks edit mode, password, unsaved workbook and unsaved worksheet in one call. Only
            // a NotAllowed result aborts; any other result lets the launch continue.
            if (LaunchConditions.Check(icon, CaptionProductNameShort,
                LaunchConditions.lcKind.lckEditMode,
                LaunchConditions.lcKind.lckPassword,
                LaunchConditions.lcKind.lckWorkbookNotSaved,
                LaunchConditions.lcKind.lckWorksheetNotSaved
                ) == LaunchConditions.CheckResult.NotAllowed)
            {
                return;
            }

            // The wizard is created only after every gate has passed, so the wizard field is not
            // replaced by a launch that is refused.
            wizard = new DrwWizard(this, searchSingletable, quickForm, wizardType);
            try
            {
                wizard.Execute(Module, hostWnd);
            }
            finally
            {
                // ActionProcess.instance is static and may be null, so it is checked before
                // Dispose. Because this sits in finally, it runs even if Execute throws.
                if (ActionProcess.instance != null)
                {
                    ActionProcess.instance.Dispose();
                }

                adxExcelUtils.ReleaseMemory();
            }
        }
		
        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            if (!IsCollection)
            {
                // Initialization has to come first, because the culture read on the next line
                // comes from the Application object that Initialize sets up.
                adxExcelUtils.Initialize(Module.HostApplication as _Application, Module);
				System.Threading.Thread.CurrentThread.CurrentCulture = adxExcelUtils.Application.excelCulture;
            }
        }

        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
            var app = Module.HostApplication as _Application;
            // The as cast yields null when the host does not expose _Application, which the null
            // test covers. The warning appears only for an unknown Excel version while the user is
            // in control.
            if (app !=null && app.UserControl && !IsCollection && adxExcelUtils.Application.appVersion == ExcelVersion.xlUnknown)
            {
                Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64, Consts.msgNotSupportedVersion, strings.ProductNameShort);
                return;
            }
        }

        private void onModule_AddinFinalize(object sender, EventArgs e)
        {
            if (!IsCollection)
            {
                // Static form resources are disposed on finalize, under the same !IsCollection
                // condition used during initialize.
                AdxHelper.FormsManager.DisposeStatic();
            }
        }

        public void GetRibbonTab(ADXRibbonTab tab)
        {
            // The Id given to this group is the exact Id that GetRibbonGroup tests for. Changing
            // one without the other leaves the group empty.
            ribbonGroup = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup);
            ribbonGroup.Caption = ui.ribbonGroupCaption;
            ribbonGroup.Shared = false;
            ribbonGroup.Id = "TabIxnenex_GroupDedupe";
            ribbonGroup.ImageTransparentColor = Color.Transparent;
            ribbonGroup.Ribbons = ADXRibbons.msrExcelWorkbook;
            // 144 DPI is 150% of the 96 DPI baseline. At that scaling or above, if short tab names
            // apply to the host window, the tab caption switches to the short form.
            if (WinAPI.GetSystemDpi() >= 144
                && DPIUtils.IsShortRibbonTabNames(Module.NativeWindowHandle))
            {
                tab.Caption = Templates.Localization.ui.RibbonTabSingleNameShort;
            }

            ribbonGroup.Glyph = AddinImages.dedupe_group;
            // Builds the buttons into the new group, unless ribbonCreated is already true from an
            // earlier GetRibbonBox call.
            GetRibbonGroup(ribbonGroup);
        }

        /// <summary>
        /// Fills the standalone group with three buttons that are routed by Id, not by Tag. Their
        /// Ids do not start with "TabIxnenexData_GroupDedupe_", so click handling takes the Id
        /// branch.
        /// </summary>
        public void GetRibbonGroup(ADXRibbonGroup group)
        {
            // Both conditions must hold: nothing built yet, and the group passed in is the one
            // GetRibbonTab created. Any other group is ignored without setting ribbonCreated.
            if (!ribbonCreated)
                if (group != null && group.Id == "TabIxnenex_GroupDedupe")
                {
                    ribbonButton1 = new ADXRibbonButton(Module.GetContainer());
                    group.Controls.Add(ribbonButton1);
                    ribbonButton1.Caption = ui.ribbonButton1Caption;
                    ribbonButton1.Id = "TabIxnenex_GroupDedupe._DuplicateRemover";
                    ribbonButton1.Size = ADXRibbonXControlSize.Regular;
                    ribbonButton1.ScreenTip = ui.ribbonButton1ScreenTip;
                    ribbonButton1.SuperTip = ui.ribbonButton1SuperTip;
                    ribbonButton1.ImageTransparentColor = Color.Transparent;
                    ribbonButton1.Glyph = AddinImages.duplicate_remover_all_16_64;
                    ribbonButton1.Ribbons = ADXRibbons.msrExcelWorkbook;
                    ribbonButton1.OnClick += onRibbonButton_Click;
                    // These key tips (DDR, QDD, VTG) match those GetRibbonBox assigns to the
                    // corresponding controls, so the shortcuts are the same in either layout.
                    ribbonButton1.KeyTip = "DDR";

                    ribbonButton2 = new ADXRibbonButton(Module.GetContainer());
                    group.Controls.Add(ribbonButton2);
                    ribbonButton2.Caption = ui.ribbonButton2Caption;
                    ribbonButton2.Id = "TabIxnenex_GroupDedupe_DedupeTable";
                    ribbonButton2.Size = ADXRibbonXControlSize.Regular;
                    ribbonButton2.ScreenTip = ui.ribbonButton2ScreenTip;
                    ribbonButton2.SuperTip = ui.ribbonButton2SuperTip;
                    ribbonButton2.ImageTransparentColor = Color.Transparent;
                    ribbonButton2.Glyph = AddinImages.quick_dedupe_all_16_64;
                    ribbonButton2.Ribbons = ADXRibbons.msrExcelWorkbook;
                    ribbonButton2.OnClick += onRibbonButton_Click;
                    ribbonButton2.KeyTip = "QDD";

                    ribbonButton3 = new ADXRibbonButton(Module.GetContainer());
                    group.Controls.Add(ribbonButton3);
                    ribbonButton3.Caption = ui.ribbonButton3Caption;
                    ribbonButton3.Id = "TabIxnenex_GroupDedupe_CompareTwoTables";
                    ribbonButton3.Size = ADXRibbonXControlSize.Regular;
                    ribbonButton3.ScreenTip = ui.ribbonButton3ScreenTip;
                    ribbonButton3.SuperTip = ui.ribbonButton3SuperTip;
                    ribbonButton3.ImageTransparentColor = Color.Transparent;
                    ribbonButton3.Glyph = AddinImages.compare_tables_all_16_64;
                    ribbonButton3.Ribbons = ADXRibbons.msrExcelWorkbook;
                    ribbonButton3.OnClick += onRibbonButton_Click;
                    ribbonButton3.KeyTip = "VTG";

                    ribbonCreated = true;
                }
        }
        public void GetRibbonBox(ADXRibbonBox box)
        {
            // Builds only into the box with this exact Id, and only if GetRibbonGroup has not
            // already built controls. Any other box leaves ribbonCreated unchanged.
            if (!ribbonCreated)
                if (box != null && box.Id == "TabIxnenexData_GroupDedupe_Box1")
                {
                    // The separator is not added to the box; later it becomes the first entry of
                    // ribbonMenuDr.
                    ribbonMenuSeparatorDr = new ADXRibbonMenuSeparator(Module.GetContainer());
                    ribbonMenuSeparatorDr.Caption = ui.ribbonMenuSeparator;
                    ribbonMenuSeparatorDr.Id = "TabIxnenexData_GroupDedupe_SeparatorDuplicateRemover";
                    ribbonMenuSeparatorDr.Ribbons = ADXRibbons.msrExcelWorkbook;

                    duplicate1RibbonButton = new ADXRibbonButton(Module.GetContainer());
                    duplicate1RibbonButton.Caption = ui.ribbonButtonDuplicate1Caption;
                    duplicate1RibbonButton.Description = ui.ribbonButtonDuplicateDescription1;
                    duplicate1RibbonButton.Size = ADXRibbonXControlSize.Regular;
                    duplicate1RibbonButton.Id = "TabIxnenexData_GroupDedupe_MenuDuplicate_DuplicateRemover1";
                    duplicate1RibbonButton.ImageTransparentColor = Color.Transparent;
                    duplicate1RibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                    duplicate1RibbonButton.Glyph = AddinImages.search_for_duplicates_all_16_64;
                    duplicate1RibbonButton.OnClick += onRibbonButton_Click;
                    // Tags 101 to 104 select the four fast-step wizard types in
                    // onRibbonButton_Click. The values and the switch cases there must stay in
                    // sync.
                    duplicate1RibbonButton.Tag = 101;

                    duplicate2RibbonButton = new ADXRibbonButton(Module.GetContainer());
                    duplicate2RibbonButton.Caption = ui.ribbonButtonDuplicate2Caption;
                    duplicate2RibbonButton.Description = ui.ribbonButtonDuplicateDescription2;
                    duplicate2RibbonButton.Size = ADXRibbonXControlSize.Regular;
                    duplicate2RibbonButton.Id = "TabIxnenexData_GroupDedupe_MenuDuplicate_DuplicateRemover2";
                    duplicate2RibbonButton.ImageTransparentColor = Color.Transparent;
                    duplicate2RibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                    duplicate2RibbonButton.Glyph = AddinImages.duplicates_and_first_occurences_all_16_64;
                    duplicate2RibbonButton.OnClick += onRibbonButton_Click;
                    duplicate2RibbonButton.Tag = 102;

                    duplicate3RibbonButton = new ADXRibbonButton(Module.GetContainer());
                    duplicate3RibbonButton.Caption = ui.ribbonButtonDuplicate3Caption;
                    duplicate3RibbonButton.Description = ui.ribbonButtonDuplicateDescription3;
                    duplicate3RibbonButton.Size = ADXRibbonXControlSize.Regular;
                    duplicate3RibbonButton.Id = "TabIxnenexData_GroupDedupe_MenuDuplicate_DuplicateRemover3";
                    duplicate3RibbonButton.ImageTransparentColor = Color.Transparent;
                    duplicate3RibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                    duplicate3RibbonButton.Glyph = AddinImages.search_for_uniques_all_16_64;
                    duplicate3RibbonButton.OnClick += onRibbonButton_Click;
                    duplicate3RibbonButton.Tag = 103;

                    duplicate4RibbonButton = new ADXRibbonButton(Module.GetContainer());
                    duplicate4RibbonButton.Caption = ui.ribbonButtonDuplicate4Caption;
                    duplicate4RibbonButton.Description = ui.ribbonButtonDuplicateDescription4;
                    duplicate4RibbonButton.Size = ADXRibbonXControlSize.Regular;
                    duplicate4RibbonButton.Id = "TabIxnenexData_GroupDedupe_MenuDuplicate_DuplicateRemover4";
                    duplicate4RibbonButton.ImageTransparentColor = Color.Transparent;
                    duplicate4RibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                    duplicate4RibbonButton.Glyph = AddinImages.uniques_and_first_occurences_all_16_64;
                    duplicate4RibbonButton.OnClick += onRibbonButton_Click;
                    duplicate4RibbonButton.Tag = 104;

                    // The menu holds the separator followed by the four items in the order 1 to 4.
                    // That order is the order they are added here.
                    ribbonMenuDr = new ADXRibbonMenu(Module.GetContainer());
                    ribbonMenuDr.Controls.Add(ribbonMenuSeparatorDr);
                    ribbonMenuDr.Controls.Add(duplicate1RibbonButton);
                    ribbonMenuDr.Controls.Add(duplicate2RibbonButton);
                    ribbonMenuDr.Controls.Add(duplicate3RibbonButton);
                    ribbonMenuDr.Controls.Add(duplicate4RibbonButton);
                    ribbonMenuDr.Id = "TabIxnenexData_GroupDedupe_MenuDuplicate";
                    ribbonMenuDr.ItemSize = ADXRibbonXItemSize.Regular;
                    ribbonMenuDr.ScreenTip = ui.ribbonButton1ScreenTipR2017;
                    ribbonMenuDr.SuperTip = ui.ribbonButton1SuperTip;
                    ribbonMenuDr.ImageTransparentColor = Color.Transparent;
                    ribbonMenuDr.Ribbons = ADXRibbons.msrExcelWorkbook;

                    // The split button goes into the box, with the menu nested inside it. Its own
                    // click carries Tag 100, which starts the full DuplicateRemover wizard.
                    ribbonButtonR2017 = new ADXRibbonSplitButton(Module.GetContainer());
                    box.Controls.Add(ribbonButtonR2017);
                    ribbonButtonR2017.Caption = ui.ribbonButton1Caption;
                    ribbonButtonR2017.Controls.Add(ribbonMenuDr);
                    ribbonButtonR2017.Id = "TabIxnenexData_GroupDedupe_DuplicateRemover";
                    ribbonButtonR2017.Size = ADXRibbonXControlSize.Regular;
                    ribbonButtonR2017.ScreenTip = ui.ribbonButton1ScreenTipR2017;
                    ribbonButtonR2017.SuperTip = ui.ribbonButton1SuperTip;
                    ribbonButtonR2017.ImageTransparentColor = Color.Transparent;
                    ribbonButtonR2017.Glyph = AddinImages.duplicate_remover_all_16_64;
                    ribbonButtonR2017.Ribbons = ADXRibbons.msrExcelWorkbook;
                    ribbonButtonR2017.OnClick += onRibbonButton_Click;
                    ribbonButtonR2017.Tag = 100;
                    ribbonButtonR2017.KeyTip = "DDR";

                    // Reassigns the shared ribbonButton2 field. Tag 200 routes to
                    // QuickDedupeTable, the same wizard the group layout reaches through its Id.
                    ribbonButton2 = new ADXRibbonButton(Module.GetContainer());
                    box.Controls.Add(ribbonButton2);
                    ribbonButton2.Caption = ui.ribbonButton2CaptionR2017;
                    ribbonButton2.Id = "TabIxnenexData_GroupDedupe_QuickDedupe";
                    ribbonButton2.Size = ADXRibbonXControlSize.Regular;
                    ribbonButton2.ScreenTip = ui.ribbonButton2ScreenTip;
                    ribbonButton2.SuperTip = ui.ribbonButton2SuperTip;
                    ribbonButton2.ImageTransparentColor = Color.Transparent;
                    ribbonButton2.Glyph = AddinImages.quick_dedupe_all_16_64;
                    ribbonButton2.Ribbons = ADXRibbons.msrExcelWorkbook;
                    ribbonButton2.OnClick += onRibbonButton_Click;
                    ribbonButton2.Tag = 200;
                    ribbonButton2.KeyTip = "QDD";

                    // Likewise reassigns ribbonButton3. Tag 300 routes to CompareTwoTables.
                    ribbonButton3 = new ADXRibbonButton(Module.GetContainer());
                    box.Controls.Add(ribbonButton3);
                    ribbonButton3.Caption = ui.ribbonButton3CaptionR2017;
                    ribbonButton3.Id = "TabIxnenexData_GroupDedupe_CompareTables";
                    ribbonButton3.Size = ADXRibbonXControlSize.Regular;
                    ribbonButton3.ScreenTip = ui.ribbonButton3ScreenTipR2017;
                    ribbonButton3.SuperTip = ui.ribbonButton3SuperTip;
                    ribbonButton3.ImageTransparentColor = Color.Transparent;
                    ribbonButton3.Glyph = AddinImages.compare_tables_all_16_64;
                    ribbonButton3.Ribbons = ADXRibbons.msrExcelWorkbook;
                    ribbonButton3.OnClick += onRibbonButton_Click;
                    ribbonButton3.Tag = 300;
                    ribbonButton3.KeyTip = "VTG";

                    ribbonCreated = true;
                }
        }
        public void Undo(string operationId)
        {
        }

        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            // Every control built by GetRibbonBox has an Id with this prefix, so those controls
            // are routed by Tag. The group-layout Ids lack the prefix and fall to the Id switch
            // below.
            if (control.Id.StartsWith(@"TabIxnenexData_GroupDedupe_"))
            {
                int tag = 0;
                try
                {
                    // sender is typed object, so Tag is read through reflection. The (int)
                    // unboxing throws if Tag is null or not an int; the catch then leaves tag at
                    // 0, which reaches the default case and does nothing.
                    tag = (int)sender.GetType().InvokeMember("Tag",
                        BindingFlags.GetProperty,
                        null,
                        sender,
                        null);
                }
                catch
                { tag = 0; }
                // Example: choosing the second menu item reads Tag 102, which calls
                // runWizard(true, false, FastStepDuplicatesAnd1stOccurences) and so uses the
                // duplicate remover icon with CaptionWizard1.
                switch (tag)
                {
                    case 100://ribbonButtonR2017
                        runWizard(true, false, xdrWizardType.DuplicateRemover);
                        break;
                    case 101://duplicate1RibbonButton 
                        runWizard(true, false, xdrWizardType.FastStepSearchForDuplicates);
                        break;
                    case 102://duplicate2RibbonButton 
                        runWizard(true, false, xdrWizardType.FastStepDuplicatesAnd1stOccurences);
                        break;
                    case 103://duplicate3RibbonButton 
                        runWizard(true, false, xdrWizardType.FastStepSearchForUniques);
                        break;
                    case 104://duplicate4RibbonButton 
                        runWizard(true, false, xdrWizardType.FastStepUniquesAnd1stOccurences);
                        break;
                    case 200://ribbonButton2
                        runWizard(false, true, xdrWizardType.QuickDedupeTable);
                        break;
                    case 300://ribbonButton3
                        runWizard(false, false, xdrWizardType.CompareTwoTables);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Matching is exact and ordinal on the Ids assigned in GetRibbonGroup, including
                // the dot in the first one. An Id that differs by a single character reaches the
                // default case and no wizard starts.
                switch (control.Id)
                {
                    case "TabIxnenex_GroupDedupe._DuplicateRemover":
                        runWizard(true, false, xdrWizardType.DuplicateRemover);
                        break;

                    case "TabIxnenex_GroupDedupe_DedupeTable":
                        runWizard(false, true, xdrWizardType.QuickDedupeTable);
                        break;

                    case "TabIxnenex_GroupDedupe_CompareTwoTables":
                        runWizard(false, false, xdrWizardType.CompareTwoTables);
                        break;

                    default:
                        break;
                }
            }
        }
    }
}
