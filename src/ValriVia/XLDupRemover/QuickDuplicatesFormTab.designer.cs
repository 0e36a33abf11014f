using System.ComponentModel;
using System.Windows.Forms;
using ValriVia.AdxControls;
using System.Drawing;
using ValriVia.Styles;

namespace ValriVia.XLDupRemover
{
	public partial class QuickDuplicatesFormTab
	{
		private IContainer components = null;
		private AdxControls.Label labelAction;
		private AdxControls.ComboBox comboBoxAction;
		private AdxControls.CheckBox checkBoxIgnoreEmptyValues;
		internal CheckBoxHeaderRows checkBoxDataRangeHasHeader;
		private CheckBoxBackup checkBoxBackup;
		private Table table;
		private TableColumn tableColumnNames;
		private TableColumn tableColumnFirstRowData;
		private AdxControls.Button buttonUnselectAll;
		private AdxControls.Button buttonAutoSelect;
		private AdxControls.Label labelSelectedCount;
		private ColorPicker colorPicker;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickDuplicatesFormTab));
			this.labelAction = new ValriVia.AdxControls.Label();
			this.comboBoxAction = new ValriVia.AdxControls.ComboBox();
			this.checkBoxIgnoreEmptyValues = new ValriVia.AdxControls.CheckBox();
			this.checkBoxDataRangeHasHeader = new ValriVia.AdxControls.CheckBoxHeaderRows();
			this.table = new ValriVia.AdxControls.Table();
			this.tableColumnNames = new ValriVia.AdxControls.TableColumn();
			this.tableColumnFirstRowData = new ValriVia.AdxControls.TableColumn();
			this.buttonUnselectAll = new ValriVia.AdxControls.Button();
			this.buttonAutoSelect = new ValriVia.AdxControls.Button();
			this.checkBoxBackup = new ValriVia.AdxControls.CheckBoxBackup();
			this.labelSelectedCount = new ValriVia.AdxControls.Label();
			this.colorPicker = new ValriVia.AdxControls.ColorPicker();
			this.SuspendLayout();
			// 
			// labelAction
			// 
			this.labelAction.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.labelAction.AutoSize = true;
			this.labelAction.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelAction.LabelType = ((LabelType)(LabelType.Default));
			this.labelAction.Location = new System.Drawing.Point(275, 373);
			this.labelAction.Name = "labelAction";
			this.labelAction.Size = new System.Drawing.Size(90, 15);
			this.labelAction.TabIndex = 25;
			this.labelAction.Text = "Select the action:";
			// 
			// comboBoxAction
			// 
			this.comboBoxAction.AllowOnlyNumbers = false;
			this.comboBoxAction.AllowPopupWhenTextChanged = true;
			this.comboBoxAction.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.comboBoxAction.AutoResetErrorMode = true;
			this.comboBoxAction.DescriptionWidthPercent = 65;
			this.comboBoxAction.ErrorMode = AdxControls.TextBoxErrorMode.ShowOneWarningMessageBox;
			this.comboBoxAction.IsDropDown = true;
			this.comboBoxAction.IsSymbolsTyping = false;
			this.comboBoxAction.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxAction.Items")));
			this.comboBoxAction.Location = new Point(371, 369);
			this.comboBoxAction.MaxLength = 32767;
			this.comboBoxAction.MaxPopupItemsCount = 10;
			this.comboBoxAction.Name = "comboBoxAction";
			this.comboBoxAction.PasswordChar = '\0';
			this.comboBoxAction.Placeholder = null;
			this.comboBoxAction.SelectedIndex = 0;
			this.comboBoxAction.ShowDescription = false;
			this.comboBoxAction.ShowDropButton = true;
			this.comboBoxAction.Size = new System.Drawing.Size(162, 24);
			this.comboBoxAction.TabIndex = 26;
			this.comboBoxAction.Text = "Delete duplicates";
			this.comboBoxAction.UseDefaultStyle = true;
			this.comboBoxAction.Value = "Delete duplicates";
			this.comboBoxAction.SelectedIndexChanged += new System.EventHandler(this.onComboBoxAction_SelectedIndexChanged);
			// 
			// checkBoxIgnoreEmptyValues
			// 
			this.checkBoxIgnoreEmptyValues.AutoSize = true;
			this.checkBoxIgnoreEmptyValues.Location = new Point(241, 24);
			this.checkBoxIgnoreEmptyValues.Name = "checkBoxIgnoreEmptyValues";
			this.checkBoxIgnoreEmptyValues.Size = new System.Drawing.Size(106, 19);
			this.checkBoxIgnoreEmptyValues.TabIndex = 21;
			this.checkBoxIgnoreEmptyValues.Text = "Skip empty cells";
			this.checkBoxIgnoreEmptyValues.UseDefaultStyle = true;
			// 
			// checkBoxDataRangeHasHeader
			// 
			this.checkBoxDataRangeHasHeader.Location = new Point(17, 22);
			this.checkBoxDataRangeHasHeader.Margin = new System.Windows.Forms.Padding(0);
			this.checkBoxDataRangeHasHeader.MaxRowsCount = 2147483647;
			this.checkBoxDataRangeHasHeader.Name = "checkBoxDataRangeHasHeader";
			this.checkBoxDataRangeHasHeader.RowsCount = 0;
			this.checkBoxDataRangeHasHeader.Size = new System.Drawing.Size(163, 24);
			this.checkBoxDataRangeHasHeader.TabIndex = 20;
			this.checkBoxDataRangeHasHeader.TableName = null;
			this.checkBoxDataRangeHasHeader.Text = "&My table has headers";
			// 
			// table
			// 
			this.table.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
			this.table.AutoHeight = true;
			this.table.AutoHeightMaxValue = 0;
			this.table.ColumnHeadersVisible = true;
			this.table.Columns.Add(this.tableColumnNames);
			this.table.Columns.Add(this.tableColumnFirstRowData);
			this.table.EditorBehavior = ValriVia.AdxControls.TableEditorBehavior.MiddleClickAndF2;
			this.table.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
			this.table.HighlightCheckedNode = false;
			this.table.HighlightedText = null;
			this.table.Location = new Point(18, 66);
			this.table.MultiSelect = false;
			this.table.Name = "table";
			this.table.ShowCheckboxes = true;
			this.table.Size = new System.Drawing.Size(568, 26);
			this.table.TabIndex = 22;
			this.table.UseDefaultStyle = true;
			this.table.NodeCheckedChanged += new TableCheckedChangedEventHandler(this.onTable_NodeCheckedChanged);
			// 
			// tableColumnNames
			// 
			this.tableColumnNames.AllowHighlightText = true;
			this.tableColumnNames.AllowSort = false;
			this.tableColumnNames.Caption = "Columns";
			this.tableColumnNames.Checked = false;
			this.tableColumnNames.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnNames.ColumnType = ValriVia.AdxControls.TableColumnType.Normal;
			this.tableColumnNames.FieldName = "Columns";
			this.tableColumnNames.Fixed = false;
			this.tableColumnNames.FullSizeButtons = false;
			this.tableColumnNames.Image = null;
			this.tableColumnNames.ImageSprite = null;
			this.tableColumnNames.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnNames.Items")));
			this.tableColumnNames.MaxPopupItemsCount = 10;
			this.tableColumnNames.MinimumWidth = 5;
			this.tableColumnNames.NullValue = "";
			this.tableColumnNames.ShowHeaderCheckBox = false;
			this.tableColumnNames.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnNames.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnNames.Visible = true;
			this.tableColumnNames.Width = 307;
			// 
			// tableColumnFirstRowData
			// 
			this.tableColumnFirstRowData.AllowHighlightText = true;
			this.tableColumnFirstRowData.AllowSort = false;
			this.tableColumnFirstRowData.Caption = "1st row content";
			this.tableColumnFirstRowData.Checked = false;
			this.tableColumnFirstRowData.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnFirstRowData.ColumnType = ValriVia.AdxControls.TableColumnType.Normal;
			this.tableColumnFirstRowData.FieldName = "1st row content";
			this.tableColumnFirstRowData.Fixed = false;
			this.tableColumnFirstRowData.FullSizeButtons = false;
			this.tableColumnFirstRowData.Image = null;
			this.tableColumnFirstRowData.ImageSprite = null;
			this.tableColumnFirstRowData.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnFirstRowData.Items")));
			this.tableColumnFirstRowData.MaxPopupItemsCount = 10;
			this.tableColumnFirstRowData.MinimumWidth = 5;
			this.tableColumnFirstRowData.NullValue = "";
			this.tableColumnFirstRowData.ShowHeaderCheckBox = false;
			this.tableColumnFirstRowData.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnFirstRowData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnFirstRowData.Visible = true;
			this.tableColumnFirstRowData.Width = 183;
			// 
			// buttonUnselectAll
			// 
			this.buttonUnselectAll.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.buttonUnselectAll.Badge = -1;
			this.buttonUnselectAll.BadgeImage = null;
			this.buttonUnselectAll.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonUnselectAll.ButtonType = AdxControls.ButtonType.SplitButton;
			this.buttonUnselectAll.DisabledBadgeImage = null;
			this.buttonUnselectAll.DisabledImage = null;
			this.buttonUnselectAll.DisabledImageSprite = null;
			this.buttonUnselectAll.DisableTableStyle = false;
			this.buttonUnselectAll.Image = null;
			this.buttonUnselectAll.ImageSprite = null;
			this.buttonUnselectAll.Location = new Point(124, 369);
			this.buttonUnselectAll.Name = "buttonUnselectAll";
			this.buttonUnselectAll.Size = new System.Drawing.Size(100, 24);
			this.buttonUnselectAll.TabIndex = 24;
			this.buttonUnselectAll.Text = "Unselect All";
			this.buttonUnselectAll.WithArrow = false;
			this.buttonUnselectAll.Click += new System.EventHandler(this.onButtonUnselectAll_Click);
			// 
			// buttonAutoSelect
			// 
			this.buttonAutoSelect.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.buttonAutoSelect.Badge = -1;
			this.buttonAutoSelect.BadgeImage = null;
			this.buttonAutoSelect.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonAutoSelect.ButtonType = AdxControls.ButtonType.SplitButton;
			this.buttonAutoSelect.DisabledBadgeImage = null;
			this.buttonAutoSelect.DisabledImage = null;
			this.buttonAutoSelect.DisabledImageSprite = null;
			this.buttonAutoSelect.DisableTableStyle = false;
			this.buttonAutoSelect.Image = null;
			this.buttonAutoSelect.ImageSprite = null;
			this.buttonAutoSelect.Location = new Point(18, 369);
			this.buttonAutoSelect.Name = "buttonAutoSelect";
			this.buttonAutoSelect.Size = new System.Drawing.Size(100, 24);
			this.buttonAutoSelect.TabIndex = 23;
			this.buttonAutoSelect.Text = "Auto Select";
			this.buttonAutoSelect.WithArrow = false;
			this.buttonAutoSelect.Click += new System.EventHandler(this.onButtonAutoSelect_Click);
			// 
			// checkBoxBackup
			// 
			this.checkBoxBackup.Action = AdxControls.AutoBackupActions.ForWorkbook;
			this.checkBoxBackup.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.checkBoxBackup.Checked = false;
			this.checkBoxBackup.EnableWorkbookAutoBackup = true;
			this.checkBoxBackup.Location = new Point(19, 403);
			this.checkBoxBackup.Name = "checkBoxBackup";
			this.checkBoxBackup.Size = new System.Drawing.Size(81, 19);
			this.checkBoxBackup.TabIndex = 28;
			this.checkBoxBackup.Text = "Backup";
			this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.onCheckBoxBackup_SettingsChanged);
			// 
			// labelSelectedCount
			// 
			this.labelSelectedCount.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.labelSelectedCount.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelSelectedCount.LabelType = ((LabelType)(LabelType.Default));
			this.labelSelectedCount.Location = new Point(415, 404);
			this.labelSelectedCount.MinimumSize = new System.Drawing.Size(22, 0);
			this.labelSelectedCount.Name = "labelSelectedCount";
			this.labelSelectedCount.Size = new System.Drawing.Size(171, 19);
			this.labelSelectedCount.TabIndex = 30;
			this.labelSelectedCount.Text = "Selected columns: 0";
			this.labelSelectedCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// colorPicker
			// 
			this.colorPicker.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.colorPicker.Color = System.Drawing.Color.Empty;
			this.colorPicker.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.colorPicker.Location = new Point(535, 369);
			this.colorPicker.Name = "colorPicker";
			this.colorPicker.RGBString = "";
			this.colorPicker.Size = new System.Drawing.Size(51, 24);
			this.colorPicker.TabIndex = 27;
			this.colorPicker.UseDefaultStyle = true;
			// 
			// QuickDuplicatesFormTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.colorPicker);
			this.Controls.Add(this.labelSelectedCount);
			this.Controls.Add(this.checkBoxBackup);
			this.Controls.Add(this.buttonUnselectAll);
			this.Controls.Add(this.buttonAutoSelect);
			this.Controls.Add(this.labelAction);
			this.Controls.Add(this.comboBoxAction);
			this.Controls.Add(this.checkBoxIgnoreEmptyValues);
			this.Controls.Add(this.checkBoxDataRangeHasHeader);
			this.Controls.Add(this.table);
			this.Name = "QuickDuplicatesFormTab";
			this.Resize += new System.EventHandler(this.on_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
