/*
 * Declares four enums with explicit numeric values for copy destinations, two sets of found-row
 * choices and processing actions. CopyOption and ProcessAction start at 1, while both FindDataType
 * enums start at 0.
 */
namespace XLDupRemover

{
    public enum CopyOption
    {
        coNewWorksheet = 1,
        coNewWorkbook = 2,
        coExistingWorksheet = 3
    }

    public enum FindDataTypeCTR
    {
        fdCTRDuplicates = 0,
        fdCTRUniques = 1
    }

    public enum FindDataTypeSSR
    {
        fdsDuplicates = 0,
        fdsUniquesAnd1stOne = 1,
        fdsDuplicatesAnd1stOne = 2,
        fdsUniques = 3
    }

    public enum ProcessAction
    {
        daSelect = 1,
        daColor = 2,
        daCopy = 3,
        daDelete = 4,
        daMove = 5,
        daAddStatusColumn = 6
    }
}
