/*
 * The host Application as the local library reaches it: the add-in's shared wrapper.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.Common.XL
{
    [ComVisible(false)]
    public static class adxExcelUtils
    {
        public static ValriVia.XL.adxExcelApplication Application
        {
            get { return ValriVia.XL.adxExcelUtils.Application; }
        }

        public static void ChangeFormOwner(Form form)
        {
            ValriVia.XL.adxExcelUtils.ChangeFormOwner(form);
        }
    }
}
