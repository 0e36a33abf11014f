/*
 * Provides the single-table wizard step for choosing key columns. The tab attaches its
 * ParentChanged hook once, through a callback posted on the owner's dispatcher or a direct
 * Initialize call; each time the tab gains a parent, doSelectedChange reloads options, selects the
 * table in the sheet and ticks every row if none is ticked. FillColumns turns
 * SourceSSR.RangeColumns into rows tagged with their ColumnData. Validate checks how many rows are
 * ticked and turns them into SourceSSR.KeyColumns.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ValriVia.XLDupRemover.Actions;
using ValriVia.Controllers;
using ValriVia.AdxControls;
using ValriVia.Common;

namespace ValriVia.XLDupRemover
{
	/// <summary>
	/// Step 3 of the single-table wizard: the key columns of the table, the header row and "skip
	/// empty cells". Validate rebuilds SourceSSR.KeyColumns from the ticked rows.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class KeyColumnsDRTab : CustomTab
	{
		#region fields
		/// <summary>
		/// The wizard that owns this tab; its ActionProcess and Options are read and written
		/// directly.
		/// </summary>
		private DrwWizard owner;
		private System.ComponentModel.IContainer components;
		private ValriVia.Templates.CustomControls.WizardStepControl wizardStepControl;
		private ValriVia.AdxControls.Table table;
		private ValriVia.AdxControls.TableColumn tableColumnNames;
		private ValriVia.AdxControls.TableColumn tableColumnFirstRowContent;
		internal ValriVia.AdxControls.CheckBoxHeaderRows checkBoxDataRangeHasHeader;
		private ValriVia.AdxControls.CheckBox checkBoxIgnoreEmptyValues;
		private ValriVia.AdxControls.Label labelSelectedCount;
		private ValriVia.AdxControls.Button buttonUnselectAll;
		private ValriVia.AdxControls.Button buttonAutoSelect;

		/// <summary>
		/// Guards Initialize so the ParentChanged handler is attached only once, however many
		/// callers reach it.
		/// </summary>
		private bool initialized;
		#endregion

		#region .ctor
		public KeyColumnsDRTab(DrwWizard wizard)
			: base(true, 3, 4)
		{
			owner = wizard;
			this.ID = 4;
			InitializeComponent();

			wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Duplicate_remover_step_3;

			// Posted like the other tabs. In the fast-step flows the wizard also calls Initialize
			// on this tab, so Initialize hooks ParentChanged only once.
			owner.AsyncDispatcher.PostCallback("KeyColumnsDRTab.Initialize", delegate (object param)
			{
				Initialize();
			}, null, 50);

			// The table's maximum height is recomputed on every resize.
			this.Resize += on_Resize;

			applyLanguage();
		}

		/// <summary>
		/// Replaces the designer texts with localized ones, so it must run after
		/// InitializeComponent.
		/// </summary>
		private void applyLanguage()
		{
			tableColumnNames.Caption = ValriVia.XLDupRemover.Localization.ui.NamesColumnSSR;
			tableColumnFirstRowContent.Caption = ValriVia.XLDupRemover.Localization.ui.FirstRangeRowContentSSR;

			checkBoxDataRangeHasHeader.Text = ValriVia.XLDupRemover.Localization.ui.cbDataRangeHasHeaderSSR;
			checkBoxIgnoreEmptyValues.Text = ValriVia.XLDupRemover.Localization.ui.cbIgnoreEmptyValuesSSR;

			labelSelectedCount.Text = ValriVia.XLDupRemover.Localization.ui.lblSelectedCountSSR;

			buttonAutoSelect.Text = ValriVia.XLDupRemover.Localization.ui.btnAutoSelect;
			buttonUnselectAll.Text = ValriVia.XLDupRemover.Localization.ui.btnUnselectAll;
		}
		#endregion

		#region override
		internal override void Initialize()
		{
			if (initialized)
				return;

			initialized = true;
			this.ParentChanged += on_ParentChanged;
		}

		internal override bool Validate()
		{
			// Throws before base.Validate when the ticked count is out of range, so the step is
			// not accepted.
			this.checkSelectedCount();

			return base.Validate();
		}
		#endregion

		#region internal
		/// <summary>
		/// The fast-step entries open this tab without passing through the range step, so the
		/// columns are read from the source item here and every column starts out ticked.
		/// </summary>
		internal void InitializeFastStep()
		{
			owner.ActionProcess.SourceSSR.RangeColumns = owner.ActionProcess.SourceSSR.Item.GetColumnsData();
			FillColumns(false);
			// FillColumns(false) leaves every row unticked, so doSelectedChange ends up ticking
			// them all.
			doSelectedChange();
		}

		internal void FillColumns(bool onlyRefreshText)
		{
			ActionProcess actionProcess = owner.ActionProcess;

			table.BeginLoadNodes();
			try
			{
				// With onlyRefreshText (a header change) the rows keep their ticks and only their
				// texts change. An empty table is always rebuilt.
				if (!onlyRefreshText || table.Nodes.Count <= 0)
				{
					// Rebuilt rows start unticked with empty texts; the loop below fills them in.
					table.Nodes.Clear();

					for (int index = 0; index < actionProcess.SourceSSR.RangeColumns.Count; index++)
						table.Nodes.Add(false, String.Empty, String.Empty).Tag = actionProcess.SourceSSR.RangeColumns[index];
				}

				// Bounded by both counts, so a text refresh updates only rows that have a matching
				// column and adds or removes none.
				for (int index = 0; index < actionProcess.SourceSSR.RangeColumns.Count && index < table.Nodes.Count; index++)
				{
					AdxControls.TableNode node = table.Nodes[index];

					node.Tag = actionProcess.SourceSSR.RangeColumns[index];
					node.SetValue(tableColumnNames, actionProcess.SourceSSR.RangeColumns[index].Name);
					node.SetValue(tableColumnFirstRowContent, actionProcess.SourceSSR.RangeColumns[index].FirstCellContent);
				}
			}
			finally
			{
				table.EndLoadNodes();
				// The count label is refreshed even when filling throws.
				refreshItemsCountLabels();
			}
		}
		#endregion

		#region private
		/// <summary>
		/// Runs each time the tab is shown: options are reloaded, the table is selected in the
		/// sheet, the caption follows the find type, and all columns are ticked when none is.
		/// </summary>
		private void doSelectedChange()
		{
			ActionProcess actionProcess = owner.ActionProcess;

			checkBoxIgnoreEmptyValues.Checked = owner.Options.IgnoreEmptyValues;

			// The sheet selection is changed only when the source range is not empty.
			if (!actionProcess.SourceSSR.Item.IsEmptyRange())
				actionProcess.SourceSSR.Item.SelectedRange.Select(false);

			wizardStepControl.CaptionText = owner.Options.FindDuplicatesMode
				? ValriVia.XLDupRemover.Localization.ui.txtKeyColumnsDRduplicates
				: ValriVia.XLDupRemover.Localization.ui.txtKeyColumnsDRuniques;

			if (table.CheckedNodesCount == 0)
				table.CheckAllNodes();

			// Focus goes to the first row only when no row has focus, so the focused row survives
			// leaving and reopening the step.
			if (table.FocusedNode == null && table.Nodes.Count > 0)
				table.FocusedNode = table.FirstNode;

			refreshItemsCountLabels();
		}

		/// <summary>
		/// Throws a warning to block the step. The key columns of the source are rebuilt from the
		/// ticked rows in table order.
		/// </summary>
		private void checkSelectedCount()
		{
			int count = table.CheckedNodesCount;

			if (count < 1)
				throw new ValriVia.XL.EAdxExcelAddinWarning(ValriVia.XLDupRemover.Localization.messages.msgWarningNoKeyColumnsSelect);

			// From version 12 on the limit is 400 key columns, or 200 with IgnoreExtraSpaces;
			// before that it is 80, or 40.
			int maximumCount, maximumCountIgnoreExtraSpaces;
			if ((int)ValriVia.XL.adxExcelUtils.Application.appVersion >= 12)
			{
				maximumCount = 400;
				maximumCountIgnoreExtraSpaces = 200;
			}
			else
			{
				maximumCount = 80;
				maximumCountIgnoreExtraSpaces = 40;
			}

			// Example: 250 ticked columns with IgnoreExtraSpaces on Excel 12 or later give a limit
			// of 200, and the message receives 250, the short product name, 200 and the excess of
			// 50.
			int limit = owner.Options.IgnoreExtraSpaces ? maximumCountIgnoreExtraSpaces : maximumCount;

			if (count > limit)
				throw new EDRETooManyKeyColumnsWarning(string.Format(
				  ValriVia.XLDupRemover.Localization.messages.msgTooManykeyColumnsWarning,
				  count,
				  AddinManager.CaptionProductNameShort,
				  limit,
				  count - limit));

			// KeyColumns are replaced only after both checks pass, so a failed check leaves the
			// previous keys in place.
			owner.ActionProcess.SourceSSR.KeyColumns.Clear();
			foreach (AdxControls.TableNode node in table.Nodes)
			{
				if (node.Checked)
					owner.ActionProcess.SourceSSR.KeyColumns.Add((ColumnData)node.Tag);
			}
		}

		private void refreshItemsCountLabels()
		{
			labelSelectedCount.Text = string.Format(ValriVia.Templates.Localization.ui.SelectedColumnsFormat, table.CheckedNodesCount, table.Nodes.Count);
		}

		private void resizeTree(AdxControls.Table treeList)
		{
			// The table may grow down to the parent's bottom minus a DPI-scaled offset.
			treeList.AutoHeightMaxValue = treeList.Parent.Height - treeList.Top - DPIUtils.GetDPISize(adxUtils.TreeListBottomOffset89, DPI);
		}
		#endregion

		#region Events
		private void on_Resize(object sender, EventArgs e)
		{
			this.resizeTree(table);
		}

		private void on_ParentChanged(object sender, System.EventArgs e)
		{
			// A null parent means the tab has just been removed from the wizard, so nothing is
			// refreshed.
			if (this.Parent == null)
				return;

			doSelectedChange();
		}

		private void onCheckBoxIgnoreEmptyValues_CheckedChanged(object sender, System.EventArgs e)
		{
			// Written straight into Options, which doSelectedChange reads back, so the choice is
			// kept when the tab is shown again.
			owner.Options.IgnoreEmptyValues = (sender as AdxControls.CheckBox).Checked;
		}

		private void onButtonAutoSelect_Click(object sender, System.EventArgs e)
		{
			table.CheckAllNodes();
		}

		private void onButtonUnselectAll_Click(object sender, System.EventArgs e)
		{
			table.UncheckAllNodes();
		}

		private void onTable_NodeCheckedChanged(object sender, AdxControls.TableCheckedChangedEventArgs e)
		{
			refreshItemsCountLabels();
		}

		/// <summary>
		/// "Skip empty cells" follows the header check box at a gap of 24 DPI-scaled pixels when
		/// the header text changes width.
		/// </summary>
		private void onCheckBoxDataRangeHasHeader_SizeChanged(object sender, System.EventArgs e)
		{
			checkBoxIgnoreEmptyValues.Location = new System.Drawing.Point(checkBoxDataRangeHasHeader.Right + DPIUtils.GetDPISize(24, DPI), checkBoxIgnoreEmptyValues.Location.Y);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.wizardStepControl = new ValriVia.Templates.CustomControls.WizardStepControl();
			this.table = new ValriVia.AdxControls.Table();
			this.tableColumnNames = new ValriVia.AdxControls.TableColumn();
			this.tableColumnFirstRowContent = new ValriVia.AdxControls.TableColumn();
			this.checkBoxDataRangeHasHeader = new ValriVia.AdxControls.CheckBoxHeaderRows();
			this.checkBoxIgnoreEmptyValues = new ValriVia.AdxControls.CheckBox();
			this.labelSelectedCount = new ValriVia.AdxControls.Label();
			this.buttonUnselectAll = new ValriVia.AdxControls.Button();
			this.buttonAutoSelect = new ValriVia.AdxControls.Button();
			this.SuspendLayout();
			// 
			// wizardStepControl
			// 
			this.wizardStepControl.CaptionSuperToolTipImage = global::ValriVia.XLDupRemover.AddinImages.duplicate_remover_step_3;
			this.wizardStepControl.CaptionText = "";
			this.wizardStepControl.CaptionToolTipVisible = true;
			this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
			this.wizardStepControl.Name = "wizardStepControl";
			this.wizardStepControl.PanelType = ValriVia.AdxControls.PanelType.Feature;
			this.wizardStepControl.Size = new System.Drawing.Size(568, 28);
			this.wizardStepControl.StepText = "";
			this.wizardStepControl.TabIndex = 2;
			this.wizardStepControl.Text = null;
			// 
			// table
			// 
			this.table.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.table.AutoHeight = true;
			this.table.AutoHeightMaxValue = 222;
			this.table.ColumnHeadersVisible = true;
			this.table.Columns.Add(this.tableColumnNames);
			this.table.Columns.Add(this.tableColumnFirstRowContent);
			this.table.EditorBehavior = ValriVia.AdxControls.TableEditorBehavior.None;
			this.table.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
			this.table.HighlightedText = null;
			this.table.Location = new System.Drawing.Point(18, 132);
			this.table.MultiSelect = false;
			this.table.Name = "table";
			this.table.ShowCheckboxes = true;
			this.table.Size = new System.Drawing.Size(568, 26);
			this.table.TabIndex = 44;
			this.table.UseDefaultStyle = true;
			this.table.NodeCheckedChanged += new ValriVia.AdxControls.TableCheckedChangedEventHandler(this.onTable_NodeCheckedChanged);
			// 
			// tableColumnNames
			// 
			this.tableColumnNames.AllowHighlightText = true;
			this.tableColumnNames.AllowSort = false;
			this.tableColumnNames.Caption = "Columns";
			this.tableColumnNames.ColumnType = ValriVia.AdxControls.TableColumnType.Text;
			this.tableColumnNames.FieldName = "Columns";
			this.tableColumnNames.MinimumWidth = 5;
			this.tableColumnNames.NullValue = "";
			this.tableColumnNames.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnNames.Visible = true;
			this.tableColumnNames.Width = 307;
			// 
			// tableColumnFirstRowContent
			// 
			this.tableColumnFirstRowContent.AllowHighlightText = true;
			this.tableColumnFirstRowContent.AllowSort = false;
			this.tableColumnFirstRowContent.Caption = "1st row content";
			this.tableColumnFirstRowContent.ColumnType = ValriVia.AdxControls.TableColumnType.Text;
			this.tableColumnFirstRowContent.FieldName = "1st row content";
			this.tableColumnFirstRowContent.MinimumWidth = 5;
			this.tableColumnFirstRowContent.NullValue = "";
			this.tableColumnFirstRowContent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnFirstRowContent.Visible = true;
			this.tableColumnFirstRowContent.Width = 183;
			// 
			// checkBoxDataRangeHasHeader
			// 
			this.checkBoxDataRangeHasHeader.Location = new System.Drawing.Point(17, 88);
			this.checkBoxDataRangeHasHeader.MaxRowsCount = 2147483647;
			this.checkBoxDataRangeHasHeader.Name = "checkBoxDataRangeHasHeader";
			this.checkBoxDataRangeHasHeader.RowsCount = 0;
			this.checkBoxDataRangeHasHeader.Size = new System.Drawing.Size(163, 24);
			this.checkBoxDataRangeHasHeader.TabIndex = 41;
			this.checkBoxDataRangeHasHeader.TableName = null;
			this.checkBoxDataRangeHasHeader.Text = "&My table has headers";
			this.checkBoxDataRangeHasHeader.SizeChanged += new System.EventHandler(this.onCheckBoxDataRangeHasHeader_SizeChanged);
			// 
			// checkBoxIgnoreEmptyValues
			// 
			this.checkBoxIgnoreEmptyValues.AutoSize = true;
			this.checkBoxIgnoreEmptyValues.Location = new System.Drawing.Point(204, 90);
			this.checkBoxIgnoreEmptyValues.Name = "checkBoxIgnoreEmptyValues";
			this.checkBoxIgnoreEmptyValues.Size = new System.Drawing.Size(106, 19);
			this.checkBoxIgnoreEmptyValues.TabIndex = 43;
			this.checkBoxIgnoreEmptyValues.Text = "Skip empty cells";
			this.checkBoxIgnoreEmptyValues.UseDefaultStyle = true;
			this.checkBoxIgnoreEmptyValues.CheckedChanged += new System.EventHandler(this.onCheckBoxIgnoreEmptyValues_CheckedChanged);
			// 
			// labelSelectedCount
			// 
			this.labelSelectedCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSelectedCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSelectedCount.LabelType = ValriVia.AdxControls.LabelType.Caption;
			this.labelSelectedCount.Location = new System.Drawing.Point(341, 392);
			this.labelSelectedCount.MinimumSize = new System.Drawing.Size(22, 0);
			this.labelSelectedCount.Name = "labelSelectedCount";
			this.labelSelectedCount.Size = new System.Drawing.Size(245, 19);
			this.labelSelectedCount.TabIndex = 47;
			this.labelSelectedCount.Text = "Selected columns: 0";
			this.labelSelectedCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonUnselectAll
			// 
			this.buttonUnselectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonUnselectAll.Badge = -1;
			this.buttonUnselectAll.BadgeImage = null;
			this.buttonUnselectAll.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonUnselectAll.ButtonType = ValriVia.AdxControls.ButtonType.Flat;
			this.buttonUnselectAll.DisabledBadgeImage = null;
			this.buttonUnselectAll.DisabledImage = null;
			this.buttonUnselectAll.DisableTableStyle = false;
			this.buttonUnselectAll.Image = null;
			this.buttonUnselectAll.ImageSprite = null;
			this.buttonUnselectAll.Location = new System.Drawing.Point(124, 390);
			this.buttonUnselectAll.Name = "buttonUnselectAll";
			this.buttonUnselectAll.Size = new System.Drawing.Size(100, 24);
			this.buttonUnselectAll.TabIndex = 46;
			this.buttonUnselectAll.Text = "Unselect All";
			this.buttonUnselectAll.WithArrow = false;
			this.buttonUnselectAll.Click += new System.EventHandler(this.onButtonUnselectAll_Click);
			// 
			// buttonAutoSelect
			// 
			this.buttonAutoSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonAutoSelect.Badge = -1;
			this.buttonAutoSelect.BadgeImage = null;
			this.buttonAutoSelect.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonAutoSelect.ButtonType = ValriVia.AdxControls.ButtonType.Flat;
			this.buttonAutoSelect.DisabledBadgeImage = null;
			this.buttonAutoSelect.DisabledImage = null;
			this.buttonAutoSelect.DisableTableStyle = false;
			this.buttonAutoSelect.Image = null;
			this.buttonAutoSelect.ImageSprite = null;
			this.buttonAutoSelect.Location = new System.Drawing.Point(18, 390);
			this.buttonAutoSelect.Name = "buttonAutoSelect";
			this.buttonAutoSelect.Size = new System.Drawing.Size(100, 24);
			this.buttonAutoSelect.TabIndex = 45;
			this.buttonAutoSelect.Text = "Auto Select";
			this.buttonAutoSelect.WithArrow = false;
			this.buttonAutoSelect.Click += new System.EventHandler(this.onButtonAutoSelect_Click);
			// 
			// KeyColumnsDRTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.table);
			this.Controls.Add(this.checkBoxIgnoreEmptyValues);
			this.Controls.Add(this.checkBoxDataRangeHasHeader);
			this.Controls.Add(this.buttonUnselectAll);
			this.Controls.Add(this.buttonAutoSelect);
			this.Controls.Add(this.wizardStepControl);
			this.Controls.Add(this.labelSelectedCount);
			this.Name = "KeyColumnsDRTab";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
