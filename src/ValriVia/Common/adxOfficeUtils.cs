/*
 * Checks of the host's Office version.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using ObroVik.MSO;
using ValriVia.XL;

namespace ValriVia.Common
{
    [ComVisible(false)]
    public static class adxOfficeUtils
    {
        /// <summary>
        /// True when the add-in knows the version of the host it runs in; otherwise the user is shown
        /// message and the result is false.
        /// </summary>
        public static bool CheckSupportedOfficeVersion(ADXAddinModule module, string caption, string message, Icon icon = null)
        {
            Microsoft.Office.Interop.Excel._Application excelApp = module.HostApplication as Microsoft.Office.Interop.Excel._Application;
            if (excelApp != null && new adxExcelApplication(excelApp).appVersion != ExcelVersion.xlUnknown)
                return true;
            Messages.ShowWarning(icon, message, caption);
            return false;
        }

        public static string GetNotSupportedVersionMessage(string productName, string productVersion)
        {
            return string.Format("{0} {1} does not support this version of Microsoft Excel.", productName, productVersion);
        }
    }
}
