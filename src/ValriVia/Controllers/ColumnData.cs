using System;
using System.Runtime.InteropServices;

namespace ValriVia.Controllers
{
    /// <summary>
    /// One column of a selected range, as the key-column tables show it: its name (the header
    /// text, or "Column X" without a header), its 1-based index in the range and the content of
    /// its first data row.
    /// </summary>
    [ComVisible(false)]
    public class ColumnData
    {
        public string Name { get; set; }
        public int Index { get; set; }
        public object FirstCellContent { get; set; }
        public object Tag { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>How an address is written: with $ signs, and with its sheet and book names.</summary>
    [ComVisible(false)]
    public class AddressOptions
    {
        public bool Absolute { get; set; }
        public bool External { get; set; }
        public bool ShowBookName { get; set; }
    }

    /// <summary>How a range is taken from the sheet selection or a typed address.</summary>
    [ComVisible(false)]
    public class SelectOptions
    {
        public bool AllowMultiareas { get; set; }
        public bool AutoDetectHeader { get; set; }
        public bool AutoExpand { get; set; }
        public bool AutoSelect { get; set; }
        public bool CropAfterSelect { get; set; }
        public bool CropOnlyEntireRowOrColumn { get; set; }
        public bool CropUsedDataRange { get; set; }
        public bool ExpandIntoSheetUsedRange { get; set; }
        public bool NullNotIntersectedUsedRange { get; set; }
        public bool OneCell { get; set; }
        public bool OneColumn { get; set; }
        public bool OnlyCurrentSheet { get; set; }
        public bool OnlyCurrentWorkbook { get; set; }
        public string RangeDialogText { get; set; }
        public string RangeDialogTitle { get; set; }
        public bool SelectionChangeEventEnabled { get; set; }
    }

    /// <summary>What a typed value may be besides an address.</summary>
    [ComVisible(false)]
    public class ValidateOptions
    {
        public bool Enabled { get; set; }
        public bool AllowDates { get; set; }
        public bool AllowFunctions { get; set; }
        public string[] AllowedFunctions { get; set; }
        public bool AllowIntegers { get; set; }
        public DateTime MaxDate { get; set; }
        public DateTime MinDate { get; set; }
        public int MaxIntegerValue { get; set; }
    }
}
