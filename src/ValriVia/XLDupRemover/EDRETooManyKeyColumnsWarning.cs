/*
 * A distinct warning type that only passes its message to EAdxExcelAddinWarning, so it can be told
 * apart by type.
 */
using System.Runtime.InteropServices;
using ValriVia.XL;
using ValriVia.XLDupRemover.Localization;

namespace ValriVia.XLDupRemover
{
    [ComVisible(false)]
    internal class EDRETooManyKeyColumnsWarning : EAdxExcelAddinWarning
    {
        public EDRETooManyKeyColumnsWarning(string message) : base(message)
        {

        }
    }
}
