/*
 * Builds a live Excel workbook and one SelectRangeControllerItem tied to a text box and a header
 * check box, then checks how typed and selected addresses turn into ranges. The item joins the
 * controller before its editors are attached. Every address or header-row event the controller
 * raises is logged as a string, so tests can compare the exact sequence. Each test first changes
 * the sheet, the item's options or the selection, then reads the item's ranges, header state and
 * column data.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using ValriVia.AdxControls;
using ValriVia.AdxHelper;
using ValriVia.Controllers;
using ValriVia.XL;
using Xunit;

namespace XLDupRemover.Tests
{
    /// <summary>
    /// The range items the wizard's tabs rest on: a typed or selected address becomes the right
    /// range, Crop cuts it to the sheet's data, header rows are detected and followed, and the
    /// column data come from the header and the first data row.
    /// </summary>
    public class SelectRangeControllerTests : System.IDisposable
    {
        private readonly ApplicationClass app = new ApplicationClass();
        private readonly Worksheet sheet;
        private readonly FloatingForm form = new FloatingForm();
        private readonly SelectRangeController controller = new SelectRangeController();
        private readonly SelectRangeControllerItem item = new SelectRangeControllerItem();
        private readonly ValriVia.AdxControls.TextBox editor = new ValriVia.AdxControls.TextBox();
        private readonly CheckBoxHeaderRows header = new CheckBoxHeaderRows();
        /// <summary>
        /// Log of controller events, one string per event, written by the handlers set up in the
        /// constructor.
        /// </summary>
        private readonly List<string> events = new List<string>();

        public SelectRangeControllerTests()
        {
            Workbook book = app.Workbooks.Add();
            sheet = (Worksheet)book.Worksheets[1];
            // A header row and three data rows, where the last two are identical, so the table
            // ends at row 4.
            ActionProcessTests.Fill(sheet, "A1", new[] { new object[] { "ID", "Name", "Note" }, new object[] { 1.0, "Ann", "x" }, new object[] { 2.0, "Bob", "y" }, new object[] { 2.0, "Bob", "y" } });
            // The second sheet's name holds a space, so a typed address for it needs quotes.
            var other = (Worksheet)book.Worksheets.Add(After: sheet);
            other.Name = "My data";
            ActionProcessTests.Fill(other, "A1", new[] { new object[] { "a", "b" }, new object[] { "c", "d" } });
            // Adding a sheet activates it, so the first sheet is activated again and the
            // selections made in the tests fall on it.
            sheet.Activate();
            adxExcelUtils.Initialize(app, null);

            item.ValidateOnTextChanged = true;
            item.SelectOptions.AutoExpand = true;
            item.SelectOptions.CropAfterSelect = true;
            item.SelectOptions.AutoDetectHeader = true;
            controller.Items.Add(item);
            controller.ParentForm = form;
            form.Controls.Add(editor);
            item.RangeEditor = editor;
            item.HeaderEditor = header;
            // An empty item is logged as a dash; otherwise its full address, with book and sheet,
            // is logged.
            controller.ItemAddressChanged += (s, e) => events.Add("address " + (e.Item.IsEmptyRange() ? "-" : e.Item.SelectedRange.FullAddress));
            controller.ItemHeaderRowsCountChanged += (s, e) => events.Add("header " + e.Item.HasHeader);
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Gives a relative A1 address with no sheet or dollar signs, so assertions stay short; a
        /// null range gives null.
        /// </summary>
        private static string address(Range range)
        {
            return range == null ? null : range.get_Address(false, false, XlReferenceStyle.xlA1);
        }

        [Fact]
        public void TypedAddressBecomesTheRangeAsItIs()
        {
            editor.Text = "A2:C3";
            Assert.True(item.Valid);
            Assert.Equal("A2:C3", address(item.GetRange()));
            // Row 2 starts with a number, so no header is detected, as in the last test.
            Assert.False(item.HasHeader);

            editor.Text = "'My data'!A1:B2";
            Assert.Equal("My data", item.SelectedRange.GetWorksheet().Name);
            // The first row of the typed range is taken as a header, so the data range drops it.
            Assert.True(item.HasHeader);
            Assert.Equal("A2:B2", address(item.GetDataRange()));

            // A dangling colon does not parse, so the item becomes empty and the editor shows an
            // error.
            editor.Text = "B2:";
            Assert.False(item.Valid);
            Assert.True(item.IsEmptyRange());
            Assert.True(editor.HasError);
            // The three text changes leave three logged events in all.
            Assert.Equal(3, events.Count);
        }

        [Fact]
        public void SelectedCellIsExpandedToItsTableWhileSelectionIsEnabled()
        {
            form.Show();
            ((Range)sheet.Cells[2, 2]).Select();
            form.SelectionManager.Enabled = true;
            // CheckSelection reads the current Excel selection, and only while the manager is
            // enabled.
            form.SelectionManager.CheckSelection();
            // A second check with an unchanged selection logs nothing more, as the one-entry list
            // below shows.
            form.SelectionManager.CheckSelection();

            // AutoExpand grew the single cell B2 to the whole table A1:C4, and AutoDetectHeader
            // set one header row.
            Assert.Equal("A1:C4", editor.Text);
            Assert.Equal(new[] { "address [Book1]Sheet1!$A$1:$C$4" }, events);
            Assert.Equal(1, header.RowsCount);

            form.SelectionManager.Enabled = false;
            ((Range)sheet.Cells[1, 1]).Select();
            // With the manager disabled, the new selection is ignored and the text stays.
            form.SelectionManager.CheckSelection();
            Assert.Equal("A1:C4", editor.Text);
        }

        [Fact]
        public void ResetTakesTheSelectionAndCropCutsItToTheData()
        {
            // Cropping is turned off so Reset keeps the whole columns and Crop can be checked on
            // its own.
            item.SelectOptions.CropAfterSelect = false;
            sheet.get_Range("B:C").Select();
            // With a null argument, Reset takes the current selection.
            item.Reset(null);
            Assert.Equal("B:C", address(item.GetRange()));

            item.Crop();
            // Whole columns B:C are cut down to rows 1 to 4, the rows that hold data, and the
            // editor shows the new address.
            Assert.Equal("B1:C4", address(item.GetRange()));
            Assert.Equal("B1:C4", editor.Text);
        }

        [Fact]
        public void ColumnDataFollowTheHeaderRows()
        {
            ((Range)sheet.Cells[1, 3]).Value2 = "name";
            // C1 now reads "name", which repeats B1's "Name" in another case; with the range
            // passed in directly, the header stays off.
            item.Reset(sheet.get_Range("A1:C4"));
            Assert.False(item.HasHeader);
            // Without a header, columns are named by letter and the first cell content comes from
            // row 1.
            Assert.Equal(new[] { "Column A", "Column B", "Column C" }, item.GetColumnsData().Select(c => c.Name));
            Assert.Equal("ID", item.GetColumnsData()[0].FirstCellContent);

            // Ticking the header box raises the header-rows event and switches the names to the
            // header texts.
            header.Checked = true;
            Assert.Equal("header True", events.Last());
            List<ColumnData> columns = item.GetColumnsData();
            // The repeated text gets a numbered suffix even though the two texts differ in case,
            // so the names stay distinct.
            Assert.Equal(new[] { "ID", "Name", "name (2)" }, columns.Select(c => c.Name));
            Assert.Equal(new[] { 1, 2, 3 }, columns.Select(c => c.Index));
            // First cell contents now come from row 2, the first data row, as strings: the number
            // 1.0 shows as "1".
            Assert.Equal(new object[] { "1", "Ann", "x" }, columns.Select(c => c.FirstCellContent));
            Assert.Equal("A1:C1", address(item.GetHeaderRange()));
            Assert.Equal("A2:C4", address(item.GetDataRange()));
        }

        [Fact]
        public void HeaderIsDetectedOnlyForADistinctTextRowAboveOtherData()
        {
            // In A1:B4 a text row sits above a numeric row, so one header row is found; A2:B4
            // starts with data, so none is found.
            Assert.Equal(1, SelectRangeControllerItem.DetectHeaderRows(sheet.get_Range("A1:B4")));
            Assert.Equal(0, SelectRangeControllerItem.DetectHeaderRows(sheet.get_Range("A2:B4")));
            ((Range)sheet.Cells[4, 2]).Value2 = "Name";
            // Once B4 repeats the header text "Name", row 1 is no longer distinct and detection
            // returns zero.
            Assert.Equal(0, SelectRangeControllerItem.DetectHeaderRows(sheet.get_Range("A1:B4")));
        }
    }
}
