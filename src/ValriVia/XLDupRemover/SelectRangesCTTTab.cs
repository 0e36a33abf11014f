/*
 * A wizard tab where the user picks the worksheet for the second table. It lists visible workbooks
 * as level-0 nodes and their visible worksheets as level-1 nodes, preselects a sheet other than
 * the one holding the first range, and mirrors tree focus into Excel. Both ranges live in
 * owner.ActionProcess: FirstSourceCTR holds the first table and SecondSourceCTR the second.
 * Validate checks the second range on its own and for overlap with the first. Focus changes do not
 * touch Excel directly; instead they post callbacks on owner.AsyncDispatcher that activate the
 * chosen workbook or sheet and reset the lookup controller. The constructor fills the tree with
 * the focus handler detached, reattaches it, then picks the default sheet and syncs focus to any
 * existing second range.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValriVia.AdxControls;
using ValriVia.Common;
using ValriVia.XL;
using ValriVia.XLDupRemover.Actions;
using ValriVia.XLDupRemover.Localization;
using Microsoft.Office.Interop.Excel;

#endregion

namespace ValriVia.XLDupRemover
{
    [ComVisible(false)]
    public class SelectRangesCTTTab : CustomTab
    {
        #region Private vars

        private DrwWizard owner;

        #endregion

        public SelectRangesCTTTab(DrwWizard wizard) : base(true, 2, 5)
        {
            this.owner = wizard;
            this.ID = 2;

            InitializeComponent();
            wizardStepControl.CaptionSuperToolTipImageSprite =
                AddinDPISprites.Compare_two_tables_step_2;

            // Initialize is deferred through the owner's dispatcher rather than run here. When it
            // runs it hooks ParentChanged and performs an initial sync with the second range.
            owner.AsyncDispatcher.PostCallback(
                "SelectRangesCTTTab.Initialize",
                (param) => { Initialize(); }, null, 50);


            // The handler is detached while the tree is cleared and refilled, so a focus change
            // during loading does not post workbook or sheet activations to Excel. Removing a
            // handler that was never added is a no-op in C#.
            tree.FocusedNodeChanged -= new TableFocusedNodeChangedEventHandler(
                this.onTree_FocusedNodeChanged);
            fillSheetsTree(this.tree);
            this.tree.FocusedNodeChanged += new TableFocusedNodeChangedEventHandler(
                this.onTree_FocusedNodeChanged);

            // Must run after the tree is filled, because the default second sheet is found by
            // walking tree nodes.
            initializeControls();
            applyLanguage();

            // With the handler attached again, focusing the existing second range's sheet here
            // also posts its activation.
            OnSelectedChange();
        }

        protected override void OnDPIChanged()
        {
            base.OnDPIChanged();
            // Keeps the tree's bottom a DPI-scaled 18 above the range text box. In the designer
            // layout the text box Top is 348 and the tree Top is 128, so the height is 348 - 128 -
            // 18 = 202, the designed tree height.
            tree.Height = textBoxRange.Top - tree.Top - DPIUtils.GetDPISize(18, this.DPI);
        }

        private void applyLanguage()
        {
            tableColumn.Caption = ui.sheetsTreeColumn;
            labelSelectSecondRange.Text = ui.lblSelectSecondRange;
            wizardStepControl.CaptionText = ui.txtSelectRangesCTT;
        }

        /// <summary>
        /// Chooses a default second sheet next to the first range's sheet. It tries the next sheet
        /// in the same workbook, then the previous one, then the first sheet of the next workbook
        /// node, then that of the previous workbook node. With the first range on Sheet2 of a book
        /// listing Sheet1 to Sheet3, it picks Sheet3. If no other sheet is found, SecondSourceCTR
        /// is left unchanged.
        /// </summary>
        private void initializeControls()
        {
            Worksheet sheet = null;
            Workbooks books = null;
            Workbook  book  = null;
            Sheets    sheets = null;
            Worksheet wSheet = null;
            try
            {
                ActionProcess process = owner.ActionProcess;

                // When no first range controller is set yet, the master controller is used so that
                // the first range's sheet can still be read.
                if (owner.ActionProcess.FirstSourceCTR.Item == null)
                    process.FirstSourceCTR.Item = owner.selectRangeControllerItemMaster;

                sheet = process.FirstSourceCTR.Item.SelectedRange
                               .GetWorksheet();

                // The first range's sheet may be missing from the tree; a hidden sheet or a
                // workbook without a visible window gives null here and no default is picked.
                TableNode sheetNode = findSheetNode(sheet);
                if (sheetNode == null)
                    return;
                TableNode bookNode = sheetNode.ParentNode;
                TableNode sheetNodeNew = null;

                if (bookNode.HasChilds)
                {
                    sheetNodeNew = sheetNode.NextNode;
                    if (sheetNodeNew == null)
                        sheetNodeNew = sheetNode.PrevNode;
                }

                if (sheetNodeNew == null)
                {
                    TableNode bookNodeNew = bookNode.NextNode;
                    if (bookNodeNew == null)
                        bookNodeNew = bookNode.PrevNode;
                    // The neighbouring workbook is used only if it lists at least one sheet. A
                    // workbook node with no visible worksheets yields no default.
                    if (bookNodeNew != null && bookNodeNew.HasChilds)
                        sheetNodeNew = bookNodeNew.FirstNode;
                }

                if (sheetNodeNew != null)
                {
                    books = adxExcelUtils.Application.Workbooks;
                    // Node text is the workbook or sheet name, so it serves as the key into the
                    // Excel collections.
                    book = books[sheetNodeNew.ParentNode.GetValue(tableColumn)];
                    if (book == null)
                        return;
                    sheets = book.Worksheets;
                    wSheet = sheets[sheetNodeNew.GetValue(tableColumn)] as Worksheet;
                    if (wSheet == null)
                        return;

                    book.Activate();
                    wSheet.Activate();

                    // The lookup controller is attached and reset only after both the workbook and
                    // the sheet were found and activated; each early return above skips this.
                    process.SecondSourceCTR.Item = owner.selectRangeControllerItemLookup;
                    process.SecondSourceCTR.Item.Reset(null);
                }
            }
            finally
            {
                // Releases whatever was fetched, including on the early returns above.
                if (sheet != null)
                    Marshal.ReleaseComObject(sheet);
                sheet = null;
                if (books != null)
                    Marshal.ReleaseComObject(books);
                books = null;
                if (book != null)
                    Marshal.ReleaseComObject(book);
                book = null;
                if (sheets != null)
                    Marshal.ReleaseComObject(sheets);
                sheets = null;
                if (wSheet != null)
                    Marshal.ReleaseComObject(wSheet);
                wSheet = null;
            }
        }

        /// <summary>
        /// Calling OnParentChanged raises ParentChanged, so on_ParentChanged runs once right away
        /// to sync focus if the tab already has a parent. It runs again on any later reparenting.
        /// </summary>
        internal override void Initialize()
        {
            this.ParentChanged += new EventHandler(this.on_ParentChanged);

            this.OnParentChanged(new EventArgs());
        }

        /// <summary>
        /// doSelectedChanging runs its range checks first; the tab's validity is then whatever
        /// base.Validate returns.
        /// </summary>
        internal override bool Validate()
        {
            doSelectedChanging();
            return base.Validate();
        }

        /// <summary>
        /// Only a non-empty second range is synced. Its workbook node is expanded and its sheet
        /// node focused, which posts activation through the focus handler, and then the range is
        /// selected in Excel. A sheet not listed in the tree skips the focus step, but the range is
        /// still selected.
        /// </summary>
        internal void OnSelectedChange()
        {
            ActionProcess process = owner.ActionProcess;

            if (process.SecondSourceCTR.Item != null &&
                !process.SecondSourceCTR.Item.IsEmptyRange())
            {
                Worksheet sheet = null;
                try
                {
                    sheet = process.SecondSourceCTR.Item.SelectedRange
                                   .GetWorksheet();
                    TableNode node = findSheetNode(sheet);
                    if (node != null)
                    {
                        node.ParentNode.ExpandAll();
                        tree.FocusedNode = node;
                    }
                    process.SecondSourceCTR.Item.SelectedRange.Select(false);
                }
                finally
                {
                    if (sheet != null)
                        Marshal.ReleaseComObject(sheet);
                    sheet = null;
                }
            }
        }

        /// <summary>
        /// Brings the second range's sheet to the front when it has a range, then validates the
        /// second range on its own and against the first. Despite the numbering, range1 is the
        /// second table and range2 the first. Both are released in the finally block even if a
        /// check throws.
        /// </summary>
        private void doSelectedChanging()
        {
            ActionProcess process = owner.ActionProcess;

            if (!process.SecondSourceCTR.Item.IsEmptyRange())
                process.SecondSourceCTR.Item.SelectedRange.ActivateWorksheet();

            Range range1 = null;
            Range range2 = null;
            try
            {
                range1 = process.SecondSourceCTR.Item.GetRange();
                process.ValidateSecondRange(range1);

                range2 = process.FirstSourceCTR.Item.GetRange();
                process.ValidateRangeIntersected(range1, range2,
                    messages.msgWarningRangesIntersected);
            }
            finally
            {
                if (range1 != null)
                    Marshal.ReleaseComObject(range1);
                range1 = null;
                if (range2 != null)
                    Marshal.ReleaseComObject(range2);
                range2 = null;
            }
        }

        /// <summary>
        /// Only the parent workbook is released here; the sheet stays owned by the caller, who
        /// releases it.
        /// </summary>
        private TableNode findSheetNode(Worksheet sheet)
        {
            string sheetName = sheet.Name;
            Workbook book = (Workbook) sheet.Parent;
            string bookName = book.Name;
            adxUtils.ReleaseComObject(book);

            return findSheetNode(bookName, sheetName);
        }

        /// <summary>
        /// Matches names with C# string equality, so the comparison is exact and case-sensitive.
        /// Returns null for a hidden sheet or for a workbook without a visible window, since
        /// fillSheetsTree never listed them.
        /// </summary>
        private TableNode findSheetNode(string workbookName, string worksheetName)
        {
            if (tree.Nodes == null) return null;
            foreach (TableNode book in tree.Nodes)
            {
                if (book.Level == 0 &&
                    (string) book.GetValue(tableColumn) == workbookName)
                {
                    foreach (TableNode sheet in book.Nodes)
                        if ((string) sheet.GetValue(tableColumn) == worksheetName)
                            return sheet;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the tree from scratch. A workbook is listed only if it has at least one window
        /// and its first window is visible. Under it, only worksheets that are visible (neither
        /// hidden nor very hidden) and of type xlWorksheet are listed. A workbook that passes but
        /// has no such sheets still gets an empty node. COM collections are 1-based, hence the
        /// loops from 1 to Count.
        /// </summary>
        private void fillSheetsTree(Table aTree)
        {
            object objWSheet = null;
            Worksheet worksheet = null;
            Workbook workbook = null;
            Workbooks workbooks = null;
            Window window = null;
            Sheets workSheets = null;
            workbooks = adxExcelUtils.Application.Workbooks;

            aTree.BeginLoadNodes();
            try
            {
                aTree.Nodes.Clear();
                for (int i = 1; i <= workbooks.Count; i++)
                {
                    Windows xlWins = null;
                    try
                    {
                        workbook = workbooks[i];
                        xlWins = workbook.Windows;
                        // continue still runs the finally block below, so the windows, window and
                        // workbook are released for skipped workbooks too.
                        if (xlWins.Count == 0)
                            continue;

                        window = xlWins[1];
                        if (!window.Visible)
                            continue;

                        workSheets = workbook.Worksheets;
                        try
                        {
                            TableNode rootNode = aTree.Nodes.Add(
                                DPISprites.Workbook,
                                workbook.Name);
                            // Populate Sheets list
                            for (int j = 1; j <= workSheets.Count; j++)
                            {
                                objWSheet = workSheets[j];
                                // as returns the same reference as objWSheet, so only objWSheet is
                                // released below and worksheet is just cleared.
                                worksheet = objWSheet as Worksheet;

                                try
                                {
                                    if (worksheet != null
                                        && worksheet.Visible == XlSheetVisibility.xlSheetVisible
                                        && worksheet.Type == XlSheetType.xlWorksheet)
                                    {
                                        rootNode.Nodes.Add(
                                            DPISprites.Worksheet,
                                            worksheet.Name);
                                    }
                                }
                                finally
                                {
                                    worksheet = null;
                                    adxUtils.ReleaseComObject(objWSheet);
                                    objWSheet = null;
                                }
                            }
                        }
                        finally
                        {
                            adxUtils.ReleaseComObject(workSheets);
                            workSheets = null;
                        }
                    }
                    finally
                    {
                        if (xlWins != null)
                        {
                            Marshal.ReleaseComObject(xlWins);
                            xlWins = null;
                        }
                        if (window != null)
                        {
                            Marshal.ReleaseComObject(window);
                            window = null;
                        }
                        adxUtils.ReleaseComObject(workbook);
                        workbook = null;
                    }
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(workbooks);
                workbooks = null;
                // EndLoadNodes sits in the finally block so the tree leaves load mode even if
                // reading Excel fails.
                aTree.EndLoadNodes();
            }
        }

        /// <summary>
        /// Select  sheet in specified workbook on the first SELECT_RANGES step.
        /// </summary>
        /// <param name="bookName"></param>
        /// <param name="sheetName"></param>
        public void setFocusNode(string bookName, string sheetName)
        {
            // Focus moves only when both names are found. Focusing runs onTree_FocusedNodeChanged,
            // which posts activation of that sheet.
            TableNode bookNode = tree.FindNode(tableColumn, bookName);
            if (bookNode != null && bookNode.HasChilds)
            {
                TableNode sheetNode = bookNode.FindNode(tableColumn, sheetName);
                if (sheetNode != null)
                    tree.FocusedNode = sheetNode;
            }
        }

        /// <summary>
        /// Unlike OnSelectedChange, focus moves only when the sheet node differs from the current
        /// one, so an already focused sheet does not post another activation. The range itself is
        /// not selected here.
        /// </summary>
        internal void TrySetFocusedNode()
        {
            Worksheet sheet = null;

            try
            {
                if (owner.ActionProcess.SecondSourceCTR.Item.IsEmptyRange())
                    return;

                sheet = owner.ActionProcess.SecondSourceCTR.Item.SelectedRange
                             .GetWorksheet();

                TableNode sheetNode = findSheetNode(sheet);

                if (sheetNode != null && sheetNode != this.tree.FocusedNode)
                {
                    sheetNode.ParentNode.ExpandAll();
                    this.tree.FocusedNode = sheetNode;
                }
            }
            finally
            {
                if (sheet != null)
                    Marshal.ReleaseComObject(sheet);
                sheet = null;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        private void on_ParentChanged(object sender, EventArgs e)
        {
            // Detaching from a parent is ignored; attaching re-syncs focus with the second range.
            if (Parent == null) return;

            this.OnSelectedChange();
        }

        private void onTree_FocusedNodeChanged(object sender, EventArgs e)
        {
            // Level 0 nodes are workbooks and level 1 nodes are worksheets; other levels do
            // nothing.
            TableNode node = tree.FocusedNode;
            if (node == null) return;
            Workbooks books=null;
            Workbook book = null;
            Sheets sheets = null;
            Worksheet worksheet = null;
            try
            {
                ActionProcess process = owner.ActionProcess;

                switch (node.Level)
                {
                    case 0:
                     
                        // Failures while looking up the workbook or posting the callback are
                        // swallowed, so the focus event never throws into the tree control.
                        try
                        {
                            books = adxExcelUtils.Application.Workbooks;
                            object wbName = node.GetValue(tableColumn);
                            
                            book = books[wbName];
                            // The workbook's active sheet is read and released at once; the
                            // activation work itself is deferred.
                            worksheet = book.ActiveSheet as Worksheet;
                            adxUtils.ReleaseComObject(worksheet);
                            worksheet = null;
                            // Only the workbook name is posted, not the COM object, so the
                            // callback looks the workbook up again when it runs rather than
                            // holding one from this call.
                            owner.AsyncDispatcher.PostCallback("WorkBook.Activate", (workbookName) => {
                                   Workbooks bs = adxExcelUtils.Application.Workbooks;
                                   if (bs != null)
                                   {
                                       Workbook b  = bs[workbookName];
                                       if (b != null)
                                       {
                                           b.OpenMinimizedWindow();
                                           b.Activate();
                                           adxUtils.ReleaseComObject(b);
                                       }
                                       // seems that we're in the middle of a PropertyChanged event, au. reset selection
                                       owner.selectRangeControllerItemLookup.Reset(null);
                                       adxUtils.ReleaseComObject(bs);
                                   }
                               }, wbName, 20);

                            this.tree.Focus();
                        }
                        catch (Exception)
                        {
                            // Do not throw ex;
                        }
                        break;
                    case 1:
                        
                        try
                        {
                            books = adxExcelUtils.Application.Workbooks;
                            book = books[node.ParentNode.GetValue(tableColumn)];
                            sheets = book.Worksheets;
                            // worksheet is passed as the callback's state and is not released in
                            // the finally block below, so it is still a live object when the
                            // callback runs.
                            worksheet = sheets[node.GetValue(tableColumn)] as Worksheet;

                            // Yes, we could activate worksheet here but since we are deleting and adding the range controls
                            // it makes Excel active the first worksheet and forces the workbook window to the front.
                            // Resolution: Post the call as an async operation
                            owner.AsyncDispatcher.PostCallback("WorkSheet.Activate", (ws) => {
                                    // The callback reaches the workbook through the sheet's Parent
                                    // and opens its window before activating the sheet.
                                    Workbook wbook  = (ws as Worksheet).Parent as Workbook;
                                    if (wbook != null)
                                    {
                                      wbook.OpenMinimizedWindow();
                                    }

                                    adxWorksheetUtils.Activate(ws as Worksheet);
                                    // seems that we're in the middle of a PropertyChanged event, au. reset selection
                                    owner.selectRangeControllerItemLookup.Reset(null);
                            }, worksheet, 20);




                            this.tree.Focus();
                        }
                        catch (Exception)
                        {
                            // Do not throw ex;
                        }
                        break;
                }
            }
            finally
            {
                // sheets, book and books are released whether the case succeeded or threw.
                adxUtils.ReleaseComObject(sheets);
                sheets = null;
                            
                adxUtils.ReleaseComObject(book);
                book = null;
                adxUtils.ReleaseComObject(books);
                books = null;
            }
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Managed designer components are disposed only when disposing is true, that is, on an
            // explicit Dispose rather than during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The tree is anchored on all four sides so it grows with the tab, and the range text box
        /// is anchored to the bottom, left and right. OnDPIChanged keeps the gap between them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectRangesCTTTab));
            this.wizardStepControl = new ValriVia.Templates.CustomControls.WizardStepControl();
            this.tree = new ValriVia.AdxControls.Table();
            this.tableColumn = new ValriVia.AdxControls.TableColumn();
            this.labelSelectSecondRange = new ValriVia.AdxControls.Label();
            this.textBoxRange = new ValriVia.AdxControls.TextBox();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionSuperToolTipImage = ((System.Drawing.Image)(AddinImages.compare_two_tables_step_2));
            this.wizardStepControl.CaptionText = "";
            this.wizardStepControl.CaptionToolTipVisible = true;
            this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
            this.wizardStepControl.Name = "wizardStepControl";
            this.wizardStepControl.PanelType = ValriVia.AdxControls.PanelType.Flat;
            this.wizardStepControl.Size = new System.Drawing.Size(568, 28);
            this.wizardStepControl.StepText = "";
            this.wizardStepControl.TabIndex = 2;
            this.wizardStepControl.Text = null;
            // 
            // tree
            // 
            this.tree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tree.AutoHeightMaxValue = 0;
            this.tree.ColumnHeadersVisible = false;
            this.tree.Columns.Add(this.tableColumn);
            this.tree.EditorBehavior = ValriVia.AdxControls.TableEditorBehavior.Disabled;
            this.tree.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.tree.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tree.HighlightedText = null;
            this.tree.Location = new System.Drawing.Point(137, 128);
            this.tree.MultiSelect = false;
            this.tree.Name = "tree";
            this.tree.Size = new System.Drawing.Size(329, 202);
            this.tree.TabIndex = 5;
            this.tree.UseDefaultStyle = true;
            // 
            // tableColumn
            // 
            this.tableColumn.AllowHighlightText = true;
            this.tableColumn.AllowSort = false;
            this.tableColumn.Caption = "Select worksheet";
            this.tableColumn.Checked = false;
            this.tableColumn.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumn.ColumnType = ValriVia.AdxControls.TableColumnType.Text;
            this.tableColumn.FieldName = "treeListColumn2";
            this.tableColumn.Fixed = false;
            this.tableColumn.FullSizeButtons = false;
            this.tableColumn.Image = null;
            this.tableColumn.ImageSprite = null;
            this.tableColumn.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumn.Items")));
            this.tableColumn.MaxPopupItemsCount = 10;
            this.tableColumn.MinimumWidth = 5;
            this.tableColumn.NullValue = "";
            this.tableColumn.ShowHeaderCheckBox = false;
            this.tableColumn.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumn.Visible = true;
            this.tableColumn.Width = 93;
            // 
            // labelSelectSecondRange
            // 
            this.labelSelectSecondRange.AutoSize = true;
            this.labelSelectSecondRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectSecondRange.LabelType = ValriVia.AdxControls.LabelType.Normal;
            this.labelSelectSecondRange.Location = new System.Drawing.Point(137, 102);
            this.labelSelectSecondRange.Name = "labelSelectSecondRange";
            this.labelSelectSecondRange.Size = new System.Drawing.Size(131, 15);
            this.labelSelectSecondRange.TabIndex = 7;
            this.labelSelectSecondRange.Text = "Select your second table:";
            // 
            // textBoxRange
            // 
            this.textBoxRange.AllowOnlyNumbers = false;
            this.textBoxRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRange.AutoResetErrorMode = true;
            this.textBoxRange.ErrorMode = ValriVia.AdxControls.TextBoxErrorMode.OnControlAfterTrigger;
            this.textBoxRange.Location = new System.Drawing.Point(137, 348);
            this.textBoxRange.MaxLength = 32767;
            this.textBoxRange.Multiline = false;
            this.textBoxRange.Name = "textBoxRange";
            this.textBoxRange.NullValue = null;
            this.textBoxRange.PasswordChar = '\0';
            this.textBoxRange.Placeholder = null;
            this.textBoxRange.ReadOnly = false;
            this.textBoxRange.ShowButtonsOnlyFocused = false;
            this.textBoxRange.Size = new System.Drawing.Size(329, 24);
            this.textBoxRange.TabIndex = 6;
            this.textBoxRange.UseDefaultStyle = true;
            // 
            // SelectRangesCTTTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tree);
            this.Controls.Add(this.labelSelectSecondRange);
            this.Controls.Add(this.textBoxRange);
            this.Controls.Add(this.wizardStepControl);
            this.Name = "SelectRangesCTTTab";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Component Designer declarations

        private ValriVia.Templates.CustomControls.WizardStepControl wizardStepControl;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A two-level tree of workbooks and worksheets whose single column holds the names used as
        /// keys into Excel.
        /// </summary>
        internal Table tree;
        private TableColumn tableColumn;
        private AdxControls.Label labelSelectSecondRange;
        /// <summary>
        /// Its Top sets where the tree ends in OnDPIChanged.
        /// </summary>
        public AdxControls.TextBox textBoxRange;
        #endregion
    }
}
