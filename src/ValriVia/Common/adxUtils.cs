/*
 * Small helpers shared by the add-in's modules.
 */
using System.Runtime.InteropServices;

namespace ValriVia.Common
{
    [ComVisible(false)]
    public static class adxUtils
    {
        /// <summary>
        /// Bottom margin, in 96-DPI pixels, that the key-column tables keep to the edge of their tab.
        /// </summary>
        public const int TreeListBottomOffset89 = 89;

        /// <summary>
        /// Releases the runtime callable wrapper of a COM object. Null and plain managed objects are
        /// accepted and left alone, so every finally block can pass whatever it holds.
        /// </summary>
        public static void ReleaseComObject(object obj)
        {
            if (obj != null && Marshal.IsComObject(obj))
                Marshal.ReleaseComObject(obj);
        }
    }
}
