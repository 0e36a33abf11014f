using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ValriVia.AdxControls;
using ValriVia.Controllers;
using ValriVia.XL;
using ValriVia.XLDupRemover;
using ValriVia.XLDupRemover.Actions;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace XLDupRemover.Tests
{
    /// <summary>
    /// The search engine behind the licence gate: a workbook built in the Excel stand-in, the
    /// ranges, key columns and options set as the wizard's tabs set them, ActionProcess run, and
    /// the cells, the selection and the messages read back.
    /// </summary>
    public class ActionProcessTests
    {
        internal static readonly object[][] people =
        {
            new object[] { "Name", "City", "Qty" },
            new object[] { "Anna", "Oslo", 1.0 },
            new object[] { "Bob", "Rome", 2.0 },
            new object[] { " anna ", "OSLO", 3.0 },
            new object[] { "Carl", "Oslo", 4.0 },
            new object[] { "Bob", "Rome", 5.0 },
            new object[] { "Bob", "Paris", 6.0 }
        };

        private readonly Excel.ApplicationClass app = new Excel.ApplicationClass { UserControl = true };
        private readonly Excel.Workbook book;
        private readonly Excel.Worksheet sheet;
        private readonly AppOptions options = new AppOptions();
        private readonly ActionProcess process;
        private List<string> shown;

        public ActionProcessTests()
        {
            adxExcelUtils.Initialize(app, null);
            book = app.Workbooks.Add();
            sheet = (Excel.Worksheet)book.Worksheets[1];
            options.BackupChecked = false;
            options.IgnoreEmptyValues = false;
            options.CopyHeader = true;
            process = new ActionProcess(options);
        }

        internal static Excel.Range Fill(Excel.Worksheet worksheet, string topLeft, object[][] rows)
        {
            object[,] values = new object[rows.Length, rows[0].Length];
            for (int row = 0; row < rows.Length; row++)
                for (int column = 0; column < rows[0].Length; column++)
                    values[row, column] = rows[row][column];
            Excel.Range range = worksheet.get_Range(topLeft).get_Resize(rows.Length, rows[0].Length);
            range.Value2 = values;
            return range;
        }

        /// <summary>
        /// The range tab: the table is selected in the sheet and the range box takes the selection;
        /// the header box is ticked when the table has a header.
        /// </summary>
        private static SelectRangeControllerItem Table(Excel.Range range, bool hasHeader)
        {
            CheckBoxHeaderRows header = new CheckBoxHeaderRows();
            SelectRangeControllerItem item = new SelectRangeControllerItem { HeaderEditor = header };
            range.Worksheet.Activate();
            range.Select();
            item.Reset(null);
            header.Checked = hasHeader;
            return item;
        }

        /// <summary>
        /// The key columns tab: the ticked columns (1-based), in table order.
        /// </summary>
        private static void KeyColumns(xlRange source, params int[] columns)
        {
            source.RangeColumns = source.Item.GetColumnsData();
            source.KeyColumns = source.RangeColumns.Where(column => columns.Contains(column.Index)).ToList<ColumnData>();
        }

        private void SingleTable(FindDataTypeSSR type, ProcessAction action, object[][] rows = null, bool hasHeader = true, params int[] keys)
        {
            options.SearchSingleRange = true;
            options.FindDataTypeSSR = type;
            options.ProcessAction = action;
            process.SourceSSR.Item = Table(Fill(sheet, "A1", rows ?? people), hasHeader);
            KeyColumns(process.SourceSSR, keys.Length > 0 ? keys : new[] { 1, 2 });
            Run();
        }

        private void Run()
        {
            shown = LicenceAndLaunchTests.Answering(process.Run);
        }

        /// <summary>
        /// The rows of the first sheet that the select action selected, null when none was found.
        /// </summary>
        private string Found()
        {
            string selection = ((Excel.Range)app.Selection).get_Address(false, false, Excel.XlReferenceStyle.xlA1, true);
            return process.ActionResult.ResultRowsCount == 0 ? null : selection.Replace("[Book1]Sheet1!", "");
        }

        internal static string[] Rows(Excel.Worksheet worksheet, string address)
        {
            object[,] values = (object[,])worksheet.get_Range(address).Value2;
            return Enumerable.Range(1, values.GetLength(0))
                .Select(row => string.Join("|", Enumerable.Range(1, values.GetLength(1)).Select(column => Convert.ToString(values[row, column]))))
                .ToArray();
        }

        [Theory]
        [InlineData((int)FindDataTypeSSR.fdsDuplicates, "A4:C4,A6:C6", 2)]
        [InlineData((int)FindDataTypeSSR.fdsDuplicatesAnd1stOne, "A2:C4,A6:C6", 4)]
        [InlineData((int)FindDataTypeSSR.fdsUniques, "A5:C5,A7:C7", 2)]
        [InlineData((int)FindDataTypeSSR.fdsUniquesAnd1stOne, "A2:C3,A5:C5,A7:C7", 4)]
        public void SingleTable_SelectsTheRowsOfEachFindType(int type, string rows, int count)
        {
            SingleTable((FindDataTypeSSR)type, ProcessAction.daSelect);

            Assert.Equal(rows, Found());
            Assert.Contains(process.GetFinalMessage(), Assert.Single(shown));
            Assert.Equal(count, process.ActionResult.ResultRowsCount);
        }

        [Theory]
        [InlineData((int)FindDataTypeCTR.fdCTRDuplicates, false, "A2:C2,A6:C6")]
        [InlineData((int)FindDataTypeCTR.fdCTRUniques, false, "A3:C5")]
        [InlineData((int)FindDataTypeCTR.fdCTRDuplicates, true, "A2:C2,A6:C6")]
        public void CompareTables_SelectsTheRowsOfTable1FoundInTable2OrNot(int type, bool otherWorkbook, string rows)
        {
            Excel.Range table1 = Fill(sheet, "A1", people.Where((row, i) => i != 3).ToArray());
            Excel.Worksheet sheet2 = otherWorkbook
                ? (Excel.Worksheet)app.Workbooks.Add().Worksheets[1]
                : (Excel.Worksheet)book.Worksheets.Add(Type.Missing, sheet);
            Excel.Range table2 = Fill(sheet2, "B2", new[]
            {
                new object[] { "Who", "Town" }, new object[] { "ANNA ", "oslo" }, new object[] { "Bob", "Oslo" }, new object[] { "Bob", "Paris" }
            });
            options.SearchSingleRange = false;
            options.FindDataTypeCTR = (FindDataTypeCTR)type;
            options.ProcessAction = ProcessAction.daSelect;
            process.FirstSourceCTR.Item = Table(table1, true);
            process.SecondSourceCTR.Item = Table(table2, true);
            KeyColumns(process.FirstSourceCTR, 1, 2);
            KeyColumns(process.SecondSourceCTR, 1, 2);
            Run();

            Assert.Equal(rows, Found());
            Assert.Equal(new[] { "Who|Town", "ANNA |oslo", "Bob|Oslo", "Bob|Paris" }, Rows(sheet2, "B2:C5"));
            Assert.Contains(process.GetFinalMessage(), Assert.Single(shown));
        }

        [Fact]
        public void CompoundKey_RowsMatchOnlyWhenEveryKeyColumnMatches()
        {
            SingleTable(FindDataTypeSSR.fdsDuplicates, ProcessAction.daSelect, null, true, 2, 3);

            Assert.Null(Found());
        }

        [Fact]
        public void HeaderRow_WhenUntickedIsSearchedAsData()
        {
            SingleTable(FindDataTypeSSR.fdsDuplicatesAnd1stOne, ProcessAction.daSelect,
                people.Take(6).Concat(new[] { new object[] { "name", "CITY", 6.0 } }).ToArray(), false);

            Assert.Equal("A1:C4,A6:C7", Found());
        }

        [Theory]
        [InlineData(true, "A5:B5")]
        [InlineData(false, "A3:B3,A5:B5")]
        public void SkipEmptyCells_RowsWithEmptyKeysAreNeverFound(bool skipEmpty, string rows)
        {
            options.IgnoreEmptyValues = skipEmpty;
            SingleTable(FindDataTypeSSR.fdsDuplicates, ProcessAction.daSelect, new[]
            {
                new object[] { "Name", "City" }, new object[] { null, "Rome" }, new object[] { null, "Oslo" },
                new object[] { "Bob", "Oslo" }, new object[] { "Bob", "Paris" }
            }, true, 1);

            Assert.Equal(rows, Found());
        }

        [Fact]
        public void SkipEmptyCells_OneKeyLeftIsNoDuplicate()
        {
            options.IgnoreEmptyValues = true;
            SingleTable(FindDataTypeSSR.fdsDuplicates, ProcessAction.daSelect, new[]
            {
                new object[] { "Name", "City" }, new object[] { null, "Rome" }, new object[] { null, "Oslo" }, new object[] { "Bob", "Oslo" }
            }, true, 1);

            Assert.Null(Found());
            Assert.Contains(process.GetFinalMessage(), Assert.Single(shown));
        }

        private static readonly string[] peopleLeft = { "Name|City|Qty", "Anna|Oslo|1", "Bob|Rome|2", "Carl|Oslo|4", "Bob|Paris|6" };
        private static readonly string[] duplicates = { "Name|City|Qty", " anna |OSLO|3", "Bob|Rome|5" };

        [Fact]
        public void Colour_FillsTheFoundRowsOfTheTable()
        {
            options.Color = Color.Red;
            SingleTable(FindDataTypeSSR.fdsDuplicates, ProcessAction.daColor);

            Func<int, int, bool> red = (row, column) =>
                Convert.ToInt32(((Excel.Range)sheet.Cells[row, column]).Interior.Color) == ColorTranslator.ToOle(Color.Red);
            Assert.Equal(new[] { false, false, false, true, false, true, false, false }, Enumerable.Range(1, 8).Select(row => red(row, 3)).ToArray());
            Assert.False(red(4, 4));
        }

        [Theory]
        [InlineData((int)CopyOption.coNewWorksheet, "[Book1]Sheet2!A1:C3")]
        [InlineData((int)CopyOption.coNewWorkbook, "[Book2]Sheet1!A1:C3")]
        [InlineData((int)CopyOption.coExistingWorksheet, "[Book1]Target!B3:D5")]
        public void Copy_PutsHeaderAndFoundRowsAtTheDestinationAndKeepsTheTable(int copyOption, string destination)
        {
            options.CopyOption = (CopyOption)copyOption;
            if (options.CopyOption == CopyOption.coExistingWorksheet)
            {
                Excel.Worksheet target = (Excel.Worksheet)book.Worksheets.Add(Type.Missing, sheet);
                target.Name = "Target";
                process.CopyDestRangeItem = Table(target.get_Range("B3"), false);
            }
            SingleTable(FindDataTypeSSR.fdsDuplicates, ProcessAction.daCopy);

            Assert.Equal(people.Select(row => string.Join("|", row)), Rows(sheet, "A1:C7"));
            string[] parts = destination.Substring(1).Split(']', '!');
            Excel.Worksheet copy = (Excel.Worksheet)app.Workbooks[parts[0]].Worksheets[parts[1]];
            Assert.Equal(duplicates, Rows(copy, parts[2]));
        }

        [Fact]
        public void Move_CopiesTheFoundRowsAndClearsThemFromTheTable()
        {
            options.CopyOption = CopyOption.coNewWorksheet;
            SingleTable(FindDataTypeSSR.fdsDuplicates, ProcessAction.daMove);

            Assert.Equal(duplicates, Rows((Excel.Worksheet)book.Worksheets["Sheet2"], "A1:C3"));
            Assert.Equal(peopleLeft.Concat(new[] { "||", "||" }), Rows(sheet, "A1:C7"));
        }

        [Fact]
        public void Delete_ClearsTheFoundRowsAndPacksTheRestInOrder()
        {
            SingleTable(FindDataTypeSSR.fdsDuplicates, ProcessAction.daDelete);

            Assert.Equal(peopleLeft.Concat(new[] { "||", "||" }), Rows(sheet, "A1:C7"));
        }

        [Fact]
        public void Delete_InAnExcelTableKeepsEachRowWhole()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (ClosedXML.Excel.XLWorkbook file = new ClosedXML.Excel.XLWorkbook())
            {
                ClosedXML.Excel.IXLWorksheet data = file.AddWorksheet("Sheet1");
                for (int row = 0; row < people.Length; row++)
                    for (int column = 0; column < 3; column++)
                        data.Cell(row + 1, column + 1).Value = ClosedXML.Excel.XLCellValue.FromObject(people[row][column]);
                data.Range("A1:C7").CreateTable();
                file.SaveAs(path);
            }
            Excel.Worksheet table = (Excel.Worksheet)app.Workbooks.Open(path).Worksheets[1];
            options.SearchSingleRange = true;
            options.FindDataTypeSSR = FindDataTypeSSR.fdsDuplicates;
            options.ProcessAction = ProcessAction.daDelete;
            process.SourceSSR.Item = Table(table.get_Range("A1:C7"), true);
            KeyColumns(process.SourceSSR, 1, 2);
            Run();
            System.IO.File.Delete(path);

            Assert.Equal(peopleLeft, Rows(table, "A1:C5"));
        }

        [Fact]
        public void StatusColumn_MarksTheFoundRowsInANewColumnRightOfTheTable()
        {
            SingleTable(FindDataTypeSSR.fdsDuplicates, ProcessAction.daAddStatusColumn);

            string marker = Consts.StatusColumnMarkersSSR[FindDataTypeSSR.fdsDuplicates];
            Assert.Equal(new object[] { ValriVia.XLDupRemover.Localization.messages.StatusColumnHeaderTitle, null, null, marker, null, marker, null },
                Enumerable.Range(1, 7).Select(row => ((Excel.Range)sheet.Cells[row, 4]).Value2).ToArray());
        }

        [Fact]
        public void CompareTables_MergedCellsInTable1StopTheRun()
        {
            Excel.Worksheet sheet2 = (Excel.Worksheet)book.Worksheets.Add(Type.Missing, sheet);
            options.SearchSingleRange = false;
            options.FindDataTypeCTR = FindDataTypeCTR.fdCTRDuplicates;
            options.ProcessAction = ProcessAction.daDelete;
            process.FirstSourceCTR.Item = Table(Fill(sheet, "A1", people), true);
            process.SecondSourceCTR.Item = Table(Fill(sheet2, "A1", people), true);
            KeyColumns(process.FirstSourceCTR, 1, 2);
            KeyColumns(process.SecondSourceCTR, 1, 2);
            sheet.get_Range("A6", "A7").MergeCells = true;
            Run();

            Assert.Contains(string.Format(ValriVia.XLDupRemover.Localization.messages.msgWarningTable1ContainsMergedCells, AddinManager.CaptionProductNameShort), Assert.Single(shown));
            Assert.Equal(people.Select(row => string.Join("|", row.Skip(1))), Rows(sheet, "B1:C7"));
        }

        [Theory]
        [InlineData(true, (int)ProcessAction.daMove)]
        [InlineData(true, (int)ProcessAction.daDelete)]
        [InlineData(false, (int)ProcessAction.daMove)]
        [InlineData(false, (int)ProcessAction.daDelete)]
        public void Uniques_AreNeitherMovedNorDeleted(bool singleTable, int action)
        {
            string warning = action == (int)ProcessAction.daMove
                ? ValriVia.XLDupRemover.Localization.messages.msgErrorMoveUniques
                : ValriVia.XLDupRemover.Localization.messages.msgErrorDeleteUniques;
            options.CopyOption = CopyOption.coNewWorksheet;
            if (singleTable)
                SingleTable(FindDataTypeSSR.fdsUniques, (ProcessAction)action);
            else
            {
                Excel.Worksheet sheet2 = (Excel.Worksheet)book.Worksheets.Add(Type.Missing, sheet);
                options.SearchSingleRange = false;
                options.FindDataTypeCTR = FindDataTypeCTR.fdCTRUniques;
                options.ProcessAction = (ProcessAction)action;
                process.FirstSourceCTR.Item = Table(Fill(sheet, "A1", people), true);
                process.SecondSourceCTR.Item = Table(Fill(sheet2, "A1", people.Take(3).ToArray()), true);
                KeyColumns(process.FirstSourceCTR, 1, 2);
                KeyColumns(process.SecondSourceCTR, 1, 2);
                Run();
            }

            Assert.Contains(warning, Assert.Single(shown));
            Assert.Equal(people.Select(row => string.Join("|", row)), Rows(sheet, "A1:C7"));
            Assert.Equal(singleTable ? 1 : 2, book.Worksheets.Count);
        }
    }
}
