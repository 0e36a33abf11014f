/*
 * Lists the kinds of wizard the duplicate remover can run, with NotInit as the default zero value
 * before a kind is chosen.
 */
#region Using directives

using System.Runtime.InteropServices;
using ValriVia.Common;

#endregion
namespace ValriVia.XLDupRemover.Classes
{
    [ComVisible(false)]
    internal enum xdrWizardType
    {
        NotInit,
        DuplicateRemover,
        FastStepSearchForDuplicates,
        FastStepDuplicatesAnd1stOccurences,
        FastStepSearchForUniques,
        FastStepUniquesAnd1stOccurences,
        QuickDedupeTable,
        CompareTwoTables
    }
}
