/*
 * Shows a tree of TableNode rows as a flat, scrolled list that it paints itself, with check boxes,
 * a focused row and a drop-down editor. UpdateRows flattens the tree into the rows list, keeping
 * children only under expanded nodes. Painting, clicks, the wheel and the arrow keys all index
 * into that list, counted from firstRow, which is the scroll bar value while the bar is shown. The
 * editor is a ComboBox child that is created for each edit and disposed by closeEditor.
 * UpdateRows, scrolling, focus changes and StartEditor all call closeEditor first, so an editor
 * never stays over a cell that has moved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValriVia.Common;

namespace ValriVia.AdxControls
{
    /// <summary>
    /// A list or tree of rows with columns, optional row check boxes with a check-all box in the
    /// header, a focused row and a drop-down editor for ComboBox columns. Checking and focusing
    /// raise their events whether the user or the code makes the change; cell values raise the
    /// value events only when edited in the editor. With AutoHeight the table grows with its
    /// rows, up to AutoHeightMaxValue.
    /// </summary>
    [ComVisible(false)]
    public class Table : Control
    {
        private static readonly Color lineColor = Color.FromArgb(214, 214, 214);
        private static readonly Color headerColor = Color.FromArgb(243, 243, 243);
        private static readonly Color focusColor = Color.FromArgb(204, 232, 255);
        private readonly TableNodeCollection nodes;
        private readonly TableColumnCollection columns;
        private readonly VScrollBar scrollBar;
        /// <summary>
        /// The shown rows in display order: each root node, followed depth first by the children of
        /// expanded nodes only. Every row index in this class is a position in this list.
        /// </summary>
        private readonly List<TableNode> rows = new List<TableNode>();
        /// <summary>
        /// The focused node can be collapsed out of rows; it then stays focused but gets no
        /// highlight, and ensureVisible does nothing for it.
        /// </summary>
        private TableNode focusedNode;
        /// <summary>
        /// editor is non-null only while the editor is open; editorNode and editorColumn record the
        /// cell it edits, and all three are cleared together.
        /// </summary>
        private System.Windows.Forms.ComboBox editor;
        private TableNode editorNode;
        private TableColumn editorColumn;
        private bool autoHeight;
        private int autoHeightMaxValue;
        private bool columnHeadersVisible = true;
        private bool showCheckboxes;
        /// <summary>
        /// The nesting depth of BeginLoadNodes calls; UpdateRows does nothing while it is above
        /// zero.
        /// </summary>
        private int loading;

        public Table()
        {
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer sends all drawing
            // through OnPaint into a back buffer; Selectable lets Focus() in OnMouseDown take the
            // keyboard focus.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable |
                     ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = SystemColors.Window;
            Font = new Font("Segoe UI", 9F);
            nodes = new TableNodeCollection(this, null);
            columns = new TableColumnCollection(this);
            scrollBar = new VScrollBar();
            scrollBar.Dock = DockStyle.Right;
            scrollBar.Visible = false;
            // Scrolling moves every row, so an open editor would sit over the wrong cell; it is
            // closed and the rows are repainted.
            scrollBar.ValueChanged += delegate { closeEditor(); Invalidate(); };
            // The scroll bar is a docked child, so the layout code takes its width off the right
            // edge while it is visible.
            Controls.Add(scrollBar);
        }

        public event TableFocusedNodeChangedEventHandler FocusedNodeChanged;
        public event TableCheckedChangedEventHandler NodeCheckedChanged;
        public event TableCheckedChangingEventHandler HeaderCheckedChanging;
        public event TableValueChangingEventHandler NodeValueChanging;
        public event TableValueChangedEventHandler NodeValueChanged;

        public TableNodeCollection Nodes
        {
            get { return nodes; }
        }

        public TableColumnCollection Columns
        {
            get { return columns; }
        }

        public bool ShowCheckboxes
        {
            get { return showCheckboxes; }
            set
            {
                showCheckboxes = value;
                Invalidate();
            }
        }

        public bool ColumnHeadersVisible
        {
            get { return columnHeadersVisible; }
            set
            {
                columnHeadersVisible = value;
                // The header height changes where the rows start and how many fit, so the layout
                // and the scroll bar are rebuilt.
                UpdateRows();
            }
        }

        public bool AutoHeight
        {
            get { return autoHeight; }
            set
            {
                autoHeight = value;
                UpdateRows();
            }
        }

        /// <summary>The greatest height AutoHeight gives; 0 for no limit.</summary>
        public int AutoHeightMaxValue
        {
            get { return autoHeightMaxValue; }
            set
            {
                autoHeightMaxValue = value;
                UpdateRows();
            }
        }

        /// <summary>The check-all box: Checked when every row is, Indeterminate when some are.</summary>
        public CheckState HeaderCheckState { get; set; }

        public TableEditorBehavior EditorBehavior { get; set; }
        public bool MultiSelect { get; set; }
        public bool HighlightCheckedNode { get; set; }
        public string HighlightedText { get; set; }
        public bool UseDefaultStyle { get; set; }

        /// <summary>
        /// A depth-first walk over every node, expanded or not, with each node yielded before its
        /// children; each caller walks the whole tree again.
        /// </summary>
        private IEnumerable<TableNode> allNodes(TableNodeCollection collection)
        {
            foreach (TableNode node in collection)
            {
                yield return node;
                foreach (TableNode child in allNodes(node.Nodes))
                    yield return child;
            }
        }

        public int CheckedNodesCount
        {
            // Collapsed rows count too, because the walk ignores Expanded.
            get { return allNodes(nodes).Count(node => node.Checked); }
        }

        public TableNode FirstNode
        {
            get { return nodes.Count > 0 ? nodes[0] : null; }
        }

        /// <summary>The focused row; setting another row raises FocusedNodeChanged.</summary>
        public TableNode FocusedNode
        {
            get { return focusedNode; }
            set
            {
                // Setting the node that is already focused does nothing and raises no event.
                if (ReferenceEquals(focusedNode, value))
                    return;
                closeEditor();
                focusedNode = value;
                // This scrolls the row into view; a null node or a collapsed-away node leaves the
                // scroll position alone.
                ensureVisible(value);
                Invalidate();
                if (FocusedNodeChanged != null)
                    FocusedNodeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>The first root row whose value in the column equals the given one.</summary>
        public TableNode FindNode(TableColumn column, object value)
        {
            return nodes.Find(column, value);
        }

        /// <summary>Rows added between BeginLoadNodes and EndLoadNodes are laid out once, at the end.</summary>
        public void BeginLoadNodes()
        {
            loading++;
        }

        public void EndLoadNodes()
        {
            // The guard keeps an extra EndLoadNodes from taking the counter below zero. Example:
            // Begin, Begin, End leaves 1 and UpdateRows returns early; the second End reaches 0
            // and the rows are laid out.
            if (loading > 0)
                loading--;
            UpdateRows();
        }

        public void CheckAllNodes()
        {
            // The walk is copied into a list first, so the loop runs over a fixed snapshot rather
            // than the live lazy walk.
            foreach (TableNode node in allNodes(nodes).ToList())
                node.Checked = true;
        }

        public void UncheckAllNodes()
        {
            foreach (TableNode node in allNodes(nodes).ToList())
                node.Checked = false;
        }

        internal void OnNodeCheckedChanged(TableNode node)
        {
            // The header state is worked out again over the whole tree each time. Example: with 3
            // nodes, 0 checked gives Unchecked, 2 give Indeterminate and 3 give Checked; an empty
            // tree gives Unchecked.
            int count = CheckedNodesCount;
            HeaderCheckState = count == 0 ? CheckState.Unchecked
                : count == allNodes(nodes).Count() ? CheckState.Checked : CheckState.Indeterminate;
            Invalidate();
            if (NodeCheckedChanged != null)
                NodeCheckedChanged(this, new TableCheckedChangedEventArgs(node, node.Checked));
        }

        #region layout

        private int rowHeight
        {
            // One height, 22 pixels scaled to the screen DPI, serves for every row and for the
            // header.
            get { return DPIUtils.GetDPISize(22, DPIUtils.DPI); }
        }

        private int headerHeight
        {
            get { return columnHeadersVisible ? rowHeight : 0; }
        }

        private int checkWidth
        {
            // The check-box gutter to the left of the first column; it is 0 when hidden, so the
            // columns start right after the border.
            get { return showCheckboxes ? DPIUtils.GetDPISize(22, DPIUtils.DPI) : 0; }
        }

        private int visibleRowCount
        {
            // Counts the rows that fit whole below the header and the 2-pixel border, never fewer
            // than 1. Example: with a client height of 200 and 22-pixel header and rows, (200 - 22
            // - 2) / 22 = 8.
            get { return Math.Max(1, (ClientSize.Height - headerHeight - 2) / rowHeight); }
        }

        /// <summary>
        /// Rebuilds the list of shown rows (children of expanded rows only), drops a focus on a
        /// removed row, sizes the table when AutoHeight is on and sets the scroll bar.
        /// </summary>
        internal void UpdateRows()
        {
            // While loading, rows and the scroll bar stay stale until EndLoadNodes brings the
            // count back to zero.
            if (loading > 0)
                return;
            // The editor is closed before row indexes change under it.
            closeEditor();
            rows.Clear();
            addRows(nodes);
            // Focus survives while the node is anywhere in the tree, even collapsed. It drops only
            // when the node is removed, and the field is set directly, so no FocusedNodeChanged is
            // raised.
            if (focusedNode != null && !allNodes(nodes).Contains(focusedNode))
                focusedNode = null;
            if (autoHeight)
            {
                // Example: with 5 rows, a 22-pixel header and 22-pixel rows, the height is 22 +
                // 110 + 2 = 134; a limit of 100 cuts it to 100.
                int height = headerHeight + Math.Max(rows.Count, 0) * rowHeight + 2;
                if (autoHeightMaxValue > 0)
                    height = Math.Min(height, autoHeightMaxValue);
                // The floor keeps the header and border showing when the table has no rows or the
                // limit is very small.
                Height = Math.Max(height, headerHeight + 2);
            }
            updateScrollBar();
            Invalidate();
        }

        private void addRows(TableNodeCollection collection)
        {
            foreach (TableNode node in collection)
            {
                rows.Add(node);
                if (node.Expanded)
                    addRows(node.Nodes);
            }
        }

        private void updateScrollBar()
        {
            // Counts the rows that don't fit on one screen; the bar shows only when this is above
            // zero.
            int hidden = rows.Count - visibleRowCount;
            scrollBar.Visible = hidden > 0;
            scrollBar.Minimum = 0;
            scrollBar.LargeChange = visibleRowCount;
            // With Maximum at rows.Count - 1 and LargeChange at visibleRowCount, the highest value
            // the user can reach is rows.Count - visibleRowCount, which equals hidden. Example: 30
            // rows with 8 visible give Maximum 29 and top rows 0 to 22.
            scrollBar.Maximum = Math.Max(0, rows.Count - 1);
            // Clamps the value after the rows shrink; the change raises ValueChanged, which closes
            // the editor and repaints.
            if (scrollBar.Value > Math.Max(0, hidden))
                scrollBar.Value = Math.Max(0, hidden);
        }

        private int firstRow
        {
            get { return scrollBar.Visible ? scrollBar.Value : 0; }
        }

        private void ensureVisible(TableNode node)
        {
            int index = rows.IndexOf(node);
            // Does nothing when the row isn't shown or every row already fits.
            if (index < 0 || !scrollBar.Visible)
                return;
            // Scrolls as little as possible. Example: with 8 visible and the value at 0, row 10
            // sets the value to 3, so rows 3 to 10 show.
            if (index < scrollBar.Value)
                scrollBar.Value = index;
            else if (index >= scrollBar.Value + visibleRowCount)
                scrollBar.Value = index - visibleRowCount + 1;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A new height changes visibleRowCount and with it whether the bar is needed.
            updateScrollBar();
        }

        /// <summary>The left and right edges of each shown column; the last one fills the width.</summary>
        private List<KeyValuePair<TableColumn, Rectangle>> columnBounds(int top, int height)
        {
            var bounds = new List<KeyValuePair<TableColumn, Rectangle>>();
            // The right edge leaves out the scroll bar and the 1-pixel border; x starts past the
            // border and the check gutter.
            int right = ClientSize.Width - (scrollBar.Visible ? scrollBar.Width : 0) - 1;
            int x = 1 + checkWidth;
            var visible = columns.Where(column => column.Visible).ToList();
            for (int i = 0; i < visible.Count; i++)
            {
                // Columns before the last take their DPI-scaled Width, but no less than
                // MinimumWidth; the last one takes what is left, or 0 once the others have used up
                // the width.
                int width = i == visible.Count - 1 ? Math.Max(right - x, 0)
                    : Math.Max(DPIUtils.GetDPISize(visible[i].Width, DPIUtils.DPI), visible[i].MinimumWidth);
                bounds.Add(new KeyValuePair<TableColumn, Rectangle>(visible[i], new Rectangle(x, top, width, height)));
                x += width;
            }
            return bounds;
        }

        private Rectangle rowBounds(int index)
        {
            // Rows are placed relative to firstRow, so the row at firstRow sits right under the
            // header and earlier rows get negative tops.
            return new Rectangle(1, 1 + headerHeight + (index - firstRow) * rowHeight,
                ClientSize.Width - 2 - (scrollBar.Visible ? scrollBar.Width : 0), rowHeight);
        }

        private Rectangle checkBounds(Rectangle row)
        {
            int size = DPIUtils.GetDPISize(13, DPIUtils.DPI);
            // A 13-pixel box, DPI-scaled and centred in the gutter and in the row height.
            return new Rectangle(row.Left + (checkWidth - size) / 2, row.Top + (row.Height - size) / 2, size, size);
        }

        #endregion

        #region painting

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (columnHeadersVisible)
                paintHeader(g);
            // One row more than visibleRowCount is painted, so a partly shown row at the bottom is
            // drawn as well.
            for (int index = firstRow; index < rows.Count && index < firstRow + visibleRowCount + 1; index++)
                paintRow(g, rows[index], rowBounds(index));
            // The border is drawn last, over anything that rows painted at the edges.
            using (var pen = new Pen(lineColor))
                g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }

        private void paintHeader(Graphics g)
        {
            var header = new Rectangle(1, 1, ClientSize.Width - 2, headerHeight);
            using (var brush = new SolidBrush(headerColor))
                g.FillRectangle(brush, header);
            using (var pen = new Pen(lineColor))
            {
                g.DrawLine(pen, header.Left, header.Bottom - 1, header.Right, header.Bottom - 1);
                if (showCheckboxes)
                    drawCheckBox(g, checkBounds(header), HeaderCheckState);
                // One pixel less in height keeps the captions off the line under the header.
                foreach (var column in columnBounds(header.Top, header.Height - 1))
                {
                    drawText(g, column.Key.Caption, column.Value, column.Key.TextAlign, true);
                    g.DrawLine(pen, column.Value.Right - 1, header.Top + 3, column.Value.Right - 1, header.Bottom - 4);
                }
            }
        }

        private void paintRow(Graphics g, TableNode node, Rectangle row)
        {
            // The focused row is light blue while the table has the keyboard focus and grey
            // otherwise; OnGotFocus and OnLostFocus repaint so the colour switches.
            if (ReferenceEquals(node, focusedNode))
                using (var brush = new SolidBrush(Focused ? focusColor : Color.FromArgb(230, 230, 230)))
                    g.FillRectangle(brush, row);
            if (showCheckboxes)
                drawCheckBox(g, checkBounds(row), node.Checked ? CheckState.Checked : CheckState.Unchecked);
            bool first = true;
            foreach (var column in columnBounds(row.Top, row.Height))
            {
                Rectangle cell = column.Value;
                if (first)
                {
                    // The first column holds the tree: indent, expand glyph and the row's icon.
                    int indent = node.Level * DPIUtils.GetDPISize(16, DPIUtils.DPI);
                    cell = new Rectangle(cell.Left + indent, cell.Top, cell.Width - indent, cell.Height);
                    if (node.Image != null)
                    {
                        Image image = node.Image.GetImage(DPIUtils.DPI);
                        if (image != null)
                            g.DrawImage(image, cell.Left + 2, cell.Top + (cell.Height - image.Height) / 2, image.Width, image.Height);
                        // The text moves right whenever the node has an Image set, even when
                        // GetImage returns null for this DPI.
                        int shift = DPIUtils.GetDPISize(20, DPIUtils.DPI);
                        cell = new Rectangle(cell.Left + shift, cell.Top, cell.Width - shift, cell.Height);
                    }
                    first = false;
                }
                // Image columns draw only the centred sprite: no text and no combo button.
                if (column.Key.ColumnType == TableColumnType.Image)
                {
                    drawSprite(g, node.GetImageSprite(column.Key), cell);
                    continue;
                }
                // A null value falls back to the column's NullValue; if that is also null, the
                // cell stays empty.
                object value = node.GetValue(column.Key) ?? column.Key.NullValue;
                drawText(g, value == null ? string.Empty : value.ToString(), cell, column.Key.TextAlign, false);
                // The combo button is only drawn, over the right end of the cell; clicks on it are
                // handled by OnMouseDown like any other click in the column.
                if (column.Key.ColumnType == TableColumnType.ComboBox)
                    ControlPaint.DrawComboButton(g, cell.Right - rowHeight, cell.Top + 2, rowHeight - 3, cell.Height - 4,
                        ButtonState.Flat);
            }
        }

        private static void drawSprite(Graphics g, ValriVia.Styles.SpriteSet sprite, Rectangle cell)
        {
            Image image = sprite == null ? null : sprite.GetImage(DPIUtils.DPI);
            if (image != null)
                g.DrawImage(image, cell.Left + (cell.Width - image.Width) / 2, cell.Top + (cell.Height - image.Height) / 2,
                    image.Width, image.Height);
        }

        private void drawCheckBox(Graphics g, Rectangle bounds, CheckState state)
        {
            ButtonState look = ButtonState.Flat | (state == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal);
            // The mixed look is used for Indeterminate; look applies only to the other two states.
            if (state == CheckState.Indeterminate)
                ControlPaint.DrawMixedCheckBox(g, bounds, ButtonState.Checked | ButtonState.Flat);
            else
                ControlPaint.DrawCheckBox(g, bounds, look);
        }

        private void drawText(Graphics g, string text, Rectangle bounds, ContentAlignment align, bool bold)
        {
            // Text is one line, vertically centred, cut with an ellipsis; any alignment that isn't
            // a centre or right one is drawn left.
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
            if (align == ContentAlignment.MiddleCenter || align == ContentAlignment.TopCenter || align == ContentAlignment.BottomCenter)
                flags |= TextFormatFlags.HorizontalCenter;
            else if (align == ContentAlignment.MiddleRight || align == ContentAlignment.TopRight || align == ContentAlignment.BottomRight)
                flags |= TextFormatFlags.Right;
            // Keeps a 3-pixel margin on each side, and never a negative width.
            var inner = new Rectangle(bounds.Left + 3, bounds.Top, Math.Max(bounds.Width - 6, 0), bounds.Height);
            Color color = Enabled ? ForeColor : SystemColors.GrayText;
            if (bold)
                using (var font = new Font(Font, FontStyle.Bold))
                    TextRenderer.DrawText(g, text, font, inner, color, flags);
            else
                TextRenderer.DrawText(g, text, Font, inner, color, flags);
        }

        #endregion

        #region mouse and keyboard

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Every click takes the focus, which also repaints through OnGotFocus.
            Focus();
            // In the header only the check gutter does anything; a click on a caption is ignored.
            if (columnHeadersVisible && e.Y < 1 + headerHeight)
            {
                if (showCheckboxes && e.X < 1 + checkWidth)
                    toggleHeader();
                return;
            }
            // Example: with a 22-pixel header and rows, firstRow 5 and e.Y 50, (50 - 1 - 22) / 22
            // = 1, giving row 6. A click below the last row gives an index past the end and is
            // ignored.
            int index = firstRow + (e.Y - 1 - headerHeight) / rowHeight;
            if (index < 0 || index >= rows.Count)
                return;
            TableNode node = rows[index];
            // The row is focused before it is checked, expanded or edited, so FocusedNodeChanged
            // comes first and any open editor is closed.
            FocusedNode = node;
            if (showCheckboxes && e.X < 1 + checkWidth)
            {
                node.Checked = !node.Checked;
                return;
            }
            // A double click opens or closes a row's children.
            if (node.HasChilds && e.Clicks > 1)
            {
                node.Expanded = !node.Expanded;
                UpdateRows();
                return;
            }
            // The height of 0 is fine here because only the left and right edges are compared.
            var column = columnBounds(0, 0).FirstOrDefault(c => e.X >= c.Value.Left && e.X < c.Value.Right).Key;
            // StartEditor always opens the first visible ComboBox column, so a click in any
            // ComboBox column edits that first one.
            if (column != null && column.ColumnType == TableColumnType.ComboBox &&
                (EditorBehavior == TableEditorBehavior.None && e.Button == MouseButtons.Left ||
                 EditorBehavior == TableEditorBehavior.MiddleClickAndF2 && e.Button == MouseButtons.Middle))
                StartEditor(node);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (scrollBar.Visible)
                scrollBar.Value = Math.Max(0, Math.Min(scrollBar.Value - Math.Sign(e.Delta) * 3, rows.Count - visibleRowCount));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Without this, the form would use Up and Down for its own navigation and they would
            // never reach OnKeyDown.
            return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // The index is -1 when no row is focused or the focused row is collapsed away; Down
            // then focuses the first row and Up does nothing.
            int index = focusedNode == null ? -1 : rows.IndexOf(focusedNode);
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (index > 0)
                        FocusedNode = rows[index - 1];
                    break;
                case Keys.Down:
                    if (index + 1 < rows.Count)
                        FocusedNode = rows[index + 1];
                    break;
                case Keys.Space:
                    if (focusedNode != null && showCheckboxes)
                        focusedNode.Checked = !focusedNode.Checked;
                    break;
                case Keys.F2:
                    // F2 opens the editor under every behaviour except Disabled, while the mouse
                    // opens it only under None or MiddleClickAndF2.
                    if (focusedNode != null && EditorBehavior != TableEditorBehavior.Disabled)
                        StartEditor(focusedNode);
                    break;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        /// <summary>
        /// The header box checks or unchecks every row, unless a HeaderCheckedChanging handler
        /// cancels it.
        /// </summary>
        private void toggleHeader()
        {
            // Unchecked and Indeterminate both lead to checking all rows; only Checked leads to
            // unchecking them.
            bool newValue = HeaderCheckState != CheckState.Checked;
            var args = new TableCheckedChangingEventArgs(newValue);
            if (HeaderCheckedChanging != null)
                HeaderCheckedChanging(this, args);
            if (args.Cancel)
                return;
            if (newValue)
                CheckAllNodes();
            else
                UncheckAllNodes();
        }

        #endregion

        #region editor

        /// <summary>
        /// Opens the drop-down editor of the first ComboBox column on the row. A picked item goes
        /// through NodeValueChanging, which may replace it, is stored, and raises NodeValueChanged.
        /// </summary>
        public void StartEditor(TableNode node)
        {
            var column = columns.FirstOrDefault(c => c.Visible && c.ColumnType == TableColumnType.ComboBox);
            int index = rows.IndexOf(node);
            // The row must be in rows, because its cell bounds come from its shown index.
            if (column == null || index < 0 || EditorBehavior == TableEditorBehavior.Disabled)
                return;
            closeEditor();
            // Scrolling comes before the cell is measured, so rowBounds uses the new firstRow. Its
            // ValueChanged calls closeEditor again, which returns at once because the editor is
            // already null.
            ensureVisible(node);
            Rectangle cell = columnBounds(rowBounds(index).Top, rowHeight).First(c => c.Key == column).Value;
            editorNode = node;
            editorColumn = column;
            editor = new System.Windows.Forms.ComboBox();
            editor.DropDownStyle = ComboBoxStyle.DropDownList;
            editor.Font = Font;
            editor.Bounds = cell;
            // At least one item is shown in the drop-down.
            editor.MaxDropDownItems = Math.Max(1, column.MaxPopupItemsCount);
            editor.Items.AddRange(column.Items.ToArray());
            object value = node.GetValue(column);
            // A match by equality is tried first, then one by ToString. Example: a stored 3
            // against the items "1", "2", "3" selects "3". With no match the index stays -1 and
            // nothing is selected.
            editor.SelectedIndex = column.Items.IndexOf(value);
            if (editor.SelectedIndex < 0 && value != null)
                editor.SelectedIndex = column.Items.FindIndex(item => item != null && item.ToString() == value.ToString());
            // SelectionChangeCommitted is raised only by a user's pick, so the SelectedIndex set
            // above doesn't commit anything.
            editor.SelectionChangeCommitted += delegate { commitEditor(); };
            // Closing waits for BeginInvoke, so the editor isn't removed and disposed inside its
            // own Leave event.
            editor.Leave += delegate { BeginInvoke((MethodInvoker)closeEditor); };
            Controls.Add(editor);
            editor.Focus();
            editor.DroppedDown = true;
        }

        private void commitEditor()
        {
            if (editor == null)
                return;
            // The node and column are copied before closeEditor clears the fields.
            TableNode node = editorNode;
            TableColumn column = editorColumn;
            // NewValue starts as the picked item, and a NodeValueChanging handler may replace it;
            // whatever it holds afterwards is what is stored and reported.
            var changing = new TableValueChangingEventArgs(editor.SelectedItem);
            closeEditor();
            if (NodeValueChanging != null)
                NodeValueChanging(this, changing);
            node.SetValue(column, changing.NewValue);
            if (NodeValueChanged != null)
                NodeValueChanged(this, new TableValueChangedEventArgs(node, column, changing.NewValue));
        }

        private void closeEditor()
        {
            if (editor == null)
                return;
            // The fields are cleared before Remove and Dispose, so a call to closeEditor that runs
            // during them finds no editor and returns.
            var closing = editor;
            editor = null;
            editorNode = null;
            editorColumn = null;
            Controls.Remove(closing);
            closing.Dispose();
            // Focus goes back to the table, so the arrow keys and F2 keep working after the editor
            // closes.
            Focus();
        }

        #endregion
    }
}
