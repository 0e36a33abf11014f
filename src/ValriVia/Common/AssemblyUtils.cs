/*
 * Returns the folder that holds the add-in's assembly, taken from its CodeBase URI rather than its
 * Location.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ValriVia.Common
{
    [ComVisible(false)]
    static class AssemblyUtils
    {
        /// <summary>
        ///     Getting the directory where our add-in is.
        /// </summary>
        public static string GetAddinDirectory()
        {
            // Get the Assembly information
            UriBuilder uri = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            // Fragment is appended because a '#' in the path is parsed as a URI fragment. Slashes
            // become backslashes, and escapes such as %20 are decoded before the directory is
            // taken.
            string dir = (uri.Path + uri.Fragment).Replace("/", @"\");
            dir = System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(dir));
            return dir;
        }
    }
}
