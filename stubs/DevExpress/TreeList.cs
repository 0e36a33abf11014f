// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// the tree list, an owner-drawn grid of nodes with in-place editors (DevExpress.XtraTreeList).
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
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { None, Column, Row, Cell, Button }

    public enum ShowButtonModeEnum { Default, ShowAlways }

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
        internal CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value)
        {
            this.Node = node;
            this.Column = column;
            this.Value = value;
        }

        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }

        /// <summary>The new value (the cell still holds the old one).</summary>
        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        internal GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance)
        {
            this.Node = node;
            this.Column = column;
            this.Appearance = appearance;
        }

        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }

        public AppearanceObject Appearance { get; private set; }
    }

    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    /// <summary>An element about to be painted; a handler that paints it sets Handled.</summary>
    public class CustomDrawEventArgs : EventArgs
    {
        internal CustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance)
        {
            this.Graphics = graphics;
            this.Bounds = bounds;
            this.Appearance = appearance;
        }

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        public bool Handled { get; set; }
    }

    public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
    {
        internal CustomDrawNodeCellEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance, TreeListNode node, TreeListColumn column)
            : base(graphics, bounds, appearance)
        {
            this.Node = node;
            this.Column = column;
        }

        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class CustomDrawNodeCheckBoxEventArgs : CustomDrawEventArgs
    {
        internal CustomDrawNodeCheckBoxEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance, TreeListNode node)
            : base(graphics, bounds, appearance)
        {
            this.Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public class CustomDrawColumnHeaderEventArgs : CustomDrawEventArgs
    {
        internal CustomDrawColumnHeaderEventArgs(Graphics graphics, AppearanceObject appearance, ColumnInfo info, ObjectPainter painter)
            : base(graphics, info.Bounds, appearance)
        {
            this.Column = info.Column;
            this.ObjectArgs = info;
            this.Painter = painter;
        }

        public TreeListColumn Column { get; private set; }

        /// <summary>The header's ColumnInfo: its CaptionRect may be moved before Painter.DrawObject draws it.</summary>
        public ObjectInfoArgs ObjectArgs { get; private set; }

        public ObjectPainter Painter { get; private set; }
    }

    public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);

    public class TreeListHitInfo
    {
        internal TreeListHitInfo(HitInfoType hitInfoType, TreeListNode node, TreeListColumn column)
        {
            this.HitInfoType = hitInfoType;
            this.Node = node;
            this.Column = column;
        }

        public HitInfoType HitInfoType { get; private set; }

        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }
    }

    public class TreeListOptionsBehavior
    {
        public TreeListOptionsBehavior()
        {
            this.Editable = true;
        }

        /// <summary>False: no cell of the tree can be edited.</summary>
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
        public TreeListOptionsSelection()
        {
            this.EnableAppearanceFocusedCell = true;
        }

        /// <summary>Whether the focused cell is painted with Appearance.FocusedCell over its row's look.</summary>
        public bool EnableAppearanceFocusedCell { get; set; }
    }

    public class TreeListOptionsView
    {
        public TreeListOptionsView()
        {
            this.ShowButtons = true;
            this.ShowColumns = true;
            this.ShowFocusedFrame = true;
            this.ShowHorzLines = true;
            this.ShowIndicator = true;
            this.ShowRoot = true;
            this.ShowVertLines = true;
        }

        public bool EnableAppearanceEvenRow { get; set; }

        /// <summary>Expand buttons of the nodes that have children.</summary>
        public bool ShowButtons { get; set; }

        /// <summary>Node check boxes: this tree list has none.</summary>
        public bool ShowCheckBoxes
        {
            get { return false; }
        }

        /// <summary>The column headers.</summary>
        public bool ShowColumns { get; set; }

        public bool ShowFocusedFrame { get; set; }
        public bool ShowHorzLines { get; set; }

        /// <summary>Whether the indent of a node is painted like its row.</summary>
        public bool ShowIndentAsRowStyle { get; set; }

        /// <summary>The indicator column left of the rows, marking the focused node.</summary>
        public bool ShowIndicator { get; set; }

        /// <summary>Whether root nodes get an indent (and expand button) of their own.</summary>
        public bool ShowRoot { get; set; }

        public bool ShowVertLines { get; set; }
    }

    public class TreeListAppearanceCollection
    {
        internal TreeListAppearanceCollection()
        {
            this.Row = new AppearanceObject();
            this.FocusedRow = new AppearanceObject();
            this.FocusedRow.BackColor = SystemColors.Highlight;
            this.FocusedRow.ForeColor = SystemColors.HighlightText;
            this.FocusedCell = new AppearanceObject();
            this.SelectedRow = new AppearanceObject();
            this.SelectedRow.BackColor = SystemColors.Highlight;
            this.SelectedRow.ForeColor = SystemColors.HighlightText;
            this.HideSelectionRow = new AppearanceObject();
            this.HideSelectionRow.BackColor = SystemColors.Control;
            this.HideSelectionRow.ForeColor = SystemColors.ControlText;
        }

        public AppearanceObject Row { get; private set; }

        public AppearanceObject FocusedRow { get; private set; }

        public AppearanceObject FocusedCell { get; private set; }

        public AppearanceObject SelectedRow { get; private set; }

        /// <summary>The focused row while the tree list does not have the focus.</summary>
        public AppearanceObject HideSelectionRow { get; private set; }
    }

    public class TreeListPainter
    {
        internal TreeListPainter(TreeList treeList)
        {
            this.DefaultPaintHelper = new TreeListPaintHelper(treeList);
        }

        public TreeListPaintHelper DefaultPaintHelper { get; private set; }
    }

    /// <summary>The tree list's own painting of cells, which custom-draw handlers may call.</summary>
    public class TreeListPaintHelper
    {
        private readonly TreeList treeList;

        internal TreeListPaintHelper(TreeList treeList)
        {
            this.treeList = treeList;
        }

        public void DrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;
            using (var brush = new SolidBrush(e.Appearance.BackColor))
                g.FillRectangle(brush, bounds);
            object value = e.Node.GetValue(e.Column);
            RepositoryItem editor = e.Column.ColumnEdit;
            if (editor is RepositoryItemCheckEdit)
            {
                DrawEditValue(g, editor, value, bounds);
                return;
            }
            if (editor is RepositoryItemComboBox && this.treeList.ShowButtonMode == ShowButtonModeEnum.ShowAlways && bounds.Width > 16)
            {
                ControlPaint.DrawComboButton(g, new Rectangle(bounds.Right - 16, bounds.Top + 1, 15, bounds.Height - 2), ButtonState.Flat);
                bounds.Width -= 16;
            }
            TextRenderer.DrawText(g, value == null ? string.Empty : value.ToString(), e.Appearance.Font, Rectangle.Inflate(bounds, -2, 0),
                e.Appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        /// <summary>Paints an empty node check box: this tree list keeps no checked state for nodes.</summary>
        public void DrawNodeCheckBox(CustomDrawNodeCheckBoxEventArgs e)
        {
            using (var brush = new SolidBrush(e.Appearance.BackColor))
                e.Graphics.FillRectangle(brush, e.Bounds);
            int size = Math.Min(13, Math.Min(e.Bounds.Width, e.Bounds.Height));
            if (size > 0)
                ControlPaint.DrawCheckBox(e.Graphics, e.Bounds.Left + (e.Bounds.Width - size) / 2, e.Bounds.Top + (e.Bounds.Height - size) / 2, size, size, ButtonState.Flat);
        }

        internal static void DrawEditValue(Graphics g, RepositoryItem editor, object value, Rectangle bounds)
        {
            BaseEditViewInfo viewInfo = editor.CreateViewInfo();
            viewInfo.EditValue = value;
            viewInfo.Bounds = bounds;
            viewInfo.CalcViewInfo(g);
            using (var cache = new GraphicsCache(g))
                editor.CreatePainter().Draw(new ControlGraphicsInfoArgs(viewInfo, cache, bounds));
        }
    }

    /// <summary>Paints a column header: its background and its caption in CaptionRect.</summary>
    internal class ColumnHeaderPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            ColumnInfo info = (ColumnInfo)e;
            Graphics g = info.Graphics;
            Rectangle bounds = info.Bounds;
            g.FillRectangle(SystemBrushes.Control, bounds);
            g.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
            g.DrawLine(SystemPens.ControlDark, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
            TextRenderer.DrawText(g, info.Column.Caption, info.Column.TreeList.Font, info.CaptionRect, SystemColors.ControlText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
    }

    public class TreeListMultiSelection : ReadOnlyCollection<TreeListNode>
    {
        internal TreeListMultiSelection(IList<TreeListNode> nodes)
            : base(nodes)
        {
        }
    }

    /// <summary>
    /// A tree of nodes shown in columns. A click focuses a node and a cell; a check edit column toggles
    /// (CellValueChanging, then the editor's EditValueChanged, then the value is posted), another editor
    /// column opens an in-place editor whose values are posted as they change.
    /// </summary>
    public class TreeList : Control, ISupportInitialize
    {
        private const int LevelIndent = 18;
        private readonly List<TreeListNode> selection = new List<TreeListNode>();
        private readonly VScrollBar scrollBar = new VScrollBar();
        private readonly ColumnHeaderPainter headerPainter = new ColumnHeaderPainter();
        private int nextNodeId;
        private int lockCount;
        private int topRow;
        private TreeListNode focusedNode;
        private TreeListColumn focusedColumn;
        private TreeListViewInfo viewInfo;
        private ToolTipController toolTipController;
        private BaseEdit activeEditor;
        private TreeListNode editorNode;
        private TreeListColumn editorColumn;
        private TreeListNode checkNode;
        private TreeListColumn checkColumn;
        private object checkValue;
        private bool settingScroll;

        public TreeList()
        {
            this.Columns = new TreeListColumnCollection(this);
            this.Nodes = new TreeListNodes(this, null);
            this.Appearance = new TreeListAppearanceCollection();
            this.OptionsBehavior = new TreeListOptionsBehavior();
            this.OptionsMenu = new TreeListOptionsMenu();
            this.OptionsSelection = new TreeListOptionsSelection();
            this.OptionsView = new TreeListOptionsView();
            this.RepositoryItems = new RepositoryItemCollection();
            this.Painter = new TreeListPainter(this);
            this.BackColor = SystemColors.Window;
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            this.TabStop = true;
            this.scrollBar.Dock = DockStyle.Right;
            this.scrollBar.Visible = false;
            this.scrollBar.ValueChanged += delegate
            {
                if (this.settingScroll)
                    return;
                this.HideEditor();
                this.topRow = this.scrollBar.Value;
                this.Invalidate();
            };
            this.Controls.Add(this.scrollBar);
        }

        public event CellValueChangedEventHandler CellValueChanging;

        public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;

        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;

        public event EventHandler ShownEditor;

        public TreeListColumnCollection Columns { get; private set; }

        public TreeListNodes Nodes { get; private set; }

        public TreeListAppearanceCollection Appearance { get; private set; }

        public TreeListOptionsBehavior OptionsBehavior { get; private set; }

        public TreeListOptionsMenu OptionsMenu { get; private set; }

        public TreeListOptionsSelection OptionsSelection { get; private set; }

        public TreeListOptionsView OptionsView { get; private set; }

        public RepositoryItemCollection RepositoryItems { get; private set; }

        public TreeListPainter Painter { get; private set; }

        public BorderStyles BorderStyle { get; set; }

        public ShowButtonModeEnum ShowButtonMode { get; set; }

        /// <summary>The images of the nodes (ImageIndex, or SelectImageIndex while focused).</summary>
        public ImageList SelectImageList { get; set; }

        public TreeListMultiSelection Selection
        {
            get { return new TreeListMultiSelection(this.selection); }
        }

        public ToolTipController ToolTipController
        {
            get { return this.toolTipController; }
            set
            {
                if (this.toolTipController != null)
                    this.toolTipController.Detach(this);
                this.toolTipController = value;
                if (value != null)
                    value.Attach(this);
            }
        }

        /// <summary>The open in-place editor, or null.</summary>
        public BaseEdit ActiveEditor
        {
            get { return this.activeEditor; }
        }

        public TreeListViewInfo ViewInfo
        {
            get
            {
                this.CalcLayout();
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
                this.CloseEditor();
                this.focusedNode = value;
                this.selection.Clear();
                if (value != null)
                    this.selection.Add(value);
                this.Invalidate();
                if (this.FocusedNodeChanged != null)
                    this.FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(value));
            }
        }

        /// <summary>The focused column; by default the first visible column that can take the focus.</summary>
        public TreeListColumn FocusedColumn
        {
            get
            {
                if (this.focusedColumn == null)
                {
                    foreach (TreeListColumn column in this.VisibleColumns())
                    {
                        if (column.OptionsColumn.AllowFocus)
                            return column;
                    }
                }
                return this.focusedColumn;
            }
            set
            {
                if (value == this.focusedColumn)
                    return;
                this.CloseEditor();
                this.focusedColumn = value;
                this.Invalidate();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void BeginUpdate()
        {
            this.lockCount++;
        }

        public void EndUpdate()
        {
            if (this.lockCount > 0)
                this.lockCount--;
            this.Invalidate();
        }

        public void BeginUnboundLoad()
        {
            this.BeginUpdate();
        }

        public void EndUnboundLoad()
        {
            this.EndUpdate();
        }

        /// <summary>Adds a node holding the values of nodeData (one per column); parentNodeId -1 adds a root node.</summary>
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
            var node = new TreeListNode(this, parentNode, values == null ? null : (object[])values.Clone(), this.nextNodeId++);
            (parentNode == null ? this.Nodes : parentNode.Nodes).Add(node);
            this.Invalidate();
            return node;
        }

        public void MoveFirst()
        {
            List<TreeListNode> rows = this.VisibleNodes();
            if (rows.Count == 0)
                return;
            this.FocusedNode = rows[0];
            this.MakeNodeVisible(rows[0]);
        }

        /// <summary>Expands the parents of a node and scrolls it into view.</summary>
        public void MakeNodeVisible(TreeListNode node)
        {
            for (TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
                parent.Expanded = true;
            int index = this.VisibleNodes().IndexOf(node);
            if (index < 0)
                return;
            int fit = this.RowsThatFit();
            if (index < this.topRow)
                this.topRow = index;
            else if (index >= this.topRow + fit)
                this.topRow = index - fit + 1;
            this.Invalidate();
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            this.CalcLayout();
            if (point.Y < this.viewInfo.RowsTop)
            {
                foreach (ColumnInfo info in this.viewInfo.ColumnsInfo)
                {
                    if (info.Bounds.Contains(point))
                        return new TreeListHitInfo(HitInfoType.Column, null, info.Column);
                }
                return new TreeListHitInfo(HitInfoType.None, null, null);
            }
            foreach (RowInfo row in this.viewInfo.Rows)
            {
                if (point.Y < row.Bounds.Top || point.Y >= row.Bounds.Bottom)
                    continue;
                if (row.ButtonBounds.Contains(point))
                    return new TreeListHitInfo(HitInfoType.Button, row.Node, null);
                foreach (ColumnInfo info in this.viewInfo.ColumnsInfo)
                {
                    if (this.CellBounds(row, info).Contains(point))
                        return new TreeListHitInfo(HitInfoType.Cell, row.Node, info.Column);
                }
                return new TreeListHitInfo(HitInfoType.Row, row.Node, null);
            }
            return new TreeListHitInfo(HitInfoType.None, null, null);
        }

        public void InvalidateColumnHeader(TreeListColumn column)
        {
            ColumnInfo info = this.ViewInfo.ColumnsInfo[column];
            if (info != null)
                this.Invalidate(info.Bounds);
        }

        /// <summary>Opens the in-place editor of the focused cell (not for check edits, which toggle on click).</summary>
        public void ShowEditor()
        {
            TreeListNode node = this.focusedNode;
            TreeListColumn column = this.FocusedColumn;
            if (node == null || column == null || !this.CanEdit(column) || column.ColumnEdit is RepositoryItemCheckEdit)
                return;
            if (this.activeEditor != null && this.editorNode == node && this.editorColumn == column)
                return;
            this.CloseEditor();
            this.MakeNodeVisible(node);
            this.CalcLayout();
            Rectangle bounds = Rectangle.Empty;
            foreach (RowInfo row in this.viewInfo.Rows)
            {
                if (row.Node == node && this.viewInfo.ColumnsInfo[column] != null)
                    bounds = this.CellBounds(row, this.viewInfo.ColumnsInfo[column]);
            }
            if (bounds.IsEmpty)
                return;
            RepositoryItemComboBox combo = column.ColumnEdit as RepositoryItemComboBox;
            BaseEdit editor = combo != null ? new ComboBoxEdit(combo) : (BaseEdit)new TextEdit();
            editor.EditValue = node.GetValue(column);
            editor.Bounds = bounds;
            editor.ValueChanged += this.Editor_ValueChanged;
            this.activeEditor = editor;
            this.editorNode = node;
            this.editorColumn = column;
            this.Controls.Add(editor);
            editor.BringToFront();
            editor.Focus();
            if (this.ShownEditor != null)
                this.ShownEditor(this, EventArgs.Empty);
        }

        /// <summary>Closes the in-place editor; its values were posted as they changed.</summary>
        public void HideEditor()
        {
            BaseEdit editor = this.activeEditor;
            if (editor == null)
                return;
            this.activeEditor = null;
            this.editorNode = null;
            this.editorColumn = null;
            editor.ValueChanged -= this.Editor_ValueChanged;
            this.Controls.Remove(editor);
            if (this.IsHandleCreated)
                this.BeginInvoke(new Action(editor.Dispose));
            else
                editor.Dispose();
            this.Invalidate();
        }

        /// <summary>Writes the editor's value (and a toggled check not yet written) into the cell.</summary>
        public void PostEditor()
        {
            if (this.checkNode != null)
            {
                TreeListNode node = this.checkNode;
                this.checkNode = null;
                node.SetValue(this.checkColumn, this.checkValue);
            }
            if (this.activeEditor != null)
                this.editorNode.SetValue(this.editorColumn, this.activeEditor.EditValue);
        }

        internal bool IsSelected(TreeListNode node)
        {
            return this.selection.Contains(node);
        }

        internal void SetSelected(TreeListNode node, bool selected)
        {
            this.selection.Remove(node);
            if (selected)
            {
                this.selection.Clear();
                this.selection.Add(node);
            }
            this.Invalidate();
        }

        internal void OnNodesCleared(TreeListNode parentNode)
        {
            this.CloseEditor();
            if (parentNode == null)
                this.nextNodeId = 0;
            this.selection.RemoveAll(node => !this.Contains(node));
            if (this.focusedNode != null && !this.Contains(this.focusedNode))
                this.FocusedNode = null;
            this.Invalidate();
        }

        protected virtual TreeListViewInfo CreateViewInfo()
        {
            return new TreeListViewInfo(this);
        }

        internal List<TreeListColumn> VisibleColumns()
        {
            var columns = new List<TreeListColumn>();
            foreach (TreeListColumn column in this.Columns)
            {
                if (column.Visible && column.VisibleIndex >= 0)
                    columns.Add(column);
            }
            columns.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
            return columns;
        }

        /// <summary>The nodes shown as rows, in order: visible nodes whose parents are expanded.</summary>
        internal List<TreeListNode> VisibleNodes()
        {
            var rows = new List<TreeListNode>();
            this.AddVisibleNodes(this.Nodes, rows);
            return rows;
        }

        internal Rectangle ContentBounds
        {
            get
            {
                Rectangle content = this.ClientRectangle;
                if (this.BorderStyle != BorderStyles.NoBorder)
                    content.Inflate(-1, -1);
                if (this.scrollBar.Visible)
                    content.Width -= this.scrollBar.Width;
                return content;
            }
        }

        internal int RowHeight
        {
            get { return Math.Max(18, this.Font.Height + 5); }
        }

        internal int HeaderHeight
        {
            get { return this.OptionsView.ShowColumns ? this.Font.Height + 8 : 0; }
        }

        internal int IndentOf(TreeListNode node)
        {
            return (node.Level + (this.OptionsView.ShowRoot ? 1 : 0)) * LevelIndent;
        }

        private void AddVisibleNodes(TreeListNodes nodes, List<TreeListNode> rows)
        {
            foreach (TreeListNode node in nodes)
            {
                if (!node.Visible)
                    continue;
                rows.Add(node);
                if (node.Expanded)
                    this.AddVisibleNodes(node.Nodes, rows);
            }
        }

        private bool Contains(TreeListNode node)
        {
            while (node.ParentNode != null)
            {
                if (node.ParentNode.Nodes.Sibling(node, 0) == null)
                    return false;
                node = node.ParentNode;
            }
            return this.Nodes.Sibling(node, 0) != null;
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

        private int RowsThatFit()
        {
            Rectangle content = this.ClientRectangle;
            return Math.Max(1, (content.Height - this.HeaderHeight - 2) / this.RowHeight);
        }

        /// <summary>Updates the scroll bar, then the view info (headers and the rows in view).</summary>
        private void CalcLayout()
        {
            if (this.viewInfo == null)
                this.viewInfo = this.CreateViewInfo();
            int count = this.VisibleNodes().Count;
            int fit = this.RowsThatFit();
            this.topRow = Math.Max(0, Math.Min(this.topRow, count - fit));
            bool scroll = count > fit;
            this.settingScroll = true;
            try
            {
                if (this.scrollBar.Visible != scroll)
                    this.scrollBar.Visible = scroll;
                if (scroll)
                {
                    this.scrollBar.Maximum = count - 1;
                    this.scrollBar.LargeChange = fit;
                    this.scrollBar.Value = this.topRow;
                }
            }
            finally
            {
                this.settingScroll = false;
            }
            this.viewInfo.Calc(this.topRow);
        }

        private Rectangle CellBounds(RowInfo row, ColumnInfo info)
        {
            int left = info.Bounds.Left;
            if (info == this.viewInfo.ColumnsInfo.First)
                left = Math.Max(left, row.DataLocation.X);
            return Rectangle.FromLTRB(left, row.Bounds.Top, info.Bounds.Right, row.Bounds.Bottom);
        }

        private bool CanEdit(TreeListColumn column)
        {
            return this.OptionsBehavior.Editable && !column.OptionsColumn.ReadOnly && column.OptionsColumn.AllowFocus;
        }

        private void CloseEditor()
        {
            this.PostEditor();
            this.HideEditor();
        }

        private void ToggleCheck(TreeListNode node, TreeListColumn column)
        {
            object value = node.GetValue(column);
            bool newValue = !(value is bool && (bool)value);
            this.checkNode = node;
            this.checkColumn = column;
            this.checkValue = newValue;
            this.OnCellValueChanging(node, column, newValue);
            column.ColumnEdit.RaiseEditValueChanged(this);
            this.PostEditor();
        }

        private void Editor_ValueChanged(object sender, EventArgs e)
        {
            if (sender != this.activeEditor)
                return;
            this.OnCellValueChanging(this.editorNode, this.editorColumn, this.activeEditor.EditValue);
            if (this.activeEditor != null)
                this.editorNode.SetValue(this.editorColumn, this.activeEditor.EditValue);
        }

        private void OnCellValueChanging(TreeListNode node, TreeListColumn column, object value)
        {
            if (this.CellValueChanging != null)
                this.CellValueChanging(this, new CellValueChangedEventArgs(node, column, value));
        }

        private void ActivateCell(TreeListColumn column)
        {
            if (!this.CanEdit(column))
                return;
            if (column.ColumnEdit is RepositoryItemCheckEdit)
            {
                this.ToggleCheck(this.focusedNode, column);
                return;
            }
            this.ShowEditor();
            RepositoryItemComboBox combo = column.ColumnEdit as RepositoryItemComboBox;
            ComboBoxEdit editor = this.activeEditor as ComboBoxEdit;
            if (combo != null && combo.ImmediatePopup && editor != null)
                editor.ShowPopup();
        }

        private void MoveFocus(int offset)
        {
            List<TreeListNode> rows = this.VisibleNodes();
            if (rows.Count == 0)
                return;
            int index = this.focusedNode == null ? 0 : Math.Max(0, Math.Min(rows.Count - 1, rows.IndexOf(this.focusedNode) + offset));
            this.FocusedNode = rows[index];
            this.MakeNodeVisible(rows[index]);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            TreeListNode node = this.focusedNode;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    this.MoveFocus(-1);
                    break;
                case Keys.Down:
                    this.MoveFocus(1);
                    break;
                case Keys.Left:
                    if (node != null && node.Expanded && node.HasChildren)
                        node.Expanded = false;
                    else if (node != null && node.ParentNode != null)
                        this.FocusedNode = node.ParentNode;
                    this.Invalidate();
                    break;
                case Keys.Right:
                    if (node != null && node.HasChildren)
                        node.Expanded = true;
                    this.Invalidate();
                    break;
                case Keys.Space:
                case Keys.F2:
                    if (node != null && this.FocusedColumn != null)
                        this.ActivateCell(this.FocusedColumn);
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.CloseEditor();
            this.Focus();
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            TreeListHitInfo hit = this.CalcHitInfo(e.Location);
            if (hit.Node == null)
                return;
            if (hit.HitInfoType == HitInfoType.Button)
            {
                hit.Node.Expanded = !hit.Node.Expanded;
                this.Invalidate();
                return;
            }
            this.FocusedNode = hit.Node;
            if (hit.Column != null && hit.Column.OptionsColumn.AllowFocus)
            {
                this.FocusedColumn = hit.Column;
                this.ActivateCell(hit.Column);
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            TreeListHitInfo hit = this.CalcHitInfo(e.Location);
            if (hit.Node != null && hit.Node.HasChildren && hit.HitInfoType != HitInfoType.Button)
            {
                hit.Node.Expanded = !hit.Node.Expanded;
                this.Invalidate();
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            this.HideEditor();
            this.topRow = Math.Max(0, this.topRow - Math.Sign(e.Delta) * 3);
            this.Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.lockCount > 0)
                return;
            this.CalcLayout();
            Graphics g = e.Graphics;
            foreach (ColumnInfo info in this.viewInfo.ColumnsInfo)
            {
                info.Graphics = g;
                info.CaptionRect = Rectangle.FromLTRB(info.Bounds.Left + 4, info.Bounds.Top, info.Bounds.Right - 4, info.Bounds.Bottom);
                var args = new CustomDrawColumnHeaderEventArgs(g, new AppearanceObject(), info, this.headerPainter);
                if (this.CustomDrawColumnHeader != null)
                    this.CustomDrawColumnHeader(this, args);
                if (!args.Handled)
                    this.headerPainter.DrawObject(info);
            }
            for (int i = 0; i < this.viewInfo.Rows.Count; i++)
                this.DrawRow(g, this.viewInfo.Rows[i]);
            if (this.BorderStyle != BorderStyles.NoBorder)
                ControlPaint.DrawBorder(g, this.ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        private AppearanceObject RowAppearance(TreeListNode node)
        {
            var appearance = new AppearanceObject();
            appearance.BackColor = this.BackColor;
            appearance.ForeColor = this.ForeColor;
            appearance.Font = this.Font;
            appearance.Combine(this.Appearance.Row);
            if (node == this.focusedNode)
                appearance.Combine(this.Focused || this.ContainsFocus ? this.Appearance.FocusedRow : this.Appearance.HideSelectionRow);
            else if (this.selection.Contains(node))
                appearance.Combine(this.Appearance.SelectedRow);
            return appearance;
        }

        private void DrawRow(Graphics g, RowInfo row)
        {
            TreeListNode node = row.Node;
            AppearanceObject rowAppearance = this.RowAppearance(node);
            Rectangle content = this.ContentBounds;
            if (this.OptionsView.ShowIndicator)
            {
                Rectangle indicator = new Rectangle(content.Left, row.Bounds.Top, this.viewInfo.IndicatorWidth, row.Bounds.Height);
                g.FillRectangle(SystemBrushes.Control, indicator);
                if (node == this.focusedNode)
                    TextRenderer.DrawText(g, "\u25B6", this.Font, indicator, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            Rectangle indent = Rectangle.FromLTRB(content.Left + this.viewInfo.IndicatorWidth, row.Bounds.Top, row.DataLocation.X, row.Bounds.Bottom);
            using (var brush = new SolidBrush(this.OptionsView.ShowIndentAsRowStyle ? rowAppearance.BackColor : this.BackColor))
                g.FillRectangle(brush, indent);
            if (!row.ButtonBounds.IsEmpty)
            {
                Rectangle box = row.ButtonBounds;
                g.FillRectangle(SystemBrushes.Window, box);
                g.DrawRectangle(SystemPens.ControlDark, box.X, box.Y, box.Width - 1, box.Height - 1);
                int middle = box.Top + box.Height / 2;
                g.DrawLine(SystemPens.ControlText, box.Left + 2, middle, box.Right - 3, middle);
                if (!node.Expanded)
                    g.DrawLine(SystemPens.ControlText, box.Left + box.Width / 2, box.Top + 2, box.Left + box.Width / 2, box.Bottom - 3);
            }
            int imageIndex = node == this.focusedNode ? node.SelectImageIndex : node.ImageIndex;
            if (this.SelectImageList != null && imageIndex >= 0 && imageIndex < this.SelectImageList.Images.Count)
                g.DrawImage(this.SelectImageList.Images[imageIndex], row.ImageLocation.X, row.ImageLocation.Y, 16, 16);

            foreach (ColumnInfo info in this.viewInfo.ColumnsInfo)
            {
                Rectangle bounds = this.CellBounds(row, info);
                AppearanceObject appearance = new AppearanceObject();
                appearance.Combine(rowAppearance);
                if (node == this.focusedNode && info.Column == this.FocusedColumn && this.OptionsSelection.EnableAppearanceFocusedCell)
                    appearance.Combine(this.Appearance.FocusedCell);
                if (this.NodeCellStyle != null)
                    this.NodeCellStyle(this, new GetCustomNodeCellStyleEventArgs(node, info.Column, appearance));
                var args = new CustomDrawNodeCellEventArgs(g, bounds, appearance, node, info.Column);
                if (this.CustomDrawNodeCell != null)
                    this.CustomDrawNodeCell(this, args);
                if (!args.Handled)
                    this.Painter.DefaultPaintHelper.DrawNodeCell(args);
                if (this.OptionsView.ShowVertLines)
                    g.DrawLine(SystemPens.ControlLight, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
                if (this.OptionsView.ShowFocusedFrame && !args.Handled && this.Focused && node == this.focusedNode && info.Column == this.FocusedColumn)
                    ControlPaint.DrawFocusRectangle(g, bounds);
            }
            if (this.OptionsView.ShowHorzLines)
                g.DrawLine(SystemPens.ControlLight, row.DataLocation.X, row.Bounds.Bottom - 1, content.Right - 1, row.Bounds.Bottom - 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.ToolTipController = null;
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>The header of a column: Bounds, and the CaptionRect its caption is drawn in.</summary>
    public class ColumnInfo : ObjectInfoArgs
    {
        internal ColumnInfo(TreeListColumn column)
        {
            this.Column = column;
        }

        internal TreeListColumn Column { get; private set; }

        public Rectangle CaptionRect { get; set; }
    }

    public class ColumnsInfo : IEnumerable<ColumnInfo>
    {
        private readonly List<ColumnInfo> columns = new List<ColumnInfo>();

        /// <summary>The header of a visible column, or null.</summary>
        public ColumnInfo this[TreeListColumn column]
        {
            get { return this.columns.Find(info => info.Column == column); }
        }

        internal ColumnInfo First
        {
            get { return this.columns.Count > 0 ? this.columns[0] : null; }
        }

        internal void Clear()
        {
            this.columns.Clear();
        }

        internal void Add(ColumnInfo info)
        {
            this.columns.Add(info);
        }

        public IEnumerator<ColumnInfo> GetEnumerator()
        {
            return this.columns.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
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

    /// <summary>A row in view: its node, bounds, expand button, image and where its data starts.</summary>
    public class RowInfo
    {
        public Point StateImageLocation;

        internal RowInfo(TreeListNode node, Rectangle bounds)
        {
            this.Node = node;
            this.Bounds = bounds;
        }

        public TreeListNode Node { get; private set; }

        internal Rectangle Bounds { get; private set; }

        internal Rectangle ButtonBounds { get; set; }

        internal Point ImageLocation { get; set; }

        internal Point DataLocation { get; set; }
    }

    /// <summary>The cell a tip is about; the controller shows the tip's text and reads nothing from here.</summary>
    public class TreeListCellToolTipInfo
    {
        public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object obj)
        {
        }
    }

    /// <summary>
    /// The layout of a tree list: column headers fitted to its width (fixed-width columns keep theirs),
    /// and the rows in view, each with its indent, expand button, image and data location.
    /// </summary>
    public class TreeListViewInfo
    {
        private readonly TreeList treeList;

        public TreeListViewInfo(TreeList treeList)
        {
            this.treeList = treeList;
            this.ColumnsInfo = new ColumnsInfo();
            this.RC = new ResourceInfo();
            this.Rows = new List<RowInfo>();
        }

        public ColumnsInfo ColumnsInfo { get; private set; }

        public ResourceInfo RC { get; private set; }

        internal List<RowInfo> Rows { get; private set; }

        internal int IndicatorWidth { get; private set; }

        internal int RowsTop { get; private set; }

        internal void Calc(int topRow)
        {
            TreeList tree = this.treeList;
            Rectangle content = tree.ContentBounds;
            this.IndicatorWidth = tree.OptionsView.ShowIndicator ? 12 : 0;
            this.RowsTop = content.Top + tree.HeaderHeight;
            this.CalcColumns(tree, content);
            this.Rows.Clear();
            List<TreeListNode> nodes = tree.VisibleNodes();
            int top = this.RowsTop;
            for (int i = topRow; i < nodes.Count && top < content.Bottom; i++)
            {
                var row = new RowInfo(nodes[i], new Rectangle(content.Left, top, content.Width, tree.RowHeight));
                int indent = content.Left + this.IndicatorWidth + tree.IndentOf(nodes[i]);
                if (tree.OptionsView.ShowButtons && nodes[i].HasChildren && indent - 18 >= content.Left + this.IndicatorWidth)
                    row.ButtonBounds = new Rectangle(indent - 14, top + (tree.RowHeight - 9) / 2, 9, 9);
                row.ImageLocation = new Point(indent, top + (tree.RowHeight - 16) / 2);
                row.DataLocation = this.GetDataBoundsLocation(nodes[i], top);
                this.CalcStateImage(row);
                this.Rows.Add(row);
                top += tree.RowHeight;
            }
        }

        /// <summary>Where the data of a node starts: after the indicator, its indent, its image and state image.</summary>
        protected virtual Point GetDataBoundsLocation(TreeListNode node, int top)
        {
            int x = this.treeList.ContentBounds.Left + this.IndicatorWidth + this.treeList.IndentOf(node);
            if (this.treeList.SelectImageList != null)
                x += 18;
            return new Point(x + this.RC.StateImageSize.Width, top);
        }

        /// <summary>Places a row's state image, after the node's image.</summary>
        protected virtual void CalcStateImage(RowInfo ri)
        {
            int x = ri.ImageLocation.X + (this.treeList.SelectImageList != null ? 18 : 0);
            ri.StateImageLocation = new Point(x, ri.Bounds.Top + (ri.Bounds.Height - this.RC.StateImageSize.Height) / 2);
        }

        private void CalcColumns(TreeList tree, Rectangle content)
        {
            this.ColumnsInfo.Clear();
            List<TreeListColumn> columns = tree.VisibleColumns();
            int left = content.Left + this.IndicatorWidth;
            int available = content.Right - left;
            int fixedWidth = 0;
            int scalableWidth = 0;
            foreach (TreeListColumn column in columns)
            {
                if (column.OptionsColumn.FixedWidth)
                    fixedWidth += column.Width;
                else
                    scalableWidth += column.Width;
            }
            double scale = scalableWidth > 0 ? Math.Max(0, available - fixedWidth) / (double)scalableWidth : 1;
            int x = left;
            for (int i = 0; i < columns.Count; i++)
            {
                TreeListColumn column = columns[i];
                int width = column.OptionsColumn.FixedWidth ? column.Width : Math.Max(column.MinWidth, (int)(column.Width * scale));
                if (i == columns.Count - 1 && !column.OptionsColumn.FixedWidth)
                    width = Math.Max(column.MinWidth, content.Right - x);
                var info = new ColumnInfo(column);
                info.Bounds = new Rectangle(x, content.Top, width, tree.HeaderHeight);
                this.ColumnsInfo.Add(info);
                x += width;
            }
        }
    }
}
