namespace ValriVia.XLDupRemover.Actions
{
    internal sealed class xlColumnListItem
    {
        private string columnName;
        private bool hasSameColumn;
        private bool isKeyColumn;
        private int columnIndex = -1;

        public xlColumnListItem(string AColumnName)
        {
            ColumnName = AColumnName;
        }

        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        public bool IsKeyColumn
        {
            get { return isKeyColumn; }
            set { isKeyColumn = value; }
        }

        public bool HasSameColumn
        {
            get { return hasSameColumn; }
            set { hasSameColumn = value; }
        }

        public int ColumnIndex
        {
            get { return columnIndex; }
            set { columnIndex = value; }
        }

        public override string ToString()
        {
            return ColumnName;
        }
    }
}
