/*
 * Models a tree of rows shown under a list of columns. A column's position in
 * TableColumnCollection is the index into every row's values array, so GetValue and SetValue look
 * that index up first. Each row holds its table and parent, and top-level rows live in the table's
 * own Nodes collection, so Level, NextNode and PrevNode can walk the tree. Changes go back to the
 * table: cell, sprite and caption edits call Invalidate, adding, clearing or expanding rows calls
 * UpdateRows, and check changes call OnNodeCheckedChanged. The delegates and event argument
 * classes carry the data of the table's events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValriVia.Styles;

namespace ValriVia.AdxControls
{
    /// <summary>
    /// A column of a Table. Its place in Table.Columns is the index of its cell values; a
    /// ComboBox column edits its cells with a drop-down of Items.
    /// </summary>
    [ComVisible(false), ToolboxItem(false), DesignTimeVisible(false)]
    public class TableColumn : Component
    {
        /// <summary>
        /// Starts empty; the setter stores the given reference as it is, null included, so callers
        /// holding the old list no longer affect this column.
        /// </summary>
        private List<object> items = new List<object>();
        private string caption;
        /// <summary>
        /// Set by TableColumnCollection.Add; while it is null, changing Caption stores the text
        /// without asking any table to repaint.
        /// </summary>
        internal Table Table;

        /// <summary>
        /// Defaults for a new column: 100 wide, visible, at least 5 wide, text centred vertically
        /// on the left.
        /// </summary>
        public TableColumn()
        {
            Width = 100;
            Visible = true;
            MinimumWidth = 5;
            TextAlign = ContentAlignment.MiddleLeft;
        }

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                if (Table != null)
                    Table.Invalidate();
            }
        }

        /// <summary>The items of a ComboBox column's editor.</summary>
        public List<object> Items
        {
            get { return items; }
            set { items = value; }
        }

        public TableColumnType ColumnType { get; set; }
        public int Width { get; set; }
        public int MinimumWidth { get; set; }
        public bool Visible { get; set; }
        /// <summary>Shown in a cell whose value is null.</summary>
        public object NullValue { get; set; }
        public ContentAlignment TextAlign { get; set; }
        public string FieldName { get; set; }
        public bool AllowHighlightText { get; set; }
        public bool AllowSort { get; set; }
        public SortOrder SortOrder { get; set; }
        public bool Checked { get; set; }
        public CheckState CheckState { get; set; }
        public bool Fixed { get; set; }
        public bool FullSizeButtons { get; set; }
        public Image Image { get; set; }
        public SpriteSet ImageSprite { get; set; }
        public int MaxPopupItemsCount { get; set; }
        public bool ShowHeaderCheckBox { get; set; }
    }

    [ComVisible(false)]
    public class TableColumnCollection : IEnumerable<TableColumn>
    {
        private readonly List<TableColumn> columns = new List<TableColumn>();
        private readonly Table table;

        internal TableColumnCollection(Table table)
        {
            this.table = table;
        }

        /// <summary>
        /// A column added twice shows up twice in Count and in enumeration, but IndexOf finds only
        /// its first position, so both entries read the same cell value.
        /// </summary>
        public void Add(TableColumn column)
        {
            // The back link is set before the column joins the list, so a later Caption change
            // repaints this table.
            column.Table = table;
            columns.Add(column);
            table.Invalidate();
        }

        public int Count
        {
            get { return columns.Count; }
        }

        public int IndexOf(TableColumn column)
        {
            return columns.IndexOf(column);
        }

        public IEnumerator<TableColumn> GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A row of a Table, with one value per column, a check box and child rows. Setting Checked
    /// raises the table's NodeCheckedChanged when the state really changes.
    /// </summary>
    [ComVisible(false)]
    public class TableNode
    {
        private readonly Table table;
        private readonly TableNode parentNode;
        private readonly TableNodeCollection nodes;
        private readonly Dictionary<TableColumn, SpriteSet> sprites = new Dictionary<TableColumn, SpriteSet>();
        /// <summary>
        /// Can be shorter than the column count; reads past its end give null, and SetValue grows
        /// it when needed.
        /// </summary>
        private object[] values;
        private bool isChecked;

        internal TableNode(Table table, TableNode parentNode, SpriteSet image, bool isChecked, object[] values)
        {
            this.table = table;
            this.parentNode = parentNode;
            this.Image = image;
            this.isChecked = isChecked;
            // With no values given, every GetValue returns null until SetValue grows the array.
            this.values = values ?? new object[0];
            this.nodes = new TableNodeCollection(table, this);
            // New rows start expanded.
            this.Expanded = true;
        }

        internal SpriteSet Image { get; private set; }
        internal bool Expanded { get; set; }

        public object Tag { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                // Assigning the current state returns early, so the table is not notified.
                if (isChecked == value)
                    return;
                // The field changes before the table is told, so handlers that read Checked see
                // the new state.
                isChecked = value;
                table.OnNodeCheckedChanged(this);
            }
        }

        public TableNodeCollection Nodes
        {
            get { return nodes; }
        }

        public TableNode ParentNode
        {
            get { return parentNode; }
        }

        public bool HasChilds
        {
            get { return nodes.Count > 0; }
        }

        public int Level
        {
            // Counts parents recursively: a top-level row is 0, its child 1, a grandchild 2.
            get { return parentNode == null ? 0 : parentNode.Level + 1; }
        }

        public TableNode FirstNode
        {
            get { return nodes.Count > 0 ? nodes[0] : null; }
        }

        private TableNodeCollection siblings
        {
            // Top-level rows have no parent, so their siblings are the table's own Nodes.
            get { return parentNode == null ? table.Nodes : parentNode.Nodes; }
        }

        public TableNode NextNode
        {
            get
            {
                // IndexOf scans the list; a row no longer in it, such as after Clear, gets -1 and
                // so has no next row.
                int index = siblings.IndexOf(this);
                return index >= 0 && index + 1 < siblings.Count ? siblings[index + 1] : null;
            }
        }

        public TableNode PrevNode
        {
            get
            {
                int index = siblings.IndexOf(this);
                // The check on greater than zero covers both the first row and a row that is no
                // longer in the list.
                return index > 0 ? siblings[index - 1] : null;
            }
        }

        public object GetValue(TableColumn column)
        {
            int index = table.Columns.IndexOf(column);
            // With 3 columns and a row built with 2 values, the third column's index is 2, which
            // is not below Length 2, so null comes back.
            return index >= 0 && index < values.Length ? values[index] : null;
        }

        /// <summary>Stores a cell value; only an edit in the cell editor raises the value events.</summary>
        public void SetValue(TableColumn column, object value)
        {
            int index = table.Columns.IndexOf(column);
            if (index < 0)
                return;
            // Example: values of length 2, 4 columns, and a set on the column at index 3 grows the
            // array to 4 before storing.
            if (index >= values.Length)
                Array.Resize(ref values, table.Columns.Count);
            values[index] = value;
            table.Invalidate();
        }

        /// <summary>The picture of an Image column's cell; null clears it.</summary>
        public void SetImageSprite(TableColumn column, SpriteSet sprite)
        {
            // Sprites are keyed by the column object itself, not by its index.
            if (sprite == null)
                sprites.Remove(column);
            else
                sprites[column] = sprite;
            table.Invalidate();
        }

        internal SpriteSet GetImageSprite(TableColumn column)
        {
            SpriteSet sprite;
            // TryGetValue leaves sprite null when the column has none.
            sprites.TryGetValue(column, out sprite);
            return sprite;
        }

        public void ExpandAll()
        {
            Expanded = true;
            // Recursion means every row below also calls UpdateRows, so a branch of n rows updates
            // the table n times.
            foreach (TableNode node in nodes)
                node.ExpandAll();
            table.UpdateRows();
        }

        /// <summary>The first child whose value in the column equals the given one.</summary>
        public TableNode FindNode(TableColumn column, object value)
        {
            // Looks only at direct children, not at rows further down.
            return nodes.Find(column, value);
        }
    }

    [ComVisible(false)]
    public class TableNodeCollection : IEnumerable<TableNode>
    {
        private readonly List<TableNode> nodes = new List<TableNode>();
        private readonly Table table;
        /// <summary>
        /// Null for the table's top-level collection; it becomes the parent of every row added
        /// here.
        /// </summary>
        private readonly TableNode parentNode;

        internal TableNodeCollection(Table table, TableNode parentNode)
        {
            this.table = table;
            this.parentNode = parentNode;
        }

        /// <summary>Adds an unchecked row with an icon; the values go to the columns in order.</summary>
        public TableNode Add(SpriteSet image, params object[] values)
        {
            // Rows added this way start unchecked.
            return add(new TableNode(table, parentNode, image, false, values));
        }

        /// <summary>Adds a row with its check state; the values go to the columns in order.</summary>
        public TableNode Add(bool isChecked, params object[] values)
        {
            // Rows added this way have no image.
            return add(new TableNode(table, parentNode, null, isChecked, values));
        }

        private TableNode add(TableNode node)
        {
            nodes.Add(node);
            // UpdateRows runs on every single add.
            table.UpdateRows();
            return node;
        }

        public void Clear()
        {
            // Removed rows keep their parent link, but NextNode and PrevNode give null for them
            // afterwards.
            nodes.Clear();
            table.UpdateRows();
        }

        public int Count
        {
            get { return nodes.Count; }
        }

        public TableNode this[int index]
        {
            // An index out of range throws from the underlying List.
            get { return nodes[index]; }
        }

        internal int IndexOf(TableNode node)
        {
            return nodes.IndexOf(node);
        }

        internal TableNode Find(TableColumn column, object value)
        {
            // The static Equals treats two nulls as equal, so searching for null also matches rows
            // that have no value for that column; with no match List.Find gives null.
            return nodes.Find(node => Equals(node.GetValue(column), value));
        }

        public IEnumerator<TableNode> GetEnumerator()
        {
            return nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public delegate void TableFocusedNodeChangedEventHandler(object sender, EventArgs e);
    public delegate void TableCheckedChangedEventHandler(object sender, TableCheckedChangedEventArgs e);
    public delegate void TableCheckedChangingEventHandler(object sender, TableCheckedChangingEventArgs e);
    public delegate void TableValueChangingEventHandler(object sender, TableValueChangingEventArgs e);
    public delegate void TableValueChangedEventHandler(object sender, TableValueChangedEventArgs e);

    [ComVisible(false)]
    public class TableCheckedChangedEventArgs : EventArgs
    {
        public TableCheckedChangedEventArgs(TableNode node, bool isChecked)
        {
            Node = node;
            Checked = isChecked;
        }

        public TableNode Node { get; private set; }
        public bool Checked { get; private set; }
    }

    /// <summary>Raised before the header check box changes; Cancel keeps the rows as they are.</summary>
    [ComVisible(false)]
    public class TableCheckedChangingEventArgs : EventArgs
    {
        /// <summary>
        /// Carries only the proposed header state; the handler answers through Cancel.
        /// </summary>
        public TableCheckedChangingEventArgs(bool newValue)
        {
            NewValue = newValue;
        }

        public bool NewValue { get; private set; }
        public bool Cancel { get; set; }
    }

    /// <summary>Raised before an edited value is stored; the handler may replace NewValue.</summary>
    [ComVisible(false)]
    public class TableValueChangingEventArgs : EventArgs
    {
        public TableValueChangingEventArgs(object newValue)
        {
            NewValue = newValue;
        }

        /// <summary>
        /// Settable so a handler can replace the value before it is stored.
        /// </summary>
        public object NewValue { get; set; }
    }

    [ComVisible(false)]
    public class TableValueChangedEventArgs : EventArgs
    {
        public TableValueChangedEventArgs(TableNode node, TableColumn column, object newValue)
        {
            Node = node;
            Column = column;
            NewValue = newValue;
        }

        public TableNode Node { get; private set; }
        public TableColumn Column { get; private set; }
        public object NewValue { get; private set; }
    }
}
