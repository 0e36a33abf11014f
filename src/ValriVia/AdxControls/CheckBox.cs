using System.Drawing;
using System.Runtime.InteropServices;

namespace ValriVia.AdxControls
{
    /// <summary>A check box in the add-in's font; UseDefaultStyle keeps the system look.</summary>
    [ComVisible(false)]
    public class CheckBox : System.Windows.Forms.CheckBox
    {
        public CheckBox()
        {
            this.Font = new Font("Segoe UI", 9F);
        }

        public bool UseDefaultStyle { get; set; }
    }

    /// <summary>
    /// A radio button in the add-in's font. Radios in one container form one group, so checking
    /// one unchecks the others.
    /// </summary>
    [ComVisible(false)]
    public class RadioButton : System.Windows.Forms.RadioButton
    {
        public RadioButton()
        {
            this.Font = new Font("Segoe UI", 9F);
        }

        public bool UseDefaultStyle { get; set; }
    }
}
