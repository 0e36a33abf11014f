using System;
using System.Runtime.InteropServices;

namespace ValriVia.AdxControls
{
    /// <summary>
    /// The "table has headers" check box. RowsCount is the number of header rows (0 when
    /// unchecked, at most MaxRowsCount); ticking the box gives one header row. The box sizes
    /// itself to its caption, which is TableName when one is given.
    /// </summary>
    [ComVisible(false)]
    public class CheckBoxHeaderRows : CheckBox
    {
        private int rowsCount;
        private int maxRowsCount = int.MaxValue;
        private string tableName;

        public CheckBoxHeaderRows()
        {
            AutoSize = true;
        }

        /// <summary>Raised when RowsCount changes, by the user or by code.</summary>
        public event EventHandler RowsCountChanged;

        public int RowsCount
        {
            get { return rowsCount; }
            set
            {
                value = Math.Max(0, Math.Min(value, maxRowsCount));
                if (rowsCount == value)
                    return;
                rowsCount = value;
                Checked = value > 0;
                if (RowsCountChanged != null)
                    RowsCountChanged(this, EventArgs.Empty);
            }
        }

        public int MaxRowsCount
        {
            get { return maxRowsCount; }
            set
            {
                maxRowsCount = value;
                if (rowsCount > value)
                    RowsCount = value;
            }
        }

        public string TableName
        {
            get { return tableName; }
            set
            {
                tableName = value;
                if (!string.IsNullOrEmpty(value))
                    Text = value;
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (Checked != rowsCount > 0)
                RowsCount = Checked ? 1 : 0;
        }
    }

    /// <summary>
    /// The "create a backup" check box. Action is the kind of backup; the workbook backup of the
    /// AutoBackup service is kept only while EnableWorkbookAutoBackup allows it, otherwise the
    /// worksheet is backed up. SettingsChanged follows every change of either.
    /// </summary>
    [ComVisible(false)]
    public class CheckBoxBackup : CheckBox
    {
        private AutoBackupActions action = AutoBackupActions.BackupWorksheet;

        public CheckBoxBackup()
        {
            AutoSize = true;
        }

        public event EventHandler SettingsChanged;

        public bool EnableWorkbookAutoBackup { get; set; }

        public AutoBackupActions Action
        {
            get { return EnableWorkbookAutoBackup ? action : AutoBackupActions.BackupWorksheet; }
            set
            {
                if (action == value)
                    return;
                action = value;
                onSettingsChanged();
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            onSettingsChanged();
        }

        private void onSettingsChanged()
        {
            if (SettingsChanged != null)
                SettingsChanged(this, EventArgs.Empty);
        }
    }
}
