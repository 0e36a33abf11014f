using ValriVia.Controllers;

namespace ValriVia.XLDupRemover.Actions
{
    /// <summary>
    /// A column under its older names: ColumnName is the Name of the ColumnData and ColumnIndex
    /// its Index (-1 until the column joins a list).
    /// </summary>
    internal sealed class xlColumnListItem : ColumnData
    {
        private bool hasSameColumn;
        private bool isKeyColumn;

        public xlColumnListItem(string AColumnName)
        {
            ColumnName = AColumnName;
            ColumnIndex = -1;
        }

        public string ColumnName
        {
            get { return Name; }
            set { Name = value; }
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
            get { return Index; }
            set { Index = value; }
        }

        public override string ToString()
        {
            return ColumnName;
        }
    }
}
