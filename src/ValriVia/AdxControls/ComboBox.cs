/*
 * Uses a drop-down-list combo box as the editor inside the TextBox frame and keeps it in step with
 * a plain item list the caller may change at any time. syncItems copies the list into the inner
 * control only when the contents differ. It runs when Items is set, before every selection by
 * index or value, and as the list drops down. The inner control's SelectedIndexChanged is passed
 * on as this control's event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.AdxControls
{
    /// <summary>
    /// A drop-down list in the edit box frame. Items is a plain list the caller fills; the
    /// drop-down shows its current content. Value is the selected item, or the text when nothing
    /// is selected.
    /// </summary>
    [ComVisible(false)]
    public class ComboBox : TextBox
    {
        private List<object> items = new List<object>();

        public ComboBox()
        {
            comboBox.SelectedIndexChanged += delegate { OnSelectedIndexChanged(EventArgs.Empty); };
            comboBox.DropDown += delegate { syncItems(); };
        }

        protected override Control CreateEditor()
        {
            var combo = new System.Windows.Forms.ComboBox();
            // With DropDownList the user can only choose an item, so the inner text is an item's
            // text or empty.
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.FlatStyle = FlatStyle.Flat;
            return combo;
        }

        private System.Windows.Forms.ComboBox comboBox
        {
            get { return (System.Windows.Forms.ComboBox)editor; }
        }

        public event EventHandler SelectedIndexChanged;

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, e);
        }

        /// <summary>The items.</summary>
        public List<object> Items
        {
            get { return items; }
            set
            {
                items = value;
                syncItems();
            }
        }

        /// <summary>Copies Items into the drop-down when they differ, keeping the selection.</summary>
        private void syncItems()
        {
            // Items are compared one by one with Equals, so refilling the list with equal items
            // leaves the drop-down and its selection untouched.
            if (comboBox.Items.Cast<object>().SequenceEqual(items))
                return;
            object selected = comboBox.SelectedItem;
            comboBox.BeginUpdate();
            comboBox.Items.Clear();
            comboBox.Items.AddRange(items.ToArray());
            comboBox.EndUpdate();
            // The old selection is found again by equality in the new list. An item no longer in
            // Items gives IndexOf -1, which clears the selection.
            comboBox.SelectedIndex = selected == null ? -1 : items.IndexOf(selected);
        }

        public int SelectedIndex
        {
            get { return comboBox.SelectedIndex; }
            set
            {
                syncItems();
                comboBox.SelectedIndex = value;
            }
        }

        public object Value
        {
            get { return comboBox.SelectedIndex >= 0 ? comboBox.SelectedItem : Text; }
            set
            {
                syncItems();
                // IndexOf uses Equals, so a value that is not in Items, or null, gives -1 and
                // clears the selection.
                comboBox.SelectedIndex = items.IndexOf(value);
            }
        }

        /// <summary>The shown text; setting it selects the item with that text.</summary>
        public override string Text
        {
            get { return comboBox.Text; }
            // Goes through Value, so a string that equals no item clears the selection instead of
            // showing that text.
            set { Value = value; }
        }

        public bool IsDropDown { get; set; }
        public bool IsSymbolsTyping { get; set; }
        public bool AllowPopupWhenTextChanged { get; set; }
        public bool ShowDropButton { get; set; }
        public bool ShowDescription { get; set; }
        public int DescriptionWidthPercent { get; set; }

        public int MaxPopupItemsCount
        {
            get { return comboBox.MaxDropDownItems; }
            set { comboBox.MaxDropDownItems = value; }
        }
    }
}
