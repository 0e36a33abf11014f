/*
 * Compares Table 1 with Table 2 by their key columns, marks each Table 1 row as found in Table 2,
 * not found or empty-keyed, and applies the chosen action to the marked rows. Search inserts one
 * lookup column on Table 2's sheet and a key column plus a marker column beside Table 1, fills
 * both key columns block by block with the shared concatenation formula frozen to constants, and
 * sorts the lookup column. Each Table 1 block is then marked with an approximate VLOOKUP, or
 * through ProcessBigData's Find loop when a key is longer than 255 characters.
 * ProcessResultRangeByBlocks turns the markers into the action; the finally blocks delete the
 * temporary columns and, for outcomes that wrote nothing lasting, restore the saved workbook
 * state.
 */
using System;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;
using ValriVia.Common.XL;
using ValriVia.Common;
using System.Windows.Forms;
using XLDupRemover.Actions;

namespace XLDupRemover.Actions {
	public sealed partial class ActionProcess {
		#region CompareTwoRanges Algorithm
		/// <summary>
		/// Nested so it can call ActionProcess's private helpers (CancelProcessing, DoStep, the
		/// formula builders) through _actionProcess.
		/// </summary>
		private class ActionProcessCTR {

			/// <summary>
			/// Row count passed to adxExcelRowBlocks for the source, lookup and key columns;
			/// formulas are written and frozen one block at a time with cancel checks in between.
			/// </summary>
			private const int MAX_BLOCK_ROWS_COUNT = 1000;
			private const int SOURCE_TEMP_COLUMNS_COUNT = 2;
			private const int SOURCE_TEMP_COLUMNS_KEY_COLUMN_INDEX = 1;
			private const int SOURCE_TEMP_COLUMNS_FORMULA_RANGE_INDEX = 2;
			/// <summary>
			/// One lookup column is inserted on Table 2's sheet; Table 1 gets one column more than
			/// this (key and marker), and markerFormula is sized by it.
			/// </summary>
			private const int LOOKUP_TEMP_COLUMNS_COUNT = 1;
			/// <summary>
			/// Status column inserted right of Table 1 for AddStatusColumn and cut to Table 1's
			/// rows; Search releases the reference at the end but leaves the column on the sheet.
			/// </summary>
			private Excel.Range ISrcStatusColumn;
         private readonly ActionProcess _actionProcess;
         /// <summary>
         /// Keeps the calculation mode in force before the delete and move block switches to
         /// manual; that block restores it in its own finally.
         /// </summary>
         private Excel.XlCalculation oldCalculation = Excel.XlCalculation.xlCalculationAutomatic;

			/// <summary>
			/// Markers are constants so SpecialCells can pick them by cell type: TRUE (logical)
			/// marks rows found in Table 2, numbers mark rows not found, and a single space (text)
			/// marks empty keys. The VLOOKUP path writes ROW() rather than 1 for rows not found,
			/// which SpecialCells with xlNumbers still picks up.
			/// </summary>
			public static readonly ValueMarker
			   DuplicateRowsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlLogical, true),
			   UniqueRowsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlNumbers, 1),
			   EmptyCellsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlTextValues, " ");

         public ActionProcessCTR(ActionProcess AActionProcess) {
				_actionProcess = AActionProcess;
			}
         /// <summary>
         /// Checks the options and tables, saves the workbooks' saved state, runs Search, then
         /// resets used ranges and restores saved state where the result left a workbook unchanged.
         /// </summary>
         public void Run()
         {
            // Outside duplicates mode, Move and Delete are refused, since the delete step only
            // removes TRUE-marked rows.
            if (!_actionProcess.Options.FindDuplicatesMode)
            {
               if (_actionProcess.Options.ProcessAction == ProcessAction.daMove)
               {
                  throw new EAdxExcelAddinWarning("Move action is not supported for Uniques!");
               }
               if (_actionProcess.Options.ProcessAction == ProcessAction.daDelete)
               {
                  throw new EAdxExcelAddinWarning("Delete action is not supported for Uniques!");
               }
            }

            // Merged cells are checked on Table 1 and outlines on both tables, before any column
            // is inserted.
            if (adxRangeUtils.ContainsMergedCells(_actionProcess.FirstSourceCTR.DataRange))
            {
               throw new EAdxExcelAddinWarning("You cannot use the Duplicate Remover when the \"Table 1\" contains merged cells.\nPlease unmerge cells and run the wizard again.");
            }
            if (adxRangeUtils.IsRowsOutlined(_actionProcess.FirstSourceCTR.DataRange))
            {
               throw new EAdxExcelAddinWarning("You cannot use the Duplicate Remover when the \"Table 1\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.");
            }

            if (adxRangeUtils.IsRowsOutlined(_actionProcess.SecondSourceCTR.DataRange))
            {
               throw new EAdxExcelAddinWarning("You cannot use the Duplicate Remover when the \"Table 2\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.");
            }

            // Zero before Search, so if Search throws before counting, the finally block below
            // treats the run as having no result.
            _actionProcess.ActionResult.ResultRowsCount = 0;
			   // Saved state for both workbooks is recorded before Search inserts any temporary
			   // column.
			   _actionProcess.FirstSourceCTR.SaveWorkbookSavedState();
            _actionProcess.SecondSourceCTR.SaveWorkbookSavedState();
            try
            {
               Search();
               // Moves the bar to its end, even when fewer steps ran than Maximum allows for.
               _actionProcess.ProgressIndicator.Position = _actionProcess.ProgressIndicator.Maximum;
               Application.DoEvents(); // This is required to update progress bar ater ICommandAction.Execute() returns.
            }
            finally
            {
               Excel.Workbook firstWorkbook = null;
               Excel.Worksheet firstWorksheet = null;
               Excel.Workbook secondWorkbook = null;
               Excel.Worksheet secondWorksheet = null;
               Excel.Workbook copyDestWorkbook = null;
               Excel.Worksheet copyDestWorksheet = null;
               try
               {
                  firstWorksheet = _actionProcess.FirstSourceCTR.DataRange.Worksheet;
                  firstWorkbook = (firstWorksheet.Parent as Excel.Workbook);
                  secondWorksheet = _actionProcess.SecondSourceCTR.DataRange.Worksheet;
                  secondWorkbook = (secondWorksheet.Parent as Excel.Workbook);
                  if (_actionProcess.CopyDestRange != null)
                  {
                     copyDestWorksheet = _actionProcess.CopyDestRange.Worksheet;
                     copyDestWorkbook = (copyDestWorksheet.Parent as Excel.Workbook);
                  }
                  // Both sheets had columns inserted and deleted, so their used ranges are reset.
                  adxWorksheetUtils.ResetUsedRange(firstWorksheet);
                  adxWorksheetUtils.ResetUsedRange(secondWorksheet);
                  // Table 1's workbook is restored when nothing lasting was written to it: no
                  // result, Select, Copy to a new workbook, or Copy to a sheet in another
                  // workbook; Copy to a new sheet adds a sheet there, so it is not restored.
                  if ((_actionProcess.ActionResult.ResultRowsCount == 0) ||
                     (_actionProcess.Options.ProcessAction == ProcessAction.daSelect) ||
                     (_actionProcess.Options.ProcessAction == ProcessAction.daCopy && _actionProcess.Options.CopyOption == CopyOption.coNewWorkbook) ||
                     (_actionProcess.Options.ProcessAction == ProcessAction.daCopy && _actionProcess.Options.CopyOption == CopyOption.coExistingWorksheet &&
                     !adxWorkbookUtils.SameWorkbook(firstWorkbook, copyDestWorkbook)))
                  {
                     _actionProcess.FirstSourceCTR.RestoreWorkbookSavedState();
                  }

                  // Table 2's workbook is restored separately only when it is not Table 1's
                  // workbook, and only for actions that write nothing into it; Copy or Move to an
                  // existing sheet in that same workbook is the case left out.
                  if (!adxWorkbookUtils.SameWorkbook(secondWorkbook, firstWorkbook))
                  {
                     if (_actionProcess.Options.ProcessAction == ProcessAction.daSelect ||
                        _actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn ||
                        _actionProcess.Options.ProcessAction == ProcessAction.daColor ||
                        _actionProcess.Options.ProcessAction == ProcessAction.daDelete ||
                        ((_actionProcess.Options.ProcessAction == ProcessAction.daCopy || _actionProcess.Options.ProcessAction == ProcessAction.daMove) &&
                        (_actionProcess.Options.CopyOption == CopyOption.coNewWorksheet || _actionProcess.Options.CopyOption == CopyOption.coNewWorkbook)) ||
                        ((_actionProcess.Options.ProcessAction == ProcessAction.daCopy || _actionProcess.Options.ProcessAction == ProcessAction.daMove) &&
                        (_actionProcess.Options.CopyOption == CopyOption.coExistingWorksheet && !adxWorkbookUtils.SameWorkbook(secondWorkbook, copyDestWorkbook))))
                     {
                        _actionProcess.SecondSourceCTR.RestoreWorkbookSavedState();
                     }
                  }
               }
               finally
               {
                  // COM references are released even if a restore call threw.
                  adxUtils.ReleaseComObject(secondWorkbook);
                  adxUtils.ReleaseComObject(secondWorksheet);
                  adxUtils.ReleaseComObject(firstWorkbook);
                  adxUtils.ReleaseComObject(firstWorksheet);
                  adxUtils.ReleaseComObject(copyDestWorkbook);
                  adxUtils.ReleaseComObject(copyDestWorksheet);
               }
            }
         }

			/// <summary>
			/// Null and Int32 values read as empty; Excel interop returns error cells as Int32
			/// codes, so an error never equals a key, while strings and doubles convert normally.
			/// </summary>
			protected string CellValueToString(object cellValue) {
				if (cellValue != null && !(cellValue is int))
				{
					return cellValue.ToString();
				}
				else
				{
					return string.Empty;
				}
			}

			/// <summary>
			/// Marks one block of Table 1 keys without formulas, for blocks whose longest key is
			/// over 255 characters, which is too long for VLOOKUP's lookup value; it finds matches
			/// with Range.Find in the sorted lookup column and writes the whole block's markers at
			/// once.
			/// </summary>
			protected void ProcessBigData(Excel.Range AKeyColumnBlock, Excel.Range AFormulaRangeBlock, Excel.Range ALookupColumn) {
				Excel.Range foundCell = null;
				Excel.Range lastFoundCell = null;
				bool duplicated = false;
				string s1 = string.Empty;
				int separatorsCount = 0;
				object[,] srcArray = null;
				object[,] dstArray = null;
				// Value of a one-cell range is a scalar rather than an array, so it is wrapped in
				// a 1x1 array to share the loop below.
				if (AKeyColumnBlock.Cells.Count == 1) {
					srcArray = new object[1, 1] { { (AKeyColumnBlock.Cells[1, 1] as Excel.Range).Value} };
				}
				else {
					srcArray = (object[,]) AKeyColumnBlock.Value;
				}
				// dstArray copies srcArray's bounds (Excel returns 1-based arrays), so the same
				// indices work in both and the write-back lines up.
				dstArray = (object[,])Array.CreateInstance(typeof(object), new int[] { srcArray.GetLength(0), srcArray.GetLength(1) },
					new int[] { srcArray.GetLowerBound(0), srcArray.GetLowerBound(1) });
				// A Table 1 key exactly this long holds only separators, that is all its key cells
				// are empty.
				separatorsCount = _actionProcess.GetKeyValueSeparatorsCount(_actionProcess.FirstSourceCTR.RangeColumns.KeyColumns);
				for (int i_row = srcArray.GetLowerBound(0); i_row <= srcArray.GetUpperBound(0); ++i_row) {
					duplicated = false;
					try {
						// Each row starts as not found (1); the branches below may replace it with
						// the empty marker or TRUE.
						dstArray[i_row, srcArray.GetLowerBound(1)] = UniqueRowsMarker.Value;
						s1 = CellValueToString(srcArray[i_row, srcArray.GetLowerBound(1)]);
						// An empty string is a blank or error key cell, left marked as not found.
						if (s1 == string.Empty)
						{
							dstArray[i_row, srcArray.GetLowerBound(1)] = UniqueRowsMarker.Value;
						}
						else if (_actionProcess.Options.IgnoreEmptyValues && s1.Length == separatorsCount)
						{
							dstArray[i_row, srcArray.GetLowerBound(1)] = EmptyCellsMarker.Value;
						}
						else {
							// Find cannot search for text over 255 characters, so the first 254
							// characters plus "*" are searched as a whole-cell pattern, and the
							// full text is compared afterwards.
							if (s1.Length > 255) {
								foundCell = ALookupColumn.Find(s1.Substring(0, 254) + "*", Type.Missing, Excel.XlFindLookIn.xlFormulas,
										Excel.XlLookAt.xlWhole, Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlNext, true, false);
							}
							else {
								// Shorter keys are searched for as their own value: whole cell, in
								// formulas (the frozen constants), match case on.
								foundCell = ALookupColumn.Find(srcArray[i_row, srcArray.GetLowerBound(1)], Type.Missing, Excel.XlFindLookIn.xlFormulas,
										 Excel.XlLookAt.xlWhole, Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlNext, true, false);
							}
							// Checked after each Find so a cancel takes effect inside a large
							// block.
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							// A hit may only share the searched prefix, or match because the key
							// holds wildcard characters, so the full text is compared; on a
							// mismatch FindNext walks further hits until one equals the key, none
							// is returned, or the search wraps back to the first hit's row.
							if (foundCell != null) {
								duplicated = CellValueToString(foundCell.Value) == s1;
								if (!duplicated) {
									lastFoundCell = foundCell;
									do {
										lastFoundCell = ALookupColumn.FindNext(lastFoundCell);
										if (_actionProcess.CancelProcessing()) {
											return;
										}
										if (lastFoundCell == null) {
											break;
										}
										duplicated =
											CellValueToString(lastFoundCell.Value) == s1;
									}
									while (!duplicated && foundCell.Row != lastFoundCell.Row);
								}
							}
						}
					}
					catch {
						// Any failure during lookup leaves the row unmarked as found, keeping the
						// marker it already had.
						duplicated = false;
					}
					// TRUE overwrites whatever marker the row had so far.
					if (duplicated) {
						dstArray[i_row, srcArray.GetLowerBound(1)] = DuplicateRowsMarker.Value;
					}
					// Counted and reported per row here, unlike the formula path, which counts a
					// whole block at once.
					++_actionProcess.ProcessedRowsCount;
					_actionProcess.DoProcessRows();
					if (_actionProcess.CancelProcessing()) {
						return;
					}
				}
				// One write puts the whole block's markers into the marker cells.
				AFormulaRangeBlock.Cells.Value = dstArray;
			}

			/// <summary>
			/// Counts the marked rows of the source table, records the ranges in ActionResult, then
			/// applies the chosen action to the marked rows one block of the marker column at a
			/// time.
			/// </summary>
			protected void ProcessResultRangeByBlocks(xlRange ASourceTable, Excel.Range ALookupDataRange, Excel.Range AResultMarkerColumn) {
				adxExcelRowBlocks markerColumnBlocks = null;
				Excel.Range TempRange = null;
				Excel.Range TempRange1 = null;
				Excel.Range SelectedRange = null;
				object listObject = null;
				Excel.Range range = null;
				// Distance from the table's last column to the marker column, for example data in
				// B:E (last column 5) with the marker in G (column 7) gives 2; used to widen the
				// sort range and the list object so the markers move with their rows.
				int offsetColumn = AResultMarkerColumn.Column -
					(ASourceTable.DataRange.Column + ASourceTable.DataRange.Columns.Count - 1);

				// Clear also zeroes ResultRowsCount, which is recounted from the markers just
				// below.
				_actionProcess.ActionResult.Clear();
				// For a table in a list object, the whole list range, header included, is the
				// range later selected.
				if (adxRangeUtils.HasListObject(ASourceTable.DataRange)) {
					_actionProcess.ActionResult.DataRange1 = adxListObjectUtils.Get_Range(adxRangeUtils.GetListObject(ASourceTable.DataRange));
				}
				else {
					_actionProcess.ActionResult.DataRange1 = ASourceTable.DataRange;
				}
				_actionProcess.ActionResult.DataRange2 = ALookupDataRange;
				_actionProcess.ActionResult.OriginalRowsCount = ASourceTable.DataRange.Rows.Count;
				_actionProcess.ActionResult.CopyDestRange = null;
				// Under Excel 2003 adxWorksheetFunctions.CountIf goes to version dependent code with "CountIfVar" method.
				// Under Excel 2007/2010 adxWorksheetFunctions.CountIf do other request and can not process "Missing.Value" argument.
				// WorksheetFunction.CountIf works correctly.
				// It seams that the Early Binding would be executed for CountIf function.
				Excel.WorksheetFunction workSheetFunction = adxExcelUtils.Application.WorksheetFunction;
				// Duplicates mode counts TRUE cells with CountIf; otherwise COUNT, called
				// late-bound, counts numeric cells only, which skips TRUE and the space marker, so
				// only rows not found are counted.
				if (_actionProcess.Options.FindDuplicatesMode)
					_actionProcess.ActionResult.ResultRowsCount = (int)workSheetFunction.CountIf(AResultMarkerColumn, DuplicateRowsMarker.Value);
				else
					_actionProcess.ActionResult.ResultRowsCount = (int)(double)workSheetFunction.GetType().InvokeMember("Count",
																BindingFlags.InvokeMethod, null, workSheetFunction, new object[] { AResultMarkerColumn });
				if (_actionProcess.CancelProcessing()) {
					return;
				}
				// SpecialCells is called on one block of 16384 marker rows at a time rather than
				// on the whole column.
				markerColumnBlocks = new adxExcelRowBlocks(AResultMarkerColumn, 16384);
				// With no result the first data cell is selected.
				if (_actionProcess.ActionResult.ResultRowsCount == 0) {
					range = ASourceTable.DataRange.Cells[1, 1] as Excel.Range;
					adxRangeUtils.RangeSelect(range);
				}
				// AddStatusColumn also continues with zero results, so the status column still
				// gets its header caption.
				if (_actionProcess.ActionResult.ResultRowsCount > 0 ||
					(_actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn && _actionProcess.ActionResult.ResultRowsCount == 0)) {
					Application.DoEvents();
					if (_actionProcess.Options.ProcessAction == ProcessAction.daSelect) {
						try {
							TempRange = null;
							// Builds, block by block, the union of the marked rows cut to the
							// table's columns; that union becomes DataRange1 and is selected at
							// the end of Search.
							for (int i = markerColumnBlocks.LowerBound; i <= markerColumnBlocks.UpperBound; ++i) {
								TempRange1 = null;
								if (_actionProcess.Options.FindDuplicatesMode) {
									TempRange1 = adxRangeUtils.SpecialCells(markerColumnBlocks[i], DuplicateRowsMarker.SpecialCellsType,
																		(Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue);
								}
								else
									TempRange1 = adxRangeUtils.SpecialCells(markerColumnBlocks[i], UniqueRowsMarker.SpecialCellsType,
																		(Excel.XlSpecialCellsValue)UniqueRowsMarker.SpecialCellsValue);
								if (_actionProcess.CancelProcessing()) {
									return;
								}
								if (TempRange1 != null) {
									SelectedRange = adxExcelUtils.Application.Intersect(TempRange1.EntireRow, ASourceTable.DataRange);
									if (TempRange == null) {
										TempRange = SelectedRange;
									}
									else {
										TempRange = adxExcelUtils.Application.Union(TempRange, SelectedRange);
									}
									if (_actionProcess.CancelProcessing()) {
										return;
									}
								}
								adxUtils.ReleaseComObject(TempRange1);
								TempRange1 = null;
								if (_actionProcess.CancelProcessing()) {
									return;
								}
							}
							if (TempRange != null) {
								_actionProcess.ActionResult.DataRange1 = TempRange;
							}
						}
						catch (EAdxExcelUtilsException E) {
							// adxRangeUtils reports ErrorCode 7 here; the run then stops with a
							// warning that suggests an action that does not need one selection.
							if (E.ErrorCode == 7) {
								throw new EAdxExcelAddinWarning(string.Format("The Duplicate Remover has found {0} {1} values\nbut the resulting range is too complex to be selected.\n\nPlease start the Wizard again and select\none of the actions: \"Color\", \"Copy\", \"Move\" or \"Delete\".", _actionProcess.ActionResult.ResultRowsCount, _actionProcess.Options.FindDataTypeName));
							}
							else {
								throw;
							}
						}
					}
					if (_actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn) {
						// Status text is chosen by search mode from the Consts tables; in this
						// worker SearchSingleRange is normally false, so the two-range table
						// applies.
						string StatusText = _actionProcess.Options.SearchSingleRange ? Consts.StatusColumnMarkersSSR[_actionProcess.Options.FindDataTypeSSR].ToString() : Consts.StatusColumnMarkersCTR[_actionProcess.Options.FindDataTypeCTR].ToString();
						// With a header row, the cell above the status column gets a caption, and
						// each marked row's status cell then receives StatusText.
						if (ASourceTable.HasHeaderRow && ISrcStatusColumn != null) {
							(ISrcStatusColumn.Cells[1, 1] as Excel.Range).get_Offset(-1, 0).Value = "Duplicate Remover marks";
						}
						TempRange = null;
						for (int i = markerColumnBlocks.LowerBound; i <= markerColumnBlocks.UpperBound; ++i) {
							if (_actionProcess.Options.FindDuplicatesMode) {
								TempRange = adxRangeUtils.SpecialCells(markerColumnBlocks[i], DuplicateRowsMarker.SpecialCellsType,
																	(Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue);
							}
							else
								TempRange = adxRangeUtils.SpecialCells(markerColumnBlocks[i], UniqueRowsMarker.SpecialCellsType,
																	(Excel.XlSpecialCellsValue)UniqueRowsMarker.SpecialCellsValue);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							if (TempRange != null) {
								SelectedRange = adxExcelUtils.Application.Intersect(TempRange.EntireRow, ISrcStatusColumn);
								SelectedRange.Cells.Value = StatusText;
								if (_actionProcess.CancelProcessing()) {
									return;
								}
							}
							adxUtils.ReleaseComObject(TempRange);
							TempRange = null;
							if (_actionProcess.CancelProcessing()) {
								return;
							}
						}
						// AutoFit widens the status column to its new text.
						ISrcStatusColumn.EntireColumn.AutoFit();
					}
					if (_actionProcess.Options.ProcessAction == ProcessAction.daColor) {
						// All fill is removed from the table first, so only the rows marked in
						// this run end up colored; ColorIndex 0 leaves marked rows uncolored too.
						ASourceTable.DataRange.Interior.ColorIndex = Excel.XlColorIndex.xlColorIndexNone;
						TempRange = null;
						Excel.Range SelectedRange2 = null;
						for (int i = markerColumnBlocks.LowerBound; i <= markerColumnBlocks.UpperBound; ++i) {
							if (_actionProcess.Options.FindDuplicatesMode) {
								TempRange = adxRangeUtils.SpecialCells(markerColumnBlocks[i], DuplicateRowsMarker.SpecialCellsType,
																	(Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue);
							}
							else
								TempRange = adxRangeUtils.SpecialCells(markerColumnBlocks[i], UniqueRowsMarker.SpecialCellsType,
																	(Excel.XlSpecialCellsValue)UniqueRowsMarker.SpecialCellsValue);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							if (TempRange != null) {
								SelectedRange2 = adxExcelUtils.Application.Intersect(TempRange.EntireRow, ASourceTable.DataRange);
								if (_actionProcess.Options.ColorIndex != 0) {
									SelectedRange2.Interior.ColorIndex = _actionProcess.Options.ColorIndex;
								}
								if (_actionProcess.CancelProcessing()) {
									return;
								}
							}
							adxUtils.ReleaseComObject(TempRange);
							TempRange = null;
							if (_actionProcess.CancelProcessing()) {
								return;
							}
						}
					}
					// Copy and Move start from the first destination cell: A1 of a new sheet in
					// the table's workbook, A1 of a new workbook's first sheet, or CopyDestRange.
					if (_actionProcess.Options.ProcessAction == ProcessAction.daCopy ||
						_actionProcess.Options.ProcessAction == ProcessAction.daMove) {
						Excel.Range destinationNextCell = null;
						try {
							Excel.Worksheet existWorksheet = null;
							Excel.Workbook existWorkbook = null;
							try {
								switch (_actionProcess.Options.CopyOption) {
									case CopyOption.coNewWorksheet:
										existWorkbook = ASourceTable.DataRange.Worksheet.Parent as Excel.Workbook;
										existWorksheet = existWorkbook.Worksheets.Add(Type.Missing, Type.Missing, 1, Excel.XlSheetType.xlWorksheet) as Excel.Worksheet;
										destinationNextCell = existWorksheet.Cells[1, 1] as Excel.Range;
										break;
									case CopyOption.coNewWorkbook:
										existWorkbook = adxExcelUtils.Application.Workbooks.Add(Type.Missing);
										existWorksheet = existWorkbook.Worksheets[1] as Excel.Worksheet;
										destinationNextCell = existWorksheet.Cells[1, 1] as Excel.Range;
										break;
									case CopyOption.coExistingWorksheet:
										destinationNextCell = _actionProcess.CopyDestRange;
										break;
								}
							}
							finally {
								// References to the new sheet and workbook are released at once;
								// destinationNextCell holds its own reference to the target cell.
								adxUtils.ReleaseComObject(existWorksheet);
								existWorksheet = null;
								adxUtils.ReleaseComObject(existWorkbook);
								existWorkbook = null;
							}
							// The header is copied with formats by Range.Copy, and the destination
							// moves down past the header rows.
							if (_actionProcess.Options.CopyHeader) {
								if (ASourceTable.HeaderRange != null) {
									ASourceTable.HeaderRange.Copy(destinationNextCell);
									destinationNextCell = adxRangeUtils.RangeOffset(destinationNextCell, ASourceTable.HeaderRange.Rows.Count, 0);
									if (_actionProcess.CancelProcessing()) {
										return;
									}
								}
							}

							Excel.Range pasteDestinationCell = destinationNextCell;
							Excel.Range TmpVar = null;
							Excel.Range singleRange = null;
							// Marked rows are copied block by block and pasted as values, with
							// number formats from Excel 2002 on; each paste lands right below the
							// previous one, so the copies form one contiguous block.
							for (int i = markerColumnBlocks.LowerBound; i <= markerColumnBlocks.UpperBound; ++i) {
								if (_actionProcess.Options.FindDuplicatesMode) {
									TmpVar = adxRangeUtils.SpecialCells(markerColumnBlocks[i], DuplicateRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue);
								}
								else {
									TmpVar = adxRangeUtils.SpecialCells(markerColumnBlocks[i], UniqueRowsMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)UniqueRowsMarker.SpecialCellsValue);
								}
								if (_actionProcess.CancelProcessing()) {
									return;
								}
								if (TmpVar != null) {
									singleRange = adxExcelUtils.Application.Intersect(TmpVar.EntireRow, ASourceTable.DataRange);
									singleRange.Copy(Type.Missing);
									if (_actionProcess.CancelProcessing()) {
										return;
									}
									if ((int)adxExcelUtils.Application.appVersion >= (int)ExcelVersion.EXCEL_2002) {
										pasteDestinationCell.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
									}
									else {
										pasteDestinationCell.PasteSpecial(Excel.XlPasteType.xlPasteValues, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
									}
									if (_actionProcess.CancelProcessing()) {
										return;
									}
									// The marker column is one column wide, so its marked cell
									// count equals the rows pasted; with 3 marked rows in the
									// first block and 2 in the second, the second paste starts 3
									// rows below the first.
									pasteDestinationCell = pasteDestinationCell.get_Offset(TmpVar.Cells.Count, 0);
								}
								adxUtils.ReleaseComObject(TmpVar);
								TmpVar = null;
								if (_actionProcess.CancelProcessing()) {
									return;
								}
							}
							// Recorded copy target: starts below any header and spans
							// ResultRowsCount rows by the table's column count.
							_actionProcess.ActionResult.CopyDestRange = destinationNextCell.get_Resize(_actionProcess.ActionResult.ResultRowsCount, ASourceTable.DataRange.Columns.Count) as Excel.Range;
						}
						finally {
							destinationNextCell = null;
							// Copy mode is cleared even when the loop returned early on a cancel.
							adxExcelUtils.Application.CutCopyMode = false;
						}
					}

					// Only duplicates mode reaches the removal; Run already refused Move and
					// Delete in the other mode.
					if (_actionProcess.Options.ProcessAction == ProcessAction.daDelete || _actionProcess.Options.ProcessAction == ProcessAction.daMove) {
						if (_actionProcess.Options.FindDuplicatesMode) {
							if (_actionProcess.ActionResult.ResultRowsCount > 0) {
								// Calculation is set to manual for the sort and clear and restored
								// in the finally below.
								oldCalculation = adxExcelUtils.Application.Calculation;
								adxExcelUtils.Application.Calculation = Excel.XlCalculation.xlCalculationManual;
								try {
									//tempRange is lookup column with result column
									Excel.Range tempRange = ASourceTable.DataRange.get_Resize(Type.Missing, ASourceTable.DataRange.Columns.Count + offsetColumn);
									// For a list object the list is sorted as a whole, using its
									// own header flag.
									if (adxRangeUtils.HasListObject(ASourceTable.DataRange)) {
										Excel.Range tempR1 = null;
										listObject = adxRangeUtils.GetListObject(ASourceTable.DataRange);
										tempR1 = adxListObjectUtils.Get_Range(listObject);
										adxListObjectUtils.Resize(listObject, adxListObjectUtils.GetListRowsCount(listObject), adxListObjectUtils.GetListColumnsCount(listObject) + offsetColumn);
										if (_actionProcess.CancelProcessing()) {
											return;
										}
										// Ascending sort puts numbers first, then text, then TRUE,
										// so rows found in Table 2 end at the bottom; rows not
										// found hold their ROW() numbers and keep their original
										// order, for example markers 5, TRUE, 7, " " sort to 5, 7,
										// " ", TRUE.
										tempR1.Sort(markerColumnBlocks.Range.Cells[1, 1], Excel.XlSortOrder.xlAscending,
											Type.Missing, Type.Missing, Excel.XlSortOrder.xlAscending,
											Type.Missing, Excel.XlSortOrder.xlAscending,
											adxListObjectUtils.HasHeaderRow(listObject) ? Excel.XlYesNoGuess.xlYes : Excel.XlYesNoGuess.xlNo,
											1, true,
											Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin);
										if (_actionProcess.CancelProcessing()) {
											return;
										}
										adxWorksheetUtils.SortFieldsClear(tempR1.Worksheet);
									}
									else {
										// A one-cell or single-row range is not sorted.
										if (!adxRangeUtils.IsSingleCellRange(tempRange) && tempRange.Rows.Count > 1) {
											tempRange.Sort(markerColumnBlocks.Range.Cells[1, 1], Excel.XlSortOrder.xlAscending,
												Type.Missing, Type.Missing, Excel.XlSortOrder.xlAscending,
												Type.Missing, Excel.XlSortOrder.xlAscending,
												Excel.XlYesNoGuess.xlNo, 1, true,
												Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin);
										}
										if (_actionProcess.CancelProcessing()) {
											return;
										}
										adxWorksheetUtils.SortFieldsClear(tempRange.Worksheet);
									}
									// Clears contents and formats of the TRUE-marked rows, now at
									// the bottom, but only within the table's columns; other cells
									// in those sheet rows are left alone.
									adxExcelUtils.Application.Intersect(adxRangeUtils.SpecialCells(markerColumnBlocks.Range, DuplicateRowsMarker.SpecialCellsType,
										(Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue).EntireRow, ASourceTable.DataRange).Clear();
									if (_actionProcess.CancelProcessing()) {
										return;
									}
									// The list shrinks by the removed rows and back to its
									// original column count.
									if (adxRangeUtils.HasListObject(ASourceTable.DataRange)) {
										adxListObjectUtils.Resize(listObject, adxListObjectUtils.GetListRowsCount(listObject) - _actionProcess.ActionResult.ResultRowsCount,
											adxListObjectUtils.GetListColumnsCount(listObject) - offsetColumn);
									}
								}
								finally {
									adxExcelUtils.Application.Calculation = oldCalculation;
								}
							}
							// DataRange1 becomes what is left: the list's range, the first
							// Original minus Result rows, or just the first cell when every row
							// was removed; for example 10 rows with 4 removed gives the first 6
							// rows.
							if (adxRangeUtils.HasListObject(ASourceTable.DataRange)) {
								Object listObject1 = adxRangeUtils.GetListObject(ASourceTable.DataRange);
								_actionProcess.ActionResult.DataRange1 = adxListObjectUtils.Get_Range(listObject1);
							}
							else if (_actionProcess.ActionResult.OriginalRowsCount > _actionProcess.ActionResult.ResultRowsCount) {
								_actionProcess.ActionResult.DataRange1 = ASourceTable.DataRange.get_Resize((_actionProcess.ActionResult.OriginalRowsCount > _actionProcess.ActionResult.ResultRowsCount) ?
									_actionProcess.ActionResult.OriginalRowsCount -
									_actionProcess.ActionResult.ResultRowsCount : 1, Type.Missing);
							}
							else {
								_actionProcess.ActionResult.DataRange1 = ASourceTable.DataRange.Cells[1, 1] as Excel.Range;
							}
						}
					}
				}
			}

         
			/// <summary>
			/// Builds the lookup and key columns, marks Table 1 block by block, applies the action,
			/// and in its finally deletes the temporary columns, whatever the outcome.
			/// </summary>
			private void Search() {
            Excel.Range keyColumn = null;
				Excel.Range LookupColumn = null;
				Excel.Range MarkerColumn = null;
				string arrayFormula = string.Empty;
				string[] markerFormula = new string[LOOKUP_TEMP_COLUMNS_COUNT] {
					string.Empty
				};
	
				Excel.Range tempRange = null;
				Excel.Range TempWorkArea = null;
            Excel.Range TempWorkArea1 = null;
				Excel.Range InsertResWorksheet = null;
            try {
               // These block counts are used only to size the progress bar; the loops below split
               // the key and lookup columns themselves.
               adxExcelRowBlocks srcRangeBlocks = new adxExcelRowBlocks(_actionProcess.FirstSourceCTR.DataRange, MAX_BLOCK_ROWS_COUNT);
               adxExcelRowBlocks secondRangeBlocks = new adxExcelRowBlocks(_actionProcess.SecondSourceCTR.DataRange, MAX_BLOCK_ROWS_COUNT);
               // One step after setup, one per lookup block, one after the sort, one per source
               // block and one in the final cleanup, with one to spare; Run sets Position to
               // Maximum afterwards.
               this._actionProcess.ProgressIndicator.Minimum = 0;
               this._actionProcess.ProgressIndicator.Step = 1;
               this._actionProcess.ProgressIndicator.Maximum = srcRangeBlocks.Count + secondRangeBlocks.Count + 3 + 1;
               // Rows of both tables are unhidden before any column is inserted.
               _actionProcess.FirstSourceCTR.DataRange.EntireRow.Hidden = false;
					_actionProcess.SecondSourceCTR.DataRange.EntireRow.Hidden = false;
					try {
						try {
							adxWorksheetUtils.Activate(_actionProcess.SecondSourceCTR.DataRange.Worksheet);
							// The lookup column goes one column right of the last used cell on
							// Table 2's sheet, so it cannot overwrite data there; any failure in
							// this setup is reported as stray data at the end of that sheet.
							tempRange = adxWorksheetUtils.FindLastCell(_actionProcess.SecondSourceCTR.DataRange.Worksheet).get_Offset(0, 1).EntireColumn;
							InsertResWorksheet = adxWorksheetUtils.InsertEntireColumns(tempRange, LOOKUP_TEMP_COLUMNS_COUNT) as Excel.Range;
							// The inserted column is cut to Table 2's rows, and its first cell
							// holds 1 until the inner finally below clears it.
							InsertResWorksheet = adxExcelUtils.Application.Intersect(_actionProcess.SecondSourceCTR.DataRange.EntireRow,
								InsertResWorksheet.EntireColumn);
							(InsertResWorksheet.Cells[1, InsertResWorksheet.Columns.Count] as Excel.Range).Value = 1;
							TempWorkArea1 = InsertResWorksheet;
							LookupColumn = TempWorkArea1.Columns[1, Type.Missing] as Excel.Range;
						}
						catch {
							throw new EAdxExcelAddinWarning(string.Format("Duplicate Remover has found some extra data at the end of Sheet \"{0}\" that impede the correct work of the add-in.\n\nPlease press Ctrl + End to locate such data and delete the cell(s).", ((Excel._Worksheet)_actionProcess.SecondSourceCTR.RangeWorksheet).Name));
						}
						try {
							adxWorksheetUtils.Activate(_actionProcess.FirstSourceCTR.DataRange.Worksheet);
							// On Table 1's sheet the new columns go directly right of Table 1.
							tempRange = (_actionProcess.FirstSourceCTR.DataRange.Columns[_actionProcess.FirstSourceCTR.DataRange.Columns.Count + 1, Type.Missing] as Excel.Range).EntireColumn;
							if (_actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn) {
								// With AddStatusColumn the status column is inserted first, cut to
								// Table 1's rows and cleared of content and number format.
								this.ISrcStatusColumn = adxWorksheetUtils.InsertEntireColumns(tempRange, 1) as Excel.Range;
								this.ISrcStatusColumn = adxExcelUtils.Application.Intersect(_actionProcess.FirstSourceCTR.DataRange.EntireRow,
									this.ISrcStatusColumn.EntireColumn);
								if (this.ISrcStatusColumn != null) {
									this.ISrcStatusColumn.Clear();
									this.ISrcStatusColumn.NumberFormat = string.Empty;
								}
								// A list object grows by one column so the status column becomes
								// part of the table.
								if (adxRangeUtils.HasListObject(_actionProcess.FirstSourceCTR.DataRange)) {
									object listObject = null;
									listObject = adxRangeUtils.GetListObject(_actionProcess.FirstSourceCTR.DataRange);
									adxListObjectUtils.Resize(listObject, adxListObjectUtils.GetListRowsCount(listObject),
										adxListObjectUtils.GetListColumnsCount(listObject) + (_actionProcess.Options.ProcessAction ==
										ProcessAction.daAddStatusColumn ? 1 : 0));
									adxUtils.ReleaseComObject(listObject);
								}
							}
							// Two columns are inserted: the key column and the marker column.
							TempWorkArea = adxWorksheetUtils.InsertEntireColumns(tempRange, LOOKUP_TEMP_COLUMNS_COUNT + 1) as Excel.Range;
							TempWorkArea = adxExcelUtils.Application.Intersect(_actionProcess.FirstSourceCTR.DataRange.EntireRow,
								TempWorkArea.EntireColumn);
							TempWorkArea1 = TempWorkArea;
							keyColumn = TempWorkArea1.Columns[1, Type.Missing] as Excel.Range;
							MarkerColumn = TempWorkArea1.Columns[2, Type.Missing] as Excel.Range;
						}
						catch {
							throw new EAdxExcelAddinWarning(string.Format("Duplicate Remover has found some extra data at the end of Sheet \"{0}\" that impede the correct work of the add-in.\n\nPlease press Ctrl + End to locate such data and delete the cell(s).", ((Excel._Worksheet)_actionProcess.FirstSourceCTR.RangeWorksheet).Name));
						}
					}
					finally {
						// This finally runs right after setup, whether it succeeded or not: the
						// new columns are made 0.1 wide, the placeholder value is removed, and
						// contents and formats are cleared.
						adxUtils.ReleaseComObject(tempRange);
						tempRange = null;
						if (InsertResWorksheet != null) {
							InsertResWorksheet.ColumnWidth = 0.1f;
							(InsertResWorksheet.Cells[1, InsertResWorksheet.Columns.Count] as Excel.Range).Value = string.Empty;
							InsertResWorksheet.Clear();
							InsertResWorksheet.NumberFormat = string.Empty;
						}
						if (TempWorkArea != null) {
							TempWorkArea.ColumnWidth = 0.1f;
							(TempWorkArea.Cells[1, TempWorkArea.Columns.Count] as Excel.Range).Value = string.Empty;
							TempWorkArea.Clear();
							TempWorkArea.NumberFormat = string.Empty;
						}
					}
					// First progress step, after setup.
					_actionProcess.DoStep();
					if (_actionProcess.CancelProcessing()) {
						return;
					}
					// Table 2's keys are built from its own key columns, relative to LookupColumn.
					arrayFormula = _actionProcess.CreateConcatenationFormulaR1C1(_actionProcess.SecondSourceCTR.DataRange, LookupColumn,
                                       _actionProcess.SecondSourceCTR.RangeColumns.KeyColumns);
					bool oldDA = adxExcelUtils.Application.DisplayAlerts;
					Excel.Range TempWorkArea2 = null;
					try {
						// DisplayAlerts stays off while blocks are filled and frozen, and the
						// finally restores it.
						adxExcelUtils.Application.DisplayAlerts = false;
						adxExcelRowBlocks lookupRangeBlocks = new adxExcelRowBlocks(LookupColumn, MAX_BLOCK_ROWS_COUNT);
						for (int i = lookupRangeBlocks.LowerBound; i <= lookupRangeBlocks.UpperBound; i++) {
							TempWorkArea2 = lookupRangeBlocks[i];
							// For each block: write the formula, freeze the results to constants
							// through the clipboard, then run ReplaceHyphenAndApostrophe on them.
							adxRangeUtils.set_FormulaR1C1(TempWorkArea2, arrayFormula);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							adxRangeUtils.RangeValueToConst(TempWorkArea2, adxRangeUtils.ConstConversionType.cctClipboard);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							adxRangeUtils.ReplaceHyphenAndApostrophe(TempWorkArea2);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							adxUtils.ReleaseComObject(TempWorkArea2);
							TempWorkArea2 = null;
							_actionProcess.DoStep();
							if (_actionProcess.CancelProcessing()) {
								return;
							}
						}
					}
					finally {
						adxExcelUtils.Application.DisplayAlerts = oldDA;
					}

					// VLOOKUP with TRUE needs an ascending lookup column; a single cell needs no
					// sort.
					if (!adxRangeUtils.IsSingleCellRange(LookupColumn) && LookupColumn.Rows.Count > 1) {
						LookupColumn.Sort(LookupColumn.Cells[1, 1], Excel.XlSortOrder.xlAscending,
							Type.Missing, Type.Missing, Excel.XlSortOrder.xlAscending,
							Type.Missing, Excel.XlSortOrder.xlAscending,
							Excel.XlYesNoGuess.xlNo, 1, true,
							Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin);
					}
					_actionProcess.DoStep();
					if (_actionProcess.CancelProcessing()) {
						return;
					}
				   // Table 1's keys are built the same way from Table 1's key columns, so matching
				   // keys produce identical text.
				   arrayFormula = _actionProcess.CreateConcatenationFormulaR1C1(_actionProcess.FirstSourceCTR.DataRange, keyColumn,
								   _actionProcess.FirstSourceCTR.RangeColumns.KeyColumns);
               TempWorkArea2 = MarkerColumn.Cells[1, 1] as Excel.Range;
					// The marker for row R gives TRUE when the approximate VLOOKUP returns a value
					// equal to the key; otherwise ERROR.TYPE of a non-error value yields #N/A, and
					// ISERROR turns both "no match" and "not equal" into ROW(). For example, with
					// lookup values APPLE and PEAR, the key BANANA returns APPLE, which is not
					// equal, so the row gets its ROW() number.
					if (_actionProcess.Options.IgnoreEmptyValues) {
						//adding 1 characters for length if the data is blank:
						//length must be greater than separator because if strings are empty and the search data is, VLOOKUP will try to match
						//empty source string with empty key lookup column
						markerFormula[(int)LOOKUP_TEMP_COLUMNS_COUNT - 1] = string.Format(
																   "=IF(LEN({0})={1}, \" \", IF(ISERROR(IF(VLOOKUP({0},{2},1,TRUE)={0},TRUE,ERROR.TYPE(7))),ROW(),TRUE))",
																   adxRangeUtils.AddressR1C1(keyColumn.Cells[1, 1] as Excel.Range, false, false, false, TempWorkArea2),
                                                   _actionProcess.GetKeyValueSeparatorsCount(_actionProcess.FirstSourceCTR.RangeColumns.KeyColumns),
																   adxRangeUtils.AddressR1C1(LookupColumn, true, true,
																   true, Type.Missing));
					}
					else {
						// Without IgnoreEmptyValues, separator-only keys are looked up like any
						// other key.
						markerFormula[(int)LOOKUP_TEMP_COLUMNS_COUNT - 1] = string.Format("=IF(ISERROR(IF(VLOOKUP({0},{1},1,TRUE)={0},TRUE,ERROR.TYPE(7))),ROW(),TRUE)",
																   adxRangeUtils.AddressR1C1(keyColumn.Cells[1, 1] as Excel.Range, false, false, false, TempWorkArea2),
																   adxRangeUtils.AddressR1C1(LookupColumn, true, true,
																   true, Type.Missing));
					}
					adxUtils.ReleaseComObject(TempWorkArea2);
					TempWorkArea2 = null;
					oldDA = adxExcelUtils.Application.DisplayAlerts;
					try {
						adxExcelUtils.Application.DisplayAlerts = false;
						// Each source block gets its key formula frozen first, then the marker
						// formula on the same rows.
						adxExcelRowBlocks srcRangeBlocks1 = new adxExcelRowBlocks(keyColumn, MAX_BLOCK_ROWS_COUNT);
						Excel.Range TempWorkArea3 = null;
						Excel.Range TempWorkArea4 = null;
						for (int i = srcRangeBlocks1.LowerBound; i <= srcRangeBlocks1.UpperBound; i++) {
							TempWorkArea3 = srcRangeBlocks1[i];
							adxRangeUtils.set_FormulaR1C1(TempWorkArea3, arrayFormula);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							adxRangeUtils.RangeValueToConst(TempWorkArea3, adxRangeUtils.ConstConversionType.cctClipboard);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							adxRangeUtils.ReplaceHyphenAndApostrophe(TempWorkArea3);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							TempWorkArea4 = adxExcelUtils.Application.Intersect(MarkerColumn, TempWorkArea3.EntireRow);
							// When the longest key in the block is 255 characters or fewer the
							// VLOOKUP formula is used and frozen; otherwise ProcessBigData marks
							// the block with Find, so only blocks that hold a long key take the
							// slower path.
							if (_actionProcess.CalculateMaxValueLength(TempWorkArea3) <= 255)
							{
								adxRangeUtils.set_FormulaR1C1(TempWorkArea4, markerFormula[(int)LOOKUP_TEMP_COLUMNS_COUNT - 1]);
								if (_actionProcess.CancelProcessing()) {
									return;
								}
								adxRangeUtils.RangeValueToConst(TempWorkArea4, adxRangeUtils.ConstConversionType.cctClipboard);
								if (_actionProcess.CancelProcessing()) {
									return;
								}
								// The formula path counts a block's rows at once; ProcessBigData
								// counts its rows itself.
								_actionProcess.ProcessedRowsCount += TempWorkArea3.Rows.Count;
							}
							else
							{
								ProcessBigData(TempWorkArea3, TempWorkArea4, LookupColumn);
								if (_actionProcess.CancelProcessing()){
									return;
								}
							}
							adxUtils.ReleaseComObject(TempWorkArea3);
							TempWorkArea3 = null;
							adxUtils.ReleaseComObject(TempWorkArea4);
							TempWorkArea4 = null;
							_actionProcess.DoStep();
							_actionProcess.DoProcessRows();
							if (_actionProcess.CancelProcessing()) {
								return;
							}
						}
					}
					finally {
						adxExcelUtils.Application.DisplayAlerts = oldDA;
					}

					// Markers apply to Table 1; Table 2's data range is recorded as DataRange2.
					ProcessResultRangeByBlocks(_actionProcess.FirstSourceCTR, _actionProcess.SecondSourceCTR.DataRange, MarkerColumn);
					if (_actionProcess.CancelProcessing()) {
						return;
					}
					(_actionProcess.FirstSourceCTR.BaseRange.Cells[1, 1] as Excel.Range).Copy(Type.Missing);
					// Copying a single cell and then turning off copy mode leaves Excel out of
					// copy mode after the clipboard-based freezes.
					adxExcelUtils.Application.CutCopyMode = false;
				}
				finally {
					// Deletes the temporary columns as whole sheet columns even after a cancel or
					// an error; the status column is not among them and stays.
					if (InsertResWorksheet != null) {
						InsertResWorksheet.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
					}
					if (TempWorkArea != null) {
						TempWorkArea.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
					}
					adxUtils.ReleaseComObject(ISrcStatusColumn);
					ISrcStatusColumn = null;
					adxUtils.ReleaseComObject(InsertResWorksheet);
					InsertResWorksheet = null;
					adxUtils.ReleaseComObject(TempWorkArea);
					TempWorkArea = null;
					adxUtils.ReleaseComObject(TempWorkArea1);
					TempWorkArea1 = null;
					adxUtils.ReleaseComObject(tempRange);
					tempRange = null;
					adxUtils.ReleaseComObject(MarkerColumn);
					MarkerColumn = null;
					adxUtils.ReleaseComObject(LookupColumn);
					LookupColumn = null;
					adxUtils.ReleaseComObject(keyColumn);
					keyColumn = null;
					// Selection and the last progress step happen after cleanup, so the selection
					// refers to the sheet without temporary columns.
					_actionProcess.ActionResult.SelectRanges();
					Application.DoEvents();
					_actionProcess.DoStep();
				}
			}
		}
		#endregion //CompareTwoRanges
	}
}
