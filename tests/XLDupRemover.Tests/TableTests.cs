/*
 * Builds a Table with check boxes, a text column and a combo-box column over three rows. It drives
 * the table by calling protected WinForms handlers through reflection, standing in for mouse
 * clicks and editor commits. Handlers subscribed in a test can cancel the header check or rewrite
 * an edited value. The tests then check what the table stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValriVia.AdxControls;
using Xunit;

namespace XLDupRemover.Tests
{
    /// <summary>
    /// The rules of the add-in's Table that the key-column tabs count on: the header box and the
    /// cell editor go through their events.
    /// </summary>
    public class TableTests
    {
        private readonly Table table = new Table();
        private readonly TableColumn name = new TableColumn();
        private readonly TableColumn match = new TableColumn { ColumnType = TableColumnType.ComboBox };
        private readonly List<string> events = new List<string>();

        public TableTests()
        {
            table.ShowCheckboxes = true;
            table.Size = new System.Drawing.Size(300, 120);
            table.Columns.Add(name);
            table.Columns.Add(match);
            // Each row starts unchecked, with its name in the first column and "Select column" in
            // the combo column.
            table.Nodes.Add(false, "ID", "Select column");
            table.Nodes.Add(false, "Name", "Select column");
            table.Nodes.Add(false, "Date", "Select column");
        }

        [Fact]
        public void HeaderBoxChecksAllRowsUnlessTheHandlerCancels()
        {
            bool cancel = true;
            // Cancels only a change to checked, and only while the flag is set; this handler lets
            // unchecking through.
            table.HeaderCheckedChanging += (s, e) => e.Cancel = cancel && e.NewValue;
            clickHeader();
            // The first click was cancelled, so no row became checked.
            Assert.Equal(0, table.CheckedNodesCount);

            cancel = false;
            clickHeader();
            Assert.Equal(3, table.CheckedNodesCount);
            clickHeader();
            Assert.Equal(0, table.CheckedNodesCount);
        }

        [Fact]
        public void EditorPickGoesThroughValueChangingAndIsStored()
        {
            match.Items.Add("None");
            match.Items.Add("Order ID");
            // Rewrites a pick of "None" before it is stored, so both the changed event and the
            // node see "Select column".
            table.NodeValueChanging += (s, e) => { if ((string)e.NewValue == "None") e.NewValue = "Select column"; };
            table.NodeValueChanged += (s, e) => events.Add("value " + e.Node.GetValue(name) + "=" + e.NewValue);

            pick(table.Nodes[0], "Order ID");
            pick(table.Nodes[1], "None");

            Assert.Equal(new[] { "value ID=Order ID", "value Name=Select column" }, events);
            Assert.Equal("Order ID", table.Nodes[0].GetValue(match));
            Assert.Equal("Select column", table.Nodes[1].GetValue(match));
        }

        private void pick(TableNode node, string item)
        {
            table.StartEditor(node);
            var editor = table.Controls.OfType<System.Windows.Forms.ComboBox>().Single();
            editor.DroppedDown = false;
            editor.SelectedItem = item;
            // Setting SelectedItem in code does not raise SelectionChangeCommitted, so the
            // protected raiser is called directly, as a user's pick would commit it.
            typeof(System.Windows.Forms.ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(editor, new object[] { EventArgs.Empty });
        }

        /// <summary>Clicks the table's header check box as the user does.</summary>
        private void clickHeader()
        {
            // OnMouseDown is protected; a left click at point 5,5 is passed to it through
            // reflection.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(table, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        }
    }
}
