/*
 * Builds a borderless, fully transparent, zero-size form that stays off the taskbar. Its
 * CreateParams ORs an extra extended window style bit onto the base creation parameters and keeps
 * the styles already set.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ValriVia.XLDupRemover
{
    [ComVisible(false)]
    internal class ShadowForm : Form
    {
        public ShadowForm()
            : base()
        {
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.Opacity = 0;
            this.Size = new Size(0, 0);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x00000080;
                return cp;
            }
        }
    }
}
