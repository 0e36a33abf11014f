using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValriVia.XL;
using ValriVia.XLDupRemover;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace XLDupRemover.Tests
{
    /// <summary>
    /// The add-in from its start: the ribbon and its enabling, the licence gate and reminders with
    /// the licence stand-in (it always refuses), and the launch conditions that a ribbon click asks for.
    /// </summary>
    public class LicenceAndLaunchTests
    {
        private const string Caption = "Duplicate Remover";

        /// <summary>
        /// Runs the action while a timer on the same thread reads each dialogue it opens (its type and
        /// texts) and closes it, as a user would; the progress window is left to the engine.
        /// </summary>
        internal static List<string> Answering(Action action)
        {
            List<string> shown = new List<string>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is ProgressForm)).ToList())
                    {
                        shown.Add(form.GetType().Name + ": " + Texts(form));
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        private static string Texts(Control control)
        {
            return string.Join(" ", new[] { control.Text }.Concat(control.Controls.Cast<Control>().Select(Texts)));
        }

        /// <summary>
        /// Excel with one saved workbook, under user control and not editing a cell.
        /// </summary>
        private static Excel.Workbook OpenSavedWorkbook()
        {
            Excel.ApplicationClass app = new Excel.ApplicationClass { UserControl = true };
            adxExcelUtils.Initialize(app, null);
            Excel.Workbook book = app.Workbooks.Add();
            book.SaveAs(Path.Combine(Path.GetTempPath(), "LicenceAndLaunchTests.xlsx"));
            return book;
        }

        private static readonly string[] buttons =
        {
            "TabIxnenex_GroupDedupe._DuplicateRemover", "TabIxnenex_GroupDedupe_DedupeTable", "TabIxnenex_GroupDedupe_CompareTwoTables"
        };

        /// <summary>
        /// Starts the add-in module in Excel as the host does, runs the action and shuts it down.
        /// </summary>
        private static void Started(Excel.ApplicationClass app, Action<AddinModule> action)
        {
            AddinModule module = new AddinModule();
            try
            {
                module.Startup(app);
                action(module);
            }
            finally
            {
                module.Shutdown();
                // The module's manager keeps the reminders' display state; the other tests run without it.
                DisplayModeParameters.Instance = null;
            }
        }

        /// <summary>
        /// Installing writes the key from which Excel loads the add-in at startup; uninstalling removes it.
        /// </summary>
        [Fact]
        public void RegisterAndUnregister_AddAndRemoveTheExcelAddinKey()
        {
            const string key = @"Software\Microsoft\Office\Excel\Addins\XLDupRemover.NET.AddinModule";
            try
            {
                AddinModule.AddinRegister(typeof(AddinModule));
                using (Microsoft.Win32.RegistryKey addin = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key))
                    Assert.Equal(3, addin.GetValue("LoadBehavior"));

                AddinModule.AddinUnregister(typeof(AddinModule));
                Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key));
            }
            finally
            {
                // Registering creates the module to read its name; the other tests run without its state.
                ValriVia.Common.EnableButtonsManager.FinalizeManager();
                DisplayModeParameters.Instance = null;
            }
        }

        [Fact]
        public void Ribbon_ButtonsAreEnabledWhileAWorkbookIsOpen()
        {
            Excel.ApplicationClass app = new Excel.ApplicationClass { UserControl = true };
            Started(app, module =>
            {
                Assert.Equal(buttons, module.FindRibbonControl("TabIxnenex_GroupDedupe").Controls.Cast<ObroVik.MSO.ADXRibbonItem>().Select(button => button.Id));
                Assert.All(buttons, id => Assert.False(module.FindRibbonControl(id).Enabled));

                Answering(() => app.Workbooks.Add());
                Assert.All(buttons, id => Assert.True(module.FindRibbonControl(id).Enabled));
            });
        }

        [Fact]
        public void FirstWorkbookActivation_ShowsTheLicenceDialogueOnce()
        {
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "LastShownLostTrial", 0);
            Excel.Workbook book = OpenSavedWorkbook();
            List<string> shown = null;
            Started((Excel.ApplicationClass)book.Application, module => shown = Answering(() =>
            {
                ((Excel.ApplicationClass)book.Application).RaiseWorkbookActivate(book);
                book.Application.Workbooks.Add();
            }));

            Assert.Single(shown);
            Assert.StartsWith("trialForm", shown[0]);
            Assert.Contains("trial period is over", shown[0]);
        }

        /// <summary>
        /// A click on each button passes the launch conditions and stops at the licence gate: the
        /// user is told why, and no wizard is created.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void LicenceGate_StopsEachButtonAndTellsWhy(int button)
        {
            Excel.Workbook book = OpenSavedWorkbook();
            bool clicked = false;
            List<string> shown = null;
            Started((Excel.ApplicationClass)book.Application, module => shown = Answering(() => clicked = module.ClickRibbonControl(buttons[button])));

            Assert.True(clicked);
            Assert.Single(shown);
            Assert.StartsWith("trialForm", shown[0]);
            Assert.Contains("not registered, and its trial period is over", shown[0]);
        }

        [Fact]
        public void Reminders_ShowTheirDialogueOnceADay()
        {
            OpenSavedWorkbook();
            string key = adxRegSettings.GetOptionsRegistryKey("LicenceAndLaunchTests", Guid.NewGuid().ToString());
            DisplayModeParameters parameters = new DisplayModeParameters(key);
            AdxThreadInfoCheck check = new AdxThreadInfoCheck(true);

            List<string> shown = Answering(() =>
            {
                check.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Standard, parameters, true);
                check.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Standard, parameters, true);
            });

            Assert.StartsWith("aboutForm", Assert.Single(shown));
            Assert.Contains("trial period is over", shown[0]);
        }

        /// <summary>
        /// As runWizard asks: Excel under user control, then the workbook's state.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("editing a cell")]
        [InlineData("password")]
        [InlineData("never saved")]
        [InlineData("unsaved changes")]
        [InlineData("automation")]
        public void LaunchConditions_BlockTheStartInTheirCase(string state)
        {
            Excel.Workbook book = OpenSavedWorkbook();
            Excel.ApplicationClass app = (Excel.ApplicationClass)book.Application;
            switch (state)
            {
                case "editing a cell": app.Ready = false; break;
                case "password": ((Excel.WorkbookClass)book).HasPassword = true; break;
                case "never saved": book = app.Workbooks.Add(); break;
                case "unsaved changes": ((Excel.Range)((Excel.Worksheet)book.Worksheets[1]).Cells[1, 1]).Value2 = 1; break;
                case "automation": app.UserControl = false; break;
            }

            bool allowed = true;
            List<string> shown = Answering(() =>
                allowed = LaunchConditions.IsUserControlWhenRibbonClick(Caption)
                    && LaunchConditions.Check(null, Caption, LaunchConditions.lcKind.lckEditMode, LaunchConditions.lcKind.lckPassword,
                        LaunchConditions.lcKind.lckWorkbookNotSaved, LaunchConditions.lcKind.lckWorksheetNotSaved) != LaunchConditions.CheckResult.NotAllowed);

            Assert.Equal(state == null, allowed);
            Assert.Equal(state == null ? 0 : 1, shown.Count);
        }

        /// <summary>
        /// Where the engine and the wizard check a range: a valid block passes silently; the
        /// merged-cell kinds leave the words to their callers; a multi-area selection is refused
        /// with the framework's own warning.
        /// </summary>
        [Fact]
        public void RangeConditions_TellOnlyWhereTheCallerDoesNot()
        {
            Excel.Workbook book = OpenSavedWorkbook();
            Excel.Worksheet sheet = (Excel.Worksheet)book.Worksheets[1];
            Excel.Range block = sheet.get_Range("A1", "B4");
            sheet.get_Range("A2", "B2").MergeCells = true;
            Excel.Range twoAreas = sheet.Application.Union(sheet.get_Range("D1", "D4"), sheet.get_Range("F1", "F4"));
            LaunchConditions.CheckResult valid = 0, merged = 0, mergedSilent = 0, areas = 0;

            List<string> shown = Answering(() =>
            {
                valid = LaunchConditions.Check(null, Caption, new[] { LaunchConditions.lcKind.CheckFirstRangeIsValid, LaunchConditions.lcKind.CheckSourceRangesDontIntersected }, block);
                merged = LaunchConditions.Check(null, Caption, new[] { LaunchConditions.lcKind.CheckSourceHasNoMergedCells }, block, LaunchConditions.MessageType.Always);
                mergedSilent = LaunchConditions.Check(null, Caption, new[] { LaunchConditions.lcKind.CheckSourceHasNoMergedCells }, block, default(LaunchConditions.MessageType));
                areas = LaunchConditions.Check(null, Caption, new[] { LaunchConditions.lcKind.lcIsEmptySelectionAbortException, LaunchConditions.lcKind.lcIsValidSelection }, twoAreas);
            });

            Assert.Equal(LaunchConditions.CheckResult.OK, valid);
            Assert.Equal(LaunchConditions.CheckResult.Cancel, merged);
            Assert.Equal(LaunchConditions.CheckResult.lcNotOk, mergedSilent);
            Assert.Equal(LaunchConditions.CheckResult.Cancel, areas);
            Assert.Single(shown);
            Assert.Contains(ValriVia.Templates.Localization.messages.WarningSelectValidRange, shown[0]);
        }
    }
}
