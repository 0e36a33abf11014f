/*
 * Declares the progress-bar members that long operations need, so they can report progress through
 * any object that supplies them, not only a Windows Forms control.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ValriVia.XLDupRemover.Classes
{
    /// <summary>
    /// The members mirror System.Windows.Forms.ProgressBar, with Position in place of the bar's
    /// Value property. Step and PerformStep give fixed increments, while setting Position moves
    /// straight to any point in the range between Minimum and Maximum.
    /// </summary>
    [ComVisible(false)]
    internal interface IProgressControl
    {
        // Summary:
        //     Gets or sets the minimum value of the range of the System.Windows.Forms.ProgressBar.
        //
        // Returns:
        //     The minimum value of the range of values of the System.Windows.Forms.ProgressBar.
        int Minimum { get; set; }

        // Summary:
        //     Gets or sets the maximum value of the range of the System.Windows.Forms.ProgressBar.
        //
        // Returns:
        //     The maximum value of the range of the System.Windows.Forms.ProgressBar.
        int Maximum { get; set; }

        // Summary:
        //     Gets or sets the current position of the progress bar.
        //
        // Returns:
        //     The position within the range of the System.Windows.Forms.ProgressBar.
        int Position { get; set; }

        // Summary:
        //     Gets or sets the amount of change of the current position of the System.Windows.Forms.ProgressBar
        //     object when the System.Windows.Forms.ProgressBar.PerformStep() method is call.
        //
        // Returns:
        //     The amount of change to be made to the progress bar's current position when the
        //     System.Windows.Forms.ProgressBar.PerformStep() method is called.
        int Step { get; set; }

        //
        // Summary:
        //     Advances the current position of the progress bar by the amount of the System.Windows.Forms.ProgressBar.Step
        //     property.
        void PerformStep();
    }
}
