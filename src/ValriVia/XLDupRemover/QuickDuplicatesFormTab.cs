/*
 * Builds the quick duplicate-search tab of the wizard: the user picks key columns in a checkable
 * table, an action for the duplicates, and backup and empty-cell options. Options are read from
 * the owner wizard's `Options` when the tab gets a parent. They are written back in
 * `ProcessOptions`, `Validate` and the backup checkbox handler. `FillColumns` fills the table from
 * `owner.ActionProcess.SourceSSR.RangeColumns`, and each node's `Tag` holds its `ColumnData`.
 * `ProcessOptions` turns the checked nodes into `SourceSSR.KeyColumns`. The tab also subscribes to
 * the action process so it can lock its controls when processing starts.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Office.Interop.Excel;

using Range = Microsoft.Office.Interop.Excel.Range;
using Font = System.Drawing.Font;
using Point = System.Drawing.Point;

using ValriVia.XL;
using ValriVia.XLDupRemover.Actions;
using ValriVia.XLDupRemover.Classes;
using ValriVia.Common;
using ValriVia.Controllers;

namespace ValriVia.XLDupRemover
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public partial class QuickDuplicatesFormTab : CustomTab
	{
		public QuickDuplicatesFormTab(DrwWizard wizard)
			: base(false, 1, 1)
		{
			owner = wizard;
			ID = 0;

			InitializeComponent();

			// The workbook auto-backup choice is offered only when both the add-in manager and the
			// auto-backup settings allow it.
			checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && AutoBackup.Settings.Enabled;

			SuspendLayout();

			Resize += on_Resize;

			applyLanguage();

			ResumeLayout();

			// Runs after `ResumeLayout`, so these one-pixel nudges are applied on top of the
			// finished layout.
			relocateManually();
		}

		private readonly DrwWizard owner;

		private void applyLanguage()
		{
			labelAction.Text = Localization.ui.lblAction;

			comboBoxAction.Items.Clear();
			comboBoxAction.Items.AddRange(
				new object[]
				{
					Localization.ui.cmbActionItems1, Localization.ui.cmbActionItems2, Localization.ui.cmbActionItems3,
					Localization.ui.cmbActionItems4, Localization.ui.cmbActionItems5, Localization.ui.cmbActionItems6
				});
			// The order of these six items must match the index mapping in
			// `processActionToComboBoxItemIndex` and `comboBoxItemIndexToProcessAction`;
			// `isColorPickerVisible` relies on the second item being the color action.
			comboBoxAction.Text = Localization.ui.cmbActionItems1;

			checkBoxIgnoreEmptyValues.Text = Localization.ui.cbIgnoreEmptyValues;

			checkBoxDataRangeHasHeader.Text = Localization.ui.cbDataRangeHasHeader;

			tableColumnNames.Caption = Localization.ui.NamesColumn;
			tableColumnFirstRowData.Caption = Localization.ui.FirstRowDataColumn;

			buttonAutoSelect.Text = Localization.ui.btnAutoSelect;
			buttonUnselectAll.Text = Localization.ui.btnUnselectAll;

			checkBoxBackup.Text = Localization.ui.cbQuickRemove_CreateBackupWorksheet;
		}

		protected override void OnDPIChanged()
		{
			base.OnDPIChanged();
			resizeTree(table);

			// Repositioning is deferred through the owner's dispatcher rather than done inline, so
			// it runs after the DPI change has been handled.
			owner.AsyncDispatcher.PostCallback("QuickDuplicatesFormTab.updateColorPicker", delegate
			{
				updateColorPicker();
			}, null, 20);
		}

		private void setBackupSettings()
		{
			owner.Options.QuickRemove_BackupChecked = checkBoxBackup.Checked;
			owner.Options.QuickRemove_BackupAction = checkBoxBackup.Action;
		}

		private void updateCount()
		{
			// Shows checked nodes against all nodes, for example 3 of 12 columns.
			labelSelectedCount.Text = String.Format(Templates.Localization.ui.SelectedColumnsFormat, table.CheckedNodesCount, table.Nodes.Count);
		}

		private bool isColorPickerVisible()
		{
			return comboBoxAction.Value.ToString() == Localization.ui.cmbActionItems2;
		}

		private void updateColorPicker()
		{
			SuspendLayout();
			try
			{
				colorPicker.Visible = isColorPickerVisible();
				// Using the designer layout at 96 DPI, with the picker's left edge at 535 and the
				// combo 162 wide: when the picker is visible the combo's left edge is 535 - 162 -
				// 6 = 367. When it is hidden, the combo is right-aligned to the picker's right
				// edge of 586, so its left edge is 424.
				if (colorPicker.Visible)
				{
					comboBoxAction.Location = new Point(colorPicker.Left - comboBoxAction.Width - DPIUtils.GetDPISize(6, DPI), comboBoxAction.Location.Y);
				}
				else
				{
					comboBoxAction.Location = new Point(colorPicker.Right - comboBoxAction.Width, comboBoxAction.Location.Y);
				}
				// The label always follows the combo, keeping a DPI-scaled six-pixel gap to its
				// left.
				labelAction.Location = new Point(comboBoxAction.Left - labelAction.Width - DPIUtils.GetDPISize(6, DPI), labelAction.Location.Y);
			}
			finally
			{
				ResumeLayout();
			}
		}

		private void relocateManually()
		{
			// correction when font size is larger or resolution higher than designed
			if (DPI == 144f)
			{
				checkBoxDataRangeHasHeader.Location = new Point(checkBoxDataRangeHasHeader.Location.X - 1, checkBoxDataRangeHasHeader.Location.Y);
				labelAction.Location = new Point(labelAction.Location.X, labelAction.Location.Y - 1);
			}
		}

		internal override void Initialize()
		{
			ParentChanged += on_ParentChanged;
			// Called once directly so that a tab which already has a parent is initialized without
			// waiting for the event.
			on_ParentChanged(null, null);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		internal override bool Validate()
		{
			setBackupSettings();

			return base.Validate();
		}

		private void on_Resize(object sender, EventArgs e)
		{
			resizeTree(table);
		}

		private void on_ParentChanged(object sender, EventArgs e)
		{
			if (Parent == null)
				return;

			// The handlers are attached and the controls loaded inside the posted callback, not at
			// the moment the parent changes.
			owner.AsyncDispatcher.PostCallback("QuickDuplicatesFormTab.OnParentChanged", delegate
			{
				owner.ActionProcess.BeforeStart += onActionProcess_BeforeStart;
				owner.ActionProcess.ProcessRows += onActionProcess_ProcessRows;

				initializeUserObjetcs();

				comboBoxAction.SelectedIndex = processActionToComboBoxItemIndex(owner.Options.QuickRemove_ProcessAction);
			}, null, 20);
		}

		private void initializeUserObjetcs()
		{
			Worksheet worksheet = null;
			try
			{
				// The active sheet is a COM object, so the `finally` block releases it whether or
				// not the protection check or the option loading throws.
				worksheet = (Worksheet) adxExcelUtils.Application.ActiveSheet;
				WorksheetHelper.CheckWorksheetIsProtected(worksheet);

				comboBoxAction.SelectedIndex = processActionToComboBoxItemIndex(owner.Options.QuickRemove_ProcessAction);
				colorPicker.Color = owner.Options.QuickColor;
				// Called after the action index and color are set, so the picker's visibility and
				// the combo position match the stored action.
				updateColorPicker();
				checkBoxIgnoreEmptyValues.Checked = owner.Options.IgnoreEmptyValues;
				checkBoxBackup.Checked = owner.Options.QuickRemove_BackupChecked;
				checkBoxBackup.Action = owner.Options.QuickRemove_BackupAction;

				if (table.Nodes.Count > 0)
				{
					// Every column starts checked; focus goes to the first node only if no node
					// has focus yet.
					table.CheckAllNodes();
					if (table.FocusedNode == null)
						table.FocusedNode = table.FirstNode;
				}
			}
			finally
			{
				if (worksheet != null)
					System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
				worksheet = null;
			}
		}

		private void resizeTree(AdxControls.Table treeList)
		{
			treeList.AutoHeightMaxValue = treeList.Parent.Height - treeList.Top - DPIUtils.GetDPISize(adxUtils.TreeListBottomOffset89 + 12, DPI);
		}

		private void onActionProcess_ProcessRows(Actions.ActionProcess Sender)
		{
		}

		internal void FillColumns(bool onlyRefreshText)
		{
			table.BeginLoadNodes();
			try
			{
				// With `onlyRefreshText` set and nodes already present, the existing nodes and
				// their check states are kept and only the text is rewritten. Otherwise the table
				// is rebuilt with one unchecked node per range column.
				if (!onlyRefreshText || table.Nodes.Count <= 0)
				{
					table.Nodes.Clear();

					for (int i = 0; i < owner.ActionProcess.SourceSSR.RangeColumns.Count; i++)
					{
						table.Nodes.Add(false, String.Empty, String.Empty).Tag = owner.ActionProcess.SourceSSR.RangeColumns[i];
					}
				}

				int j = 0;
				for (int i = 1; j < owner.ActionProcess.SourceSSR.RangeColumns.Count; i++)
				{
					// Nodes are looked up by column index, so this step expects exactly one node
					// per entry in `RangeColumns`.
					var treeItem = table.Nodes[j];
					treeItem.SetValue(tableColumnNames, owner.ActionProcess.SourceSSR.RangeColumns[j].Name);
					treeItem.SetValue(tableColumnFirstRowData, owner.ActionProcess.SourceSSR.RangeColumns[j].FirstCellContent);
					j++;
				}
			}
			finally
			{
				// Loading is ended and the count refreshed even if filling throws.
				table.EndLoadNodes();
				updateCount();
			}
		}

		private void onActionProcess_BeforeStart(Actions.ActionProcess Sender)
		{
			ShowProgressBar(true);
		}

		internal void ShowProgressBar(bool show)
		{
			// Passing `true` locks the tab while processing runs and turns off key preview on the
			// wizard; passing `false` restores the controls.
			owner.KeyPreview = !show;

			checkBoxDataRangeHasHeader.Enabled = !show;
			comboBoxAction.Enabled = !show;
			colorPicker.Enabled = !show;
			table.Enabled = !show;
			buttonAutoSelect.Enabled = !show;
			buttonUnselectAll.Enabled = !show;

			labelAction.Visible = !show;
			comboBoxAction.Visible = !show;
			// When the controls are restored, the picker reappears only if the color action is
			// selected.
			colorPicker.Visible = !show && isColorPickerVisible();
			checkBoxIgnoreEmptyValues.Visible = !show;
			buttonAutoSelect.Visible = !show;
			buttonUnselectAll.Visible = !show;
		}

		internal void ProcessOptions()
		{
			// Every check runs before any option or key column is changed, so a warning thrown
			// here leaves the previous settings in place.
			checkKeyColumnsSelectedCount();

			Range range = null;
			try
			{
				range = owner.ActionProcess.SourceSSR.Item.GetDataRange();

				// The data range must be a single area with at least two rows; it is released in
				// `finally` even when a warning is thrown.
				if (adxRangeUtils.RangeAreasCount(range) > 1)
					throw new EAdxExcelAddinWarning(Localization.messages.msgWarningRangeIsNotValid);

				if (adxRangeUtils.RowsCount(range) < 2)
					throw new EAdxExcelAddinWarning(Localization.messages.msgWarningRangeWithDataLeast2RowsWithoutHeader);
			}
			finally
			{
				if (range != null)
					System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
				range = null;
			}

			// Key columns are rebuilt from the checked nodes, in the table's node order.
			owner.ActionProcess.SourceSSR.KeyColumns.Clear();
			foreach (var node in table.Nodes)
			{
				var column = (ColumnData)node.Tag;
				if (node.Checked)
				{
					owner.ActionProcess.SourceSSR.KeyColumns.Add(column);
				}
			}

			owner.Options.IgnoreEmptyValues = checkBoxIgnoreEmptyValues.Checked;
			owner.Options.FindDataTypeSSR = FindDataTypeSSR.fdsDuplicates;
			owner.Options.SearchSingleRange = true;
			owner.Options.QuickColor = colorPicker.Color;
			owner.Options.QuickRemove_ProcessAction = comboBoxItemIndexToProcessAction(comboBoxAction.SelectedIndex);
			owner.Options.QuickRemove_BackupChecked = checkBoxBackup.Checked;
		}

		private static int processActionToComboBoxItemIndex(ProcessAction AProcessAction)
		{
			switch (AProcessAction)
			{
				case ProcessAction.daDelete:
					return 0;
				case ProcessAction.daColor:
					return 1;
				case ProcessAction.daSelect:
					return 2;
				case ProcessAction.daAddStatusColumn:
					return 3;
				case ProcessAction.daCopy:
					return 4;
				case ProcessAction.daMove:
					return 5;
				default:
					// An action that has no combo entry is reported with its numeric value.
					throw new EAdxExcelAddinError(string.Format(Localization.messages.msgErrorIncorrectActionType, (int) AProcessAction));
			}
		}

		private static ProcessAction comboBoxItemIndexToProcessAction(int AItemIndex)
		{
			switch (AItemIndex)
			{
				case 0:
					return ProcessAction.daDelete;
				case 1:
					return ProcessAction.daColor;
				case 2:
					return ProcessAction.daSelect;
				case 3:
					return ProcessAction.daAddStatusColumn;
				case 4:
					return ProcessAction.daCopy;
				case 5:
					return ProcessAction.daMove;
				default:
					throw new EAdxExcelAddinError(string.Format(Localization.messages.msgErrorIncorrectItemIndexForActionType, AItemIndex));
			}
		}

		private void checkKeyColumnsSelectedCount()
		{
			var selectedCount = table.CheckedNodesCount;

			if (selectedCount < 1)
				throw new EAdxExcelAddinWarning(Localization.messages.msgWarningNoKeyColumnsSelect);

			int maxColumnCount, maxColumnCountFuzzy;
			// Application version 12 or later allows 400 key columns, or 200 when
			// `IgnoreExtraSpaces` is on; earlier versions allow 80 or 40. For example, 250 checked
			// columns with `IgnoreExtraSpaces` on under version 12 exceeds the limit of 200, and
			// the warning reports 250, 200 and the 50 extra columns.
			if ((int) adxExcelUtils.Application.appVersion >= 12)
			{
				maxColumnCount = 400;
				maxColumnCountFuzzy = 200;
			}
			else
			{
				maxColumnCount = 80;
				maxColumnCountFuzzy = 40;
			}

			int maxCount;
			if (owner.Options.IgnoreExtraSpaces)
				maxCount = maxColumnCountFuzzy;
			else
				maxCount = maxColumnCount;

			if (selectedCount > maxCount)
				throw new EDRETooManyKeyColumnsWarning(String.Format(Localization.messages.msgTooManykeyColumnsWarning,
					selectedCount, AddinManager.CaptionProductNameShort, maxCount,
					selectedCount - maxCount));
		}

		private void onButtonAutoSelect_Click(object sender, EventArgs e)
		{
			table.CheckAllNodes();
		}

		private void onButtonUnselectAll_Click(object sender, EventArgs e)
		{
			table.UncheckAllNodes();
		}

		private void onCheckBoxBackup_SettingsChanged(object sender, EventArgs e)
		{
			setBackupSettings();
		}

		private void onTable_NodeCheckedChanged(object sender, AdxControls.TableCheckedChangedEventArgs e)
		{
			updateCount();
		}

		private void onComboBoxAction_SelectedIndexChanged(object sender, EventArgs e)
		{
			updateColorPicker();
		}
	}
}
