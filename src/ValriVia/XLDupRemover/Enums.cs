/*
 * Option lists for what happens to the found rows, where copies go, and which rows a search
 * returns.
 */
using System.Runtime.InteropServices;

namespace ValriVia.XLDupRemover
{
    [ComVisible(false)]
    internal enum ProcessAction
    {
        /// <summary>
        /// ProcessAction and CopyOption start at 1, so their default zero value matches none of
        /// their named members.
        /// </summary>
        daSelect = 1,
        daColor = 2,
        daCopy = 3,
        daDelete = 4,
        daMove = 5,
        daAddStatusColumn = 6
    }
    
    [ComVisible(false)]
    internal enum CopyOption
    {
        coNewWorksheet = 1,
        coNewWorkbook = 2,
        coExistingWorksheet = 3
    }

    [ComVisible(false)]
    internal enum FindDataTypeCTR
    {
        fdCTRDuplicates,
        fdCTRUniques
    }
    
    [ComVisible(false)]
    internal enum FindDataTypeSSR
    {
        /// <summary>
        /// FindDataTypeSSR covers four row sets, while FindDataTypeCTR only tells duplicates from
        /// uniques.
        /// </summary>
        fdsDuplicates,
        fdsUniquesAnd1stOne,
        fdsDuplicatesAnd1stOne,
        fdsUniques
    }
    
    internal enum DuplicateRemoverAddin
    {
        DuplicateRemover,
        DedupeTable,
        CompCompareTwoTableare
    }
}
