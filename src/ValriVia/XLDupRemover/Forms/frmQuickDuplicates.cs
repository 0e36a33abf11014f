/*
 * Shows a modal dialog where the user ticks the key columns of the table around the current Excel
 * selection and picks what to do with rows whose key values repeat. The static Execute checks the
 * workbook, selection and license state, builds the form, shows it, and afterwards displays the
 * action's final message. The constructor ties an ActionProcess to the controls.
 * AfterFillColumnNames fills the column list, and BeforeStart and AfterFinish lock the controls,
 * show the progress bar and set DialogResult. The OK button runs Processdata, which copies the
 * ticked columns and options into ActionProcess and runs it, while the static activeForm keeps a
 * second dialog from opening.
 */
namespace ValriVia.XLDupRemover.Forms {
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Windows.Forms;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Diagnostics;
  using DevExpress.XtraEditors;
  using DevExpress.XtraEditors.Controls;

  using ObroVik.MSO;

  using ValriVia.Common;
  using ValriVia.Common.Windows;
  using ValriVia.Common.XL;
  using ValriVia.Templates;
  using ValriVia.XLDupRemover.Actions;
  using ValriVia.XLDupRemover.Classes;
  using Excel = Microsoft.Office.Interop.Excel;
  using DevExpress.Skins;
  using DevExpress.UserSkins;

  internal class frmQuickDuplicates : XtraForm{
    /// <summary>
    /// Value of the Windows WM_ACTIVATEAPP message, the same number WndProc matches to raise or
    /// drop TopMost as Excel gains or loses activation.
    /// </summary>
    const int WM_ACTIVATEAPP = 28;
    /// <summary>
    /// Format string for the EAdxExcelAddinError thrown by ProcessActionToComboBoxItemIndex; {0}
    /// receives the enum value cast to int.
    /// </summary>
    const string msgErrorIncorrectActionType = "{0} is not correct action type value!";
    /// <summary>
    /// Format string for the EAdxExcelAddinError thrown by ComboBoxItemIndexToProcessAction; {0}
    /// receives the rejected combo index, for example -1 when nothing is selected.
    /// </summary>
    const string msgErrorIncorrectItemIndexForActionType = "{0} is not correct value for action type!";

    /// <summary>
    /// A check editor that no cell is bound to; DrawHeaderCheckBox uses it only to paint the
    /// select-all box in the checkbox column header.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit headerCheckEdit;

    /// <summary>
    /// Added to the 3-pixel inset of the 12x12 header checkbox. ApplyDefaultSkinStyle sets it to
    /// 0,0 for the Metro skin and 1,1 otherwise. Drawing and mouse hit-testing both add it, so the
    /// painted box and its click area stay aligned.
    /// </summary>
    private System.Drawing.Point headerCheckEditLocationOffset = new System.Drawing.Point(0, 0);

    /// <summary>
    /// The same instance is passed to ActionProcess in the constructor, so the values Processdata
    /// writes here are the ones the run reads.
    /// </summary>
    public readonly AppOptions Options;
    protected readonly ActionProcess ActionProcess;

    /// <summary>
    /// Set by Execute while a dialog is open and cleared in its finally block; while it is
    /// non-null, Execute returns false at once instead of opening another dialog.
    /// </summary>
    private static frmQuickDuplicates activeForm;

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.SimpleButton btnSelectAll;
    private DevExpress.XtraEditors.SimpleButton btnClearAll;
    private DevExpress.XtraEditors.CheckEdit cbDataRangeHasHeader;
    private DevExpress.XtraEditors.CheckEdit cbIgnoreEmptyValues;
    private DevExpress.XtraEditors.ComboBoxEdit cmbAction;
    private DevExpress.XtraEditors.LabelControl lblAction;
    private DevExpress.XtraEditors.ProgressBarControl pbSearch;
    private DevExpress.XtraTreeList.TreeList tblKeyColumns;
    private DevExpress.XtraTreeList.Columns.TreeListColumn FirstRowDataColumn;
    private DevExpress.XtraTreeList.Columns.TreeListColumn CheckboxColumn;
    private DevExpress.XtraTreeList.Columns.TreeListColumn NamesColumn;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
    private DevExpress.XtraEditors.PanelControl KeyColumnsTablePanel;
    private ValriVia.Templates.DialogTemplate dialogTemplate;
    private DevExpress.Utils.ToolTipController toolTipController1;

    internal frmQuickDuplicates(AdxThreadInfo threadInfo)
      : base()
    {
      // Registers the assembly that holds the custom skins before InitializeComponent, so the
      // skinned controls can resolve their skin as they are created.
      SkinManager.Default.RegisterAssembly(typeof(AblebitsSP).Assembly);
      InitializeComponent();
      // Adds a check editor to the tree's repository so DrawHeaderCheckBox can paint the header
      // box with the tree's current look and feel.
      this.headerCheckEdit = (DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)
        this.tblKeyColumns.RepositoryItems.Add("CheckEdit");
      // Only application version 15 or later makes the dialog topmost; WndProc then keeps TopMost
      // in step with the application's activation.
      this.TopMost = (int)adxExcelUtils.Application.appVersion >= 15;
      this.ApplyDefaultSkinStyle();
      // Reruns the edge alignment whenever the global skin changes, because the Metro and other
      // skins use different paddings and header offsets.
      DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged 
        += new EventHandler(DefaultLookAndFeel_StyleChanged);
      // Locks the smallest size to the initial layout; ShowProgressBar later grows the form beyond
      // it.
      MinimumSize = Size;
      // With DialogResult None an OK click does not close the form. Processdata runs first, and
      // ActionProcess_AfterFinish closes the form by setting DialogResult.
      dialogTemplate.ButtonOK.DialogResult = DialogResult.None;
      dialogTemplate.ButtonCancel.DialogResult = DialogResult.Cancel;
      this.AcceptButton = this.dialogTemplate.ButtonOK;
      this.CancelButton = this.dialogTemplate.ButtonCancel;
      // Options must exist before ActionProcess, which receives it. Both must exist before
      // InitializeUserObjetcs, which hooks the process events and reads the saved options.
      Options = new AppOptions();
      ActionProcess = new ActionProcess(Options);
      InitializeUserObjetcs(threadInfo);
    }
    #region Methods

    

    /// <summary>
    /// Compares the default look-and-feel skin name with the Metro skin name that
    /// ApplyDefaultSkinStyle treats specially.
    /// </summary>
    private bool IsMetroSkin() {
      return DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ablebits_MetroXL";
    }

    /// <summary>
    /// Aligns the header checkbox, the empty-cells checkbox and the action combo with the edges of
    /// the column panel. The Metro skin also accounts for the panel padding. The label moves by the
    /// same distance as the combo, so the gap between them is kept. For example, if the combo moves
    /// from 323 to 320, the label moves 3 pixels left.
    /// </summary>
    private void ApplyDefaultSkinStyle() {
      int oldCmbActionBoundsLeft;
      int newCmbActionBoundsLeft;

      if (IsMetroSkin()) {
        this.headerCheckEditLocationOffset.X = 0;
        this.headerCheckEditLocationOffset.Y = 0;
        this.cbDataRangeHasHeader.Left =
                  this.KeyColumnsTablePanel.Right - this.KeyColumnsTablePanel.Padding.Right -
                  this.cbDataRangeHasHeader.Width + 1;
        this.cbIgnoreEmptyValues.Left =
            this.KeyColumnsTablePanel.Left + this.KeyColumnsTablePanel.Padding.Left - 2;
        oldCmbActionBoundsLeft = this.cmbAction.Left;
        this.cmbAction.Left =
                  this.KeyColumnsTablePanel.Right - this.KeyColumnsTablePanel.Padding.Right -
                  this.cmbAction.Width;
        this.lblAction.Left = this.lblAction.Left + (this.cmbAction.Left - oldCmbActionBoundsLeft);
      }
      else {
        this.headerCheckEditLocationOffset.X = 1;
        this.headerCheckEditLocationOffset.Y = 1;
        this.cbDataRangeHasHeader.Left =
                  this.KeyColumnsTablePanel.Right - this.cbDataRangeHasHeader.Width + 1;
        this.cbIgnoreEmptyValues.Left = this.KeyColumnsTablePanel.Left - 2;
        newCmbActionBoundsLeft = this.cmbAction.Left;
        this.cmbAction.Left = this.KeyColumnsTablePanel.Right - this.cmbAction.Width;
        this.lblAction.Left = this.lblAction.Left + (this.cmbAction.Left - newCmbActionBoundsLeft);
      }

      // The same test as IsMetroSkin; the tree appearance is applied only after the positions are
      // set.
      if (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ablebits_MetroXL") {
        this.ApplyMetroSkinStyle();
      }
    }

    /// <summary>
    /// Hands the column tree to the Metro skin helper so its appearance matches that skin.
    /// </summary>
    private void ApplyMetroSkinStyle() {
      Common.XL.adxSkinXL.MetroSkin.ApplyTreelistAppearance(this.tblKeyColumns);
    }


    /// <summary>
    /// Handles only activation messages, and only for application version 15 or later while the
    /// dialog is visible. When the application is deactivated TopMost is dropped so the dialog does
    /// not float above other programs, and on reactivation it is raised and shown again.
    /// base.WndProc is always called, so no message is swallowed.
    /// </summary>
    protected override void WndProc(ref Message msg) {
      bool activeApp;

      int prop = msg.Msg;
      switch (prop) {
        case 28:
          if (!((int) adxExcelUtils.Application.appVersion >= 15)) {
            break;
          }
          // For WM_ACTIVATEAPP a non-zero WParam means the application is being activated and zero
          // means it is being deactivated.
          activeApp = (int)msg.WParam != 0;
          if (!this.Visible) {
            break;
          }
          if (!activeApp) {
            this.TopMost = false;
            break;
          }
          this.TopMost = true;
          this.Show();
          break;
      }
      base.WndProc(ref msg);
    }

    private void DefaultLookAndFeel_StyleChanged(object sender, EventArgs e) {
      this.ApplyDefaultSkinStyle();
    }

    /// <summary>
    /// Expands the selection to the surrounding block and trims it to used data, falling back to
    /// the raw selection when the trim yields null. If the result lies in an Excel table, the
    /// table's data body is used instead, or just the first cell of the found range when the table
    /// has no rows.
    /// </summary>
    private Excel.Range AutoExpandRange(Excel.Range ARange){
      Excel.Range result=null;
  
      result = adxRangeUtils.GetUsedDataRange(adxRangeUtils.ExpandRange(ARange,false));
      if(result == null) {
        result=ARange;
      }
      if(adxRangeUtils.HasListObject(result)){
        object lo=adxRangeUtils.GetListObject(result);
        if(adxListObjectUtils.GetListRowsCount(lo) > 0){
          result=adxListObjectUtils.Get_DataBodyRange(lo);
        }else{
          result = result.Cells[1, 1] as Excel.Range;
        }
      }
      return result;
    }

    /// <summary>
    /// The index order must match the cmbAction items set in InitializeComponent: Delete, Color,
    /// Select, Add status column, Copy, Move. For example, daCopy maps to 4, "Copy to a new
    /// worksheet". Any other enum value throws.
    /// </summary>
    private static int ProcessActionToComboBoxItemIndex(ProcessAction AProcessAction){
      int result;
      
      switch(AProcessAction){
        case ProcessAction.daDelete:
          result = 0;
          break;
        case ProcessAction.daColor:
          result = 1;
          break;
        case ProcessAction.daSelect:
          result = 2;
          break;
        case ProcessAction.daAddStatusColumn:
          result = 3;
          break;
        case ProcessAction.daCopy:
          result = 4;
          break;
        case ProcessAction.daMove:
          result = 5;
          break;
        default:
          throw new EAdxExcelAddinError(String.Format(msgErrorIncorrectActionType, (int)AProcessAction ));
      }
      return result;
    }

    /// <summary>
    /// The inverse of ProcessActionToComboBoxItemIndex. An index outside 0 to 5, including -1 for
    /// no selection, throws instead of picking a default action.
    /// </summary>
    private static ProcessAction ComboBoxItemIndexToProcessAction(int AItemIndex){
      ProcessAction result;

      switch(AItemIndex){
        case 0:
          result = ProcessAction.daDelete;
          break;
        case 1:
          result = ProcessAction.daColor;
          break;
        case 2:
          result = ProcessAction.daSelect;
          break;
        case 3:
          result = ProcessAction.daAddStatusColumn;
          break;
        case 4:
          result = ProcessAction.daCopy;
          break;
        case 5:
          result = ProcessAction.daMove;
          break;
        default:
          throw new EAdxExcelAddinError(String.Format(msgErrorIncorrectItemIndexForActionType, AItemIndex));
      }
      return result;
    }

    protected void SaveFormOptions(){
    }

    protected void LoadFormOptions(){
    }

    /// <summary>
    /// Throws a warning when no column is ticked. Otherwise the limit is 400 columns for
    /// application version 12 or later and 80 below that, halved when IgnoreExtraSpaces is on. For
    /// example, with version 12 or later, extra-space trimming on and 250 ticked, the limit is 200
    /// and the message asks to uncheck 50. The EDRETooManyKeyColumnsWarning type lets Processdata
    /// show it under its own title.
    /// </summary>
    private void CheckKeyColumnsSelectedCount(){
      int selectedCount = this.GetKeyColumnsSSR_CheckedCount();

      if(selectedCount < 1){
        throw new EAdxExcelAddinWarning("Please select at least one column to check for duplicates.");
      }else{
        int factor1,factor2;

        if((int)adxExcelUtils.Application.appVersion >= 12){
          factor1 = 400;
          factor2 = 200;
        }else{
          factor1 = 80;
          factor2 = 40;
        }
        
        int maxCount;
			  
        if (Options.IgnoreExtraSpaces) {
          maxCount = factor2;
          } else {
          maxCount = factor1;
          }

        if (selectedCount > maxCount) {
          // The message uses the HTML-like tags that MessageBoxHtml renders, highlighting the
          // three numbers.
          string Msg = string.Format("You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, while Duplicate Remover can process only <b><font color=clHighlight>{1}</font></b>.<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.", selectedCount, maxCount, selectedCount - maxCount);
          throw new EDRETooManyKeyColumnsWarning(Msg);
        }
      }
    }

    /// <summary>
    /// Runs when OK is clicked. If the product is not both registered and activated and no trial
    /// days remain, it returns without doing anything, and the form stays open because OK carries
    /// no DialogResult. Otherwise it validates the input, copies the ticked columns and the options
    /// into ActionProcess, and runs it.
    /// </summary>
    protected void Processdata(){
      using(var thr = new AdxThreadInfo()){
        if( !thr.RegisteredVersion || !thr.ActivatedVersion ){
          if(thr.TrialDays<1){
            return;
          }
        }
      }
      try{
        this.CheckKeyColumnsSelectedCount();
        // Rejects a DataRange with fewer than two rows or with more than one area, because
        // comparison needs rows in one contiguous block.
        if(ActionProcess.SourceSSR.DataRange.Rows.Count < 2 || ActionProcess.SourceSSR.DataRange.Areas.Count > 1){
          throw new EAdxExcelAddinWarning("Range for search is not valid!\nIt must contain one block of contiguous cells and at least two data rows.");
        }else{
          // KeyColumns is rebuilt from scratch on every click, in tree order. Each node's Tag is
          // the RangeColumns item it was created for in SourceSSR_AfterFillColumnNames, and
          // IsKeyColumn is set on every item, ticked or not.
          ActionProcess.SourceSSR.RangeColumns.KeyColumns.Clear();
          for (int i = 0; i < this.tblKeyColumns.Nodes.Count; i++) {
            var node = this.tblKeyColumns.Nodes[i];
            var rng = (xlColumnListItem)node.Tag;
            if ((bool)node.GetValue(this.CheckboxColumn)) {
              rng.IsKeyColumn = true;
              ActionProcess.SourceSSR.RangeColumns.KeyColumns.Add(rng);
            } else {
              rng.IsKeyColumn = false;
            }
          }

          // Copy and Move always go to a new worksheet. ProcessAction is kept equal to
          // QuickRemove_ProcessAction, and the options are saved before Run, so they are saved
          // whether or not the run succeeds.
          Options.IgnoreEmptyValues = this.cbIgnoreEmptyValues.Checked;
          Options.FindDataTypeSSR = FindDataTypeSSR.fdsDuplicates;
          Options.SearchSingleRange = true;
          Options.QuickRemove_ProcessAction = ComboBoxItemIndexToProcessAction(this.cmbAction.SelectedIndex);
          Options.ProcessAction = Options.QuickRemove_ProcessAction;
          if (Options.QuickRemove_ProcessAction == ProcessAction.daCopy || Options.QuickRemove_ProcessAction == ProcessAction.daMove) {
            Options.CopyOption = CopyOption.coNewWorksheet;
          }
          Options.Save_QuickRemove_Options();

          // DialogResult is not set here; ActionProcess_AfterFinish sets it when the process
          // reports the end of the run.
          this.ActionProcess.Run();
        }
      }catch(EAdxExcelAddinAbortException){
        // just ignore it, we do not need to display anything
      }catch(EAdxExcelAddinWarning exc){
        // Both warning kinds reset DialogResult to None so the dialog stays open for the user to
        // change the selection; only the title differs.
        if(exc is EDRETooManyKeyColumnsWarning){
          MessageBoxHtml.Show(exc.Message, "Too many columns selected for comparison.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          this.DialogResult = DialogResult.None;
        }else{
          MessageBoxHtml.Show(exc.Message, "Duplicate Remover for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          this.DialogResult = DialogResult.None;
        }
      }
    }

    /// <summary>
    /// Handlers are attached before SetBaseRange, so an AfterFillColumnNames raised while the base
    /// range is set reaches the tree. A protected sheet or a rejected range throws out of the
    /// constructor, and Execute catches it.
    /// </summary>
    private void InitializeUserObjetcs(AdxThreadInfo threadInfo){
      ActionProcess.ProgressIndicator = new ProgressBarInetrfaceAdapter(pbSearch);
      ActionProcess.SourceSSR.AfterFillColumnNames += new AfterFillColumnNamesDelegate(SourceSSR_AfterFillColumnNames);
      ActionProcess.BeforeStart += new ActionProcess.ActionProcessEvent(ActionProcess_BeforeStart);
      ActionProcess.AfterFinish += new ActionProcess.ActionProcessFinishEvent(ActionProcess_AfterFinish);
      ActionProcess.ProcessRows += new ActionProcess.ActionProcessEvent(ActionProcess_ProcessRows);

      this.tblKeyColumns.Nodes.Clear();
      LoadFormOptions();

      Excel.Range userSelection = null;
      Excel.Range rngSource = null;
      Excel.Worksheet activeSheet = null;
  
      try{
        activeSheet = (Excel.Worksheet)adxExcelUtils.Application.ActiveSheet;  
  
        if( ((Excel._Worksheet)activeSheet).ProtectContents ){
          throw new EAdxExcelAddinWarning(
            (int)adxExcelUtils.Application.appVersion >= 12 ?
            "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
            "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password."
               );
        }
        userSelection = (Excel.Range)adxExcelUtils.Application.Selection;
        // The expanded range, not the raw selection, becomes the source, so a single selected cell
        // is enough to pick a whole table.
        rngSource = AutoExpandRange(userSelection);
        // let's check up is the selected cells are in a table and warn the users accordingly
        ActionProcess.ValidateSourceRange(rngSource);
        ActionProcess.SourceSSR.SetBaseRange(rngSource);
        // Selects the base range in the sheet so the user sees which cells will be processed.
        adxRangeUtils.RangeSelect(ActionProcess.SourceSSR.BaseRange);

        // Restores the last saved action; a stored value outside the six mapped actions throws
        // here.
        cmbAction.SelectedIndex = ProcessActionToComboBoxItemIndex(Options.QuickRemove_ProcessAction);

        // For an Excel table the header setting is not offered for change, and the checkbox only
        // shows the HasHeaderRow value.
        this.cbDataRangeHasHeader.Enabled = !adxRangeUtils.HasListObject(ActionProcess.SourceSSR.DataRange);
        this.cbDataRangeHasHeader.Checked = this.ActionProcess.SourceSSR.HasHeaderRow;
        this.cbIgnoreEmptyValues.Checked = this.Options.IgnoreEmptyValues;
        // Cleared after the setup calls above so it does not count them as a change.
        ActionProcess.SourceSSR.RangeChanged = false;
        // Every column starts ticked. This runs after the tree was filled, whose nodes are created
        // unticked.
        this.SetAllKeyColumnsCheckedState(true);
        this.ActiveControl = this.tblKeyColumns;
        // Focuses the first column row when nothing is selected, so keyboard navigation starts at
        // the top.
        if(this.tblKeyColumns.Selection==null && this.tblKeyColumns.Nodes.Count>0){
          this.tblKeyColumns.Nodes.FirstNode.Selected = true;
          this.tblKeyColumns.MoveFirst();
        }
        
      } finally {
        // Runs even when a warning is thrown: it releases the worksheet COM reference and resets
        // Excel's pointer to the normal arrow.
        adxUtils.ReleaseComObject(activeSheet);
        adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
      }
      // Shows or hides the Activate button from the same license info Execute used to create the
      // form.
      UpdateControls(threadInfo);
    }

    /// <summary>
    /// Grows the dialog downward to make room for the progress bar. The four controls are pinned
    /// Left|Top while the size changes so they neither move nor stretch, and their anchors are
    /// restored afterwards. For example, with the panel bottom at 256, the combo top at 265 and an
    /// 18-pixel bar, delta is 9, the form grows by 27, and the bar's top is the combo bottom plus
    /// 9. Layout is suspended so all this settles in one pass.
    /// </summary>
    private void ShowProgressBar() {
      
      dialogTemplate.InnerPanel.SuspendLayout();
      try {
        AnchorStyles NewAnchorStyle = AnchorStyles.Left | AnchorStyles.Top;

        Control[] _controls = new Control[] {this.KeyColumnsTablePanel, this.lblAction, this.cmbAction, this.cbIgnoreEmptyValues};
        AnchorStyles[] _AnchorStyle = new AnchorStyles[_controls.Length];

        for(int i = 0; i < _controls.Length; ++i) {
          _AnchorStyle[i] = _controls[i].Anchor;
          _controls[i].Anchor = NewAnchorStyle;
        }
        
        Size newSize = this.Size;            
        int delta = this.cmbAction.Top - this.KeyColumnsTablePanel.Bottom;
        newSize.Height = newSize.Height + this.pbSearch.Height + delta;
        this.Size = newSize;
        this.pbSearch.Bounds = new Rectangle(this.KeyColumnsTablePanel.Left, this.cmbAction.Bottom + delta, this.KeyColumnsTablePanel.Width, this.pbSearch.Height);
        this.pbSearch.Anchor = AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
        this.pbSearch.Visible = true;
        for(int i = 0; i < _controls.Length; ++i) {
          _controls[i].Anchor = _AnchorStyle[i];
        }
      } finally {
        dialogTemplate.InnerPanel.ResumeLayout();
      }
    }


    #region Event Handlers of Remover Object
    private void ActionProcess_ProcessRows(ActionProcess Sender){
    }

    /// <summary>
    /// DoEvents lets pending paint messages finish before the form closes. On success OK closes the
    /// dialog, and Execute then shows the final message. On failure the Cancel button gets its
    /// close behaviour back, the Stop handler is removed, and the dialog closes with Cancel.
    /// </summary>
    private void ActionProcess_AfterFinish(ActionProcess Sender, bool Success){
      
      Application.DoEvents();
      this.Cursor = Cursors.Default;
      if(Success){
        this.DialogResult = DialogResult.OK;
      }else{
        this.dialogTemplate.ButtonCancel.DialogResult = DialogResult.Cancel;
        this.CancelButton = this.dialogTemplate.ButtonCancel;
        this.dialogTemplate.ButtonCancel.Click -= new System.EventHandler(this.btnStop_Click);
        this.DialogResult = DialogResult.Cancel;
      }
    }

    /// <summary>
    /// Switches the dialog into running mode. Cancel becomes Stop with DialogResult None, so a
    /// click calls InterruptSearch instead of closing the form. The handler is removed before it is
    /// added, so a second run cannot subscribe it twice. OK and the inputs that define the run are
    /// disabled.
    /// </summary>
    private void ActionProcess_BeforeStart(ActionProcess Sender){
      Application.DoEvents();
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
      this.KeyPreview = false;
      this.ShowProgressBar();
      this.dialogTemplate.ButtonCancel.Text = "Stop";
      this.dialogTemplate.ButtonCancel.DialogResult = DialogResult.None;
      this.CancelButton = this.dialogTemplate.ButtonCancel;
      this.dialogTemplate.ButtonCancel.Click -= new System.EventHandler(this.btnStop_Click);
      this.dialogTemplate.ButtonCancel.Click += new System.EventHandler(this.btnStop_Click);
      this.dialogTemplate.ButtonOK.Enabled = false;

      this.cbDataRangeHasHeader.Enabled = false;
      this.cmbAction.Enabled = false;
      this.tblKeyColumns.Enabled = false;
      this.btnSelectAll.Enabled = false;
      this.btnClearAll.Enabled = false;
    }
    
    private void btnStop_Click(object sender, EventArgs e){
      ActionProcess.InterruptSearch();
    }
    /// <summary>
    /// When AOnlyRefreshText is false or the tree is empty, the nodes are rebuilt unticked, one per
    /// RangeColumns item, with that item as the Tag. Every node then gets its column name and the
    /// displayed text of the first DataRange cell in that column. ColNumber runs one ahead of i1
    /// because Excel cells are 1-based, and the tree must have one node per column. The
    /// unbound-load block batches all the changes into one update.
    /// </summary>
    private void SourceSSR_AfterFillColumnNames(Object Obj, bool AOnlyRefreshText)
    {
      tblKeyColumns.BeginUnboundLoad();
      try
      {
        if (!AOnlyRefreshText || tblKeyColumns.Nodes.Count <= 0)
        {
          tblKeyColumns.Nodes.Clear();
          for(int i=0;i<this.ActionProcess.SourceSSR.RangeColumns.Count;i++){
            this.tblKeyColumns.AppendNode(new object[]{false, String.Empty, String.Empty}, -1, ActionProcess.SourceSSR.RangeColumns[i]);
          }
        }
        Excel.Range nm=null;
        int i1=0;
        int ColNumber = 1;
        while (i1 < ActionProcess.SourceSSR.RangeColumns.Count)
        {
          DevExpress.XtraTreeList.Nodes.TreeListNode Node = this.tblKeyColumns.Nodes[i1];
          nm = (Excel.Range)ActionProcess.SourceSSR.DataRange.Cells[1,ColNumber];
          Node.SetValue(this.NamesColumn, ActionProcess.SourceSSR.RangeColumns[i1].ColumnName);
          Node.SetValue(this.FirstRowDataColumn, nm.Text);
          // Each cell is a separate COM object, so it is released inside the loop rather than once
          // at the end.
          adxUtils.ReleaseComObject(nm);
          i1++;
          ColNumber++;
        }
      }
      finally
      {
        tblKeyColumns.EndUnboundLoad();
      }
    }
    #endregion

    /// <summary>
    /// Returns true only when the dialog closed with OK. Before creating the form it checks, in
    /// order: no dialog already open, Excel's XLMAIN window in the foreground (skipped under a
    /// debugger), a supported Office version, an active worksheet, no grouped sheets,
    /// shared-workbook limits, and a usable selection. Warnings thrown by any step are shown in a
    /// message box and return false.
    /// </summary>
    public static bool Execute(ADXAddinModule addinModule){
      SkinManager.Default.RegisterAssembly(typeof(AblebitsSP).Assembly);

      frmQuickDuplicates form = null;

      #region preliminary checking

      try{
        bool retValue = false;

        if(activeForm!=null){
          return false;
        }

        if(!Debugger.IsAttached){
          if(!String.Equals(WinAPI.GetClassName(WinAPI.GetForegroundWindow()) ,"XLMAIN", StringComparison.InvariantCultureIgnoreCase)){
            return false;
          }
        }
        
        if(!adxOfficeUtils.CheckSupportedOfficeVersion(addinModule,"Duplicate Remover" ,Consts.msgNotSupportedVersion)){
          return false;
        }
        
        // let's first check up if there is a selected worksheet
        if(!adxWorksheetUtils.IsWorksheet(adxExcelUtils.Application.ActiveSheet)){
          return false;
        }
        
        if(adxExcelUtils.Application.ActiveWindow != null){
          // Grouped sheets are refused because the add-in acts on one active sheet.
          if(adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1){
            throw new EAdxExcelAddinWarning(
                $"Multiple sheets are selected in workbook \"{((Microsoft.Office.Interop.Excel._Workbook)adxExcelUtils.Application.ActiveWorkbook).Name}\"."
             + "\nFor correct work of the Duplicate Remover please ungroup sheets and run the add-in again.") ;
          }
        }
        // check up if workbook is shared or shared with track changes and if yes, let's warn the users that the add-in does not work with track changes
        ActionProcess.CheckSharedWorkbook(adxExcelUtils.Application.ActiveWorkbook);

        // let's now check up if the user has selected something within a data range.
        CheckInputData();

        #endregion 

        // An activated copy opens the dialog directly. A copy whose trial has run out opens it
        // only if the trial form returns OK, and a copy with trial days left opens it directly.
        // The thread info is disposed before ShowDialog, because the constructor used it only to
        // set the Activate button.
        AdxThreadInfo thr = new AdxThreadInfo();
        try{
          if(thr.ActivatedVersion)
            activeForm = new frmQuickDuplicates(thr);
          else {
            if(thr.TrialDays < 1){
              if(thr.ShowTrialForm() == System.Windows.Forms.DialogResult.OK){
                activeForm = new frmQuickDuplicates(thr);
              }else{
                activeForm = null;
                return false;
              }
            }else{
              activeForm = new frmQuickDuplicates(thr);
            }
          }
          form = activeForm;
        }finally{
          thr.Dispose();
        }
        try{
          // ShowDialog blocks until AfterFinish or Cancel sets DialogResult.
          retValue = activeForm.ShowDialog()==DialogResult.OK;
          if(retValue){

            // show the message about the identifed ranges and results of the action
            MessageBoxHtml.Show(activeForm.ActionProcess.GetFinalMessage(),"Duplicate Remover for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // After a successful run on a copy that is not both registered and activated, the
            // trial form is shown when 15 minus TrialDays exceeds 5 and ResultRowsCount is above
            // zero. For example, 8 days left gives 7, so the form shows, while 12 days left gives
            // 3, so it does not.
            var thr2 = new AdxThreadInfo();
            try{
              if( !thr2.RegisteredVersion || !thr2.ActivatedVersion ){
                if(15 - thr2.TrialDays > 5){
                  if(
                  	(activeForm.Options.SearchSingleRange && activeForm.ActionProcess.ActionResult.ResultRowsCount > 0)
                  	||
                  	(!activeForm.Options.SearchSingleRange && activeForm.ActionProcess.ActionResult.ResultRowsCount > 0)
                  ){
                    thr2.ShowTrialForm();
                  }
                }
              }
            }finally{
              thr2.Dispose();
            }
          }
          return retValue;
        }finally{
          // Clearing activeForm lets the next Execute call open a new dialog. Screen updating and
          // interactivity are restored in case the run left them switched off.
          activeForm = null;
          adxWorksheetUtils.ResetFindOptions(adxExcelUtils.Application.ActiveSheet as Excel.Worksheet);
          adxExcelUtils.Application.ScreenUpdating = true;
          if(!adxExcelUtils.Application.Interactive){
            adxExcelUtils.Application.Interactive = true;
          }
        }
      }catch(EAdxExcelAddinAbortException){
        // just ignore it, we do not need to display anything
        return false;
      } catch (EAdxExcelAddinWarning exc) {
        MessageBoxHtml.Show(exc.Message, "Duplicate Remover", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return false;
      } finally {
        if(form!=null){
          form.Dispose();
          form = null;
        }
        adxExcelUtils.Application.ScreenUpdating = true;
        if(!adxExcelUtils.Application.Interactive){
          adxExcelUtils.Application.Interactive = true;
        }
        adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlDefault;
      }
    }

    #region STYLES
    /// <summary>
    /// Decides whether to continue during a trial; true means go on. With no key or no trial days
    /// left, the trial form's result decides. Above 10 days, the trial form is shown at most once
    /// per day, and StartedDate is recorded only after OK. Up to 3 days, specialOffer.Execute runs
    /// on every call. From 6 to 10 days, StartsCount counts calls, and when it reaches 5 the offer
    /// is shown and the count resets to 0, so the offer appears every sixth call. At 4 or 5 days,
    /// the trial form decides.
    /// </summary>
    private static bool ShowTrialOrSpecialOffer(AdxThreadInfo thr, Microsoft.Win32.RegistryKey key){
      if (key != null && thr.TrialDays > 0){
        if (thr.TrialDays <= 10){
          if (thr.TrialDays <= 3){
            specialOffer.Execute();
          }else if(thr.TrialDays > 5){
            int clickCount = Convert.ToInt32(key.GetValue("StartsCount", 0));
            if (clickCount >= 5){
              specialOffer.Execute();
              clickCount = 0;
            }else{
              clickCount = clickCount + 1 ;
            }
            key.SetValue("StartsCount", clickCount, Microsoft.Win32.RegistryValueKind.DWord);
          }else{
            if(thr.ShowTrialForm() == System.Windows.Forms.DialogResult.OK){
              return true;
            }else{
              return false;
            }
          }
        }else {
          // A missing StartedDate defaults to today, so on the first day the trial form is not
          // shown and the method returns true. The date is read and written with the invariant
          // culture so the stored text parses the same under any locale.
          if (Convert.ToDateTime(key.GetValue("StartedDate", DateTime.Today), CultureInfo.InvariantCulture.DateTimeFormat) != DateTime.Today) {
            if(thr.ShowTrialForm() == DialogResult.OK){
              key.SetValue("StartedDate", DateTime.Today.ToString(CultureInfo.InvariantCulture.DateTimeFormat), Microsoft.Win32.RegistryValueKind.String);
              return true;
            }else{
              return false;
            }
          }
        }
        return true;
      }else{
        if(thr.ShowTrialForm() == System.Windows.Forms.DialogResult.OK){
          return true;
        }else{
          return false;
        }
      }
    }
    /// <summary>
    /// Runs before the form is built. It rejects a protected sheet, and it rejects a selection that
    /// is not a range or has no CurrentRegion. A failed cast or COM call is turned into a warning
    /// that asks for a single cell inside a data range. All three COM references are released
    /// whether or not it throws.
    /// </summary>
    private static void CheckInputData(){
      Excel.Range userSelection = null;
      Excel.Range rngSource = null;
      Excel.Worksheet activeSheet = null;
  
      try{
        activeSheet = (Excel.Worksheet)adxExcelUtils.Application.ActiveSheet;  
  
        if( ((Excel._Worksheet)activeSheet).ProtectContents ){
          throw new EAdxExcelAddinWarning(
            (int)adxExcelUtils.Application.appVersion >= 12 ?
            "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
            "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password."
           );
        }

        try{
          userSelection = (Excel.Range)adxExcelUtils.Application.Selection;
          rngSource = userSelection.CurrentRegion; 
        }catch{ 
          throw new EAdxExcelAddinWarning("Duplicate Remover cannot process this selection!\nSelect a single cell within a data range and try again.");
        }
      } finally {
        adxUtils.ReleaseComObject(activeSheet);
        adxUtils.ReleaseComObject(userSelection);
        adxUtils.ReleaseComObject(rngSource);

        adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
      }
    }
    #endregion

    /// <summary>
    /// Sets the checkbox value of every node inside one BeginUpdate/EndUpdate pair, so the tree and
    /// the header's all-checked box repaint once.
    /// </summary>
    private void SetAllKeyColumnsCheckedState(bool AChecked){
      tblKeyColumns.BeginUpdate();
      for (int i = 0; i < tblKeyColumns.Nodes.Count; i++) {
        tblKeyColumns.Nodes[i].SetValue(this.CheckboxColumn, AChecked);
      }
      tblKeyColumns.EndUpdate();
    }

    /// <summary>
    /// Enables OK only while at least one column is ticked.
    /// </summary>
    private void RefreshItemsCountLabels(){
        dialogTemplate.ButtonOK.Enabled = this.GetKeyColumnsSSR_IsAtLeastOneChecked();
    }
    /// <summary>
    /// Returns true for an empty collection, since no node fails the test. The bool cast relies on
    /// every node holding a bool, which SourceSSR_AfterFillColumnNames ensures by creating nodes
    /// with false.
    /// </summary>
    private static bool IsAllChecked(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes, DevExpress.XtraTreeList.Columns.TreeListColumn columnWithCheckbox) {
      foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes) {
        if (!(bool)node.GetValue(columnWithCheckbox)) {
          return false;
        }
      }
      return true;
    }
    private bool GetKeyColumnsSSR_IsAllChecked() {
      return IsAllChecked(this.tblKeyColumns.Nodes, this.CheckboxColumn);
    }
    private bool GetKeyColumnsSSR_IsAtLeastOneChecked(){
      for (int i = 0; i < tblKeyColumns.Nodes.Count; i++) {
        if ((bool)tblKeyColumns.Nodes[i].GetValue(this.CheckboxColumn)) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Counts ticked nodes in one pass; CheckKeyColumnsSelectedCount compares this count with the
    /// column limit.
    /// </summary>
    private int GetKeyColumnsSSR_CheckedCount(){
      int itemsCount = 0;
      for (int i = 0; i < tblKeyColumns.Nodes.Count; i++) {
        if ((bool)tblKeyColumns.Nodes[i].GetValue(this.CheckboxColumn)) {
          itemsCount++;
        }
      }
      return itemsCount;
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// Shared by both buttons, which tell themselves apart by sender. Both are hidden in the
    /// designer, and the header checkbox gives the same select-all and clear-all toggle.
    /// </summary>
    private void btnSelectAll_Click(object sender, EventArgs e){
      if(sender == this.btnSelectAll){
        this.SetAllKeyColumnsCheckedState(true);
        return;
      }
      if(sender == this.btnClearAll){
        this.SetAllKeyColumnsCheckedState(false);
        return;
      }
    }

    /// <summary>
    /// Focuses the tree on any click, because both custom draw handlers paint their frame only
    /// while the tree has focus.
    /// </summary>
    private void tblKeyColumns_MouseClick(object sender, MouseEventArgs e){
      this.tblKeyColumns.Focus();
    }

    /// <summary>
    /// For the focused node while the tree has focus, draws the cell normally, then adds a dotted
    /// frame with a 50 percent hatch of the back and fore colours. Every cell gets top and bottom
    /// lines one pixel wider than the cell so neighbours join. The right edge is drawn only on the
    /// last column, and the left edge only on the first column when built-in node checkboxes are
    /// off. Other cells keep default drawing.
    /// </summary>
    private void tblKeyColumns_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e){
      DevExpress.XtraTreeList.TreeList t = sender as DevExpress.XtraTreeList.TreeList;
      if (t.FocusedNode == e.Node && t.Focused) {
        Graphics g = e.Graphics;
        Rectangle r = e.Bounds;

        t.Painter.DefaultPaintHelper.DrawNodeCell(e);

        HatchBrush hatchBrush2 = new HatchBrush(HatchStyle.Percent50, e.Appearance.BackColor, e.Appearance.ForeColor);
        if (e.Column.VisibleIndex == 0 && !t.OptionsView.ShowCheckBoxes) {
          g.FillRectangle(hatchBrush2, new Rectangle(r.X, r.Y, 1, r.Height));
        }
        if (e.Column.VisibleIndex == t.Columns.Count - 1) {
          g.FillRectangle(hatchBrush2, new Rectangle(r.Right - 1, r.Y, 1, r.Height));
        }
        g.FillRectangle(hatchBrush2, new Rectangle(r.X, r.Y, r.Width + 1, 1));
        g.FillRectangle(hatchBrush2, new Rectangle(r.X, (r.Bottom - 1), r.Width + 1, 1));
        hatchBrush2.Dispose();

        e.Handled = true;
      }
    }

    /// <summary>
    /// Draws the same dotted frame around the checkbox cell of the focused node, with its left
    /// edge, so the row frame starts at the checkbox.
    /// </summary>
    private void tblKeyColumns_CustomDrawNodeCheckBox(object sender, DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventArgs e){
      DevExpress.XtraTreeList.TreeList t = sender as DevExpress.XtraTreeList.TreeList;
      if (e.Node.Focused && t.Focused) {
      Graphics g = e.Graphics;
      Rectangle r = e.Bounds;

      t.Painter.DefaultPaintHelper.DrawNodeCheckBox(e);

      HatchBrush hatchBrush2 = new HatchBrush(HatchStyle.Percent50, e.Appearance.BackColor, e.Appearance.ForeColor);
      g.FillRectangle(hatchBrush2, new Rectangle(r.X, r.Y, 1, r.Height));
        g.FillRectangle(hatchBrush2, new Rectangle(r.X, r.Y, r.Width + 1, 1));
        g.FillRectangle(hatchBrush2, new Rectangle(r.X, (r.Bottom - 1), r.Width + 1, 1));
        hatchBrush2.Dispose();

        e.Handled = true;
      }
    }

    /// <summary>
    /// Commits a checkbox value while it is still being edited and repaints the checkbox column
    /// header, so the header box reflects the new all-checked state at once.
    /// </summary>
    private void tblKeyColumns_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e){
      if ((e.Column == this.CheckboxColumn) && (e.Node != null)) {
        e.Node.SetValue(e.Column, e.Value);
        e.Column.TreeList.InvalidateColumnHeader(this.CheckboxColumn);
      }
    }

    private void tblKeyColumns_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e){
    }

    private void frmQuickDuplicates_FormClosing(object sender, FormClosingEventArgs e){
      SaveFormOptions();
    }

    /// <summary>
    /// Updates HasHeaderRow and reselects DataRange, so the sheet shows which rows are data under
    /// the new header setting.
    /// </summary>
    private void cbDataRangeHasHeader_CheckedChanged(object sender, EventArgs e){
      ActionProcess.SourceSSR.HasHeaderRow = this.cbDataRangeHasHeader.Checked;
      adxRangeUtils.RangeSelect(ActionProcess.SourceSSR.DataRange);
    }
    #endregion
    #region Active code
    /// <summary>
    /// Calls Method2 with the product title, help file path and host name. It then refreshes the
    /// Activate button from the same thread info, since the license state may have changed.
    /// </summary>
    private void ActivateProduct(){
      using(var thr = new AdxThreadInfo()){
        thr.AppObject.Method2("Duplicate Remover for Microsoft Excel", Consts.ProductHelpFilePath, "Excel");
        UpdateControls(thr);
      }
    }

    /// <summary>
    /// The Activate button is hidden only when the copy is both registered and activated.
    /// </summary>
    private void UpdateControls(AdxThreadInfo thr) {
      if (thr.RegisteredVersion && thr.ActivatedVersion) {
        dialogTemplate.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
      }else{
        dialogTemplate.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
      }
    }

    private void ShowHelp(){
      adxHtmlHelp.ShowHelp(Consts.ProductHelpFilePath);
    }
    #endregion

    #region EVENTS
    private void dialogTemplate_AdxOkClick(object sender, EventArgs e){
      Processdata();
    }

    private void dialogTemplate_AdxAboutClick(object sender, EventArgs e){
      // The about form can change the license state, so the Activate button is refreshed after it
      // closes.
      using(var thr = new AdxThreadInfo()){
        thr.ShowAboutForm(false);
        UpdateControls(thr);
      }
    }

    private void dialogTemplate_AdxHelpClick(object sender, EventArgs e){
      ShowHelp();
    }

    private void dialogTemplate_AdxSupportClick(object sender, EventArgs e){
      using(var thr = new AdxThreadInfo()){
        // Passes the string from GenerateSupportMail to the shell through Process.Start.
        Process.Start(thr.GenerateSupportMail());
      }
    }

    private void dialogTemplate_AdxActivateClick(object sender, EventArgs e){
      ActivateProduct();
    }
    #endregion

    /// <summary>
    /// Paints the select-all box in the checkbox column header as a 12x12 box, 3 pixels in from the
    /// header corner plus the skin offset. For example, with the non-Metro offset the box sits at
    /// left plus 4 and top plus 4. A caption starting less than 15 pixels in is shifted 15 pixels
    /// right so it does not overlap the box. The box shows checked only when every node is ticked.
    /// </summary>
    private void tblKeyColumns_CustomDrawColumnHeader(object sender, DevExpress.XtraTreeList.CustomDrawColumnHeaderEventArgs e) {
      if (e.Column == this.CheckboxColumn) {
        
        Rectangle r = new Rectangle(e.Bounds.Left + 3 + headerCheckEditLocationOffset.X, e.Bounds.Top + 3 + headerCheckEditLocationOffset.Y, 12, 12);
        DevExpress.XtraTreeList.ViewInfo.ColumnInfo columnViewInfo = (DevExpress.XtraTreeList.ViewInfo.ColumnInfo)e.ObjectArgs;

        if (columnViewInfo.CaptionRect.Left < 15) {
          columnViewInfo.CaptionRect = new Rectangle(new Point(columnViewInfo.CaptionRect.Left + 15, columnViewInfo.CaptionRect.Top), columnViewInfo.CaptionRect.Size);
        }
        e.Painter.DrawObject(columnViewInfo);

        this.DrawHeaderCheckBox(e.Graphics, this.headerCheckEdit, r, GetKeyColumnsSSR_IsAllChecked());
        e.Handled = true;
      }
    }
    /// <summary>
    /// Builds a view info and a painter from the repository editor, sets the value and bounds,
    /// measures, and paints through a temporary GraphicsCache. The cache is disposed here, and the
    /// Graphics stays owned by the caller.
    /// </summary>
    protected void DrawHeaderCheckBox(Graphics g, DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit edit, Rectangle r, bool Checked) {
      DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo info = edit.CreateViewInfo() as DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo;
      DevExpress.XtraEditors.Drawing.CheckEditPainter painter = edit.CreatePainter() as DevExpress.XtraEditors.Drawing.CheckEditPainter;
      info.EditValue = Checked;
      info.Bounds = r;
      info.CalcViewInfo(g);
      DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs args = new DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs(info, new DevExpress.Utils.Drawing.GraphicsCache(g), r);
      painter.Draw(args);
      args.Cache.Dispose();
    }

    /// <summary>
    /// Toggles all rows only when the mouse is released inside the header checkbox rectangle. It
    /// uses the same bounds and skin offset as tblKeyColumns_CustomDrawColumnHeader, so clicks
    /// elsewhere on the header are ignored.
    /// </summary>
    private void tblKeyColumns_MouseUp(object sender, MouseEventArgs e){
      DevExpress.XtraTreeList.TreeList tList = (sender as DevExpress.XtraTreeList.TreeList);
      Point pnt = new Point(e.X, e.Y);
      DevExpress.XtraTreeList.TreeListHitInfo hi = tList.CalcHitInfo(pnt);

      if ((hi.Column == this.CheckboxColumn) && (hi.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Column)) {
        DevExpress.XtraTreeList.ViewInfo.ColumnInfo cInfo = tList.ViewInfo.ColumnsInfo[hi.Column];
        Rectangle r = new Rectangle(cInfo.Bounds.Left + 3 + headerCheckEditLocationOffset.X, cInfo.Bounds.Top + 3 + headerCheckEditLocationOffset.Y, 12, 12);          
        if (r.Contains(pnt)) {
          EmbeddedCheckBoxChecked(tList);
        }
      }
    }

    /// <summary>
    /// If every node is ticked all are cleared, otherwise all are ticked. For example, with 3 of 5
    /// ticked, all five become ticked.
    /// </summary>
    private void EmbeddedCheckBoxChecked(DevExpress.XtraTreeList.TreeList tree) {
      bool check = !this.GetKeyColumnsSSR_IsAllChecked();
      this.SetAllKeyColumnsCheckedState(check);
    }

    /// <summary>
    /// Posts the editor value to the node as soon as the box is clicked, so the count and the
    /// header state do not wait for the editor to close.
    /// </summary>
    private void repositoryItemCheckEdit1_EditValueChanged(object sender, EventArgs e) {
      tblKeyColumns.PostEditor();
    }

    /// <summary>
    /// Supplies a tooltip only over the checkbox column header. Its text says whether a click will
    /// select or unselect all columns, based on the current all-checked state.
    /// </summary>
    private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e) {
      if (e.SelectedControl is DevExpress.XtraTreeList.TreeList) {
        DevExpress.XtraTreeList.TreeList tree = (DevExpress.XtraTreeList.TreeList)e.SelectedControl;
        DevExpress.XtraTreeList.TreeListHitInfo treeInfo = tree.CalcHitInfo(e.ControlMousePosition);
        if (treeInfo.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Column && treeInfo.Column == CheckboxColumn) {
          DevExpress.Utils.ToolTipControlInfo tipInfo = null;
          object data = new DevExpress.XtraTreeList.ViewInfo.TreeListCellToolTipInfo(treeInfo.Node, treeInfo.Column, null);
          string text = GetKeyColumnsSSR_IsAllChecked() ? "Clear this checkbox to unselect all columns." : "Tick this checkbox to select all columns.";
          tipInfo = new DevExpress.Utils.ToolTipControlInfo(data, text);
          e.Info = tipInfo;
        }
      }
    }

    /// <summary>
    /// components holds the tooltip controller created in InitializeComponent, so it is disposed
    /// together with the form.
    /// </summary>
    protected override void Dispose( bool disposing ){
      if( disposing ){
        DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged -= new EventHandler(DefaultLookAndFeel_StyleChanged);
        if(components != null){
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Designer layout of the dialog. The order of the cmbAction items must stay in step with
    /// ProcessActionToComboBoxItemIndex and ComboBoxItemIndexToProcessAction, and the progress bar
    /// starts hidden until ShowProgressBar places it.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmQuickDuplicates));
        this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
        this.btnClearAll = new DevExpress.XtraEditors.SimpleButton();
        this.cbDataRangeHasHeader = new DevExpress.XtraEditors.CheckEdit();
        this.cbIgnoreEmptyValues = new DevExpress.XtraEditors.CheckEdit();
        this.cmbAction = new DevExpress.XtraEditors.ComboBoxEdit();
        this.lblAction = new DevExpress.XtraEditors.LabelControl();
        this.pbSearch = new DevExpress.XtraEditors.ProgressBarControl();
        this.tblKeyColumns = new DevExpress.XtraTreeList.TreeList();
        this.CheckboxColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
        this.NamesColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.FirstRowDataColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
        this.KeyColumnsTablePanel = new DevExpress.XtraEditors.PanelControl();
        this.dialogTemplate = new ValriVia.Templates.DialogTemplate();
        ((System.ComponentModel.ISupportInitialize)(this.cbDataRangeHasHeader.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cbIgnoreEmptyValues.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cmbAction.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.tblKeyColumns)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTablePanel)).BeginInit();
        this.KeyColumnsTablePanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).BeginInit();
        this.dialogTemplate.InnerPanel.SuspendLayout();
        this.dialogTemplate.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnSelectAll
        // 
        this.btnSelectAll.Location = new System.Drawing.Point(7, 9);
        this.btnSelectAll.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
        this.btnSelectAll.Name = "btnSelectAll";
        this.btnSelectAll.Size = new System.Drawing.Size(75, 25);
        this.btnSelectAll.TabIndex = 0;
        this.btnSelectAll.Text = "Select &All";
        this.btnSelectAll.Visible = false;
        this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
        // 
        // btnClearAll
        // 
        this.btnClearAll.Location = new System.Drawing.Point(87, 9);
        this.btnClearAll.Name = "btnClearAll";
        this.btnClearAll.Size = new System.Drawing.Size(75, 25);
        this.btnClearAll.TabIndex = 1;
        this.btnClearAll.Text = "&Unselect All";
        this.btnClearAll.Visible = false;
        this.btnClearAll.Click += new System.EventHandler(this.btnSelectAll_Click);
        // 
        // cbDataRangeHasHeader
        // 
        this.cbDataRangeHasHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.cbDataRangeHasHeader.Location = new System.Drawing.Point(355, 12);
        this.cbDataRangeHasHeader.Margin = new System.Windows.Forms.Padding(0);
        this.cbDataRangeHasHeader.Name = "cbDataRangeHasHeader";
        this.cbDataRangeHasHeader.Properties.AutoWidth = true;
        this.cbDataRangeHasHeader.Properties.Caption = "&My table has headers";
        this.cbDataRangeHasHeader.Size = new System.Drawing.Size(123, 18);
        this.cbDataRangeHasHeader.TabIndex = 0;
        this.cbDataRangeHasHeader.CheckedChanged += new System.EventHandler(this.cbDataRangeHasHeader_CheckedChanged);
        // 
        // cbIgnoreEmptyValues
        // 
        this.cbIgnoreEmptyValues.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.cbIgnoreEmptyValues.Location = new System.Drawing.Point(8, 268);
        this.cbIgnoreEmptyValues.Name = "cbIgnoreEmptyValues";
        this.cbIgnoreEmptyValues.Properties.AutoWidth = true;
        this.cbIgnoreEmptyValues.Properties.Caption = "Skip empty cells";
        this.cbIgnoreEmptyValues.Size = new System.Drawing.Size(95, 18);
        this.cbIgnoreEmptyValues.TabIndex = 2;
        // 
        // cmbAction
        // 
        this.cmbAction.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.cmbAction.EditValue = "Delete duplicates";
        this.cmbAction.Location = new System.Drawing.Point(323, 265);
        this.cmbAction.Name = "cmbAction";
        this.cmbAction.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.cmbAction.Properties.Items.AddRange(new object[] {
            "Delete duplicates",
            "Color duplicates",
            "Select duplicates",
            "Add a status column",
            "Copy to a new worksheet",
            "Move to a new worksheet"});
        this.cmbAction.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.cmbAction.Size = new System.Drawing.Size(155, 20);
        this.cmbAction.TabIndex = 3;
        // 
        // lblAction
        // 
        this.lblAction.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.lblAction.Location = new System.Drawing.Point(235, 268);
        this.lblAction.Name = "lblAction";
        this.lblAction.Size = new System.Drawing.Size(84, 13);
        this.lblAction.TabIndex = 9;
        this.lblAction.Text = "Select the action:";
        // 
        // pbSearch
        // 
        this.pbSearch.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.pbSearch.Location = new System.Drawing.Point(8, 287);
        this.pbSearch.Name = "pbSearch";
        this.pbSearch.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
        this.pbSearch.Size = new System.Drawing.Size(470, 18);
        this.pbSearch.TabIndex = 10;
        this.pbSearch.Visible = false;
        // 
        // tblKeyColumns
        // 
        this.tblKeyColumns.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
        this.tblKeyColumns.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
        this.tblKeyColumns.Appearance.FocusedCell.Options.UseBackColor = true;
        this.tblKeyColumns.Appearance.FocusedCell.Options.UseForeColor = true;
        this.tblKeyColumns.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
        this.tblKeyColumns.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
        this.tblKeyColumns.Appearance.FocusedRow.Options.UseBackColor = true;
        this.tblKeyColumns.Appearance.FocusedRow.Options.UseForeColor = true;
        this.tblKeyColumns.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
        this.tblKeyColumns.Appearance.HideSelectionRow.Options.UseBackColor = true;
        this.tblKeyColumns.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
        this.tblKeyColumns.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
        this.tblKeyColumns.Appearance.SelectedRow.Options.UseBackColor = true;
        this.tblKeyColumns.Appearance.SelectedRow.Options.UseForeColor = true;
        this.tblKeyColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.tblKeyColumns.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.CheckboxColumn,
            this.NamesColumn,
            this.FirstRowDataColumn});
        this.tblKeyColumns.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tblKeyColumns.Location = new System.Drawing.Point(2, 2);
        this.tblKeyColumns.Name = "tblKeyColumns";
        this.tblKeyColumns.OptionsBehavior.PopulateServiceColumns = true;
        this.tblKeyColumns.OptionsMenu.EnableColumnMenu = false;
        this.tblKeyColumns.OptionsMenu.EnableFooterMenu = false;
        this.tblKeyColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
        this.tblKeyColumns.OptionsView.EnableAppearanceEvenRow = true;
        this.tblKeyColumns.OptionsView.ShowButtons = false;
        this.tblKeyColumns.OptionsView.ShowFocusedFrame = false;
        this.tblKeyColumns.OptionsView.ShowIndentAsRowStyle = true;
        this.tblKeyColumns.OptionsView.ShowIndicator = false;
        this.tblKeyColumns.OptionsView.ShowRoot = false;
        this.tblKeyColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
        this.tblKeyColumns.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
        this.tblKeyColumns.Size = new System.Drawing.Size(466, 212);
        this.tblKeyColumns.TabIndex = 0;
        this.tblKeyColumns.ToolTipController = this.toolTipController1;
        this.tblKeyColumns.CustomDrawColumnHeader += new DevExpress.XtraTreeList.CustomDrawColumnHeaderEventHandler(this.tblKeyColumns_CustomDrawColumnHeader);
        this.tblKeyColumns.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tblKeyColumns_CustomDrawNodeCell);
        this.tblKeyColumns.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tblKeyColumns_CellValueChanging);
        this.tblKeyColumns.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumns_MouseClick);
        this.tblKeyColumns.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumns_MouseUp);
        // 
        // CheckboxColumn
        // 
        this.CheckboxColumn.AllowIncrementalSearch = false;
        this.CheckboxColumn.ColumnEdit = this.repositoryItemCheckEdit1;
        this.CheckboxColumn.Name = "CheckboxColumn";
        this.CheckboxColumn.OptionsColumn.AllowMove = false;
        this.CheckboxColumn.OptionsColumn.AllowSize = false;
        this.CheckboxColumn.OptionsColumn.AllowSort = false;
        this.CheckboxColumn.OptionsColumn.FixedWidth = true;
        this.CheckboxColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
        this.CheckboxColumn.Visible = true;
        this.CheckboxColumn.VisibleIndex = 0;
        this.CheckboxColumn.Width = 20;
        // 
        // repositoryItemCheckEdit1
        // 
        this.repositoryItemCheckEdit1.AppearanceFocused.BackColor = System.Drawing.SystemColors.Highlight;
        this.repositoryItemCheckEdit1.AppearanceFocused.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.repositoryItemCheckEdit1.AppearanceFocused.Options.UseBackColor = true;
        this.repositoryItemCheckEdit1.AppearanceFocused.Options.UseForeColor = true;
        this.repositoryItemCheckEdit1.AutoHeight = false;
        this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
        this.repositoryItemCheckEdit1.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit1_EditValueChanged);
        // 
        // NamesColumn
        // 
        this.NamesColumn.Caption = "Columns";
        this.NamesColumn.FieldName = "Columns";
        this.NamesColumn.MinWidth = 160;
        this.NamesColumn.Name = "NamesColumn";
        this.NamesColumn.OptionsColumn.AllowFocus = false;
        this.NamesColumn.OptionsColumn.AllowMove = false;
        this.NamesColumn.OptionsColumn.AllowSort = false;
        this.NamesColumn.OptionsColumn.ReadOnly = true;
        this.NamesColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
        this.NamesColumn.Visible = true;
        this.NamesColumn.VisibleIndex = 1;
        this.NamesColumn.Width = 160;
        // 
        // FirstRowDataColumn
        // 
        this.FirstRowDataColumn.Caption = "1st row content";
        this.FirstRowDataColumn.FieldName = "1st row content";
        this.FirstRowDataColumn.MinWidth = 90;
        this.FirstRowDataColumn.Name = "FirstRowDataColumn";
        this.FirstRowDataColumn.OptionsColumn.AllowFocus = false;
        this.FirstRowDataColumn.OptionsColumn.AllowMove = false;
        this.FirstRowDataColumn.OptionsColumn.AllowSort = false;
        this.FirstRowDataColumn.OptionsColumn.ReadOnly = true;
        this.FirstRowDataColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
        this.FirstRowDataColumn.Visible = true;
        this.FirstRowDataColumn.VisibleIndex = 2;
        this.FirstRowDataColumn.Width = 290;
        // 
        // toolTipController1
        // 
        this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
        // 
        // KeyColumnsTablePanel
        // 
        this.KeyColumnsTablePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.KeyColumnsTablePanel.Appearance.BackColor = System.Drawing.Color.White;
        this.KeyColumnsTablePanel.Appearance.Options.UseBackColor = true;
        this.KeyColumnsTablePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.KeyColumnsTablePanel.Controls.Add(this.tblKeyColumns);
        this.KeyColumnsTablePanel.Location = new System.Drawing.Point(8, 40);
        this.KeyColumnsTablePanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
        this.KeyColumnsTablePanel.LookAndFeel.UseDefaultLookAndFeel = false;
        this.KeyColumnsTablePanel.Name = "KeyColumnsTablePanel";
        this.KeyColumnsTablePanel.Padding = new System.Windows.Forms.Padding(2);
        this.KeyColumnsTablePanel.Size = new System.Drawing.Size(470, 216);
        this.KeyColumnsTablePanel.TabIndex = 1;
        // 
        // dialogTemplate
        // 
        this.dialogTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dialogTemplate.EnableOkButton = true;
        // 
        // dialogTemplate.InnerPanel
        // 
        this.dialogTemplate.InnerPanel.Controls.Add(this.KeyColumnsTablePanel);
        this.dialogTemplate.InnerPanel.Controls.Add(this.pbSearch);
        this.dialogTemplate.InnerPanel.Controls.Add(this.lblAction);
        this.dialogTemplate.InnerPanel.Controls.Add(this.cmbAction);
        this.dialogTemplate.InnerPanel.Controls.Add(this.cbIgnoreEmptyValues);
        this.dialogTemplate.InnerPanel.Controls.Add(this.cbDataRangeHasHeader);
        this.dialogTemplate.InnerPanel.Controls.Add(this.btnClearAll);
        this.dialogTemplate.InnerPanel.Controls.Add(this.btnSelectAll);
        this.dialogTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dialogTemplate.InnerPanel.Location = new System.Drawing.Point(6, 6);
        this.dialogTemplate.InnerPanel.Name = "Panel";
        this.dialogTemplate.InnerPanel.Size = new System.Drawing.Size(487, 294);
        this.dialogTemplate.InnerPanel.TabIndex = 14;
        this.dialogTemplate.Location = new System.Drawing.Point(0, 0);
        this.dialogTemplate.MinimumSize = new System.Drawing.Size(280, 250);
        this.dialogTemplate.Name = "dialogTemplate";
        this.dialogTemplate.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
        this.dialogTemplate.ShowHelpButton = DevExpress.XtraBars.BarItemVisibility.Always;
        this.dialogTemplate.ShowOptionsButton = DevExpress.XtraBars.BarItemVisibility.Never;
        this.dialogTemplate.ShowSupportButton = DevExpress.XtraBars.BarItemVisibility.Always;
        this.dialogTemplate.Size = new System.Drawing.Size(499, 332);
        this.dialogTemplate.TabIndex = 16;
        this.dialogTemplate.Tag = "";
        this.dialogTemplate.TextOkButton = "OK";
        this.dialogTemplate.AdxOkClick += new ValriVia.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate_AdxOkClick);
        this.dialogTemplate.AdxAboutClick += new ValriVia.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate_AdxAboutClick);
        this.dialogTemplate.AdxHelpClick += new ValriVia.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate_AdxHelpClick);
        this.dialogTemplate.AdxSupportClick += new ValriVia.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate_AdxSupportClick);
        this.dialogTemplate.AdxActivateClick += new ValriVia.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate_AdxActivateClick);
        // 
        // frmQuickDuplicates
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(499, 332);
        this.Controls.Add(this.dialogTemplate);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(505, 360);
        this.Name = "frmQuickDuplicates";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Dedupe Table";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmQuickDuplicates_FormClosing);
        ((System.ComponentModel.ISupportInitialize)(this.cbDataRangeHasHeader.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cbIgnoreEmptyValues.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cmbAction.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.tblKeyColumns)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTablePanel)).EndInit();
        this.KeyColumnsTablePanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).EndInit();
        this.dialogTemplate.InnerPanel.ResumeLayout(false);
        this.dialogTemplate.InnerPanel.PerformLayout();
        this.dialogTemplate.ResumeLayout(false);
        this.ResumeLayout(false);
    }
  }
}
