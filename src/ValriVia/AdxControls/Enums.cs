using System;
using System.Runtime.InteropServices;

namespace ValriVia.AdxControls
{
    /// <summary>Background and border preset of a panel or a step header.</summary>
    public enum PanelType { Background, Feature, Flat, Header, NoHeader, Transparent, prHeader }

    /// <summary>Font and colour preset of a label.</summary>
    public enum LabelType { Default, Normal, Content, Caption, Caption2, Information, StandardBlack, hlHint, hlLabel }

    /// <summary>Icon of an info tip.</summary>
    public enum InfoTipType { SuperTipImage, itImage }

    /// <summary>
    /// System buttons close the form with their DialogResult; NoSystem buttons only raise Click.
    /// Flat and SplitButton are flat looks that keep the DialogResult.
    /// </summary>
    public enum ButtonType { System, NoSystem, Flat, SplitButton }

    /// <summary>How a text box shows that its text is not valid.</summary>
    public enum TextBoxErrorMode { None, OnControlAfterTrigger, CriticalError, ShowOneWarningMessageBox }

    /// <summary>When the in-cell editor of a table opens: None on a click, Disabled never,
    /// MiddleClickAndF2 on a middle click or F2 only.</summary>
    public enum TableEditorBehavior { None, Disabled, MiddleClickAndF2 }

    /// <summary>Cell kind of a table column.</summary>
    public enum TableColumnType { Normal, Text, Image, ComboBox }

    /// <summary>
    /// The backup made before a destructive action. The values are stored in the options as
    /// numbers, so they stay fixed. VSTO is the workbook backup of the AutoBackup service, which
    /// the designers also call ForWorkbook.
    /// </summary>
    public enum AutoBackupActions
    {
        BackupWorksheet = 0,
        VSTO = 1,
        ForWorkbook = VSTO
    }

    /// <summary>Where a help request came from: the help dialog gets the product's general page.</summary>
    public enum HelpActionSource { HelpDialog, F1 }

    [ComVisible(false)]
    public class HelpLinkNeededEventArgs : EventArgs
    {
        public HelpLinkNeededEventArgs(HelpActionSource source)
        {
            Source = source;
        }

        public HelpActionSource Source { get; private set; }

        /// <summary>The page to open, filled in by the handler.</summary>
        public string Link { get; set; }
    }
}
