// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// tree list columns, nodes and their options (DevExpress.XtraTreeList.Columns, .Nodes, .Nodes.Operations, .Data).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, String, Boolean }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public TreeListOptionsColumn()
        {
            this.AllowFocus = true;
            this.AllowMove = true;
            this.AllowSize = true;
            this.AllowSort = true;
        }

        /// <summary>Whether the column's cells can be focused (and so edited).</summary>
        public bool AllowFocus { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowSize { get; set; }
        public bool AllowSort { get; set; }

        /// <summary>Whether the column keeps its Width when the columns are fitted to the tree's width.</summary>
        public bool FixedWidth { get; set; }

        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// A column of a tree list. Its position in TreeList.Columns is the index of its value in each node;
    /// a visible column (Visible, VisibleIndex &gt;= 0) is shown in VisibleIndex order.
    /// </summary>
    public class TreeListColumn : Component
    {
        private int width = 75;

        public TreeListColumn()
        {
            this.OptionsColumn = new TreeListOptionsColumn();
            this.VisibleIndex = -1;
            this.Caption = string.Empty;
        }

        public bool AllowIncrementalSearch { get; set; }

        public string Caption { get; set; }

        /// <summary>The editor of the column's cells: a check edit toggles on click, a combo box drops down its items.</summary>
        public RepositoryItem ColumnEdit { get; set; }

        public string FieldName { get; set; }

        public int MinWidth { get; set; }

        public string Name { get; set; }

        public TreeListOptionsColumn OptionsColumn { get; private set; }

        public TreeList TreeList { get; internal set; }

        public Data.UnboundColumnType UnboundType { get; set; }

        public bool Visible { get; set; }

        public int VisibleIndex { get; set; }

        public int Width
        {
            get { return this.width; }
            set { this.width = Math.Max(value, this.MinWidth); }
        }
    }

    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        private readonly TreeList owner;
        private readonly List<TreeListColumn> columns = new List<TreeListColumn>();

        internal TreeListColumnCollection(TreeList owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return this.columns.Count; }
        }

        public TreeListColumn this[int index]
        {
            get { return this.columns[index]; }
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
            {
                column.TreeList = this.owner;
                this.columns.Add(column);
            }
            this.owner.Invalidate();
        }

        internal int IndexOf(TreeListColumn column)
        {
            return this.columns.IndexOf(column);
        }

        public IEnumerator<TreeListColumn> GetEnumerator()
        {
            return this.columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    using DevExpress.XtraTreeList.Columns;

    /// <summary>A node of a tree list: one value per column, a tag, and child nodes.</summary>
    public class TreeListNode
    {
        private readonly TreeList treeList;
        private object[] values;
        private bool visible = true;

        internal TreeListNode(TreeList treeList, TreeListNode parentNode, object[] values, int id)
        {
            this.treeList = treeList;
            this.ParentNode = parentNode;
            this.values = values ?? new object[0];
            this.Id = id;
            this.Nodes = new TreeListNodes(treeList, this);
            this.ImageIndex = -1;
            this.SelectImageIndex = -1;
            this.StateImageIndex = -1;
        }

        internal int Id { get; private set; }

        /// <summary>Whether the child nodes are shown.</summary>
        internal bool Expanded { get; set; }

        internal TreeListNodes Owner
        {
            get { return this.ParentNode == null ? this.treeList.Nodes : this.ParentNode.Nodes; }
        }

        public TreeList TreeList
        {
            get { return this.treeList; }
        }

        public TreeListNode ParentNode { get; private set; }

        public TreeListNodes Nodes { get; private set; }

        public object Tag { get; set; }

        public int ImageIndex { get; set; }

        /// <summary>The image shown while the node is focused.</summary>
        public int SelectImageIndex { get; set; }

        public int StateImageIndex { get; set; }

        public int Level
        {
            get { return this.ParentNode == null ? 0 : this.ParentNode.Level + 1; }
        }

        public bool HasChildren
        {
            get { return this.Nodes.Count > 0; }
        }

        public TreeListNode FirstNode
        {
            get { return this.Nodes.FirstNode; }
        }

        public TreeListNode NextNode
        {
            get { return this.Owner.Sibling(this, 1); }
        }

        public TreeListNode PrevNode
        {
            get { return this.Owner.Sibling(this, -1); }
        }

        public bool Focused
        {
            get { return this.treeList.FocusedNode == this; }
        }

        public bool Selected
        {
            get { return this.treeList.IsSelected(this); }
            set { this.treeList.SetSelected(this, value); }
        }

        public bool Visible
        {
            get { return this.visible; }
            set
            {
                this.visible = value;
                this.treeList.Invalidate();
            }
        }

        /// <summary>The value of a column, given as the column or as its index in TreeList.Columns.</summary>
        public object GetValue(object column)
        {
            int index = this.IndexOf(column);
            return index >= 0 && index < this.values.Length ? this.values[index] : null;
        }

        public void SetValue(object column, object value)
        {
            int index = this.IndexOf(column);
            if (index < 0)
                throw new ArgumentException("The column is not in this tree list.", "column");
            if (index >= this.values.Length)
                Array.Resize(ref this.values, index + 1);
            this.values[index] = value;
            this.treeList.Invalidate();
        }

        public void ExpandAll()
        {
            this.Expanded = true;
            foreach (TreeListNode node in this.Nodes)
                node.ExpandAll();
            this.treeList.Invalidate();
        }

        private int IndexOf(object column)
        {
            TreeListColumn treeListColumn = column as TreeListColumn;
            return treeListColumn != null ? this.treeList.Columns.IndexOf(treeListColumn) : Convert.ToInt32(column);
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly TreeList treeList;
        private readonly TreeListNode parentNode;
        private readonly List<TreeListNode> nodes = new List<TreeListNode>();

        internal TreeListNodes(TreeList treeList, TreeListNode parentNode)
        {
            this.treeList = treeList;
            this.parentNode = parentNode;
        }

        public int Count
        {
            get { return this.nodes.Count; }
        }

        public TreeListNode this[int index]
        {
            get { return this.nodes[index]; }
        }

        public TreeListNode FirstNode
        {
            get { return this.nodes.Count > 0 ? this.nodes[0] : null; }
        }

        public void Clear()
        {
            this.nodes.Clear();
            this.treeList.OnNodesCleared(this.parentNode);
        }

        internal void Add(TreeListNode node)
        {
            this.nodes.Add(node);
        }

        internal TreeListNode Sibling(TreeListNode node, int offset)
        {
            int index = this.nodes.IndexOf(node) + offset;
            return index >= 0 && index < this.nodes.Count ? this.nodes[index] : null;
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return ((IEnumerable<TreeListNode>)this.nodes.ToArray()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>Something done to each node a tree list walks over.</summary>
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
    }
}
