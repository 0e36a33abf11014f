/*
 * Declares, inside the wizard form, a small value type holding one Excel range reference as a
 * settable property; copies of the struct share the same range object.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ValriVia;
using ValriVia.XLDupRemover.Actions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Diagnostics.CodeAnalysis;
using ValriVia.XLDupRemover;
using ValriVia.Common;


namespace ValriVia.XLDupRemover
{
    public partial class DrwWizard : AdxHelper.FloatingForm
    {
        internal struct RangeRec
        {
            public Excel.Range Range { get; set; }
        }
    }
}
