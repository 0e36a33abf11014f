/*
 * Opens the product's online help.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ValriVia.Common
{
    [ComVisible(false)]
    public static class adxHtmlHelp
    {
        /// <summary>
        /// Opens the help page in the default browser.
        /// </summary>
        public static void ShowHelp(string link)
        {
            ShowHelpWithHostVersion(link, null);
        }

        /// <summary>
        /// Opens the help page in the default browser, telling the page which host version asks for
        /// it so that it can show the matching menu paths.
        /// </summary>
        public static void ShowHelpWithHostVersion(string link, string hostVersion)
        {
            if (string.IsNullOrEmpty(link))
                return;
            if (!string.IsNullOrEmpty(hostVersion))
                link += (link.IndexOf('?') < 0 ? "?" : "&") + "office=" + System.Uri.EscapeDataString(hostVersion);
            Process.Start(link);
        }
    }
}
