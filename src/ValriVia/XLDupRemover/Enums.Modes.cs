/*
 * Enumerations for consolidation, copy destination and paste modes, plus the hover and press state
 * that the painted checkbox uses.
 */
namespace ValriVia.XLDupRemover
{
    public enum ConsolidationMode
    {
        ConsolidateToOneSheet = 1,
        CopyToOneSheet = 2,
        CopyToOneSheetPerBook = 3,
        CopyAndGroupSameNameSheet = 4,
        CopySheetsToOneBook = 5
    }

    /// <summary>
    /// PaintCheckBox chooses its sprite frame from this value; isUp is 0, so an unset field starts
    /// in it.
    /// </summary>
    enum ControlState
    {
        isUp = 0,
        isFocused = 1,
        isPressed = 2
    }

    public enum CopyDestination
    {
        coNewWorksheet = 1,
        coNewWorkbook = 2,
        coExistingWorksheet = 3
    }

    public enum CopyPasteMode
    {
        PasteAll = 1,
        PasteValues = 2,
        PasteLinks = 3
    }
}
