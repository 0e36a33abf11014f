using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValriVia.AdxHelper;
using ValriVia.Common;
using ValriVia.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValriVia.Controllers
{
    /// <summary>
    /// Binds the range items of a form to the host: while the form's SelectionManager is
    /// enabled, a new sheet selection goes to the item whose range box is focused, or else to
    /// the one whose box is shown (only the focused one with IsSelectionManagerOnlyForFocused).
    /// An IsInitial item with no range takes the selection at the first look, changed or not.
    /// The items' changes come out as ItemAddressChanged and ItemHeaderRowsCountChanged.
    /// </summary>
    [ComVisible(false)]
    public class SelectRangeController : Component
    {
        private readonly SelectRangeControllerItemCollection items;
        private Form parentForm;
        private Excel.Range startRange;
        private string lastSelectionKey;

        public SelectRangeController()
        {
            items = new SelectRangeControllerItemCollection(this);
        }

        public event EventHandler<AddressChangedEventArgs> ItemAddressChanged;
        public event EventHandler<HeaderRowsCountChangedEventArgs> ItemHeaderRowsCountChanged;

        public SelectRangeControllerItemCollection Items
        {
            get { return items; }
        }

        public Icon MessagesIcon { get; set; }
        public string MessagesTitle { get; set; }
        public bool IsSelectionManagerOnlyForFocused { get; set; }

        /// <summary>
        /// The form the range boxes are on. The host's selection at this moment is the one
        /// RestoreStartRange brings back.
        /// </summary>
        public Form ParentForm
        {
            get { return parentForm; }
            set
            {
                var oldForm = parentForm as FloatingForm;
                if (oldForm != null)
                    oldForm.SelectionManager.SelectionCheck -= onSelectionCheck;
                parentForm = value;
                var form = parentForm as FloatingForm;
                if (form != null)
                    form.SelectionManager.SelectionCheck += onSelectionCheck;
                startRange = adxExcelUtils.Application.Selection as Excel.Range;
                lastSelectionKey = selectionKey(startRange);
            }
        }

        /// <summary>Selects again, on its sheet, what was selected when the form was given.</summary>
        public void RestoreStartRange()
        {
            if (startRange == null)
                return;
            Excel.Worksheet sheet = startRange.Worksheet;
            var book = sheet.Parent as Excel.Workbook;
            book.Activate();
            sheet.Activate();
            startRange.Select();
            NoteSelection();
        }

        internal void OnItemAddressChanged(SelectRangeControllerItem item)
        {
            if (ItemAddressChanged != null)
                ItemAddressChanged(this, new AddressChangedEventArgs(item));
        }

        internal void OnItemHeaderRowsCountChanged(SelectRangeControllerItem item)
        {
            if (ItemHeaderRowsCountChanged != null)
                ItemHeaderRowsCountChanged(this, new HeaderRowsCountChangedEventArgs(item));
        }

        /// <summary>Remembers the host's current selection as seen, so it is not taken again.</summary>
        internal void NoteSelection()
        {
            lastSelectionKey = selectionKey(adxExcelUtils.Application.Selection as Excel.Range);
        }

        private static string selectionKey(Excel.Range range)
        {
            if (range == null)
                return string.Empty;
            Excel.Worksheet sheet = range.Worksheet;
            var book = sheet.Parent as Excel.Workbook;
            return book.Name + "|" + sheet.Name + "|" + range.get_Address(true, true, Excel.XlReferenceStyle.xlA1);
        }

        /// <summary>
        /// Hands a selection that changed since it was last seen to the item that follows it.
        /// </summary>
        private void onSelectionCheck(object sender, EventArgs e)
        {
            var selection = adxExcelUtils.Application.Selection as Excel.Range;
            string key = selectionKey(selection);
            bool changed = key != lastSelectionKey;
            lastSelectionKey = key;
            SelectRangeControllerItem target = null;
            foreach (SelectRangeControllerItem item in items)
            {
                Control editor = item.RangeEditor;
                if (editor == null || !editor.Visible || !editor.Enabled)
                    continue;
                if (editor.ContainsFocus)
                {
                    target = item;
                    break;
                }
                if (target == null && !IsSelectionManagerOnlyForFocused)
                    target = item;
            }
            if (target != null && selection != null && (changed || target.IsInitial && target.IsEmptyRange()))
                target.TakeSelection(selection, false);
        }

        internal void ShowWarning(string text)
        {
            Messages.ShowWarning(MessagesIcon, text, MessagesTitle);
        }
    }

    [ComVisible(false)]
    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(SelectRangeControllerItem item)
        {
            Item = item;
        }

        public SelectRangeControllerItem Item { get; private set; }
    }

    [ComVisible(false)]
    public class HeaderRowsCountChangedEventArgs : EventArgs
    {
        public HeaderRowsCountChangedEventArgs(SelectRangeControllerItem item)
        {
            Item = item;
        }

        public SelectRangeControllerItem Item { get; private set; }
    }

    [ComVisible(false)]
    public class SelectRangeControllerItemCollection : IEnumerable<SelectRangeControllerItem>
    {
        private readonly List<SelectRangeControllerItem> items = new List<SelectRangeControllerItem>();
        private readonly SelectRangeController controller;

        internal SelectRangeControllerItemCollection(SelectRangeController controller)
        {
            this.controller = controller;
        }

        public void Add(SelectRangeControllerItem item)
        {
            item.Controller = controller;
            items.Add(item);
        }

        public IEnumerator<SelectRangeControllerItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
