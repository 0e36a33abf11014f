using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using velravex.ExcelTools;
using ValriVia;
using ValriVia.XLDupRemover.Actions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Diagnostics.CodeAnalysis;
using ValriVia.XLDupRemover;
using ValriVia.Common;
using ValriVia.XLDupRemover.Base.Properties;


namespace ValriVia.XLDupRemover
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DrwWizard : AdxHelper.FloatingForm
    {
        internal struct RangeRec
        {
            public Excel.Range Range { get; set; }
        }
    }
}
