/*
 * Defines the members a progress indicator must expose: Minimum and Maximum bounds, a current
 * Position, a Step size and a PerformStep method, so callers can drive any implementing control
 * through one interface.
 */
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using XLDupRemover.Actions;
using XLDupRemover.Forms;
using XLDupRemover.Properties;
using xlCommon.Resources;
using ValriVia.Common.XL;
using ObroVik.XL;



namespace XLDupRemover.Classes
{
    public interface IProgressControl
    {
        int Minimum { get; set; }
        int Maximum { get; set; }
        int Position { get; set; }
        int Step { get; set; }
        void PerformStep();
    }
}
