/*
 * Runs DrwWizard on a live Excel instance for each job type. The wizard is constructed and shown,
 * and its tabs are driven by setting private controls found through reflection and by calling its
 * private Next handler. Once it closes with OK, the test calls ActionProcess.Run itself and checks
 * the sheet, the selection or the status column. Each session runs inside
 * LicenceAndLaunchTests.Answering, whose returned list holds the messages shown. Pump follows each
 * step that changes tabs, so posted callbacks run and the range boxes read the current selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValriVia.AdxControls;
using ValriVia.XL;
using ValriVia.XLDupRemover;
using ValriVia.XLDupRemover.Classes;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace XLDupRemover.Tests
{
    /// <summary>
    /// Each job behind the licence gate: DrwWizard constructed directly, shown, driven through its
    /// tabs as a user drives them (its Next button stays disabled for the unlicensed copy, so the
    /// navigation handler is called as a click would), closed with OK; then the run that follows
    /// the licence re-check, on the options the tabs set.
    /// </summary>
    public class WizardTests : IDisposable
    {
        private readonly Excel.ApplicationClass app = new Excel.ApplicationClass { UserControl = true };
        private readonly Excel.Workbook book;
        private readonly Excel.Worksheet sheet;
        /// <summary>
        /// Set by Open and disposed with the test class; it stays null if a test never opens the
        /// wizard.
        /// </summary>
        private DrwWizard wizard;

        public WizardTests()
        {
            adxExcelUtils.Initialize(app, null);
            book = app.Workbooks.Add();
            sheet = (Excel.Worksheet)book.Worksheets[1];
            ActionProcessTests.Fill(sheet, "A1", ActionProcessTests.people);
            // A single data cell is selected, and the wizard widens it to the whole table A1:C7,
            // as the first test expects.
            sheet.get_Range("A2").Select();
        }

        public void Dispose()
        {
            if (wizard != null)
                wizard.Dispose();
        }

        private static T Field<T>(object owner, string name)
        {
            // Reads an instance field by name, public or not; a wrong name makes GetField return
            // null and the call throws, and a wrong type fails the cast.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Lets the posted callbacks run and the range boxes look at the sheet selection, then
        /// checks that the tab shown has its controls laid out inside it.
        /// </summary>
        private CustomTab Pump()
        {
            // Twenty passes of ten milliseconds each; the selection is checked late, after the
            // earlier passes have run the posted callbacks.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
                if (i == 15)
                    wizard.SelectionManager.CheckSelection();
            }
            CustomTab tab = wizard.ActiveTab;
            // Every visible control needs a size and must lie inside the tab's client area; the
            // control's name is the failure message.
            Assert.All(tab.Controls.Cast<Control>().Where(control => control.Visible), control =>
                Assert.True(control.Width > 0 && control.Height > 0 && tab.ClientRectangle.Contains(control.Bounds), control.Name));
            return tab;
        }

        private CustomTab Open(bool single, bool quick, xdrWizardType type)
        {
            // As the tests pass them, the duplicate remover sets the first flag, the quick form
            // the second, and comparing two tables neither.
            wizard = new DrwWizard(null, single, quick, type);
            wizard.Show();
            return Pump();
        }

        private CustomTab Next()
        {
            // A click would pass the wizard as sender and empty event args; after the last tab the
            // wizard closes and is disposed, so null is returned instead of pumping it.
            typeof(DrwWizard).GetMethod("onButtonNext_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard, new object[] { wizard, EventArgs.Empty });
            return wizard.IsDisposed ? null : Pump();
        }

        private void Tick(string radio)
        {
            Field<ValriVia.AdxControls.RadioButton>(wizard.ActiveTab, radio).Checked = true;
        }

        private string Selected()
        {
            // Relative A1 address of the selection; a selection of several areas comes back
            // comma-separated, as the expected strings show.
            return ((Excel.Range)app.Selection).get_Address(false, false, Excel.XlReferenceStyle.xlA1, false);
        }

        /// <summary>
        /// Range, find type (uniques and first occurrences), key columns (Qty left out), action: select.
        /// </summary>
        [Fact]
        public void DuplicateRemover_FindsTheTickedTypeThroughItsTabs()
        {
            List<string> shown = LicenceAndLaunchTests.Answering(() =>
            {
                Assert.IsType<SearchModeTab>(Open(true, false, xdrWizardType.DuplicateRemover));
                Assert.False(Field<ValriVia.AdxControls.Button>(wizard, "buttonNext").Enabled);
                // Starting from A2, the range box already holds the whole table.
                Assert.Equal("A1:C7", ((SearchModeTab)wizard.ActiveTab).textBoxRange.Text);
                Assert.IsType<SelectDuplicateModeDRTab>(Next());
                Tick("radioFindUniquesAnd1stOccurencesSSR");
                Assert.IsType<KeyColumnsDRTab>(Next());
                // Node 2 is the third column, so only the first two columns are keys.
                Field<Table>(wizard.ActiveTab, "table").Nodes[2].Checked = false;
                Assert.IsType<ActionsTab>(Next());
                Tick("radioActSelectDuplicates");
                Next();
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                wizard.ActionProcess.Run();
            });

            // Uniques and first occurrences are rows 2, 3, 5 and 7, and each selected area spans
            // the three table columns.
            Assert.Equal("A2:C3,A5:C5,A7:C7", Selected());
            // Assert.Contains takes the expected text first, so the run's final message must
            // appear inside the first message shown.
            Assert.Contains(wizard.ActionProcess.GetFinalMessage(), shown[0]);
        }

        /// <summary>
        /// Straight to the key columns with the find type set by the button; action: status column.
        /// </summary>
        [Theory]
        [InlineData((int)xdrWizardType.FastStepSearchForDuplicates, (int)FindDataTypeSSR.fdsDuplicates, "4,6")]
        [InlineData((int)xdrWizardType.FastStepDuplicatesAnd1stOccurences, (int)FindDataTypeSSR.fdsDuplicatesAnd1stOne, "2,3,4,6")]
        [InlineData((int)xdrWizardType.FastStepSearchForUniques, (int)FindDataTypeSSR.fdsUniques, "5,7")]
        [InlineData((int)xdrWizardType.FastStepUniquesAnd1stOccurences, (int)FindDataTypeSSR.fdsUniquesAnd1stOne, "2,3,5,7")]
        public void FastSteps_StartAtTheKeyColumnsWithTheirFindType(int type, int findType, string rows)
        {
            LicenceAndLaunchTests.Answering(() =>
            {
                // Fast steps open on the key-column tab with all three columns checked; the find
                // type comes from the wizard type.
                Assert.IsType<KeyColumnsDRTab>(Open(true, false, (xdrWizardType)type));
                Assert.Equal(3, Field<Table>(wizard.ActiveTab, "table").CheckedNodesCount);
                Field<Table>(wizard.ActiveTab, "table").Nodes[2].Checked = false;
                Assert.IsType<ActionsTab>(Next());
                Tick("radioActAddStatusColumn");
                Next();
                wizard.ActionProcess.Run();
            });

            string marker = Consts.StatusColumnMarkersSSR[(FindDataTypeSSR)findType];
            // Collects rows 2 to 7 whose column D cell holds the marker for the find type; column
            // D is the first column right of the table.
            Assert.Equal(rows, string.Join(",", Enumerable.Range(2, 6).Where(row => (string)((Excel.Range)sheet.Cells[row, 4]).Value2 == marker)));
        }

        /// <summary>
        /// Headers, skip empty cells, the columns (City left out) and the action (delete) on the one
        /// form; the rows after the first of each name are cleared, the rows with no name are kept.
        /// </summary>
        [Fact]
        public void QuickDedupe_DeletesTheDuplicatesOfTheTickedColumns()
        {
            // Column C is removed so the two-column table below fills A1:B7 with nothing to its
            // right.
            sheet.get_Range("C1:C7").EntireColumn.Delete();
            // Row 4's "anna" differs from "Anna" only in case, rows 3 and 5 have no name, and row
            // 7 repeats Bob.
            ActionProcessTests.Fill(sheet, "A1", new[]
            {
                new object[] { "Name", "City" }, new object[] { "Anna", "Oslo" }, new object[] { null, "Rome" }, new object[] { "anna", "Rome" },
                new object[] { null, "Paris" }, new object[] { "Bob", "Oslo" }, new object[] { "Bob", "Paris" }
            });
            List<string> shown = LicenceAndLaunchTests.Answering(() =>
            {
                QuickDuplicatesFormTab tab = Assert.IsType<QuickDuplicatesFormTab>(Open(false, true, xdrWizardType.QuickDedupeTable));
                Assert.True(tab.checkBoxDataRangeHasHeader.Checked);
                // Empty names are skipped, so the two nameless rows are neither matched with each
                // other nor deleted.
                Field<ValriVia.AdxControls.CheckBox>(tab, "checkBoxIgnoreEmptyValues").Checked = true;
                // Node 1 is City, which leaves Name as the only key column.
                Field<Table>(tab, "table").Nodes[1].Checked = false;
                Field<ValriVia.AdxControls.ComboBox>(tab, "comboBoxAction").SelectedIndex = 0;
                Next();
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                // The test reads the quick form's options and copies its action into ProcessAction
                // itself before calling Run.
                tab.ProcessOptions();
                wizard.Options.ProcessAction = wizard.Options.QuickRemove_ProcessAction;
                wizard.ActionProcess.Run();
            });

            // Row 4 (matched to Anna regardless of case) and row 7 (the second Bob) are gone, and
            // the rows below moved up, leaving the last two rows empty.
            Assert.Equal(new[] { "Name|City", "Anna|Oslo", "|Rome", "|Paris", "Bob|Oslo", "|", "|" }, ActionProcessTests.Rows(sheet, "A1:B7"));
            Assert.Contains(wizard.ActionProcess.GetFinalMessage(), shown[0]);
        }

        /// <summary>
        /// Table 1, table 2 picked in the sheet (another sheet or another workbook), duplicates or
        /// uniques, the same-named key columns matched, action: select.
        /// </summary>
        [Theory]
        [InlineData(false, "radioFindDuplicatesCTR", "A2:C2,A4:C4,A7:C7")]
        [InlineData(true, "radioFindUniquesCTR", "A3:C3,A5:C6")]
        public void CompareTwoTables_FindsTable1RowsInTable2OrNot(bool otherWorkbook, string findType, string rows)
        {
            // Table 2 goes on a new sheet after table 1, or on the first sheet of a new workbook.
            Excel.Worksheet sheet2 = otherWorkbook
                ? (Excel.Worksheet)app.Workbooks.Add().Worksheets[1]
                : (Excel.Worksheet)book.Worksheets.Add(Type.Missing, sheet);
            // Table 2 starts at B2 with its columns in the other order, City before Name.
            ActionProcessTests.Fill(sheet2, "B2", new[]
            {
                new object[] { "City", "Name" }, new object[] { "oslo", "ANNA " }, new object[] { "Oslo", "Bob" }, new object[] { "Paris", "Bob" }
            });
            ((Excel._Workbook)book).Activate();
            // The cast to _Workbook settles the clash between the Activate method and the Activate
            // event; table 1's book and sheet are made active again before the wizard opens.
            sheet.Activate();
            List<string> shown = LicenceAndLaunchTests.Answering(() =>
            {
                Assert.IsType<SearchModeTab>(Open(false, false, xdrWizardType.CompareTwoTables));
                Assert.IsType<SelectRangesCTTTab>(Next());
                sheet2.Activate();
                // Selecting one cell of table 2 while the ranges tab is shown lets Pump's
                // selection check widen it to B2:C5; Contains allows for a sheet or book prefix in
                // the text.
                sheet2.get_Range("C3").Select();
                Assert.Contains("B2:C5", Pump().Controls.OfType<ValriVia.AdxControls.TextBox>().Single().Text);
                Assert.IsType<SelectDuplicateModeCTTTab>(Next());
                Tick(findType);
                // Only two key columns are checked, the ones whose names both tables share.
                Assert.Equal(2, Field<Table>(Next(), "table").CheckedNodesCount);
                Assert.IsType<ActionsTab>(Next());
                Tick("radioActSelectDuplicates");
                Next();
                wizard.ActionProcess.Run();
            });

            // The two find types give complementary rows of table 1: 2, 4 and 7 against 3, 5 and
            // 6.
            Assert.Equal(rows, Selected());
            Assert.Contains(wizard.ActionProcess.GetFinalMessage(), shown[0]);
        }

        /// <summary>
        /// A harmless mistake is warned about where the job checks for it, and changes nothing.
        /// </summary>
        [Theory]
        [InlineData("no key column")]
        [InlineData("empty range")]
        [InlineData("empty table 2")]
        [InlineData("quick, no key column")]
        public void HarmlessMistakes_AreWarnedAndChangeNothing(string mistake)
        {
            // Default warning, which each case that expects another one replaces.
            string warning = ValriVia.XLDupRemover.Localization.messages.msgWarningNoKeyColumnsSelect;
            // An empty sheet for the table-2 case; with it the book has two sheets, and the last
            // assertion expects that count to stay.
            Excel.Worksheet empty = (Excel.Worksheet)book.Worksheets.Add(Type.Missing, sheet);
            sheet.Activate();
            List<string> shown = LicenceAndLaunchTests.Answering(() =>
            {
                switch (mistake)
                {
                    case "no key column":
                        Open(true, false, xdrWizardType.DuplicateRemover);
                        Next();
                        // Here Next() returns the key-column tab, whose Unselect All button leaves
                        // no key column.
                        Field<ValriVia.AdxControls.Button>(Next(), "buttonUnselectAll").PerformClick();
                        // With no key column, Next warns and stays on the same tab.
                        Assert.IsType<KeyColumnsDRTab>(Next());
                        break;
                    case "empty range":
                        warning = ValriVia.XLDupRemover.Localization.messages.msgWarningRangeContainsNOData;
                        // F10 lies outside the data, so the starting range holds nothing and Next
                        // stays on the first tab.
                        sheet.get_Range("F10").Select();
                        Open(true, false, xdrWizardType.DuplicateRemover);
                        Assert.IsType<SearchModeTab>(Next());
                        break;
                    case "empty table 2":
                        warning = ValriVia.XLDupRemover.Localization.messages.msgWarningRangeContainsNOData;
                        Open(false, false, xdrWizardType.CompareTwoTables);
                        Next();
                        // Table 2 is taken from the empty sheet, so Next stays on the ranges tab.
                        empty.get_Range("B2").Select();
                        Assert.IsType<SelectRangesCTTTab>(Next());
                        break;
                    default:
                        QuickDuplicatesFormTab tab = (QuickDuplicatesFormTab)Open(false, true, xdrWizardType.QuickDedupeTable);
                        Field<ValriVia.AdxControls.Button>(tab, "buttonUnselectAll").PerformClick();
                        Next();
                        // The quick form passes Next and raises the warning from ProcessOptions
                        // instead, so no message is shown and the expected warning is cleared.
                        Assert.Equal(warning, Assert.Throws<EAdxExcelAddinWarning>(() => tab.ProcessOptions()).Message);
                        warning = null;
                        break;
                }
            });

            // One shown message when a warning is expected, none for the quick case.
            Assert.Equal(warning == null ? 0 : 1, shown.Count);
            if (warning != null)
                Assert.Contains(warning, shown[0]);
            // Whatever the mistake, the people table is unchanged and no sheet was added.
            Assert.Equal(ActionProcessTests.people.Select(row => string.Join("|", row)), ActionProcessTests.Rows(sheet, "A1:C7"));
            Assert.Equal(2, book.Worksheets.Count);
        }
    }
}
