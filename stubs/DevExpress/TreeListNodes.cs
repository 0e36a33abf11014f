// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// tree list columns, nodes and their options (DevExpress.XtraTreeList.Columns, .Nodes, .Nodes.Operations, .Data).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { String, Boolean }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowFocus { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowSize { get; set; }
        public bool AllowSort { get; set; }
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
    }

    /// <summary>A column of a tree list; its position in TreeList.Columns is the index of its value in each node.</summary>
    public class TreeListColumn : Component
    {
        public TreeListColumn()
        {
            this.OptionsColumn = new TreeListOptionsColumn();
        }

        public bool AllowIncrementalSearch { get; set; }

        public string Caption { get; set; }

        public RepositoryItem ColumnEdit { get; set; }

        public string FieldName { get; set; }

        public int MinWidth { get; set; }

        public string Name { get; set; }

        public TreeListOptionsColumn OptionsColumn { get; private set; }

        public TreeList TreeList { get; internal set; }

        public Data.UnboundColumnType UnboundType { get; set; }

        public bool Visible { get; set; }

        public int VisibleIndex { get; set; }

        public int Width { get; set; }
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        private readonly TreeList owner;

        internal TreeListColumnCollection(TreeList owner)
        {
            this.owner = owner;
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
                this.Add(column);
        }

        protected override void InsertItem(int index, TreeListColumn item)
        {
            item.TreeList = this.owner;
            base.InsertItem(index, item);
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

        internal TreeListNode(TreeList treeList, TreeListNode parentNode, object[] values, int id)
        {
            this.treeList = treeList;
            this.ParentNode = parentNode;
            this.values = values ?? new object[0];
            this.Id = id;
            this.Nodes = new TreeListNodes(treeList);
            this.Visible = true;
        }

        internal int Id { get; private set; }

        public TreeList TreeList
        {
            get { return this.treeList; }
        }

        public TreeListNode ParentNode { get; private set; }

        public TreeListNodes Nodes { get; private set; }

        public object Tag { get; set; }

        public int ImageIndex { get; set; }

        public int SelectImageIndex { get; set; }

        /// <summary>The tree list shows no state images: no node has one.</summary>
        public int StateImageIndex
        {
            // Fixed at -1 and read-only here, whereas in DevExpress each node's state image index
            // can be set.
            get { return -1; }
        }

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
            get { return this.treeList.Selection.Contains(this); }
            set { this.treeList.SetSelected(this, value); }
        }

        public bool Visible { get; set; }

        private TreeListNodes Owner
        {
            get { return this.ParentNode == null ? this.treeList.Nodes : this.ParentNode.Nodes; }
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
        }

        /// <summary>The tree list shows no rows, so there is nothing to expand.</summary>
        public void ExpandAll()
        {
        }

        private int IndexOf(object column)
        {
            TreeListColumn treeListColumn = column as TreeListColumn;
            // A column given by its field name goes to Convert.ToInt32 here, which throws for any
            // text that is not a number; DevExpress also accepts a field name and finds the column
            // that has it.
            return treeListColumn != null ? this.treeList.Columns.IndexOf(treeListColumn) : Convert.ToInt32(column);
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly TreeList treeList;
        private readonly List<TreeListNode> nodes = new List<TreeListNode>();

        internal TreeListNodes(TreeList treeList)
        {
            this.treeList = treeList;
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
            foreach (TreeListNode node in this.nodes)
                this.treeList.OnNodeRemoved(node);
            this.nodes.Clear();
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
            return this.nodes.GetEnumerator();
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
