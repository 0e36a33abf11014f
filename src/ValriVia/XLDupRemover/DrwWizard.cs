/*
 * Runs an Excel duplicate-finding wizard as a modal form whose pages are tab controls swapped in
 * and out of one panel. The constructor picks the first page from the wizard type, and Execute
 * checks the active sheet and selection, shows the dialog and, after an OK close, runs
 * ActionProcess, with an optional worksheet backup first. Back and Next move by the active page's
 * ID along a single-table path or a two-table path, and every page change rewrites the caption and
 * buttons through UpdateButtons. Three range items of the selection controller feed the
 * ActionProcess sources through its events, which also rebuild column lists and same-name column
 * matches. Options, ActionProcess and sameNameColumns are internal fields reachable by the pages,
 * each of which is built with a reference to this form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.MSO;
using ValriVia.XL;
using ValriVia.XLDupRemover;
using ValriVia.XLDupRemover.Actions;
using ValriVia.XLDupRemover.Classes;
using ValriVia.XLDupRemover.Localization;
using ValriVia.AdxControls;
using ValriVia.Common;
using ValriVia.Controllers;
using ValriVia.Styles;
using ValriVia.Templates;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValriVia.XLDupRemover
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class DrwWizard : AdxHelper.FloatingForm
    {
        /// <summary>
        /// Backing field of ActiveTab. Assigning it directly skips the panel swap, the
        /// selection-manager toggle and the button refresh that the property setter performs.
        /// </summary>
        internal CustomTab activeTab;
        /// <summary>
        /// Every page field starts null and is filled on the first call of its Get method. Code
        /// that reads these fields directly, as the help-link, range and column handlers do, has to
        /// allow for null.
        /// </summary>
        private QuickDuplicatesFormTab quickDuplicatesFormTab;
        private SearchModeTab searchModeTab;
        private SelectDuplicateModeDRTab selectDuplicateModeDRTab;
        private SelectRangesCTTTab selectRangesCTTTab;
        private SelectDuplicateModeCTTTab selectDuplicateModeCTTTab;
        private KeyColumnsCTTTab keyColumnsCTTTab;
        private KeyColumnsDRTab keyColumnsDRTab;
        private ActionsTab actionsTab;
        private FinishTab finishTab;
        /// <summary>
        /// Copies of the constructor flags. They choose captions in UpdateButtons and decide
        /// whether Execute processes through the quick form; the same values are also written into
        /// Options.
        /// </summary>
        private bool boSearchSingletable;
        private bool boQuickForm;
        /// <summary>
        /// Set once in the constructor; it picks the first page, the help-link family and the
        /// statistics counter.
        /// </summary>
        private xdrWizardType wizardType;
        /// <summary>
        /// Created in the constructor before any page exists; ActionProcess is built over this same
        /// instance, and GetIcon and getBackupOperation read it.
        /// </summary>
        internal AppOptions Options;
        internal ActionProcess ActionProcess;
        /// <summary>
        /// Names of columns found in both tables, rebuilt by UpdateSameColumns whenever either
        /// table's columns change.
        /// </summary>
        internal SameNameColumns sameNameColumns;

        internal xdrWizardType WizardType
        {
            get { return wizardType; }
        }

        /// <summary>
        /// Created first in the constructor because Initialize posts to it; Dispose disposes it
        /// whether or not disposing is true.
        /// </summary>
        internal AdxHelper.AsyncDispatcher AsyncDispatcher { get; private set; }

        /// <summary>
        /// Switches the visible page. Setting it also turns Excel selection tracking on or off for
        /// that page and refreshes the caption and buttons.
        /// </summary>
        internal CustomTab ActiveTab
        {
            get { return activeTab; }
            set
            {
                // Reassigning the page already shown does nothing, so the panel, the selection
                // manager and the buttons change only on a real switch.
                if (!ReferenceEquals(activeTab, value))
                {
                    if (activeTab != null)
                    {
                        // The old page is hidden and removed from panelTabs, so the panel holds
                        // just the active page; the new one is added and rescaled to the form's
                        // current DPI.
                        activeTab.Visible = false;
                        panelTabs.Controls.Remove(activeTab);
                    }
                    activeTab = value;
                    if (activeTab != null)
                    {
                        activeTab.Visible = true;
                        panelTabs.Controls.Add(activeTab);
                        activeTab.ResetDPI(DPI, DPIFactor);
                    }

                    // Selection tracking is on only for pages that pick ranges: the search-mode
                    // and second-range pages always, and the actions page only while its
                    // destination box is enabled and its copy panel is visible. Every other page
                    // turns it off.
                    if (ReferenceEquals(activeTab, selectRangesCTTTab) || ReferenceEquals(activeTab, searchModeTab) || ReferenceEquals(activeTab, actionsTab))
                    {
                        if (ReferenceEquals(activeTab, actionsTab))
                            SelectionManager.Enabled = actionsTab.textBoxRange.Enabled &&
                                                       actionsTab.panelCopyEntries.Visible;
                        else
                            SelectionManager.Enabled = true;
                    }
                    else
                        SelectionManager.Enabled = false;

                    // UpdateButtons switches on activeTab.ID, so assignments to this property are
                    // expected to pass a page rather than null.
                    UpdateButtons();
                }
            }
        }

        /// <summary>
        /// Chooses the product icon from Options, so unlike InitializeIcon it can run only once
        /// Options exists. When both flags are set, single range wins over quick form.
        /// </summary>
        internal Icon GetIcon()
        {
            if (Options.SearchSingleRange)
                return AddinImages.duplicate_remover_all_16_64;
            if (Options.QuickForm)
                return AddinImages.quick_dedupe_all_16_64;
            return AddinImages.compare_tables_all_16_64;
        }

        /// <summary>
        /// Builds the operation label passed to AutoBackup.CreateBackup. The quick form has its own
        /// caption; otherwise single range versus two tables decides.
        /// </summary>
        private string getBackupOperation()
        {
            if (!Options.QuickForm)
                return Options.SearchSingleRange
                    ? Localization.ui.ribbonButton1Caption
                    : Localization.ui.ribbonButton3CaptionR2017;

            return Localization.ui.ribbonButton2CaptionR2017;
        }

        /// <summary>
        /// Total step count shown in captions: 4 on the single-table path and 5 on the two-table
        /// path. It holds 1 only until the constructor sets it.
        /// </summary>
        private int steps = 1;

        /// <summary>
        /// Builds the form for one wizard type, creates Options and ActionProcess, picks and shows
        /// the first page, and applies the licence state last.
        /// </summary>
        internal DrwWizard(AddinManager manager, bool searchSingletable, bool quickForm, xdrWizardType wizardType)
        {
            this.wizardType = wizardType;
            this.AsyncDispatcher = new AdxHelper.AsyncDispatcher();

            // InitializeComponent must run before any control is touched. The Sizable border set
            // next replaces the None border of the layout code, so the form can be resized.
            this.InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.panelBottom.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            // Enter presses Next and Escape presses Cancel, whose DialogResult of Cancel closes
            // the dialog.
            this.AcceptButton = this.buttonNext;
            this.CancelButton = this.buttonCancel;
            this.HasShadow = false;
            this.Flat = false;
            this.EnableDock = false;
            // Tracking starts off; the ActiveTab setter turns it on for range-picking pages.
            this.SelectionManager.Enabled = false;
            boQuickForm = quickForm;
            boSearchSingletable = searchSingletable;

            // The icon is chosen from the raw flags because Options does not exist yet at this
            // point.
            InitializeIcon(searchSingletable, quickForm);
            // The posted callback reads ActiveTab when it runs, not when it is posted, and relies
            // on the switch below having set a page by then.
            Initialize();

            // This must be set before the switch below: SearchModeTab, ActionsTab and FinishTab
            // take the step count as a constructor argument when they are first created.
            this.steps = searchSingletable ? 4 : 5;
            this.applyLanguage();

            // Options receives the same flags as the form, so ActionProcess and GetIcon, which
            // read Options, agree with the captions driven by the bo fields.
            this.Options = new AppOptions();
            Options.SearchSingleRange = boSearchSingletable;
            Options.QuickForm = boQuickForm;
            this.sameNameColumns = new SameNameColumns();
            this.ActionProcess = new ActionProcess(Options);

            // GetIcon can be called from here on, now that Options is set.
            this.selectRangeController.MessagesIcon = GetIcon();
            this.selectRangeController.MessagesTitle = AddinManager.CaptionProductNameShort;
            this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
            this.panelBottom.AdxHelpLinkNeeded += this.onPanelBottom_HelpLinkNeeded;

            // Every type except the quick form binds the master range item to the search-mode
            // page's range box. The header checkbox comes from a key-columns page, so that page is
            // created here even though it is shown later.
            switch (wizardType)
            {
                case xdrWizardType.DuplicateRemover:
                case xdrWizardType.CompareTwoTables:
                    this.selectRangeControllerItemMaster.RangeEditor = this.GetSearchModeTab().textBoxRange;
                    this.ActiveTab = this.GetSearchModeTab();
                    // Single-table removal takes the header flag from the DR key-columns page;
                    // comparing two tables takes it from the first-table checkbox of the CTT page.
                    if (wizardType == xdrWizardType.DuplicateRemover)
                        this.selectRangeControllerItemMaster.HeaderEditor =
                            this.GetKeyColumnsDRTab().checkBoxDataRangeHasHeader;
                    else
                        this.selectRangeControllerItemMaster.HeaderEditor =
                            this.GetKeyColumnsCTTTab().checkBoxFirstHeader;
                    break;
                // The quick form has one page holding range, header and options. The master item
                // is reset and cropped at once, so the page opens on the current selection.
                case xdrWizardType.QuickDedupeTable:
                    this.ActiveTab = this.GetQuickDuplicatesFormTab();
                    this.selectRangeController.IsSelectionManagerOnlyForFocused = true;
                    this.selectRangeControllerItemMaster.HeaderEditor =
                        this.GetQuickDuplicatesFormTab().checkBoxDataRangeHasHeader;
                    this.selectRangeControllerItemMaster.Reset(null);
                    this.selectRangeControllerItemMaster.Crop();
                    break;
                // Each fast-step type presets the search kind and runs the search-mode page's
                // selection logic. If the page validates, the wizard skips straight to the DR
                // key-columns page; otherwise it opens on search mode. The four fast-step cases
                // differ only in the FindDataTypeSSR value.
                case xdrWizardType.FastStepSearchForDuplicates:
                    try
                    {
                        this.selectRangeControllerItemMaster.RangeEditor = this.GetSearchModeTab().textBoxRange;
                        this.selectRangeControllerItemMaster.HeaderEditor =
                            this.GetKeyColumnsDRTab().checkBoxDataRangeHasHeader;
                        this.Options.FindDataTypeSSR = FindDataTypeSSR.fdsDuplicates;
                        this.GetSearchModeTab().OnSelectedChange();
                        if (this.GetSearchModeTab().Validate())
                        {
                            this.ActiveTab = this.GetKeyColumnsDRTab();
                            this.GetKeyColumnsDRTab().InitializeFastStep();
                        }
                        else
                            this.ActiveTab = GetSearchModeTab();
                    }
                    catch (EAdxExcelAddinException ex)
                    {
                        // Any addin exception leaves the user on the search-mode page. An abort is
                        // silent, a warning shows its message, a utils exception with ErrorCode 3
                        // shows the select-valid-range warning, and any other exception propagates
                        // out of the constructor.
                        this.ActiveTab = GetSearchModeTab();
                        if (ex is EAdxExcelAddinAbortException)
                        {
                            // do nothing
                        }
                        else if (ex is EAdxExcelAddinWarning)
                        {
                            Messages.ShowWarning(GetIcon(), ex.Message, AddinManager.CaptionProductNameShort);
                        }
                        else if (ex is EAdxExcelUtilsException &&
                                 (ex as EAdxExcelUtilsException).ErrorCode == 3)
                        {
                            Messages.ShowWarning(GetIcon(), Templates.Localization.messages.WarningSelectValidRange,
                                AddinManager.CaptionProductNameShort);
                        }
                        else
                            throw;
                    }

                    break;
                case xdrWizardType.FastStepDuplicatesAnd1stOccurences:
                    try
                    {
                        this.selectRangeControllerItemMaster.RangeEditor = this.GetSearchModeTab().textBoxRange;
                        this.selectRangeControllerItemMaster.HeaderEditor =
                            this.GetKeyColumnsDRTab().checkBoxDataRangeHasHeader;
                        // Same flow as the duplicates case, with duplicates plus their first
                        // occurrences preset.
                        this.Options.FindDataTypeSSR = FindDataTypeSSR.fdsDuplicatesAnd1stOne;
                        this.GetSearchModeTab().OnSelectedChange();
                        if (this.GetSearchModeTab().Validate())
                        {
                            this.ActiveTab = this.GetKeyColumnsDRTab();
                            this.GetKeyColumnsDRTab().InitializeFastStep();
                        }
                        else
                            this.ActiveTab = GetSearchModeTab();
                    }
                    catch (EAdxExcelAddinException ex)
                    {
                        this.ActiveTab = GetSearchModeTab();
                        if (ex is EAdxExcelAddinAbortException)
                        {
                            // do nothing
                        }
                        else if (ex is EAdxExcelAddinWarning)
                        {
                            Messages.ShowWarning(GetIcon(), ex.Message, AddinManager.CaptionProductNameShort);
                        }
                        else if (ex is EAdxExcelUtilsException &&
                                 (ex as EAdxExcelUtilsException).ErrorCode == 3)
                        {
                            Messages.ShowWarning(GetIcon(), Templates.Localization.messages.WarningSelectValidRange,
                                AddinManager.CaptionProductNameShort);
                        }
                        else
                            throw;
                    }

                    break;
                case xdrWizardType.FastStepSearchForUniques:
                    try
                    {
                        this.selectRangeControllerItemMaster.RangeEditor = this.GetSearchModeTab().textBoxRange;
                        this.selectRangeControllerItemMaster.HeaderEditor =
                            this.GetKeyColumnsDRTab().checkBoxDataRangeHasHeader;
                        // Same flow, with uniques preset.
                        this.Options.FindDataTypeSSR = FindDataTypeSSR.fdsUniques;
                        this.GetSearchModeTab().OnSelectedChange();
                        if (this.GetSearchModeTab().Validate())
                        {
                            this.ActiveTab = this.GetKeyColumnsDRTab();
                            this.GetKeyColumnsDRTab().InitializeFastStep();
                        }
                        else
                            this.ActiveTab = GetSearchModeTab();
                    }
                    catch (EAdxExcelAddinException ex)
                    {
                        this.ActiveTab = GetSearchModeTab();
                        if (ex is EAdxExcelAddinAbortException)
                        {
                            // do nothing
                        }
                        else if (ex is EAdxExcelAddinWarning)
                        {
                            Messages.ShowWarning(GetIcon(), ex.Message, AddinManager.CaptionProductNameShort);
                        }
                        else if (ex is EAdxExcelUtilsException &&
                                 (ex as EAdxExcelUtilsException).ErrorCode == 3)
                        {
                            Messages.ShowWarning(GetIcon(), Templates.Localization.messages.WarningSelectValidRange,
                                AddinManager.CaptionProductNameShort);
                        }
                        else
                            throw;
                    }

                    break;
                case xdrWizardType.FastStepUniquesAnd1stOccurences:
                    try
                    {
                        this.selectRangeControllerItemMaster.RangeEditor = this.GetSearchModeTab().textBoxRange;
                        this.selectRangeControllerItemMaster.HeaderEditor =
                            this.GetKeyColumnsDRTab().checkBoxDataRangeHasHeader;
                        // Same flow, with uniques plus first occurrences preset.
                        this.Options.FindDataTypeSSR = FindDataTypeSSR.fdsUniquesAnd1stOne;
                        this.GetSearchModeTab().OnSelectedChange();
                        if (this.GetSearchModeTab().Validate())
                        {
                            this.ActiveTab = this.GetKeyColumnsDRTab();
                            this.GetKeyColumnsDRTab().InitializeFastStep();
                        }
                        else
                            this.ActiveTab = GetSearchModeTab();
                    }
                    catch (EAdxExcelAddinException ex)
                    {
                        this.ActiveTab = GetSearchModeTab();
                        if (ex is EAdxExcelAddinAbortException)
                        {
                            // do nothing
                        }
                        else if (ex is EAdxExcelAddinWarning)
                        {
                            Messages.ShowWarning(GetIcon(), ex.Message, AddinManager.CaptionProductNameShort);
                        }
                        else if (ex is EAdxExcelUtilsException &&
                                 (ex as EAdxExcelUtilsException).ErrorCode == 3)
                        {
                            Messages.ShowWarning(GetIcon(), Templates.Localization.messages.WarningSelectValidRange,
                                AddinManager.CaptionProductNameShort);
                        }
                        else
                            throw;
                    }

                    break;
            }

            // UpdateState runs last so that a licence lock disables Next after the page setup
            // above has set the buttons. For example, the quick form page enables Next in
            // UpdateButtons, and this call can turn it off again.
            using (var info = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                UpdateState(info);
            }
        }

        /// <summary>
        /// The page stays hidden while DPI changes; OnDPIChanged rescales it with layout suspended
        /// and then shows it again.
        /// </summary>
        protected override void OnBeforeDPIChanged()
        {
            base.OnBeforeDPIChanged();
            if (this.ActiveTab != null)
            {
                this.ActiveTab.Visible = false;
            }
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                this.SuspendLayout();
                this.ResetDPI(dpi, dpiFactor);
            }
            finally
            {
                this.ResumeLayout();
                // Showing the page again sits in finally, so an exception from ResetDPI does not
                // leave it hidden; a page that is already visible is left as it is.
                if (this.ActiveTab != null && !this.ActiveTab.Visible)
                {
                    this.ActiveTab.Visible = true;
                }
            }
        }

        /// <summary>
        /// Maps the active two-table page to its step help link by reference. A page field that is
        /// still null cannot match, because a null ActiveTab is handled first; any page not listed
        /// gets the general compare link.
        /// </summary>
        private string getCTTHelpLink()
        {
            if (this.ActiveTab == null)
                return strings.ProductHelpLinkCompareTwoTables;
            if (ReferenceEquals(this.ActiveTab, this.searchModeTab))
                return strings.ProductHelpLinkCompareTablesStep1;
            if (ReferenceEquals(this.ActiveTab, this.selectRangesCTTTab))
                return strings.ProductHelpLinkCompareTablesStep2;
            if (ReferenceEquals(this.ActiveTab, this.selectDuplicateModeCTTTab))
                return strings.ProductHelpLinkCompareTablesStep3;
            if (ReferenceEquals(this.ActiveTab, this.keyColumnsCTTTab))
                return strings.ProductHelpLinkCompareTablesStep4;
            if (ReferenceEquals(this.ActiveTab, this.actionsTab))
                return strings.ProductHelpLinkCompareTablesStep5;
            return strings.ProductHelpLinkCompareTwoTables;
        }

        /// <summary>
        /// Single-table counterpart: search mode, duplicate mode, key columns and actions give
        /// steps 1 to 4, and any other page, such as the finish page, gets the general link.
        /// </summary>
        private string getDRHelpLink()
        {
            if (this.ActiveTab == null)
                return strings.ProductHelpLinkDuplicateRemover;
            if (ReferenceEquals(this.ActiveTab, this.searchModeTab))
                return strings.ProductHelpLinkDuplicateRemoverStep1;
            if (ReferenceEquals(this.ActiveTab, this.selectDuplicateModeDRTab))
                return strings.ProductHelpLinkDuplicateRemoverStep2;
            if (ReferenceEquals(this.ActiveTab, this.keyColumnsDRTab))
                return strings.ProductHelpLinkDuplicateRemoverStep3;
            if (ReferenceEquals(this.ActiveTab, this.actionsTab))
                return strings.ProductHelpLinkDuplicateRemoverStep4;
            return strings.ProductHelpLinkDuplicateRemover;
        }

        /// <summary>
        /// Requests that come from the help dialog get the product-level link for the wizard
        /// family; other sources get the link for the current step. The quick form always uses one
        /// link, and a type not named in the switch keeps the general ProductHelpLink.
        /// </summary>
        private string getHelpLink(HelpActionSource source)
        {
            string link = strings.ProductHelpLink;
            switch (this.wizardType )
            {
                case xdrWizardType.DuplicateRemover:
                case xdrWizardType.FastStepSearchForDuplicates:
                case xdrWizardType.FastStepDuplicatesAnd1stOccurences:
                case xdrWizardType.FastStepSearchForUniques:
                case xdrWizardType.FastStepUniquesAnd1stOccurences:
                    if (source != HelpActionSource.HelpDialog && this.ActionProcess != null)
                        link = getDRHelpLink();
                    else
                        link = strings.ProductHelpLinkDuplicateRemover;
                    break;
                case xdrWizardType.QuickDedupeTable:
                    link = strings.ProductHelpLinkDedupeTable;
                    break;
                case xdrWizardType.CompareTwoTables:
                    link = strings.ProductHelpLinkCompareTwoTables;
                    if (source != HelpActionSource.HelpDialog)
                        link = getCTTHelpLink();
                    else
                        link = strings.ProductHelpLinkCompareTwoTables;
                    break;
            }
            return link;
        }

        /// <summary>
        /// Sets localized default texts for the three buttons; UpdateButtons later overwrites them
        /// page by page.
        /// </summary>
        private void applyLanguage()
        {
            this.buttonCancel.Text = ui.CancelButtonText;
            this.buttonNext.Text = ui.NextButtonText;
            this.buttonBack.Text = ui.BackButtonText;
        }

        /// <summary>
        /// Same choice as GetIcon but taken from the constructor flags, and with quick form checked
        /// first.
        /// </summary>
        private void InitializeIcon(bool searchSingletable, bool quickForm)
        {
            if (quickForm)
            {
                this.Icon = AddinImages.quick_dedupe_all_16_64;
                return;
            }

            if (searchSingletable)
            {
                this.Icon = AddinImages.duplicate_remover_all_16_64;
                return;
            }

            this.Icon = AddinImages.compare_tables_all_16_64;
        }

        private void Initialize()
        {
            this.AsyncDispatcher.PostCallback("DrwWizard.Initialize", param =>
            {
                this.ActiveTab.Initialize();
            }, null, 100);
        }

        /// <summary>
        /// Rewrites the caption and buttons for the active page ID. ID 0 is the quick form, IDs 1
        /// to 5 are wizard steps, and ID 6 replaces Next and Back with a Stop button.
        /// </summary>
        internal void UpdateButtons()
        {
            switch (activeTab.ID)
            {
                // The quick form has no steps: Back is hidden, and Next becomes the Run button and
                // is enabled again.
                case 0:
                    this.Text = Localization.ui.CaptionWizard2;
                    this.buttonBack.Visible = false;
                    this.buttonNext.Enabled = true;
                    this.buttonNext.Visible = true;
                    this.buttonNext.Text = ui.RunButtonText;
                    this.buttonCancel.Text = ui.CancelButtonText;
                    this.panelBottom.ShowBarMenu = true;
                    break;
                case 1:
                    // The first step never shows Back; the caption reads step 1 of 4 or of 5,
                    // depending on the path.
                    this.Text = boSearchSingletable
                        ? ui.CaptionWizard1 + " - " + string.Format(ui.CaptionStep, this.activeTab.ID, this.steps)
                        : ui.CaptionWizard3 + " - " + string.Format(ui.CaptionStep, this.activeTab.ID, this.steps);
                    this.buttonBack.Visible = false;
                    this.buttonNext.Text = ui.NextButtonText;
                    this.panelBottom.ShowBarMenu = true;
                    break;
                case 2:
                    // Only the two-table path reaches ID 2, so this case always uses the two-table
                    // caption.
                    this.Text = ui.CaptionWizard3 + " - " + string.Format(ui.CaptionStep, this.activeTab.ID, this.steps);
                    this.buttonBack.Visible = true;
                    this.buttonNext.Text = ui.NextButtonText;
                    this.panelBottom.ShowBarMenu = true;
                    break;
                case 3:
                    // The single-table path skips ID 2, so its captions show ID minus one. With
                    // steps 4, ID 3 reads as step 2 of 4; on the two-table path, ID 3 reads as
                    // step 3 of 5.
                    this.Text = boSearchSingletable
                        ? ui.CaptionWizard1 + " - " + string.Format(ui.CaptionStep, this.activeTab.ID - 1, this.steps)
                        : ui.CaptionWizard3 + " - " + string.Format(ui.CaptionStep, this.activeTab.ID, this.steps);
                    this.buttonBack.Visible = true;
                    this.buttonNext.Text = ui.NextButtonText;
                    this.panelBottom.ShowBarMenu = true;
                    break;
                case 4:
                    this.Text = boSearchSingletable
                        ? ui.CaptionWizard1 + " - " + string.Format(ui.CaptionStep, this.activeTab.ID - 1, this.steps)
                        : ui.CaptionWizard3 + " - " + string.Format(ui.CaptionStep, this.activeTab.ID, this.steps);
                    this.buttonBack.Visible = true;
                    this.buttonNext.Text = ui.NextButtonText;
                    this.panelBottom.ShowBarMenu = true;
                    break;
                case 5:
                    this.Text = boSearchSingletable
                        ? ui.CaptionWizard1 + " - " + string.Format(ui.CaptionStep, this.activeTab.ID - 1, this.steps)
                        : ui.CaptionWizard3 + " - " + string.Format(ui.CaptionStep, this.activeTab.ID, this.steps);
                    this.buttonBack.Visible = true;
                    // On the last step Next becomes Finish; onButtonNext then validates the page
                    // and closes the dialog with OK.
                    this.buttonNext.Text = Localization.ui.FinishButtonText;
                    this.panelBottom.ShowBarMenu = true;
                    break;
                // Back and Next disappear, and Cancel reads Stop and stops acting as a system
                // button. onButtonCancel compares against this Stop text to decide whether to
                // interrupt the search.
                case 6:
                    this.Text = boSearchSingletable
                        ? ui.CaptionWizard1 + " - " + string.Format(ui.CaptionStep, this.activeTab.ID - 1, this.steps)
                        : ui.CaptionWizard3 + " - " + string.Format(ui.CaptionStep, this.activeTab.ID, this.steps);
                    this.buttonBack.Visible = false;
                    this.buttonNext.Visible = false;
                    this.buttonCancel.Text = ui.StopButtonText;
                    this.buttonCancel.ButtonType = ButtonType.NoSystem;
                    this.panelBottom.ShowBarMenu = false;
                    break;
            }
        }

        /// <summary>
        /// Checks the Office version, active sheet, selected sheets, shared workbook and selection,
        /// then shows the dialog. After it closes, Execute counts usage, processes on OK and
        /// reports an Abort. Warnings from any check become a message box, aborts are only logged,
        /// and Excel's screen updating and interactivity are restored on every exit.
        /// </summary>
        internal void Execute(ADXAddinModule module, IntPtr activeWindow)
        {
            // The result stays Cancel when a check fails before the dialog, so nothing is
            // processed.
            var result = DialogResult.Cancel;
            try
            {
                if (!adxOfficeUtils.CheckSupportedOfficeVersion(module, AddinManager.CaptionProductNameShort,
                        Consts.msgNotSupportedVersion, GetIcon()))
                    return;
                object workSheetObj = null;
                Excel.Window excelWindow = null;
                Excel.Sheets sheets = null;
                Excel.Workbook workBook = null;
                try
                {
                    workSheetObj = adxExcelUtils.Application.ActiveSheet;
                    // A chart sheet or any other non-worksheet ends the call silently.
                    if (!adxWorksheetUtils.IsWorksheet(workSheetObj))
                        return; // Not a worksheet

                    if (adxWorksheetUtils.IsFinal(workSheetObj as Excel.Worksheet))
                        throw new EAdxExcelAddinWarning(Templates.Localization.messages.MarkedAsFinal);

                    excelWindow = adxExcelUtils.Application.ActiveWindow;
                    sheets = excelWindow.SelectedSheets;
                    workBook = adxExcelUtils.Application.ActiveWorkbook;

                    // More than one selected sheet is refused with a warning that names the
                    // workbook.
                    if (excelWindow != null && sheets.Count > 1)
                        throw new EAdxExcelAddinWarning(string.Format(
                            messages.msgWarningMultipleSheetsSelected,
                            workBook.Name));

                    // CheckSharedWorkbook may throw; the finally block below still releases every
                    // COM object fetched above.
                    ActionProcess.CheckSharedWorkbook(workBook);
                }
                finally
                {
                    // Each object is released and nulled whether the checks passed or threw, so
                    // none of these Excel references outlives this block.
                    if (workSheetObj != null)
                    {
                        Marshal.ReleaseComObject(workSheetObj);
                    }

                    workSheetObj = null;

                    if (sheets != null)
                    {
                        Marshal.ReleaseComObject(sheets);
                    }

                    sheets = null;

                    if (workBook != null)
                    {
                        Marshal.ReleaseComObject(workBook);
                    }

                    workBook = null;

                    if (excelWindow != null)
                    {
                        Marshal.ReleaseComObject(excelWindow);
                    }

                    excelWindow = null;
                }

                // checkInputData fetches and releases its own Excel objects, after the ones above
                // are gone.
                checkInputData();
                try
                {
                    // The quick form's selection is auto-expanded and validated before the dialog
                    // opens. A failure throws a warning that is caught below, and the dialog never
                    // shows.
                    if (boQuickForm)
                        ValidateRangeQickForm();

                    // Blocks until the form closes; the result decides what runs next.
                    result = base.ShowDialogEx(activeWindow, true);
                    try
                    {
                        // Start is counted on every run and Finish only on OK. Fast-step types
                        // fall into the default branch, whose exception is caught here and logged
                        // under Statistic, so no counters are saved for them. Any other statistics
                        // error is also only logged.
                        global::AddIns.Templates.Statistic.Addin addIn;
                        switch (this.wizardType)
                        {
                            case xdrWizardType.DuplicateRemover:
                                addIn = global::AddIns.Templates.Statistic.Addin.DuplicateRemover;
                                break;
                            case xdrWizardType.QuickDedupeTable:
                                addIn = global::AddIns.Templates.Statistic.Addin.QuickDedupeTable;
                                break;
                            case xdrWizardType.CompareTwoTables:
                                addIn = global::AddIns.Templates.Statistic.Addin.CompareTwoTables;
                                break;
                            default: throw new ArgumentOutOfRangeException();
                        }
                        var stat = global::AddIns.Templates.Statistic.Statistic.GetInstance();
                        if (stat != null)
                        {
                            stat[addIn].Start++;
                            if (result == DialogResult.OK)
                                stat[addIn].Finish++;
                            stat.Save();
                        }
                    }
                    catch (Exception x)
                    {
                        AddinManager.Logger.AddException("Statistic", x);
                    }

                    // Processing runs after the dialog has closed, using the options and ranges
                    // the pages left in Options and ActionProcess.
                    if (!boQuickForm)
                    {
                        if (result == DialogResult.OK)
                            processData();
                    }
                    else if (result == DialogResult.OK)
                    {
                        ProcessdataQuickDuplicatesForm();
                    }

                    // Abort comes from on_FormClosing after a stopped search, so the user is told
                    // the run was interrupted.
                    if (result == DialogResult.Abort)
                        Messages.ShowInformation((IWin32Window) adxExcelUtils.Application.MainWindowWrapper,
                            GetIcon(), Templates.Localization.messages.WarningAddInStopped,
                            AddinManager.CaptionProductNameShort);
                }
                finally
                {
                    // Excel's find options on the active sheet are reset whether processing
                    // succeeded or threw.
                    adxWorksheetUtils.ResetFindOptions(adxExcelUtils.Application.ActiveSheet as Excel.Worksheet);
                }
            }
            catch (EAdxExcelAddinAbortException ex)
            {
                // An abort is only logged. Exceptions other than these two types propagate to the
                // caller after the outer finally has run.
                AddinManager.Logger.AddException("Execute() EAdxExcelAddinAbortException", ex);
            }
            catch (EAdxExcelAddinWarning ex)
            {
                AddinManager.Logger.AddException("Execute() EAdxExcelAddinWarning", ex);
                Messages.ShowWarning(GetIcon(), ex.Message, AddinManager.CaptionProductNameShort);
            }
            finally
            {
                // Screen updating and interactivity are restored on every exit, early returns
                // included, because processing may have turned them off.
                adxExcelUtils.Application.ScreenUpdating = true;
                if (!adxExcelUtils.Application.Interactive)
                    adxExcelUtils.Application.Interactive = true;
            }
        }

        /// <summary>
        /// Refuses a protected sheet and a selection that has no current region. The
        /// protected-sheet message differs for appVersion 12 and above versus older versions.
        /// </summary>
        static private void checkInputData()
        {
            Excel.Range oSel = null;
            Excel.Range rArea = null;
            Excel.Worksheet workSheet = null;
            try
            {
                workSheet = (Excel.Worksheet) adxExcelUtils.Application.ActiveSheet;
                if (workSheet.ProtectContents)
                    throw new EAdxExcelAddinWarning((int)adxExcelUtils.Application.appVersion >= 12
                        ? Templates.Localization.messages.ProtectedSheet
                        : Templates.Localization.messages.ProtectedSheetExcel2000);
                try
                {
                    // A selection that is not a range gives null from the as cast, and reading
                    // CurrentRegion then throws. The bare catch turns that, or any other failure
                    // here, into the wrong-selection warning.
                    oSel = adxExcelUtils.Application.Selection as Excel.Range;
                    rArea = oSel.CurrentRegion;
                }
                catch
                {
                    throw new EAdxExcelAddinWarning(string.Format(messages.msgErrorWrongSelection, AddinManager.CaptionProductNameShort));
                }
            }
            finally
            {
                // All three objects are passed to ReleaseComObject, including any that were never
                // assigned because an earlier step threw.
                adxUtils.ReleaseComObject(workSheet);
                adxUtils.ReleaseComObject(oSel);
                adxUtils.ReleaseComObject(rArea);
            }
        }

        /// <summary>
        /// For the quick form, which has no search-mode page: refuses a final or protected sheet,
        /// then expands the current selection and passes it to ActionProcess.ValidateSourceRange.
        /// Failures surface as exceptions, not as a return value.
        /// </summary>
        private void ValidateRangeQickForm()
        {
            Excel.Range resultRange = null;
            Excel.Worksheet workSheet = null;
            try
            {
                workSheet =
                    (Excel.Worksheet) adxExcelUtils.Application.ActiveSheet;
                if (adxWorksheetUtils.IsFinal(workSheet))
                    throw new EAdxExcelAddinWarning(Templates.Localization.messages.MarkedAsFinal);
                WorksheetHelper.CheckWorksheetIsProtected(workSheet);
                resultRange =
                    adxRangeUtils.AutoExpandRange_DR((Excel.Range) adxExcelUtils.Application.Selection);
                ActionProcess.ValidateSourceRange(resultRange);
            }
            finally
            {
                adxUtils.ReleaseComObject(workSheet);
                adxUtils.ReleaseComObject(resultRange);
            }
        }

        /// <summary>
        /// Each getter builds its page once, docks it to fill the panel, scales it to the current
        /// DPI and caches it; later calls return the same instance. Getters also run before a page
        /// is shown, when another control needs a checkbox or box on it.
        /// </summary>
        internal QuickDuplicatesFormTab GetQuickDuplicatesFormTab()
        {
            if (this.quickDuplicatesFormTab == null)
            {
                this.quickDuplicatesFormTab = new QuickDuplicatesFormTab(this);
                this.quickDuplicatesFormTab.Dock = DockStyle.Fill;
                this.quickDuplicatesFormTab.ResetDPI(this.DPI, this.DPIFactor);
            }

            return this.quickDuplicatesFormTab;
        }

        internal SearchModeTab GetSearchModeTab()
        {
            if (this.searchModeTab == null)
            {
                this.searchModeTab = new SearchModeTab(this, this.steps);
                this.searchModeTab.Dock = DockStyle.Fill;
                this.searchModeTab.ResetDPI(this.DPI, this.DPIFactor);
            }

            return this.searchModeTab;
        }

        internal SelectDuplicateModeDRTab GetSelectDuplicateModeDRTab()
        {
            if (this.selectDuplicateModeDRTab == null)
            {
                this.selectDuplicateModeDRTab = new SelectDuplicateModeDRTab(this);
                this.selectDuplicateModeDRTab.Dock = DockStyle.Fill;
                this.selectDuplicateModeDRTab.ResetDPI(this.DPI, this.DPIFactor);
            }

            return this.selectDuplicateModeDRTab;
        }

        /// <summary>
        /// The first creation also binds the lookup range item to this page's range box and to the
        /// second-table header checkbox, which creates the CTT key-columns page if it does not
        /// exist yet.
        /// </summary>
        internal SelectRangesCTTTab GetSelectRangesCTTTab()
        {
            if (this.selectRangesCTTTab == null)
            {
                this.selectRangesCTTTab = new SelectRangesCTTTab(this);
                this.selectRangesCTTTab.Dock = DockStyle.Fill;
                this.selectRangesCTTTab.ResetDPI(this.DPI, this.DPIFactor);

                this.selectRangeControllerItemLookup.SelectOptions.AutoDetectHeader = true;
                this.selectRangeControllerItemLookup.RangeEditor = this.selectRangesCTTTab.textBoxRange;
                this.selectRangeControllerItemLookup.HeaderEditor = this.GetKeyColumnsCTTTab().checkBoxSecondHeader;
            }

            return this.selectRangesCTTTab;
        }

        internal SelectDuplicateModeCTTTab GetSelectDuplicateModeCTTTab()
        {
            if (this.selectDuplicateModeCTTTab == null)
            {
                this.selectDuplicateModeCTTTab = new SelectDuplicateModeCTTTab(this);
                this.selectDuplicateModeCTTTab.Dock = DockStyle.Fill;
                this.selectDuplicateModeCTTTab.ResetDPI(this.DPI, this.DPIFactor);
            }

            return this.selectDuplicateModeCTTTab;
        }

        internal KeyColumnsCTTTab GetKeyColumnsCTTTab()
        {
            if (this.keyColumnsCTTTab == null)
            {
                this.keyColumnsCTTTab = new KeyColumnsCTTTab(this);
                this.keyColumnsCTTTab.Dock = DockStyle.Fill;
                this.keyColumnsCTTTab.ResetDPI(this.DPI, this.DPIFactor);
            }

            return this.keyColumnsCTTTab;
        }

        internal KeyColumnsDRTab GetKeyColumnsDRTab()
        {
            if (this.keyColumnsDRTab == null)
            {
                this.keyColumnsDRTab = new KeyColumnsDRTab(this);
                this.keyColumnsDRTab.Dock = DockStyle.Fill;
                this.keyColumnsDRTab.ResetDPI(this.DPI, this.DPIFactor);
            }

            return this.keyColumnsDRTab;
        }

        /// <summary>
        /// The first creation binds the action range item to the destination range box of this
        /// page.
        /// </summary>
        internal ActionsTab GetActionsTab()
        {
            if (this.actionsTab == null)
            {
                this.actionsTab = new ActionsTab(this, this.steps);
                this.actionsTab.Dock = DockStyle.Fill;
                this.actionsTab.ResetDPI(this.DPI, this.DPIFactor);

                this.selectRangeControllerItemAction.RangeEditor = this.actionsTab.textBoxRange;
            }

            return this.actionsTab;
        }

        internal FinishTab GetFinishTab()
        {
            if (this.finishTab == null)
            {
                this.finishTab = new FinishTab(this, this.steps);
                this.finishTab.Dock = DockStyle.Fill;
                this.finishTab.ResetDPI(this.DPI, this.DPIFactor);
            }

            return this.finishTab;
        }

        /// <summary>
        /// A copy that is not both registered and activated, with fewer than one trial day left,
        /// gets Next disabled and Back hidden. A registered and activated copy, or one with trial
        /// days left, keeps its buttons unchanged.
        /// </summary>
        internal void UpdateState(AdxThreadInfo info)
        {
            if (!(info.RegisteredVersion && info.ActivatedVersion))
            {
                if (info.TrialDays < 1)
                {
                    // disable buttonNext to force registration
                    buttonNext.Enabled = false;
                    buttonBack.Visible = false;
                }
            }
        }

        /// <summary>
        /// KeyPreview is on, so the form sees Escape before the page does. Escape cancels the
        /// dialog unless the page reports an open popup.
        /// </summary>
        private void on_KeyDown(object sender, KeyEventArgs e)
        {
            var bCancelControlActive = this.ActiveTab != null && this.ActiveTab.IsPopupActive();
            if (e.KeyCode == Keys.Escape && !bCancelControlActive)
                this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Reverses Next. ID 3 returns to search mode on the single-table path or to the
        /// second-range page on the two-table path, 4 returns to the duplicate-mode page, 5 to key
        /// columns and 6 to actions. Other IDs do nothing.
        /// </summary>
        private void onButtonBack_Click(object sender, EventArgs e)
        {
            switch (activeTab.ID)
            {
                case 2:
                    this.ActiveTab = this.GetSearchModeTab();
                    // Going back to the first page also reselects the first table in Excel, if one
                    // was picked.
                    if (!ActionProcess.FirstSourceCTR.Item.IsEmptyRange())
                    {
                        ActionProcess.FirstSourceCTR.Item.SelectedRange.Select(false);
                    }

                    break;
                case 3:
                    if (this.Options.SearchSingleRange)
                        this.ActiveTab = this.GetSearchModeTab();
                    else
                        this.ActiveTab = this.GetSelectRangesCTTTab();

                    break;
                case 4:
                    if (this.Options.SearchSingleRange)
                        this.ActiveTab = this.GetSelectDuplicateModeDRTab();
                    else
                        this.ActiveTab = this.GetSelectDuplicateModeCTTTab();

                    break;
                case 5:
                    if (this.Options.SearchSingleRange)
                        this.ActiveTab = this.GetKeyColumnsDRTab();
                    else
                        this.ActiveTab = this.GetKeyColumnsCTTTab();

                    break;
                case 6:
                    this.ActiveTab = this.GetActionsTab();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each step advances only when the active page's Validate returns true; otherwise the page
        /// stays. IDs 0 and 5 end the dialog with OK and leave processing to Execute. ID 2 is a
        /// two-table page, so on the single-table path it validates and stays.
        /// </summary>
        private void onButtonNext_Click(object sender, EventArgs e)
        {
            try
            {
                switch (activeTab.ID)
                {
                    case 0:
                        if (ActiveTab.Validate())
                        {
                            this.DialogResult = DialogResult.OK;
                            Close();
                        }

                        break;
                    case 1:
                        if (ActiveTab.Validate())
                        {
                            if (this.Options.SearchSingleRange)
                                this.ActiveTab = this.GetSelectDuplicateModeDRTab();
                            else
                                this.ActiveTab = this.GetSelectRangesCTTTab();
                        }

                        break;
                    case 2:
                        if (ActiveTab.Validate())
                        {
                            if (!this.Options.SearchSingleRange)
                                this.ActiveTab = this.GetSelectDuplicateModeCTTTab();
                        }

                        break;
                    case 3:
                        if (ActiveTab.Validate())
                        {
                            if (this.Options.SearchSingleRange)
                                this.ActiveTab = this.GetKeyColumnsDRTab();
                            else
                                this.ActiveTab = this.GetKeyColumnsCTTTab();
                        }

                        break;
                    case 4:
                        if (ActiveTab.Validate())
                        {
                            if (this.Options.SearchSingleRange)
                                this.ActionProcess.ValidateSourceRange(this.ActionProcess.SourceSSR.Item);
                            this.ActiveTab = this.GetActionsTab();
                        }

                        break;
                    case 5:
                        this.GetActionsTab().OnSelectedChanging();
                        if (ActiveTab.Validate())
                        {
                            this.DialogResult = DialogResult.OK;
                            Close();
                        }

                        break;
                    default:
                        break;
                }
            }
            catch (EAdxExcelAddinException ex)
            {
                AddinManager.Logger.AddException("onButtonNext_Click() EAdxExcelAddinException", ex);
                if (this.Options.QuickForm)
                {
                    this.DialogResult = DialogResult.OK;
                    GetQuickDuplicatesFormTab().ShowProgressBar(false);
                }

                if (ex is EAdxExcelAddinAbortException)
                {
                    // do nothing
                }
                else if (ex is EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(GetIcon(), ex.Message, AddinManager.CaptionProductNameShort);
                }
                else if (ex is EAdxExcelUtilsException &&
                         (ex as EAdxExcelUtilsException).ErrorCode == 3)
                {
                    Messages.ShowWarning(GetIcon(), Templates.Localization.messages.WarningSelectValidRange,
                        AddinManager.CaptionProductNameShort);
                }
                else
                    throw;
            }
            catch (Exception ex)
            {
                // Other exceptions get the same logging and quick-form cleanup and are then
                // rethrown.
                AddinManager.Logger.AddException("onButtonNext_Click()", ex);
                if (this.Options.QuickForm)
                {
                    this.DialogResult = DialogResult.OK;
                    GetQuickDuplicatesFormTab().ShowProgressBar(false);
                }

                throw;
            }
        }

        /// <summary>
        /// Calling GetFinishTab and GetQuickDuplicatesFormTab creates those pages if they are
        /// absent; a new page is not active, so the comparison is then false. A running search is
        /// interrupted only on the finish page or on the quick form showing Stop, and the form
        /// closes in every case.
        /// </summary>
        private void onButtonCancel_Click(object sender, EventArgs e)
        {
            if (ReferenceEquals(this.ActiveTab, this.GetFinishTab()) ||
                (ReferenceEquals(this.ActiveTab, this.GetQuickDuplicatesFormTab()) &&
                 this.buttonCancel.Text == ui.StopButtonText))
            {
                this.ActionProcess.InterruptSearch();
            }

            Close();
        }

        /// <summary>
        /// Runs the quick form's action after the dialog has closed with OK. An unregistered copy
        /// whose trial has expired returns without doing anything.
        /// </summary>
        protected void ProcessdataQuickDuplicatesForm()
        {
            var boUpdate = true;
            using (var info = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                if (!(info.RegisteredVersion && info.ActivatedVersion))
                    if (info.TrialDays < 1)
                        return;
            }

            try
            {
                // The current ScreenUpdating value is saved so that finally restores it rather
                // than forcing it on.
                boUpdate = adxExcelUtils.Application.ScreenUpdating;
                adxExcelUtils.Application.ScreenUpdating = false;
                string nameBackup = string.Empty;
                GetQuickDuplicatesFormTab().ProcessOptions();
                Options.ProcessAction = Options.QuickRemove_ProcessAction;
                // A backup is made for every action except copy and select, and only when the
                // quick-form backup option is checked.
                if (Options.QuickRemove_ProcessAction != ProcessAction.daCopy &&
                    Options.QuickRemove_ProcessAction != ProcessAction.daSelect &&
                    Options.QuickRemove_BackupChecked)
                {
                    Excel.Worksheet workSheetSource = null;
                    try
                    {
                        workSheetSource = this.ActionProcess.SourceSSR.Item.SelectedRange.GetWorksheet();
                        // The VSTO choice backs up through AutoBackup and leaves nameBackup empty;
                        // the other path backs up the worksheet and returns the backup's name. If
                        // either backup fails, the form is cancelled and nothing runs.
                        if (Options.QuickRemove_BackupAction == AutoBackupActions.VSTO)
                        {
                            if (!AutoBackup.CreateBackup(null, this.getBackupOperation(),
                                    (Excel._Worksheet) workSheetSource, GetIcon(), AddinManager.CaptionProductNameShort))
                            {
                                this.DialogResult = DialogResult.Cancel;
                                Close();
                                return;
                            }
                        }
                        else if (!adxExcelUtils.BackupWorksheet((Excel._Worksheet) workSheetSource,
                                     AddinManager.CaptionProductNameShort, GetIcon(), true, out nameBackup))
                        {
                            this.DialogResult = DialogResult.Cancel;
                            Close();
                            return;
                        }
                    }
                    finally
                    {
                        if (workSheetSource != null)
                        {
                            Marshal.ReleaseComObject(workSheetSource);
                        }

                        workSheetSource = null;
                    }
                }

                // In the quick form, copy and move always target a new worksheet, whatever
                // CopyOption held before.
                if (Options.QuickRemove_ProcessAction == ProcessAction.daCopy ||
                    Options.QuickRemove_ProcessAction == ProcessAction.daMove)
                {
                    Options.CopyOption = CopyOption.coNewWorksheet;
                }

                Options.Save_QuickRemove_Options();
                ActionProcess.Run();
                // When Run changed no data, the named backup is deleted. VSTO backups leave
                // nameBackup empty, so they are never removed here.
                if (!string.IsNullOrEmpty(nameBackup) && !ActionProcess.DataChanged)
                    adxWorksheetUtils.Delete(nameBackup);

                this.DialogResult = DialogResult.OK;
                Close();
            }
            catch (EAdxExcelAddinAbortException ex)
            {
                // After an abort, the quick page returns to its ready state: Run enabled and
                // visible, Cancel text restored and the progress bar hidden.
                AddinManager.Logger.AddException("ProcessdataQuickDuplicatesForm()", ex);
                if (activeTab.ID == 0)
                {
                    buttonNext.Enabled = true;
                    buttonNext.Visible = true;
                    buttonNext.Text = ui.RunButtonText;
                    buttonCancel.Text = ui.CancelButtonText;
                    GetQuickDuplicatesFormTab().ShowProgressBar(false);
                }
            }
            catch (EAdxExcelAddinWarning ex)
            {
                AddinManager.Logger.AddException("ProcessdataQuickDuplicatesForm()", ex);
                if (activeTab.ID == 0)
                {
                    buttonNext.Enabled = true;
                    buttonNext.Visible = true;
                    buttonNext.Text = ui.RunButtonText;
                    buttonCancel.Text = ui.CancelButtonText;
                    GetQuickDuplicatesFormTab().ShowProgressBar(false);
                }

                // A too-many-key-columns warning gets its own message caption. Both warning
                // branches set DialogResult to None and hide the progress bar.
                if (ex is EDRETooManyKeyColumnsWarning)
                {
                    Messages.ShowWarning(GetIcon(), ex.Message, messages.msgTooManykeyColumnsCaption);
                    this.DialogResult = DialogResult.None;
                    GetQuickDuplicatesFormTab().ShowProgressBar(false);
                }
                else
                {
                    Messages.ShowWarning(GetIcon(), ex.Message, AddinManager.CaptionProductNameShort);
                    this.DialogResult = DialogResult.None;
                    GetQuickDuplicatesFormTab().ShowProgressBar(false);
                }
            }
            finally
            {
                // Restores the ScreenUpdating value saved above, on success and on every caught
                // exception.
                adxExcelUtils.Application.ScreenUpdating = boUpdate;
            }
        }

        /// <summary>
        /// Runs the wizard's action after an OK close. It returns true only when an expired trial
        /// stops it, and false otherwise, including when a backup fails.
        /// </summary>
        private bool processData()
        {
            var boUpdate = true;
            using (var info = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                if (!(info.RegisteredVersion && info.ActivatedVersion))
                    if (info.TrialDays < 1)
                        return true;
            }

            try
            {
                boUpdate = adxExcelUtils.Application.ScreenUpdating;
                adxExcelUtils.Application.ScreenUpdating = false;
                // Options are saved before the backup and the run, so they persist even if the
                // backup fails.
                Options.Save();
                string nameBackup = string.Empty;
                if (this.ActionProcess.Options.ProcessAction != ProcessAction.daCopy &&
                    this.ActionProcess.Options.ProcessAction != ProcessAction.daSelect && Options.BackupChecked)
                {
                    Excel.Worksheet workSheetSource = null;
                    try
                    {
                        // The backup covers the sheet of the single range, or of the first table
                        // when comparing two tables.
                        workSheetSource = Options.SearchSingleRange
                            ? this.ActionProcess.SourceSSR.Item.SelectedRange.GetWorksheet()
                            : this.ActionProcess.FirstSourceCTR.Item.SelectedRange.GetWorksheet();
                        if (Options.BackupAction == AutoBackupActions.VSTO)
                        {
                            if (!AutoBackup.CreateBackup(null, this.getBackupOperation(),
                                    (Excel._Worksheet) workSheetSource, GetIcon(), AddinManager.CaptionProductNameShort))
                                return false;
                        }
                        else if (!adxExcelUtils.BackupWorksheet((Excel._Worksheet) workSheetSource,
                                     AddinManager.CaptionProductNameShort, GetIcon(), true, out nameBackup))
                            return false;
                    }
                    finally
                    {
                        if (workSheetSource != null)
                        {
                            Marshal.ReleaseComObject(workSheetSource);
                        }

                        workSheetSource = null;
                    }
                }

                // DataChanged is cleared before Run, so the test after Run reflects only this run.
                this.ActionProcess.DataChanged = false;
                ActionProcess.Run();
                if (!string.IsNullOrEmpty(nameBackup) && !ActionProcess.DataChanged)
                    adxWorksheetUtils.Delete(nameBackup);
            }
            catch (EAdxExcelAddinAbortException ex)
            {
                // An abort is only logged; a warning is shown and sets DialogResult to Cancel.
                AddinManager.Logger.AddException("Processdata()", ex);
            }
            catch (EAdxExcelAddinWarning ex)
            {
                AddinManager.Logger.AddException("Processdata()", ex);
                {
                    Messages.ShowWarning(GetIcon(), ex.Message, AddinManager.CaptionProductNameShort);
                    this.DialogResult = DialogResult.Cancel;
                }
            }
            catch (Exception x)
            {
                // Other exceptions set Cancel and are rethrown, so Execute's finally blocks still
                // restore Excel.
                AddinManager.Logger.AddException("Processdata()", x);
                this.DialogResult = DialogResult.Cancel;
                throw;
            }
            finally
            {
                adxExcelUtils.Application.ScreenUpdating = boUpdate;
            }

            return false;
        }

        private void on_Shown(object sender, EventArgs e)
        {
            // Next gets the focus first, then the licence evaluation check runs over the visible
            // form.
            ActiveControl = this.buttonNext;
            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(),
                AdxThreadInfoCheck.DialogueMode.Evaluation, DisplayModeParameters.Instance, true);
        }

        /// <summary>
        /// Decides whether a picked range is acceptable for the active page. The range pages run
        /// the empty-selection and valid-selection conditions, and a Cancel result means false. The
        /// actions page adds the other-sheet check, and every other page accepts any range.
        /// </summary>
        internal bool CheckRangeForActiveTab(Excel.Range range, Icon messageIcon)
        {
            bool boOK = true;
            if (ReferenceEquals(this.activeTab, this.selectRangesCTTTab))
            {
                boOK = LaunchConditions.Check(messageIcon, strings.ProductNameShort,
                           new[] {LaunchConditions.lcKind.lcIsEmptySelectionAbortException,
                               LaunchConditions.lcKind.lcIsValidSelection},
                           range) !=
                       LaunchConditions.CheckResult.Cancel;
                return boOK;
            }
            
            if (ReferenceEquals(this.activeTab, this.searchModeTab)) {
                boOK = LaunchConditions.Check(messageIcon, strings.ProductNameShort,
                           new[] {LaunchConditions.lcKind.lcIsEmptySelectionAbortException,
                               LaunchConditions.lcKind.lcIsValidSelection},
                           range) !=
                       LaunchConditions.CheckResult.Cancel;
                return boOK;
            }

            if (ReferenceEquals(this.activeTab, this.actionsTab))
            {
                boOK = LaunchConditions.Check(messageIcon, strings.ProductNameShort,
                           new[] {LaunchConditions.lcKind.lcIsEmptySelectionAbortException,
                               LaunchConditions.lcKind.lcIsValidSelection},
                           range) !=
                       LaunchConditions.CheckResult.Cancel;
                // The other-sheet check runs only when the first checks passed and a current
                // ActionProcess instance exists.
                if (boOK && ActionProcess.instance != null)
                    boOK = ActionProcess.instance.CheckIfRangeOnAnotherSheet(range, messageIcon, this.wizardType, false);
            }

            return boOK;
        }

        private void on_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A stopped search replaces whatever result the closing carried with Abort, which
            // Execute reports as an interruption.
            if (this.ActionProcess.searchStopped)
                this.DialogResult = DialogResult.Abort;
        }

        private void on_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only Cancel restores the selection the controller started with; OK and Abort keep
            // the ranges the user picked.
            if (this.DialogResult == DialogResult.Cancel)
            {
                this.selectRangeController.RestoreStartRange();
            }
        }

        private void onPanelBottom_Paint(object sender, PaintEventArgs e)
        {
            // Draws the size grip one pixel in from the panel's bottom-right corner. For example,
            // a 620×49 panel with a 16-pixel grip puts it at (603, 32).
            var gripImage = DPISprites.Grip.GetImage(DPI);
            var gripPoint = new System.Drawing.Point(this.panelBottom.Width - gripImage.Width - 1,
                this.panelBottom.Height - gripImage.Height - 1);
            e.Graphics.DrawImage(gripImage, gripPoint);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 goes to the bottom panel's help button, whose link comes from getHelpLink;
            // returning true stops any further handling of the key.
            if (keyData == Keys.F1)
            {
                this.panelBottom.RaiseF1Click();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void onPanelBottom_HelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
        {
            // Hooked up in the constructor; passing the request source lets the help dialog get
            // the general link and other sources the step link.
            e.Link = getHelpLink(e.Source);
        }

        /// <summary>
        /// When both tables have an item and a header row, matching column names are rebuilt from
        /// their column lists; otherwise the match set is emptied. The CTT key-columns page
        /// refreshes its auto-detect button only if it has been created.
        /// </summary>
        internal void UpdateSameColumns()
        {
            if (this.ActionProcess.FirstSourceCTR.Item != null && this.ActionProcess.SecondSourceCTR.Item != null
                                                               && this.ActionProcess.FirstSourceCTR.Item.HasHeader &&
                                                               this.ActionProcess.SecondSourceCTR.Item.HasHeader)
            {
                this.sameNameColumns.UpdateNames(this.ActionProcess.FirstSourceCTR.RangeColumns,
                    this.ActionProcess.SecondSourceCTR.RangeColumns);
            }
            else
                this.sameNameColumns.Columns.Clear();

            if (this.keyColumnsCTTTab != null)
                this.keyColumnsCTTTab.RefreshAutoDetectButtonState();
        }

        /// <summary>
        /// Rebuilds column data for the active page. Because &amp;&amp; binds tighter than ||, the
        /// item check applies only to the CTT key-columns clause: on search mode or DR key columns
        /// the master columns refresh for any item, while on the CTT key-columns page only an event
        /// from the master item refreshes them. The lookup block works the same way for the second
        /// table.
        /// </summary>
        private void fillColumns(bool onlyRefreshText, SelectRangeControllerItem item)
        {
            if (ActiveTab == null)
                return;

            if (ReferenceEquals(ActiveTab, this.searchModeTab) && this.searchModeTab != null
                || ReferenceEquals(ActiveTab, this.keyColumnsDRTab) && this.keyColumnsDRTab != null
                || ReferenceEquals(ActiveTab, this.keyColumnsCTTTab) && this.keyColumnsCTTTab != null &&
                ReferenceEquals(item, this.selectRangeControllerItemMaster))
            {
                if (this.Options.SearchSingleRange)
                {
                    this.ActionProcess.SourceSSR.RangeColumns = this.ActionProcess.SourceSSR.Item.GetColumnsData();
                    this.GetKeyColumnsDRTab().FillColumns(onlyRefreshText);
                }
                else
                {
                    this.ActionProcess.FirstSourceCTR.RangeColumns =
                        this.ActionProcess.FirstSourceCTR.Item.GetColumnsData();
                    this.GetKeyColumnsCTTTab().FillColumns(onlyRefreshText);
                    // On the two-table path, a change to the first table's columns can change the
                    // same-name matches.
                    this.UpdateSameColumns();
                }
            }

            if (ReferenceEquals(ActiveTab, this.selectRangesCTTTab) && this.selectRangesCTTTab != null
                                                                    || ReferenceEquals(ActiveTab, this.keyColumnsCTTTab) &&
                                                                    this.keyColumnsCTTTab != null &&
                                                                    ReferenceEquals(item,
                                                                        this.selectRangeControllerItemLookup))
            {
                this.ActionProcess.SecondSourceCTR.RangeColumns =
                    this.ActionProcess.SecondSourceCTR.Item.GetColumnsData();
                this.GetKeyColumnsCTTTab().FillSecondRangeColumnCombobox(onlyRefreshText);
                this.UpdateSameColumns();
            }

            // The quick form page refreshes from the single source whichever item raised the
            // event.
            if (ReferenceEquals(ActiveTab, this.quickDuplicatesFormTab))
            {
                this.ActionProcess.SourceSSR.RangeColumns = this.ActionProcess.SourceSSR.Item.GetColumnsData();
                this.GetQuickDuplicatesFormTab().FillColumns(onlyRefreshText);
            }
        }

        /// <summary>
        /// Binds the master or lookup item to the ActionProcess source of the active page, then
        /// rebuilds the column lists in full. On search mode, the master item becomes the single
        /// source or the first table, depending on the mode.
        /// </summary>
        private void onSelectRangeController_ItemAddressChanged(object sender, AddressChangedEventArgs e)
        {
            if (ReferenceEquals(ActiveTab, this.searchModeTab) && this.searchModeTab != null)
            {
                if (this.Options.SearchSingleRange)
                {
                    this.ActionProcess.SourceSSR.Item = this.selectRangeControllerItemMaster;
                }
                else
                    this.ActionProcess.FirstSourceCTR.Item = this.selectRangeControllerItemMaster;

                this.searchModeTab.UpdateTipState();
            }

            if (ReferenceEquals(ActiveTab, this.selectRangesCTTTab) && this.selectRangesCTTTab != null)
            {
                this.ActionProcess.SecondSourceCTR.Item = this.selectRangeControllerItemLookup;
                this.selectRangesCTTTab.TrySetFocusedNode();
            }

            if (ReferenceEquals(ActiveTab, this.quickDuplicatesFormTab))
            {
                this.ActionProcess.SourceSSR.Item = this.selectRangeControllerItemMaster;
            }

            this.fillColumns(false, e.Item);
        }

        private void onSelectRangeController_ItemHeaderRowsCountChanged(object sender,
            HeaderRowsCountChangedEventArgs e)
        {
            // Header row count changes pass true, so existing column lists are only relabelled and
            // not rebuilt.
            fillColumns(true, e.Item);
        }

        /* == Creating designer controls region == */
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hosts the Back, Next and Cancel buttons with the help, about and support buttons; its
        /// help links come through onPanelBottom_HelpLinkNeeded.
        /// </summary>
        private global::ValriVia.AdxControls.BottomPanel panelBottom;
        /// <summary>
        /// Holds only the active page, which the ActiveTab setter adds and removes.
        /// </summary>
        private global::ValriVia.AdxControls.Panel panelTabs;
        /// <summary>
        /// Owns the three range items and raises the address and header-count events handled above.
        /// </summary>
        internal global::ValriVia.Controllers.SelectRangeController selectRangeController;
        /// <summary>
        /// First or only table: it is the initial item, detects headers, and expands and crops the
        /// selection.
        /// </summary>
        internal global::ValriVia.Controllers.SelectRangeControllerItem selectRangeControllerItemMaster;
        /// <summary>
        /// Second table: set up like the master item, but not initial and with selection-change
        /// events enabled.
        /// </summary>
        internal global::ValriVia.Controllers.SelectRangeControllerItem selectRangeControllerItemLookup;
        /// <summary>
        /// Destination range for actions: no expansion or header detection, cropped to the used
        /// data range, and its addresses may point outside the sheet.
        /// </summary>
        internal global::ValriVia.Controllers.SelectRangeControllerItem selectRangeControllerItemAction;
        private global::ValriVia.AdxControls.Button buttonCancel;
        private global::ValriVia.AdxControls.Button buttonNext;
        private global::ValriVia.AdxControls.Button buttonBack;

        /// <summary>
        /// Lays out a 620×514 form with a 49-pixel bottom panel docked under the page panel. The
        /// None border set here is replaced by Sizable in the constructor, and KeyPreview lets
        /// on_KeyDown see keys first.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrwWizard));
            this.panelBottom = new ValriVia.AdxControls.BottomPanel();
            this.buttonCancel = new ValriVia.AdxControls.Button();
            this.buttonNext = new ValriVia.AdxControls.Button();
            this.buttonBack = new ValriVia.AdxControls.Button();
            this.panelTabs = new ValriVia.AdxControls.Panel();
            this.selectRangeController = new ValriVia.Controllers.SelectRangeController();
            this.selectRangeControllerItemMaster = new ValriVia.Controllers.SelectRangeControllerItem();
            this.selectRangeControllerItemLookup = new ValriVia.Controllers.SelectRangeControllerItem();
            this.selectRangeControllerItemAction = new ValriVia.Controllers.SelectRangeControllerItem();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.AdditionalLeftIndent = 0;
            this.panelBottom.AutoCheckThreatInfo = true;
            this.panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonNext);
            this.panelBottom.Controls.Add(this.buttonBack);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 465);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.NeverShowActivateButton = false;
            this.panelBottom.ShowAboutButton = true;
            this.panelBottom.ShowActivateButton = false;
            this.panelBottom.ShowBarMenu = true;
            this.panelBottom.ShowCollectionHelp = false;
            this.panelBottom.ShowF1Button = true;
            this.panelBottom.ShowHelpButton = true;
            this.panelBottom.ShowHomeButton = false;
            this.panelBottom.ShowLogoButton = false;
            this.panelBottom.ShowNoticeButton = false;
            this.panelBottom.ShowOptionsButton = false;
            this.panelBottom.ShowSupportButton = true;
            this.panelBottom.Size = new System.Drawing.Size(620, 49);
            this.panelBottom.TabIndex = 1;
            this.panelBottom.ThreadInfoProperties = null;
            this.panelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.onPanelBottom_Paint);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCancel.ButtonType = ValriVia.AdxControls.ButtonType.System;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisabledImageSprite = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new System.Drawing.Point(524, 14);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(78, 24);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.WithArrow = false;
            this.buttonCancel.Click += new System.EventHandler(this.onButtonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Badge = -1;
            this.buttonNext.BadgeImage = null;
            this.buttonNext.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonNext.ButtonType = ValriVia.AdxControls.ButtonType.NoSystem;
            this.buttonNext.DisabledBadgeImage = null;
            this.buttonNext.DisabledImage = null;
            this.buttonNext.DisabledImageSprite = null;
            this.buttonNext.DisableTableStyle = false;
            this.buttonNext.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonNext.Image = null;
            this.buttonNext.ImageSprite = null;
            this.buttonNext.Location = new System.Drawing.Point(440, 14);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(78, 24);
            this.buttonNext.TabIndex = 11;
            this.buttonNext.Text = "Next >";
            this.buttonNext.WithArrow = false;
            this.buttonNext.Click += new System.EventHandler(this.onButtonNext_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Badge = -1;
            this.buttonBack.BadgeImage = null;
            this.buttonBack.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonBack.ButtonType = ValriVia.AdxControls.ButtonType.System;
            this.buttonBack.DisabledBadgeImage = null;
            this.buttonBack.DisabledImage = null;
            this.buttonBack.DisabledImageSprite = null;
            this.buttonBack.DisableTableStyle = false;
            this.buttonBack.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonBack.Image = null;
            this.buttonBack.ImageSprite = null;
            this.buttonBack.Location = new System.Drawing.Point(356, 14);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(78, 24);
            this.buttonBack.TabIndex = 10;
            this.buttonBack.Text = "< Back";
            this.buttonBack.WithArrow = false;
            this.buttonBack.Click += new System.EventHandler(this.onButtonBack_Click);
            // 
            // panelTabs
            // 
            this.panelTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTabs.Location = new System.Drawing.Point(0, 0);
            this.panelTabs.Name = "panelTabs";
            this.panelTabs.PanelType = ValriVia.AdxControls.PanelType.NoHeader;
            this.panelTabs.Size = new System.Drawing.Size(620, 465);
            this.panelTabs.TabIndex = 2;
            // 
            // selectRangeController
            // 
            this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
            this.selectRangeController.Items.Add(this.selectRangeControllerItemMaster);
            this.selectRangeController.Items.Add(this.selectRangeControllerItemLookup);
            this.selectRangeController.Items.Add(this.selectRangeControllerItemAction);
            this.selectRangeController.MessagesTitle = null;
            this.selectRangeController.ParentForm = this;
            this.selectRangeController.ItemAddressChanged += this.onSelectRangeController_ItemAddressChanged;
            this.selectRangeController.ItemHeaderRowsCountChanged += this.onSelectRangeController_ItemHeaderRowsCountChanged;
            // 
            // selectRangeControllerItemMaster
            // 
            this.selectRangeControllerItemMaster.AddressOptions.Absolute = false;
            this.selectRangeControllerItemMaster.AddressOptions.External = false;
            this.selectRangeControllerItemMaster.AddressOptions.ShowBookName = true;
            this.selectRangeControllerItemMaster.ExternalAddressOptions.Absolute = false;
            this.selectRangeControllerItemMaster.ExternalAddressOptions.External = false;
            this.selectRangeControllerItemMaster.ExternalAddressOptions.ShowBookName = true;
            this.selectRangeControllerItemMaster.ExternalSheetAddressOptions.Absolute = false;
            this.selectRangeControllerItemMaster.ExternalSheetAddressOptions.External = false;
            this.selectRangeControllerItemMaster.ExternalSheetAddressOptions.ShowBookName = false;
            this.selectRangeControllerItemMaster.IsInitial = true;
            this.selectRangeControllerItemMaster.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItemMaster.SelectOptions.AutoDetectHeader = true;
            this.selectRangeControllerItemMaster.SelectOptions.AutoExpand = true;
            this.selectRangeControllerItemMaster.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItemMaster.SelectOptions.CropAfterSelect = true;
            this.selectRangeControllerItemMaster.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItemMaster.SelectOptions.CropUsedDataRange = false;
            this.selectRangeControllerItemMaster.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItemMaster.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItemMaster.SelectOptions.OneCell = false;
            this.selectRangeControllerItemMaster.SelectOptions.OneColumn = false;
            this.selectRangeControllerItemMaster.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItemMaster.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItemMaster.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItemMaster.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItemMaster.SelectOptions.SelectionChangeEventEnabled = false;
            this.selectRangeControllerItemMaster.SelectRangeIfDialogCancelled = true;
            this.selectRangeControllerItemMaster.SelectRangeOnFocus = true;
            this.selectRangeControllerItemMaster.ShowButtonsOnlyFocused = false;
            this.selectRangeControllerItemMaster.ShowExpandRangeButton = true;
            this.selectRangeControllerItemMaster.ShowSelectRangeButton = true;
            this.selectRangeControllerItemMaster.ValidateOnTextChanged = true;
            this.selectRangeControllerItemMaster.ValidateOptions.AllowDates = false;
            this.selectRangeControllerItemMaster.ValidateOptions.AllowedFunctions = new string[0];
            this.selectRangeControllerItemMaster.ValidateOptions.AllowFunctions = false;
            this.selectRangeControllerItemMaster.ValidateOptions.AllowIntegers = false;
            this.selectRangeControllerItemMaster.ValidateOptions.Enabled = true;
            this.selectRangeControllerItemMaster.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.selectRangeControllerItemMaster.ValidateOptions.MaxIntegerValue = int.MaxValue;
            this.selectRangeControllerItemMaster.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // selectRangeControllerItemLookup
            // 
            this.selectRangeControllerItemLookup.AddressOptions.Absolute = false;
            this.selectRangeControllerItemLookup.AddressOptions.External = false;
            this.selectRangeControllerItemLookup.AddressOptions.ShowBookName = true;
            this.selectRangeControllerItemLookup.ExternalAddressOptions.Absolute = false;
            this.selectRangeControllerItemLookup.ExternalAddressOptions.External = false;
            this.selectRangeControllerItemLookup.ExternalAddressOptions.ShowBookName = true;
            this.selectRangeControllerItemLookup.ExternalSheetAddressOptions.Absolute = false;
            this.selectRangeControllerItemLookup.ExternalSheetAddressOptions.External = false;
            this.selectRangeControllerItemLookup.ExternalSheetAddressOptions.ShowBookName = false;
            this.selectRangeControllerItemLookup.IsInitial = false;
            this.selectRangeControllerItemLookup.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItemLookup.SelectOptions.AutoDetectHeader = true;
            this.selectRangeControllerItemLookup.SelectOptions.AutoExpand = true;
            this.selectRangeControllerItemLookup.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItemLookup.SelectOptions.CropAfterSelect = true;
            this.selectRangeControllerItemLookup.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItemLookup.SelectOptions.CropUsedDataRange = false;
            this.selectRangeControllerItemLookup.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItemLookup.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItemLookup.SelectOptions.OneCell = false;
            this.selectRangeControllerItemLookup.SelectOptions.OneColumn = false;
            this.selectRangeControllerItemLookup.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItemLookup.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItemLookup.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItemLookup.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItemLookup.SelectOptions.SelectionChangeEventEnabled = true;
            this.selectRangeControllerItemLookup.SelectRangeIfDialogCancelled = true;
            this.selectRangeControllerItemLookup.SelectRangeOnFocus = true;
            this.selectRangeControllerItemLookup.ShowButtonsOnlyFocused = false;
            this.selectRangeControllerItemLookup.ShowExpandRangeButton = true;
            this.selectRangeControllerItemLookup.ShowSelectRangeButton = true;
            this.selectRangeControllerItemLookup.ValidateOnTextChanged = true;
            this.selectRangeControllerItemLookup.ValidateOptions.AllowDates = false;
            this.selectRangeControllerItemLookup.ValidateOptions.AllowedFunctions = new string[0];
            this.selectRangeControllerItemLookup.ValidateOptions.AllowFunctions = false;
            this.selectRangeControllerItemLookup.ValidateOptions.AllowIntegers = false;
            this.selectRangeControllerItemLookup.ValidateOptions.Enabled = true;
            this.selectRangeControllerItemLookup.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.selectRangeControllerItemLookup.ValidateOptions.MaxIntegerValue = int.MaxValue;
            this.selectRangeControllerItemLookup.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // selectRangeControllerItemAction
            // 
            this.selectRangeControllerItemAction.AddressOptions.Absolute = false;
            this.selectRangeControllerItemAction.AddressOptions.External = false;
            this.selectRangeControllerItemAction.AddressOptions.ShowBookName = true;
            this.selectRangeControllerItemAction.ExternalAddressOptions.Absolute = false;
            this.selectRangeControllerItemAction.ExternalAddressOptions.External = true;
            this.selectRangeControllerItemAction.ExternalAddressOptions.ShowBookName = true;
            this.selectRangeControllerItemAction.ExternalSheetAddressOptions.Absolute = false;
            this.selectRangeControllerItemAction.ExternalSheetAddressOptions.External = true;
            this.selectRangeControllerItemAction.ExternalSheetAddressOptions.ShowBookName = false;
            this.selectRangeControllerItemAction.IsInitial = false;
            this.selectRangeControllerItemAction.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItemAction.SelectOptions.AutoDetectHeader = false;
            this.selectRangeControllerItemAction.SelectOptions.AutoExpand = false;
            this.selectRangeControllerItemAction.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItemAction.SelectOptions.CropAfterSelect = false;
            this.selectRangeControllerItemAction.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItemAction.SelectOptions.CropUsedDataRange = true;
            this.selectRangeControllerItemAction.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItemAction.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItemAction.SelectOptions.OneCell = false;
            this.selectRangeControllerItemAction.SelectOptions.OneColumn = false;
            this.selectRangeControllerItemAction.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItemAction.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItemAction.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItemAction.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItemAction.SelectOptions.SelectionChangeEventEnabled = false;
            this.selectRangeControllerItemAction.SelectRangeIfDialogCancelled = true;
            this.selectRangeControllerItemAction.SelectRangeOnFocus = true;
            this.selectRangeControllerItemAction.ShowButtonsOnlyFocused = false;
            this.selectRangeControllerItemAction.ShowExpandRangeButton = false;
            this.selectRangeControllerItemAction.ShowSelectRangeButton = true;
            this.selectRangeControllerItemAction.ValidateOnTextChanged = true;
            this.selectRangeControllerItemAction.ValidateOptions.AllowDates = false;
            this.selectRangeControllerItemAction.ValidateOptions.AllowedFunctions = new string[0];
            this.selectRangeControllerItemAction.ValidateOptions.AllowFunctions = false;
            this.selectRangeControllerItemAction.ValidateOptions.AllowIntegers = false;
            this.selectRangeControllerItemAction.ValidateOptions.Enabled = true;
            this.selectRangeControllerItemAction.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.selectRangeControllerItemAction.ValidateOptions.MaxIntegerValue = int.MaxValue;
            this.selectRangeControllerItemAction.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // DrwWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(620, 514);
            this.Controls.Add(this.panelTabs);
            this.Controls.Add(this.panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(620, 514);
            this.Name = "DrwWizard";
            this.ShowInTaskbar = true;
            this.Text = "Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.on_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.on_FormClosed);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.on_KeyDown);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);

        }
        /* == End of creating designer controls region == */

        protected override void Dispose(bool disposing)
        {
            // The dispatcher is disposed on both dispose paths, not only when disposing is true.
            if (AsyncDispatcher != null)
                this.AsyncDispatcher.Dispose();

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Column names found in both tables for the CTT key-columns page, with each name mapped to
        /// the matching lookup column.
        /// </summary>
        internal class SameNameColumns
        {
            /// <summary>
            /// Keys are master column names, compared ignoring case; values are the matching lookup
            /// columns.
            /// </summary>
            public readonly Dictionary<string, ColumnData> Columns;

            public bool IsEmpty
            {
                get { return this.Columns.Count == 0; }
            }

            public SameNameColumns()
            {
                this.Columns = new Dictionary<string, ColumnData>(StringComparer.OrdinalIgnoreCase);
            }

            /// <summary>
            /// Compares ignoring case, so NameExists("name") is true when "Name" was stored.
            /// </summary>
            public bool NameExists(string columnName)
            {
                return this.Columns.ContainsKey(columnName);
            }

            /// <summary>
            /// Rebuilds the set from the master columns. Lookup names are matched with a
            /// case-sensitive ==, and the last equal lookup column wins. Master names that repeat
            /// ignoring case keep the first match. Example: master "ID","Name" and lookup
            /// "Name","Date" give {"Name"}.
            /// </summary>
            public void UpdateNames(List<ColumnData> masterColumns, List<ColumnData> lookupColumNames)
            {
                this.Columns.Clear();
                foreach (var masterColumn in masterColumns)
                {
                    var currentName = masterColumn.Name;

                    ColumnData currentColumn = null;
                    foreach (var lookupColumn in lookupColumNames)
                    {
                        if (lookupColumn.Name == currentName)
                            currentColumn = lookupColumn;
                    }

                    if (currentColumn != null && !this.Columns.ContainsKey(currentName))
                        this.Columns.Add(currentName, currentColumn);
                }

                // The second pass tags master columns whose name is found ignoring case. For
                // example, with master "Name" and "name" and lookup "Name", only "Name" is stored,
                // yet both master columns get the HasSameColumn tag.
                for (var i = 0; i < masterColumns.Count; ++i)
                {
                    var currentSourceName = masterColumns[i];
                    ColumnData currentKeyColumn = null;
                    this.Columns.TryGetValue(currentSourceName.Name, out currentKeyColumn);
                    if (currentKeyColumn != null)
                        currentSourceName.Tag = "HasSameColumn";
                }
            }
         }
    }
}
