/*
 * Holds a range's column items in order, giving each a 1-based ColumnIndex when it is added
 * through Add, alongside a KeyColumns list that Clear empties too. Implicit conversions move
 * between List<ColumnData> and this type, reusing existing item objects rather than cloning them.
 */
using System;
using System.Collections.Generic;
using ValriVia.Controllers;

namespace ValriVia.XLDupRemover.Actions
{
    /// <summary>
    /// The columns of an xlRange. The newer code reads them as ColumnData, and a list of those
    /// becomes a list of this kind (each column an xlColumnListItem) and back.
    /// </summary>
    internal sealed class xlColumnList : IList<xlColumnListItem>
    {
        /// <summary>
        /// Backing store that every IList member delegates to, so order is insertion order unless
        /// Insert or the int indexer setter change it.
        /// </summary>
        private readonly List<xlColumnListItem> list;
        private xlRange parent;
        /// <summary>
        /// Kept apart from list: Clear empties both, while Remove only resets the item's flag and
        /// leaves this list as it is.
        /// </summary>
        public readonly List<xlColumnListItem> KeyColumns;

        public xlColumnList(xlRange AParent)
        {
            parent = AParent;
            list = new List<xlColumnListItem>();
            KeyColumns = new List<xlColumnListItem>();
        }

        public xlRange Parent
        {
            get { return parent; }
        }

        public xlColumnListItem this[string index]
        {
            get
            {
                // The first match wins, compared case-insensitively under the current culture, so
                // "Name" finds "NAME"; the result is null when no column matches.
                return list.Find(
                    delegate(xlColumnListItem item)
                    {
                        return item.ColumnName.Equals(index, StringComparison.CurrentCultureIgnoreCase);
                    });
            }
        }

        public void Add(string AColumnName)
        {
            xlColumnListItem item = new xlColumnListItem(AColumnName);
            list.Add(item);
            // Set after adding, so the index is 1-based: the third column added gets ColumnIndex
            // 3.
            item.ColumnIndex = list.Count;
        }

        public static implicit operator xlColumnList(List<ColumnData> columns)
        {
            if (columns == null)
                return null;
            // Built with no parent, and items go straight into list rather than through Add, so
            // each keeps its incoming Index.
            xlColumnList result = new xlColumnList(null);
            foreach (ColumnData column in columns)
                result.list.Add(column as xlColumnListItem ?? new xlColumnListItem(column.Name) { ColumnIndex = column.Index, FirstCellContent = column.FirstCellContent, Tag = column.Tag });
            return result;
        }

        public static implicit operator List<ColumnData>(xlColumnList columns)
        {
            // The new list holds the same item objects, so a change to an item shows through both.
            return columns == null ? null : new List<ColumnData>(columns.list);
        }

        public string[] GetColumnNames()
        {
            string[] retval = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                retval[i] = list[i].ColumnName;
            }
            return retval;
        }

        #region IList<xlColumnListItem> Members

        public int IndexOf(xlColumnListItem item)
        {
            return list.IndexOf(item);
        }

        /// <summary>
        /// The inserted item and those after it keep their old ColumnIndex; only the Add overloads
        /// assign it.
        /// </summary>
        public void Insert(int index, xlColumnListItem item)
        {
            list.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            list.RemoveAt(index);
        }

        public xlColumnListItem this[int index]
        {
            get
            {
                return list[index];
            }
            set
            {
                list[index] = value;
            }
        }

        #endregion

        #region ICollection<xlColumnListItem> Members

        public void Add(xlColumnListItem item)
        {
            list.Add(item);
            item.ColumnIndex = list.Count;
        }

        public void Clear()
        {
            list.Clear();
            KeyColumns.Clear();
        }

        public bool Contains(xlColumnListItem item)
        {
            return list.Contains(item);
        }

        public void CopyTo(xlColumnListItem[] array, int arrayIndex)
        {
            list.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return list.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(xlColumnListItem item)
        {
            // The key flag is cleared before removal, even when the item is not in the list.
            item.IsKeyColumn = false;
            return list.Remove(item);
        }

        #endregion

        #region IEnumerable<xlColumnListItem> Members

        public IEnumerator<xlColumnListItem> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        #endregion
    }
}
