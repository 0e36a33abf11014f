// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// the tree list (DevExpress.XtraTreeList). It holds columns and nodes with their values, the focused node
// and the selection; it draws no rows and opens no in-place editors, so its drawing, editing and
// hit-testing members have nothing to do and their events are not raised.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { None, Column }

    public enum ShowButtonModeEnum { ShowAlways }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        internal FocusedNodeChangedEventArgs(TreeListNode node)
        {
            this.Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }

        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }

        public AppearanceObject Appearance { get; private set; }
    }

    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class CustomDrawEventArgs : EventArgs
    {
        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        public bool Handled { get; set; }
    }

    public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
    {
        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class CustomDrawNodeCheckBoxEventArgs : CustomDrawEventArgs
    {
        public TreeListNode Node { get; private set; }
    }

    public class CustomDrawColumnHeaderEventArgs : CustomDrawEventArgs
    {
        public TreeListColumn Column { get; private set; }

        public ObjectInfoArgs ObjectArgs { get; private set; }

        public ObjectPainter Painter { get; private set; }
    }

    public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; private set; }

        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }
    }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; }
        public bool ImmediateEditor { get; set; }
        public bool PopulateServiceColumns { get; set; }
    }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; }
    }

    public class TreeListOptionsView
    {
        public bool EnableAppearanceEvenRow { get; set; }

        public bool ShowButtons { get; set; }

        /// <summary>Node check boxes: this tree list has none.</summary>
        public bool ShowCheckBoxes
        {
            // Read-only and always false here, whereas in DevExpress this option can be set so
            // that each node shows a check box.
            get { return false; }
        }

        public bool ShowColumns { get; set; }
        public bool ShowFocusedFrame { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowIndentAsRowStyle { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowRoot { get; set; }
        public bool ShowVertLines { get; set; }
    }

    public class TreeListAppearanceCollection
    {
        internal TreeListAppearanceCollection()
        {
            this.Row = new AppearanceObject();
            this.FocusedRow = new AppearanceObject();
            this.FocusedCell = new AppearanceObject();
            this.SelectedRow = new AppearanceObject();
            this.HideSelectionRow = new AppearanceObject();
        }

        public AppearanceObject Row { get; private set; }

        public AppearanceObject FocusedRow { get; private set; }

        public AppearanceObject FocusedCell { get; private set; }

        public AppearanceObject SelectedRow { get; private set; }

        public AppearanceObject HideSelectionRow { get; private set; }
    }

    public class TreeListPainter
    {
        internal TreeListPainter()
        {
            this.DefaultPaintHelper = new TreeListPaintHelper();
        }

        public TreeListPaintHelper DefaultPaintHelper { get; private set; }
    }

    /// <summary>The default painting of cells, which custom-draw handlers may call.</summary>
    public class TreeListPaintHelper
    {
        /// <summary>Paints the cell's value as text on its background.</summary>
        public void DrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(e.Appearance.BackColor))
                e.Graphics.FillRectangle(brush, e.Bounds);
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.Node.GetValue(e.Column)), e.Appearance.Font, e.Bounds, e.Appearance.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        /// <summary>Paints an unchecked node check box (nodes have no checked state here).</summary>
        public void DrawNodeCheckBox(CustomDrawNodeCheckBoxEventArgs e)
        {
            ControlPaint.DrawCheckBox(e.Graphics, e.Bounds, ButtonState.Flat);
        }
    }

    public class TreeListMultiSelection : ReadOnlyCollection<TreeListNode>
    {
        internal TreeListMultiSelection(IList<TreeListNode> nodes)
            : base(nodes)
        {
        }
    }

    /// <summary>A tree of nodes holding one value per column. Focusing a node raises FocusedNodeChanged.</summary>
    public class TreeList : Control, ISupportInitialize
    {
        private readonly List<TreeListNode> selection = new List<TreeListNode>();
        private int nextNodeId;
        private TreeListNode focusedNode;
        private TreeListViewInfo viewInfo;

        public TreeList()
        {
            this.Columns = new TreeListColumnCollection(this);
            this.Nodes = new TreeListNodes(this);
            this.Selection = new TreeListMultiSelection(this.selection);
            this.Appearance = new TreeListAppearanceCollection();
            this.OptionsBehavior = new TreeListOptionsBehavior();
            this.OptionsMenu = new TreeListOptionsMenu();
            this.OptionsSelection = new TreeListOptionsSelection();
            this.OptionsView = new TreeListOptionsView();
            this.RepositoryItems = new RepositoryItemCollection();
            this.Painter = new TreeListPainter();
        }

        public event CellValueChangedEventHandler CellValueChanging;

        public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;

        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;

        public event EventHandler ShownEditor;

        public TreeListColumnCollection Columns { get; private set; }

        public TreeListNodes Nodes { get; private set; }

        public TreeListMultiSelection Selection { get; private set; }

        public TreeListAppearanceCollection Appearance { get; private set; }

        public TreeListOptionsBehavior OptionsBehavior { get; private set; }

        public TreeListOptionsMenu OptionsMenu { get; private set; }

        public TreeListOptionsSelection OptionsSelection { get; private set; }

        public TreeListOptionsView OptionsView { get; private set; }

        public RepositoryItemCollection RepositoryItems { get; private set; }

        public TreeListPainter Painter { get; private set; }

        public BorderStyles BorderStyle { get; set; }

        public ShowButtonModeEnum ShowButtonMode { get; set; }

        public ImageList SelectImageList { get; set; }

        public ToolTipController ToolTipController { get; set; }

        public TreeListColumn FocusedColumn { get; set; }

        /// <summary>The open in-place editor: there never is one.</summary>
        public BaseEdit ActiveEditor
        {
            get { return null; }
        }

        public TreeListViewInfo ViewInfo
        {
            get
            {
                if (this.viewInfo == null)
                    this.viewInfo = this.CreateViewInfo();
                return this.viewInfo;
            }
        }

        public TreeListNode FocusedNode
        {
            get { return this.focusedNode; }
            set
            {
                if (value == this.focusedNode)
                    return;
                this.focusedNode = value;
                if (this.FocusedNodeChanged != null)
                    this.FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(value));
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Does nothing here, since nothing is drawn; in DevExpress it holds back repainting until
        /// the matching EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public void BeginUnboundLoad()
        {
        }

        public void EndUnboundLoad()
        {
        }

        /// <summary>Adds a node holding the values of nodeData (one per column) under the node of that id (ids count from 0); -1 adds a root node.</summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            TreeListNode parentNode = parentNodeId < 0 ? null : this.FindNode(this.Nodes, parentNodeId);
            if (parentNodeId >= 0 && parentNode == null)
                throw new ArgumentException("No node has the id " + parentNodeId + ".", "parentNodeId");
            return this.AppendNode(nodeData, parentNode);
        }

        public TreeListNode AppendNode(object nodeData, int parentNodeId, object tag)
        {
            TreeListNode node = this.AppendNode(nodeData, parentNodeId);
            node.Tag = tag;
            return node;
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            object[] values = nodeData as object[];
            TreeListNode node = new TreeListNode(this, parentNode, values == null ? null : (object[])values.Clone(), this.nextNodeId++);
            (parentNode == null ? this.Nodes : parentNode.Nodes).Add(node);
            return node;
        }

        public void MoveFirst()
        {
            this.FocusedNode = this.Nodes.FirstNode;
        }

        /// <summary>
        /// Does nothing here; in DevExpress it expands the node's parent nodes and scrolls the node
        /// into view.
        /// </summary>
        public void MakeNodeVisible(TreeListNode node)
        {
        }

        /// <summary>Nothing is drawn, so no point is over a column or a node.</summary>
        public TreeListHitInfo CalcHitInfo(Point point)
        {
            return new TreeListHitInfo();
        }

        public void InvalidateColumnHeader(TreeListColumn column)
        {
        }

        /// <summary>
        /// Opens no editor here and raises no ShownEditor; in DevExpress it opens the in-place
        /// editor of the focused cell.
        /// </summary>
        public void ShowEditor()
        {
        }

        public void HideEditor()
        {
        }

        /// <summary>
        /// Does nothing here; in DevExpress it saves the value in the active editor to its cell.
        /// </summary>
        public void PostEditor()
        {
        }

        protected virtual TreeListViewInfo CreateViewInfo()
        {
            return new TreeListViewInfo(this);
        }

        internal void SetSelected(TreeListNode node, bool selected)
        {
            this.selection.Remove(node);
            if (selected)
                this.selection.Add(node);
        }

        /// <summary>Drops a removed node, and the nodes under it, from the focus and the selection.</summary>
        internal void OnNodeRemoved(TreeListNode node)
        {
            foreach (TreeListNode child in node.Nodes)
                this.OnNodeRemoved(child);
            this.selection.Remove(node);
            if (node == this.focusedNode)
                this.FocusedNode = null;
        }

        private TreeListNode FindNode(TreeListNodes nodes, int id)
        {
            foreach (TreeListNode node in nodes)
            {
                TreeListNode found = node.Id == id ? node : this.FindNode(node.Nodes, id);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>The header of a column: its Bounds, and the CaptionRect its caption is drawn in.</summary>
    public class ColumnInfo : ObjectInfoArgs
    {
        public Rectangle CaptionRect { get; set; }
    }

    /// <summary>The headers laid out: this tree list lays out none.</summary>
    public class ColumnsInfo
    {
        public ColumnInfo this[TreeListColumn column]
        {
            get { return null; }
        }
    }

    /// <summary>The sizes of the tree list's images; it has no state images.</summary>
    public class ResourceInfo
    {
        public Size StateImageSize
        {
            get { return Size.Empty; }
        }
    }

    /// <summary>A row in view, and where its state image goes.</summary>
    public class RowInfo
    {
        public Point StateImageLocation;

        public TreeListNode Node { get; private set; }
    }

    /// <summary>The cell a tip is about.</summary>
    public class TreeListCellToolTipInfo
    {
        public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object obj)
        {
        }
    }

    /// <summary>The layout of a tree list. The tree list draws nothing, so it lays out no rows and calls none of these.</summary>
    public class TreeListViewInfo
    {
        public TreeListViewInfo(TreeList treeList)
        {
            this.ColumnsInfo = new ColumnsInfo();
            this.RC = new ResourceInfo();
        }

        public ColumnsInfo ColumnsInfo { get; private set; }

        public ResourceInfo RC { get; private set; }

        /// <summary>Where the data of a node starts: no indent is drawn, so at the left edge.</summary>
        protected virtual Point GetDataBoundsLocation(TreeListNode node, int top)
        {
            return new Point(0, top);
        }

        /// <summary>Places a row's state image: there are none to place.</summary>
        protected virtual void CalcStateImage(RowInfo ri)
        {
        }
    }
}
