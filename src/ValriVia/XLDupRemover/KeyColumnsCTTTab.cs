/*
 * A wizard step in which the user pairs each column of the first source range with a column of the
 * second range, and the pairs become the key columns for comparison. FillColumns builds one table
 * row per first-range column, and FillSecondRangeColumnCombobox fills the second-range combobox
 * that each row picks from. Once the tab gets a parent, doSelectedChange loads options, refreshes
 * the owner's same-name map and auto-pairs matching columns. Validate checks both Excel ranges,
 * then checkSelectedCount copies the checked pairs into both sources' KeyColumns lists and
 * enforces a limit. Three flag fields stop the table's event handlers from re-entering each other
 * while they change checks themselves.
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
	[System.Runtime.InteropServices.ComVisible(false)]
	public class KeyColumnsCTTTab : CustomTab
	{
		#region fields
			private DrwWizard owner;
			private System.ComponentModel.IContainer components;
		private ValriVia.Templates.CustomControls.WizardStepControl wizardStepControl;
		private ValriVia.AdxControls.Table table;
		private ValriVia.AdxControls.TableColumn tableColumnFirstRangeColumn;
		private ValriVia.AdxControls.TableColumn tableColumnFirstRangeRowContent;
		private ValriVia.AdxControls.TableColumn tableColumnSecondRangeColumn;
		private ValriVia.AdxControls.TableColumn tableColumnActionColumn;
		internal ValriVia.AdxControls.CheckBoxHeaderRows checkBoxSecondHeader;
		private ValriVia.AdxControls.CheckBox checkBoxIgnoreEmptyValues;
		internal ValriVia.AdxControls.CheckBoxHeaderRows checkBoxFirstHeader;
		private ValriVia.AdxControls.Label labelSelectedCount;
		private ValriVia.AdxControls.Button buttonClearAll;
		private ValriVia.AdxControls.Button buttonAutoDetectKeyColumns;

		/// <summary>
		/// Read by onTable_NodeValueChanged; when false, that handler ignores every value change.
		/// </summary>
		private bool raiseValueChanged = true;
		/// <summary>
		/// Cleared while the value-changed and header handlers set node checks, so
		/// onTable_NodeCheckedChanged does not run its auto-assignment and editor logic on those
		/// changes.
		/// </summary>
		private bool raiseCheckedChanged = true;
		/// <summary>
		/// Cleared while the header handler loops over the rows, so a nested header event is
		/// ignored.
		/// </summary>
		private bool raiseHeaderCheckedChanging = true;
		#endregion

		#region .ctor
		public KeyColumnsCTTTab(DrwWizard wizard)
			: base(true, 4, 5)
		{
			owner = wizard;
			this.ID = 4;
			InitializeComponent();
			
			wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Compare_two_tables_step_4;
			
			// Initialize runs later through the owner's dispatcher, so the ParentChanged
			// subscription, and with it doSelectedChange, starts only after that callback has run.
			owner.AsyncDispatcher.PostCallback("KeyColumnsCTTTab.Initialize", delegate (object param)
			{
				Initialize();
			}, null, 50);
			
			this.Resize += on_Resize;

			applyLanguage();
			relocateManually();
		}

		private void applyLanguage()
		{
			tableColumnFirstRangeColumn.Caption = ValriVia.XLDupRemover.Localization.ui.colFirstRangeColumnCTR;
			tableColumnFirstRangeRowContent.Caption = ValriVia.XLDupRemover.Localization.ui.colFirstRangeRowContentCTR;
			tableColumnSecondRangeColumn.Caption = ValriVia.XLDupRemover.Localization.ui.colSecondRangeColumnCTR;
			tableColumnActionColumn.Caption = ValriVia.XLDupRemover.Localization.ui.colActionColumnCTR;

			checkBoxSecondHeader.TableName = ValriVia.XLDupRemover.Localization.ui.cbSecondRangeHasHeaderCTR;
			checkBoxIgnoreEmptyValues.Text = ValriVia.XLDupRemover.Localization.ui.cbIgnoreEmptyValuesCTR;
			checkBoxFirstHeader.TableName = ValriVia.XLDupRemover.Localization.ui.cbFirstRangeHasHeaderCTR;

			labelSelectedCount.Text = ValriVia.XLDupRemover.Localization.ui.lblSelectedCountCTR;

			buttonClearAll.Text = ValriVia.XLDupRemover.Localization.ui.btnClearAllCTR;
			buttonAutoDetectKeyColumns.Text = ValriVia.XLDupRemover.Localization.ui.btnAutoDetectKeyColumnsCTR;
			buttonAutoDetectKeyColumns.SetTooltip(ValriVia.XLDupRemover.Localization.ui.btnAutoDetectKeyColumnsCTRToolTip);

			wizardStepControl.CaptionText = ValriVia.XLDupRemover.Localization.ui.txtKeyColumnsCTT;
		}
	
		private void relocateManually()
		{
			// Exact equality, so the one-pixel shift of the first header checkbox applies only at
			// 144 DPI.
			if (DPI == 144f)
			{
				checkBoxFirstHeader.Location = new System.Drawing.Point(checkBoxFirstHeader.Location.X - 1, checkBoxFirstHeader.Location.Y);
			}
		}
		#endregion

		#region override
		internal override void Initialize()
		{
			this.ParentChanged += on_ParentChanged;
		}

		/// <summary>
		/// Throws a warning instead of returning false when either range fails the launch condition
		/// or checkSelectedCount rejects the selection, so base.Validate runs only when every check
		/// passes.
		/// </summary>
		internal override bool Validate()
		{
			Microsoft.Office.Interop.Excel.Range firstSourceRange = null;
			Microsoft.Office.Interop.Excel.Range secondSourceRange = null;

			try
			{
				firstSourceRange = owner.ActionProcess.FirstSourceCTR.Item.GetDataRange();
				if (ValriVia.XL.LaunchConditions.Check(owner.GetIcon(), AddinManager.CaptionProductNameShort, new ValriVia.XL.LaunchConditions.lcKind[] { ValriVia.XL.LaunchConditions.lcKind.lcMergedCellsContainingCommentsOrFilteredRange }, firstSourceRange, default(ValriVia.XL.LaunchConditions.MessageType)) == ValriVia.XL.LaunchConditions.CheckResult.lcNotOk)
					throw new ValriVia.XL.EAdxExcelAddinWarning(string.Format(ValriVia.XLDupRemover.Localization.messages.msgWarningTable1ContainsMergedCells, AddinManager.CaptionProductNameShort));

				secondSourceRange = owner.ActionProcess.SecondSourceCTR.Item.GetDataRange();
				if (ValriVia.XL.LaunchConditions.Check(owner.GetIcon(), AddinManager.CaptionProductNameShort, new ValriVia.XL.LaunchConditions.lcKind[] { ValriVia.XL.LaunchConditions.lcKind.lcMergedCellsContainingCommentsOrFilteredRange }, secondSourceRange, default(ValriVia.XL.LaunchConditions.MessageType)) == ValriVia.XL.LaunchConditions.CheckResult.lcNotOk)
					throw new ValriVia.XL.EAdxExcelAddinWarning(string.Format(ValriVia.XLDupRemover.Localization.messages.msgWarningTable1ContainsMergedCells, AddinManager.CaptionProductNameShort));
			}
			finally
			{
				// The finally block releases both COM range references whether a check threw or
				// not; a range that was never fetched is still null and is skipped.
				if (firstSourceRange != null)
					System.Runtime.InteropServices.Marshal.ReleaseComObject(firstSourceRange);
				firstSourceRange = null;

				if (secondSourceRange != null)
					System.Runtime.InteropServices.Marshal.ReleaseComObject(secondSourceRange);
				secondSourceRange = null;
			}

			this.checkSelectedCount();

			return base.Validate();
		}
		#endregion
		
		#region private

		/// <summary>
		/// Runs each time the tab gets a parent. UpdateSameColumns must come before
		/// selectAllSameColumns, which reads owner.sameNameColumns. The auto-detect button is
		/// refreshed again at the end because its state depends on that refreshed map.
		/// </summary>
		private void doSelectedChange()
		{
			ActionProcess actionProcess = owner.ActionProcess;

			checkBoxIgnoreEmptyValues.Checked = owner.Options.IgnoreEmptyValues;
			
			// When the first range is not empty, it is selected again in Excel.
			if (!actionProcess.FirstSourceCTR.Item.IsEmptyRange())
				actionProcess.FirstSourceCTR.Item.SelectedRange.Select(false);

			refreshItemsCountLabels();
			RefreshAutoDetectButtonState();
			
			if (this.table.FocusedNode == null && table.Nodes.Count > 0)
				table.FocusedNode = table.FirstNode;

			owner.UpdateSameColumns();
			selectAllSameColumns();

			RefreshAutoDetectButtonState();
		}

		/// <summary>
		/// First unchecks any checked row whose second cell holds no ColumnData (only the
		/// placeholder text). It then rebuilds both KeyColumns lists in table order, so entry i of
		/// the first list pairs with entry i of the second.
		/// </summary>
		private void checkSelectedCount()
		{
			ActionProcess actionProcess = owner.ActionProcess;

			int count = 0;
			int maximumCount_xl97_xl2003 = 0;
			int maximumCount_xl20007_ignoreExtraSpaces = 0;
			
			foreach (AdxControls.TableNode node in this.table.Nodes)
			{
				if (node.Checked && !(node.GetValue(tableColumnSecondRangeColumn) is ColumnData))
				{
					this.setNodeChecked(node, false);
					refreshItemsCountLabels();
				}
			}

			actionProcess.SecondSourceCTR.KeyColumns.Clear();
			actionProcess.FirstSourceCTR.KeyColumns.Clear();

			ColumnData columnFirst = null;
			ColumnData columnSecond = null;

			foreach (AdxControls.TableNode node in table.Nodes)
			{
				if (node.Checked)
				{
					columnFirst = (ColumnData)node.GetValue(tableColumnFirstRangeColumn);
					columnSecond = node.GetValue(tableColumnSecondRangeColumn) as ColumnData;

					if (columnFirst != null && columnSecond != null)
					{
						actionProcess.FirstSourceCTR.KeyColumns.Add(columnFirst);
						actionProcess.SecondSourceCTR.KeyColumns.Add(columnSecond);
					}
				}
			}

			// The limit depends on the Excel version and on IgnoreExtraSpaces. For example, 250
			// checked rows on Excel 2007 or later with IgnoreExtraSpaces on gives a limit of 200,
			// and the message reports 250, 200 and 50 over.
			count = table.CheckedNodesCount;

			// No checked rows means nothing to compare, so validation stops here.
			if (count < 1)
				throw new ValriVia.XL.EAdxExcelAddinWarning(ValriVia.XLDupRemover.Localization.messages.msgWarningNoKeyColumnsForComparison);

			if (ValriVia.XL.adxExcelUtils.Application.appVersion >= ValriVia.XL.xlVersion.xl2007)
			{
				maximumCount_xl97_xl2003 = 400;
				maximumCount_xl20007_ignoreExtraSpaces = 200;
			}
			else
			{
				maximumCount_xl97_xl2003 = 80;
				maximumCount_xl20007_ignoreExtraSpaces = 40;
			}

			int temDiff;

			if (owner.Options.IgnoreExtraSpaces)
				temDiff = maximumCount_xl20007_ignoreExtraSpaces;
			else
				temDiff = maximumCount_xl97_xl2003;

			if (count > temDiff)
				throw new EDRETooManyKeyColumnsWarning(string.Format(
				  ValriVia.XLDupRemover.Localization.messages.msgTooManykeyColumnsWarning,
				  count,
				  AddinManager.CaptionProductNameShort,
				  temDiff,
				  count - temDiff));
		}
		/// <summary>
		/// Shows the checked and total row counts and refreshes the Unselect All button, which is
		/// enabled only while at least one row is checked.
		/// </summary>
		private void refreshItemsCountLabels()
		{
			labelSelectedCount.Text = string.Format(ValriVia.Templates.Localization.ui.SelectedColumnsFormat, table.CheckedNodesCount, table.Nodes.Count);

			refershUnselectAllButtonState();
		}
		
		internal void RefreshAutoDetectButtonState()
		{
			buttonAutoDetectKeyColumns.Enabled = canAutoDetectSameColumns();
		}
		private void refershUnselectAllButtonState()
		{
			buttonClearAll.Enabled = table.CheckedNodesCount > 0;
		}
		/// <summary>
		/// Auto-detect applies in two cases: both ranges have headers and at least one same-name
		/// pair exists, or each range has exactly one column. It is false if either source item is
		/// missing.
		/// </summary>
		private bool canAutoDetectSameColumns()
		{
			ActionProcess actionProcess = owner.ActionProcess;

			if (actionProcess.FirstSourceCTR.Item == null || actionProcess.SecondSourceCTR.Item == null)
				return false;

			return ((actionProcess.FirstSourceCTR.Item.HasHeader && actionProcess.SecondSourceCTR.Item.HasHeader) && !(owner.sameNameColumns.IsEmpty)) ||
				(actionProcess.FirstSourceCTR.RangeColumns.Count == 1 && actionProcess.SecondSourceCTR.RangeColumns.Count == 1);
		}
		/// <summary>
		/// When checking, a row gets a second column only if its second cell has no ColumnData yet
		/// and a second-range column has the same name, or if each range has exactly one column. In
		/// every other case the row is left untouched. Unchecking resets the cell to the
		/// SelectColumn placeholder.
		/// </summary>
		private void setNodeChecked(AdxControls.TableNode node, bool checkedValue)
		{
			ActionProcess actionProcess = owner.ActionProcess;

			ColumnData columnFirst = (ColumnData)node.GetValue(tableColumnFirstRangeColumn);

			if (checkedValue)
			{
				ColumnData columnSecond = node.GetValue(tableColumnSecondRangeColumn) as ColumnData;
				ColumnData sameName = null;

				owner.sameNameColumns.Columns.TryGetValue(columnFirst.Name, out sameName);

				if (columnSecond == null && sameName != null)
				{
					node.Checked = true;
					node.SetValue(tableColumnSecondRangeColumn, sameName);

					return;
				}

				if (actionProcess.FirstSourceCTR.RangeColumns.Count == 1 && actionProcess.SecondSourceCTR.RangeColumns.Count == 1)
				{
					node.Checked = true;
					node.SetValue(tableColumnSecondRangeColumn, actionProcess.SecondSourceCTR.RangeColumns[0]);

					return;
				}
			}
			else
			{
				node.Checked = false;
				node.SetValue(tableColumnSecondRangeColumn, ValriVia.XLDupRemover.Localization.ui.SelectColumn);
			}
		}
		/// <summary>
		/// The placeholder is written before each setNodeChecked call, so the same-name branch sees
		/// an empty cell and can assign a match. A row that still has no ColumnData afterwards is
		/// unchecked. As a result, only matched rows stay checked, or just the first row in the
		/// single-column case.
		/// </summary>
		private void selectAllSameColumns()
		{
			try
			{
				ActionProcess actionProcess = owner.ActionProcess;

				if (actionProcess.FirstSourceCTR.RangeColumns.Count == 1 && actionProcess.SecondSourceCTR.RangeColumns.Count == 1)
				{
					table.FirstNode.SetValue(tableColumnSecondRangeColumn, ValriVia.XLDupRemover.Localization.ui.SelectColumn);
					setNodeChecked(table.FirstNode, true);

					return;
				}

				foreach (AdxControls.TableNode node in table.Nodes)
				{
					node.SetValue(tableColumnSecondRangeColumn, ValriVia.XLDupRemover.Localization.ui.SelectColumn);
					setNodeChecked(node, true);
					
					ColumnData columnSecond = node.GetValue(tableColumnSecondRangeColumn) as ColumnData;

					if (columnSecond == null)
						setNodeChecked(node, false);
				}
			}
			finally
			{
				// The labels are refreshed even when pairing throws.
				refreshItemsCountLabels();
			}
		}
		private void setAllChecked(bool checkedValue)
		{
			foreach (AdxControls.TableNode node in table.Nodes)
			{
				setNodeChecked(node, checkedValue);
			}

			refreshItemsCountLabels(); 
		}

		/// <summary>
		/// True only when the column's Tag renders as the text "HasSameColumn"; a null Tag gives
		/// false.
		/// </summary>
		private bool hasSameColumn(ColumnData columnItem)
		{
			if (columnItem.Tag == null)
				return false;

			if (columnItem.Tag.ToString() == "HasSameColumn")
				return true;

			return false;
		}
		/// <summary>
		/// The Action cell shows Match for a checked row, MatchWithAlpha for an unchecked row whose
		/// first column has a same-name partner, and no image otherwise.
		/// </summary>
		private void updateNode(AdxControls.TableNode node)
		{
			ColumnData columnFirst = (ColumnData)node.GetValue(tableColumnFirstRangeColumn);

			node.SetImageSprite(tableColumnActionColumn, node.Checked
				? DPISprites.Match
				: hasSameColumn(columnFirst)
				  ? DPISprites.MatchWithAlpha : null);
		}

		#endregion
		
		#region internal

		/// <summary>method does not work for combobox items - Items</summary>
		internal void FillColumns(bool onlyRefreshText)
		{
			// Clears all checks before refilling. With onlyRefreshText true and rows present, the
			// existing rows are kept and only their text is rewritten. The refresh loop indexes
			// rows by first-range column position, so it expects one row per column.
			setAllChecked(false);

			ValriVia.XLDupRemover.Actions.ActionProcess actionProcess = owner.ActionProcess;

			table.BeginLoadNodes();

			try
			{
				if (!onlyRefreshText || table.Nodes.Count <= 0)
				{
					table.Nodes.Clear();

					for (int index = 0; index < actionProcess.FirstSourceCTR.RangeColumns.Count; index++)
					{
						table.Nodes.Add(false, actionProcess.FirstSourceCTR.RangeColumns[index], string.Empty, null, ValriVia.XLDupRemover.Localization.ui.SelectColumn);
					}
				}

				int index2 = 0;

				while (index2 < actionProcess.FirstSourceCTR.RangeColumns.Count)
				{
					AdxControls.TableNode node = table.Nodes[index2];

					node.SetValue(tableColumnFirstRangeColumn, actionProcess.FirstSourceCTR.RangeColumns[index2]);
					node.SetValue(tableColumnFirstRangeRowContent, actionProcess.FirstSourceCTR.RangeColumns[index2].FirstCellContent);
					updateNode(node);

					index2++;
				}
			}
			finally
			{
				// EndLoadNodes is in the finally block, so the table leaves load mode even if
				// filling fails.
				table.EndLoadNodes();
			}
		}
		/// <summary>
		/// The combobox lists the None entry first, then every second-range column.
		/// onTable_NodeValueChanging maps a choice of None to the SelectColumn placeholder.
		/// </summary>
		internal void FillSecondRangeColumnCombobox(bool onlyRefreshText)
		{
			setAllChecked(false);

			ValriVia.XLDupRemover.Actions.ActionProcess actionProcess = owner.ActionProcess;

			tableColumnSecondRangeColumn.Items.Clear();
			tableColumnSecondRangeColumn.Items.Add(ValriVia.XLDupRemover.Localization.ui.NoneColumnName);

			foreach (ValriVia.Controllers.ColumnData columnItem in actionProcess.SecondSourceCTR.RangeColumns)
				tableColumnSecondRangeColumn.Items.Add(columnItem);
		}
		
		private void resizeTree(AdxControls.Table treeList)
		{
			// The table may grow down to the tab's bottom edge, minus a DPI-scaled offset.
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
			// A null parent means the tab was removed, so nothing is refreshed.
			if (this.Parent == null)
				return;

			doSelectedChange();
		}
		private void onCheckBoxIgnoreEmptyValues_CheckedChanged(object sender, System.EventArgs e)
		{
			owner.Options.IgnoreEmptyValues = (sender as AdxControls.CheckBox).Checked;
		}
		/// <summary>
		/// Shared by both buttons: Auto Detect re-pairs same-name columns, and Unselect All
		/// unchecks every row.
		/// </summary>
		private void onButtonAutoDetectKeyColumns_Click(object sender, System.EventArgs e)
		{
			if (sender == buttonAutoDetectKeyColumns)
			{
				this.selectAllSameColumns();

				return;
			}

			if (sender == buttonClearAll)
			{
				this.setAllChecked(false);
			}

		}
		
		//table
		private void onTable_NodeCheckedChanged(object sender, AdxControls.TableCheckedChangedEventArgs e)
		{
			// Skipped while another handler is changing checks itself.
			if (!raiseCheckedChanged)
				return;

			this.setNodeChecked(e.Node, e.Checked);
			this.refreshItemsCountLabels();

			// If a row checked by the user has no same-name partner, the editor opens so a
			// second-range column can be chosen by hand.
			if (e.Checked && !owner.sameNameColumns.NameExists(((ColumnData)e.Node.GetValue(tableColumnFirstRangeColumn)).Name))
				table.StartEditor(e.Node);

			updateNode(e.Node);
		}
		private void onTable_NodeValueChanging(object sender, AdxControls.TableValueChangingEventArgs e)
		{
			// The None entry and the placeholder are both stored as the SelectColumn placeholder.
			if (e.NewValue != null)
				if (e.NewValue.ToString() == ValriVia.XLDupRemover.Localization.ui.NoneColumnName || e.NewValue.ToString() == ValriVia.XLDupRemover.Localization.ui.SelectColumn)
					e.NewValue = ValriVia.XLDupRemover.Localization.ui.SelectColumn;
		}
		private void onTable_NodeValueChanged(object sender, AdxControls.TableValueChangedEventArgs e)
		{
			if (!raiseValueChanged)
				return;

			// Check changes made below must not run onTable_NodeCheckedChanged, whose
			// setNodeChecked call could replace the value just chosen.
			raiseCheckedChanged = false;
			try
			{
				// Only the second-range column drives the check state.
				if (e.Column != tableColumnSecondRangeColumn)
					return;

				if (e.NewValue is string)
				{
					if ((string)e.NewValue == ValriVia.XLDupRemover.Localization.ui.NoneColumnName || (string)e.NewValue == ValriVia.XLDupRemover.Localization.ui.SelectColumn)
					{
						e.Node.Checked = false;
						updateNode(e.Node);
						refreshItemsCountLabels();
						return;
					}
				}

				// Choosing any real column checks the row.
				if (e.NewValue != null && !e.Node.Checked)
				{
					e.Node.Checked = true;
					updateNode(e.Node);
					refreshItemsCountLabels();
				}
			}
			finally
			{
				raiseCheckedChanged = true;
			}
		}
	
		private void onTable_HeaderCheckedChanging(object sender, AdxControls.TableCheckedChangingEventArgs e)
		{
			if (!raiseHeaderCheckedChanging)
				return;

			// Unchecking the header is left to the table's default handling; only checking it is
			// handled here.
			if (e.NewValue == false)
				return;

			raiseHeaderCheckedChanging = false;
			raiseCheckedChanged = false;
			try
			{
				// Despite its name, hasChecked stays true only when no row ended up checked, and
				// then the editor opens on the first row.
				bool hasChecked = true;

				foreach (AdxControls.TableNode node in table.Nodes)
				{
					setNodeChecked(node, true);
					if (node.Checked)
						hasChecked = false;
				}

				if (hasChecked && table.Nodes.Count > 0)
					table.StartEditor(table.FirstNode);

				// The pending header change is cancelled after the rows have been set
				// individually.
				e.Cancel = true;
			}
			finally
			{
				refreshItemsCountLabels();

				raiseHeaderCheckedChanging = true;
				raiseCheckedChanged = true;
			}

		}
	
		/// <summary>
		/// Keeps the second header checkbox and the empty-values checkbox in a row, 24 DPI-scaled
		/// pixels apart, whenever the first checkbox resizes.
		/// </summary>
		private void onCheckBoxFirstHeader_SizeChanged(object sender, System.EventArgs e)
		{
			int temWide_1 = DPIUtils.GetDPISize(24, DPI); 

			checkBoxSecondHeader.Location = new System.Drawing.Point(checkBoxFirstHeader.Right + temWide_1, checkBoxSecondHeader.Location.Y);
			checkBoxIgnoreEmptyValues.Location = new System.Drawing.Point(checkBoxSecondHeader.Right + temWide_1, checkBoxIgnoreEmptyValues.Location.Y);
		}

		private void onCheckBoxSecondHeader_SizeChanged(object sender, System.EventArgs e)
		{
			checkBoxIgnoreEmptyValues.Location = new System.Drawing.Point(checkBoxSecondHeader.Right + DPIUtils.GetDPISize(24, DPI), checkBoxIgnoreEmptyValues.Location.Y);
		}
		#endregion
	
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit Dispose call; the finalizer path passes
			// disposing false.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer layout. The table's four event handlers and both buttons' click handler are
		/// attached here, and both buttons share onButtonAutoDetectKeyColumns_Click.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KeyColumnsCTTTab));
			this.buttonAutoDetectKeyColumns = new ValriVia.AdxControls.Button();
			this.wizardStepControl = new ValriVia.Templates.CustomControls.WizardStepControl();
			this.table = new ValriVia.AdxControls.Table();
			this.tableColumnFirstRangeColumn = new ValriVia.AdxControls.TableColumn();
			this.tableColumnFirstRangeRowContent = new ValriVia.AdxControls.TableColumn();
			this.tableColumnActionColumn = new ValriVia.AdxControls.TableColumn();
			this.tableColumnSecondRangeColumn = new ValriVia.AdxControls.TableColumn();
			this.checkBoxSecondHeader = new ValriVia.AdxControls.CheckBoxHeaderRows();
			this.checkBoxIgnoreEmptyValues = new ValriVia.AdxControls.CheckBox();
			this.checkBoxFirstHeader = new ValriVia.AdxControls.CheckBoxHeaderRows();
			this.labelSelectedCount = new ValriVia.AdxControls.Label();
			this.buttonClearAll = new ValriVia.AdxControls.Button();
			this.SuspendLayout();
			// 
			// buttonAutoDetectKeyColumns
			// 
			this.buttonAutoDetectKeyColumns.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.buttonAutoDetectKeyColumns.Badge = -1;
			this.buttonAutoDetectKeyColumns.BadgeImage = null;
			this.buttonAutoDetectKeyColumns.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonAutoDetectKeyColumns.ButtonType = ValriVia.AdxControls.ButtonType.Flat;
			this.buttonAutoDetectKeyColumns.DisabledBadgeImage = null;
			this.buttonAutoDetectKeyColumns.DisabledImage = null;
			this.buttonAutoDetectKeyColumns.DisableTableStyle = false;
			this.buttonAutoDetectKeyColumns.Image = null;
			this.buttonAutoDetectKeyColumns.ImageSprite = null;
			this.buttonAutoDetectKeyColumns.Location = new System.Drawing.Point(18, 390);
			this.buttonAutoDetectKeyColumns.Name = "buttonAutoDetectKeyColumns";
			this.buttonAutoDetectKeyColumns.Size = new System.Drawing.Size(100, 24);
			this.buttonAutoDetectKeyColumns.TabIndex = 45;
			this.buttonAutoDetectKeyColumns.Text = "Auto Detect";
			this.buttonAutoDetectKeyColumns.WithArrow = false;
			this.buttonAutoDetectKeyColumns.Click += new System.EventHandler(this.onButtonAutoDetectKeyColumns_Click);
			// 
			// wizardStepControl
			// 
			this.wizardStepControl.CaptionSuperToolTipImage = global::ValriVia.XLDupRemover.AddinImages.compare_two_tables_step_4;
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
			this.table.Columns.Add(this.tableColumnFirstRangeColumn);
			this.table.Columns.Add(this.tableColumnFirstRangeRowContent);
			this.table.Columns.Add(this.tableColumnActionColumn);
			this.table.Columns.Add(this.tableColumnSecondRangeColumn);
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
			this.table.HeaderCheckedChanging += new ValriVia.AdxControls.TableCheckedChangingEventHandler(this.onTable_HeaderCheckedChanging);
			this.table.NodeCheckedChanged += new ValriVia.AdxControls.TableCheckedChangedEventHandler(this.onTable_NodeCheckedChanged);
			this.table.NodeValueChanging += new ValriVia.AdxControls.TableValueChangingEventHandler(this.onTable_NodeValueChanging);
			this.table.NodeValueChanged += new ValriVia.AdxControls.TableValueChangedEventHandler(this.onTable_NodeValueChanged);
			// 
			// tableColumnFirstRangeColumn
			// 
			this.tableColumnFirstRangeColumn.AllowHighlightText = true;
			this.tableColumnFirstRangeColumn.AllowSort = false;
			this.tableColumnFirstRangeColumn.Caption = "Table 1 columns";
			this.tableColumnFirstRangeColumn.Checked = false;
			this.tableColumnFirstRangeColumn.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnFirstRangeColumn.ColumnType = ValriVia.AdxControls.TableColumnType.Text;
			this.tableColumnFirstRangeColumn.FieldName = "Columns";
			this.tableColumnFirstRangeColumn.Fixed = false;
			this.tableColumnFirstRangeColumn.FullSizeButtons = false;
			this.tableColumnFirstRangeColumn.Image = null;
			this.tableColumnFirstRangeColumn.ImageSprite = null;
			this.tableColumnFirstRangeColumn.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnFirstRangeColumn.Items")));
			this.tableColumnFirstRangeColumn.MaxPopupItemsCount = 10;
			this.tableColumnFirstRangeColumn.MinimumWidth = 5;
			this.tableColumnFirstRangeColumn.NullValue = "";
			this.tableColumnFirstRangeColumn.ShowHeaderCheckBox = false;
			this.tableColumnFirstRangeColumn.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnFirstRangeColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnFirstRangeColumn.Visible = true;
			this.tableColumnFirstRangeColumn.Width = 130;
			// 
			// tableColumnFirstRangeRowContent
			// 
			this.tableColumnFirstRangeRowContent.AllowHighlightText = true;
			this.tableColumnFirstRangeRowContent.AllowSort = false;
			this.tableColumnFirstRangeRowContent.Caption = "1st row content";
			this.tableColumnFirstRangeRowContent.Checked = false;
			this.tableColumnFirstRangeRowContent.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnFirstRangeRowContent.ColumnType = ValriVia.AdxControls.TableColumnType.Text;
			this.tableColumnFirstRangeRowContent.FieldName = "1st row content";
			this.tableColumnFirstRangeRowContent.Fixed = false;
			this.tableColumnFirstRangeRowContent.FullSizeButtons = false;
			this.tableColumnFirstRangeRowContent.Image = null;
			this.tableColumnFirstRangeRowContent.ImageSprite = null;
			this.tableColumnFirstRangeRowContent.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnFirstRangeRowContent.Items")));
			this.tableColumnFirstRangeRowContent.MaxPopupItemsCount = 10;
			this.tableColumnFirstRangeRowContent.MinimumWidth = 5;
			this.tableColumnFirstRangeRowContent.NullValue = "";
			this.tableColumnFirstRangeRowContent.ShowHeaderCheckBox = false;
			this.tableColumnFirstRangeRowContent.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnFirstRangeRowContent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnFirstRangeRowContent.Visible = true;
			this.tableColumnFirstRangeRowContent.Width = 110;
			// 
			// tableColumnActionColumn
			// 
			this.tableColumnActionColumn.AllowHighlightText = true;
			this.tableColumnActionColumn.AllowSort = false;
			this.tableColumnActionColumn.Caption = "Action";
			this.tableColumnActionColumn.Checked = false;
			this.tableColumnActionColumn.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnActionColumn.ColumnType = ValriVia.AdxControls.TableColumnType.Image;
			this.tableColumnActionColumn.FieldName = "Action";
			this.tableColumnActionColumn.Fixed = false;
			this.tableColumnActionColumn.FullSizeButtons = false;
			this.tableColumnActionColumn.Image = null;
			this.tableColumnActionColumn.ImageSprite = null;
			this.tableColumnActionColumn.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnActionColumn.Items")));
			this.tableColumnActionColumn.MaxPopupItemsCount = 10;
			this.tableColumnActionColumn.MinimumWidth = 5;
			this.tableColumnActionColumn.NullValue = "";
			this.tableColumnActionColumn.ShowHeaderCheckBox = false;
			this.tableColumnActionColumn.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnActionColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnActionColumn.Visible = true;
			this.tableColumnActionColumn.Width = 50;
			// 
			// tableColumnSecondRangeColumn
			// 
			this.tableColumnSecondRangeColumn.AllowHighlightText = true;
			this.tableColumnSecondRangeColumn.AllowSort = false;
			this.tableColumnSecondRangeColumn.Caption = "Table 2 columns";
			this.tableColumnSecondRangeColumn.Checked = false;
			this.tableColumnSecondRangeColumn.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnSecondRangeColumn.ColumnType = ValriVia.AdxControls.TableColumnType.ComboBox;
			this.tableColumnSecondRangeColumn.FieldName = "Table 2 columns";
			this.tableColumnSecondRangeColumn.Fixed = false;
			this.tableColumnSecondRangeColumn.FullSizeButtons = false;
			this.tableColumnSecondRangeColumn.Image = null;
			this.tableColumnSecondRangeColumn.ImageSprite = null;
			this.tableColumnSecondRangeColumn.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnSecondRangeColumn.Items")));
			this.tableColumnSecondRangeColumn.MaxPopupItemsCount = 10;
			this.tableColumnSecondRangeColumn.MinimumWidth = 5;
			this.tableColumnSecondRangeColumn.NullValue = "";
			this.tableColumnSecondRangeColumn.ShowHeaderCheckBox = false;
			this.tableColumnSecondRangeColumn.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnSecondRangeColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnSecondRangeColumn.Visible = true;
			this.tableColumnSecondRangeColumn.Width = 140;
			// 
			// checkBoxSecondHeader
			// 
			this.checkBoxSecondHeader.Location = new System.Drawing.Point(219, 88);
			this.checkBoxSecondHeader.MaxRowsCount = 2147483647;
			this.checkBoxSecondHeader.Name = "checkBoxSecondHeader";
			this.checkBoxSecondHeader.RowsCount = 0;
			this.checkBoxSecondHeader.Size = new System.Drawing.Size(163, 24);
			this.checkBoxSecondHeader.TabIndex = 42;
			this.checkBoxSecondHeader.TableName = null;
			this.checkBoxSecondHeader.Text = "Table 2 has headers";
			this.checkBoxSecondHeader.SizeChanged += new System.EventHandler(this.onCheckBoxSecondHeader_SizeChanged);
			// 
			// checkBoxIgnoreEmptyValues
			// 
			this.checkBoxIgnoreEmptyValues.AutoSize = true;
			this.checkBoxIgnoreEmptyValues.Location = new System.Drawing.Point(422, 90);
			this.checkBoxIgnoreEmptyValues.Name = "checkBoxIgnoreEmptyValues";
			this.checkBoxIgnoreEmptyValues.Size = new System.Drawing.Size(106, 19);
			this.checkBoxIgnoreEmptyValues.TabIndex = 43;
			this.checkBoxIgnoreEmptyValues.Text = "Skip empty cells";
			this.checkBoxIgnoreEmptyValues.UseDefaultStyle = true;
			this.checkBoxIgnoreEmptyValues.CheckedChanged += new System.EventHandler(this.onCheckBoxIgnoreEmptyValues_CheckedChanged);
			// 
			// checkBoxFirstHeader
			// 
			this.checkBoxFirstHeader.Location = new System.Drawing.Point(17, 88);
			this.checkBoxFirstHeader.MaxRowsCount = 2147483647;
			this.checkBoxFirstHeader.Name = "checkBoxFirstHeader";
			this.checkBoxFirstHeader.RowsCount = 0;
			this.checkBoxFirstHeader.Size = new System.Drawing.Size(163, 24);
			this.checkBoxFirstHeader.TabIndex = 41;
			this.checkBoxFirstHeader.TableName = null;
			this.checkBoxFirstHeader.Text = "Table 1 has headers";
			this.checkBoxFirstHeader.SizeChanged += new System.EventHandler(this.onCheckBoxFirstHeader_SizeChanged);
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
			// buttonClearAll
			// 
			this.buttonClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonClearAll.Badge = -1;
			this.buttonClearAll.BadgeImage = null;
			this.buttonClearAll.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonClearAll.ButtonType = ValriVia.AdxControls.ButtonType.Flat;
			this.buttonClearAll.DisabledBadgeImage = null;
			this.buttonClearAll.DisabledImage = null;
			this.buttonClearAll.DisableTableStyle = false;
			this.buttonClearAll.Image = null;
			this.buttonClearAll.ImageSprite = null;
			this.buttonClearAll.Location = new System.Drawing.Point(124, 390);
			this.buttonClearAll.Name = "buttonClearAll";
			this.buttonClearAll.Size = new System.Drawing.Size(100, 24);
			this.buttonClearAll.TabIndex = 46;
			this.buttonClearAll.Text = "&Unselect All";
			this.buttonClearAll.WithArrow = false;
			this.buttonClearAll.Click += new System.EventHandler(this.onButtonAutoDetectKeyColumns_Click);
			// 
			// KeyColumnsCTTTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.table);
			this.Controls.Add(this.checkBoxSecondHeader);
			this.Controls.Add(this.checkBoxIgnoreEmptyValues);
			this.Controls.Add(this.checkBoxFirstHeader);
			this.Controls.Add(this.buttonClearAll);
			this.Controls.Add(this.buttonAutoDetectKeyColumns);
			this.Controls.Add(this.wizardStepControl);
			this.Controls.Add(this.labelSelectedCount);
			this.Name = "KeyColumnsCTTTab";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
