/*
 * Finds rows of one table whose key repeats, or that are unique, and applies the chosen action to
 * them. Search inserts three temporary columns after the table (original position, concatenated
 * key, working column) and sorts them by key so equal keys become neighbours. Each row is compared
 * with its neighbours through EXACT, and the original positions of rows to mark are collected in
 * the working column. That column is then sorted, and TRUE or 1 is written beside each physical
 * row by looking its position up there. ProcessResultRangeByBlocks turns the markers into the
 * action, and the finally blocks delete the temporary columns and restore the workbook's saved
 * state when nothing lasting was written.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ValriVia.Common;
using ValriVia.Common.XL;

namespace XLDupRemover.Actions {
	public sealed partial class ActionProcess {
		#region SingleRangeSearch Algorithm
		/// <summary>
		/// Nested worker that reaches ActionProcess's private helpers through _actionProcess.
		/// </summary>
		private class ActionProcessSSR {
			/// <summary>
			/// Row count passed to adxExcelRowBlocks for the key and working columns, so formulas
			/// are written and frozen block by block.
			/// </summary>
			private const int MAX_BLOCK_ROWS_COUNT = 1000;
			/// <summary>
			/// Temporary columns, in order: 1 holds each row's original position, 2 the key text, 3
			/// the working column that collects positions to mark.
			/// </summary>
			private const int SOURCE_TEMP_COLUMNS_COUNT = 3;
			private const int SOURCE_TEMP_COLUMNS_ROWNUM_COLUMN_INDEX = 1;
			private const int SOURCE_TEMP_COLUMNS_KEY_COLUMN_INDEX = 2;
			private const int SOURCE_TEMP_COLUMNS_FORMULA_RANGE_INDEX = 3;

			/// <summary>
			/// Status column for AddStatusColumn; Search's finally deletes it when no row was
			/// marked, otherwise it stays on the sheet.
			/// </summary>
			private Excel.Range ISrcStatusColumn;
			/// <summary>
			/// Calculation mode saved by the delete and move block and restored in its finally.
			/// </summary>
			private Excel.XlCalculation oldCalculation = Excel.XlCalculation.xlCalculationAutomatic;

			/// <summary>
			/// TRUE marks the rows that duplicates mode acts on, and 1 marks the rows the other
			/// modes act on; SpecialCells selects them by cell type.
			/// </summary>
			public static readonly ValueMarker
				DuplicateRowsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlLogical, true),
				UniqueRowsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlNumbers, 1);

			private readonly ActionProcess _actionProcess;

			public ActionProcessSSR(ActionProcess AActionProcess) {
				_actionProcess = AActionProcess;
			}


			/// <summary>
			/// True only for a string of exactly the separator count, that is a key with all key
			/// cells empty; with 2 key columns the count is 1, so a lone tab matches, while
			/// numbers, booleans and null never do.
			/// </summary>
			private bool IsMatchedValue(object ACellValue, int ASeparatorsCount) {
				//The function considers a value to be matched if and only if it is a string and contains
				//the number of separators according to the used key columns
				return ACellValue is string && ((string)ACellValue).Length == ASeparatorsCount;
			}

			/// <summary>
			/// Returns how many leading rows of the sorted key column hold empty keys, relying on
			/// such rows sorting to the top; it is 0 when IgnoreEmptyValues is off or the first row
			/// is not empty. It probes with a doubling search and then a binary search, reading
			/// only about 2 log2(n) cells.
			/// </summary>
			private int GetIgnoreEmptyValuesCount(Excel.Range ASrcKeyColumn) {
				int emptyValueRowsCount = 0;
				if (!_actionProcess.Options.IgnoreEmptyValues) {
					return 0; // Empty values are not ignored
				}
				IndexRange usedRange;

				// Separator count for the table's key columns, the length an empty key has.
				int sep = _actionProcess.GetKeyValueSeparatorsCount(_actionProcess.SourceSSR.RangeColumns.KeyColumns);
				int RowsCount = ASrcKeyColumn.Rows.Count;

				object Val = (ASrcKeyColumn.Cells[1, 1] as Excel.Range).Value;

				// Search starts only when row 1 is empty; Low always points at a row known to
				// match.
				if (IsMatchedValue(Val, sep)) {
					usedRange.Low = 1;
					usedRange.High = 1;

					//find out how many rows have only separator chars
					do {
						// Probes rows 2, 4, 8 and so on, capped at the last row, until a probe
						// does not match or the last row is reached; Low is the last matching
						// probe.
						usedRange.Low = usedRange.High;
						usedRange.High = Math.Min(usedRange.High * 2, RowsCount);
						Val = (ASrcKeyColumn.Cells[usedRange.High, 1] as Excel.Range).Value;
					}
					while (usedRange.High != RowsCount && IsMatchedValue(Val, sep));


					int rowCheck = 0;
					int difference = 0;
					// Binary search between Low (matching) and High. Example with 10 rows, rows 1
					// to 5 empty: doubling ends with Low=4, High=8; probe 7 fails, so High=6;
					// probe 6 fails, so High=5; the gap is now 1 and the loop stops.
					while (((usedRange.High - usedRange.Low) / 2) > 0) {
						difference = ((usedRange.High - usedRange.Low) / 2);
						// The probe is one row beyond the midpoint, and never past High.
						rowCheck = Math.Min(usedRange.Low + difference + 1,
							usedRange.High);
						Val = (ASrcKeyColumn.Cells[rowCheck, 1] as Excel.Range).Value;

						if (IsMatchedValue(Val, sep)) {
							usedRange.Low = rowCheck;
						}
						else {
							usedRange.High = usedRange.Low + difference;
						}
					}

					// Whichever bound matches last is the count; in the example row 5 matches,
					// giving 5.
					if (IsMatchedValue(
						(ASrcKeyColumn.Cells[usedRange.High, 1] as Excel.Range).Value, sep))
						emptyValueRowsCount = usedRange.High;
					else
						emptyValueRowsCount = usedRange.Low;
				}
				return emptyValueRowsCount;
			}

			/// <summary>
			/// Applies the selected action to the rows marked in the result column.
			/// </summary>
			/// <param name="ASourceTable">Source table</param>
			/// <param name="AResultMarkerColumn">Column with the result markers</param>
			protected void ProcessResultRangeByBlocks(xlRange ASourceTable, Excel.Range AResultMarkerColumn) {
				// Counts the marked rows, records the ranges in ActionResult, then applies the
				// chosen action one marker block at a time; unlike the two-range version it does
				// nothing when the count is zero.
				adxExcelRowBlocks markerColumnBlocks = null;
				Excel.Range TempRange = null;
				Excel.Range TempRange1 = null;
				Excel.Range SelectedRange = null;
				object listObject = null;
				Excel.Range range = null;
				// Distance from the table's last column to the marker column (the first temporary
				// column); with the status column present it is 2, otherwise 1.
				int offsetColumn = AResultMarkerColumn.Column -
					(ASourceTable.DataRange.Column + ASourceTable.DataRange.Columns.Count - 1);
				_actionProcess.ActionResult.Clear();
				if (adxRangeUtils.HasListObject(ASourceTable.DataRange)) {
					_actionProcess.ActionResult.DataRange1 = adxListObjectUtils.Get_Range(adxRangeUtils.GetListObject(ASourceTable.DataRange));
				}
				else {
					_actionProcess.ActionResult.DataRange1 = ASourceTable.DataRange;
				}
				_actionProcess.ActionResult.OriginalRowsCount = ASourceTable.DataRange.Rows.Count;
				_actionProcess.ActionResult.CopyDestRange = null;
				// Under Excel 2003 adxWorksheetFunctions.CountIf goes to version dependent code with "CountIfVar" method.
				// Under Excel 2007 adxWorksheetFunctions.CountIf do other request and can not process "Missing.Value" argument.
				// WorksheetFunction.CountIf works correctly.
				// It seams that the Early Binding would be executed for CountIf function.
				Excel.WorksheetFunction workSheetFunction = adxExcelUtils.Application.WorksheetFunction;
				// Duplicates mode counts TRUE cells; otherwise COUNT, called late-bound, counts
				// the numeric 1 markers and skips TRUE.
				if (_actionProcess.Options.FindDuplicatesMode)
					_actionProcess.ActionResult.ResultRowsCount = (int)workSheetFunction.CountIf(AResultMarkerColumn, DuplicateRowsMarker.Value);
				else
					_actionProcess.ActionResult.ResultRowsCount = (int)(double)workSheetFunction.GetType().InvokeMember("Count",
																BindingFlags.InvokeMethod, null, workSheetFunction, new object[] { AResultMarkerColumn });
				// SpecialCells runs on blocks of 16384 marker rows rather than on the whole
				// column.
				markerColumnBlocks = new adxExcelRowBlocks(AResultMarkerColumn, 16384);
				if (_actionProcess.ActionResult.ResultRowsCount == 0) {
					range = ASourceTable.DataRange.Cells[1, 1] as Excel.Range;
					adxRangeUtils.RangeSelect(range);
				}
				// With no result nothing more happens here; Search's finally then deletes an empty
				// status column.
				if (_actionProcess.ActionResult.ResultRowsCount > 0) {
					System.Windows.Forms.Application.DoEvents();
					// Select collects the union of marked rows cut to the table; ErrorCode 7 from
					// adxRangeUtils becomes a warning suggesting another action.
					if (_actionProcess.Options.ProcessAction == ProcessAction.daSelect) {
						try {
							TempRange = null;

							for (int i = markerColumnBlocks.LowerBound; i <= markerColumnBlocks.UpperBound; ++i) {
								TempRange1 = null;
								if (_actionProcess.Options.FindDuplicatesMode) {
									TempRange1 = adxRangeUtils.SpecialCells(markerColumnBlocks[i], DuplicateRowsMarker.SpecialCellsType,
																		(Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue);
								}
								else
									TempRange1 = adxRangeUtils.SpecialCells(markerColumnBlocks[i], UniqueRowsMarker.SpecialCellsType,
																		(Excel.XlSpecialCellsValue)UniqueRowsMarker.SpecialCellsValue);
								if (_actionProcess.CancelProcessing())
								{
									return;
								}
								if (TempRange1 != null) {
									SelectedRange = adxExcelUtils.Application.Intersect(TempRange1.EntireRow, ASourceTable.DataRange);
									if (_actionProcess.CancelProcessing()) {
										return;
									}
									if (TempRange != null) {
										TempRange = adxExcelUtils.Application.Union(TempRange, SelectedRange);
									}
									else {
										TempRange = SelectedRange;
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
							// DataRange1 is only replaced when at least one block had marked
							// cells.
							if (TempRange != null) {
								_actionProcess.ActionResult.DataRange1 = TempRange;
							}

						}
						catch (EAdxExcelUtilsException E) {
							if (E.ErrorCode == 7) {
								throw new EAdxExcelAddinWarning(string.Format("The Duplicate Remover has found {0} {1} values\nbut the resulting range is too complex to be selected.\n\nPlease start the Wizard again and select\none of the actions: \"Color\", \"Copy\", \"Move\" or \"Delete\".", _actionProcess.ActionResult.ResultRowsCount, _actionProcess.Options.FindDataTypeName));
							}
							else {
								throw;
							}
						}
					}
					// Each marked row's status cell receives the status text chosen from the
					// Consts tables, and a caption is written above the column when the table has
					// a header.
					if (_actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn) {
						string StatusText = _actionProcess.Options.SearchSingleRange ? Consts.StatusColumnMarkersSSR[_actionProcess.Options.FindDataTypeSSR].ToString() : Consts.StatusColumnMarkersCTR[_actionProcess.Options.FindDataTypeCTR].ToString();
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
						ISrcStatusColumn.EntireColumn.AutoFit();
					}
					// All fill is removed from the table first, and marked rows are then colored
					// unless ColorIndex is 0.
					if (_actionProcess.Options.ProcessAction == ProcessAction.daColor) {
						ASourceTable.DataRange.Interior.ColorIndex = Excel.XlColorIndex.xlColorIndexNone;
						if (_actionProcess.CancelProcessing()) {
							return;
						}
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
					// First destination cell: A1 of a new sheet in the table's workbook, A1 of a
					// new workbook, or CopyDestRange; the optional header is copied first.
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
								adxUtils.ReleaseComObject(existWorksheet);
								existWorksheet = null;
								adxUtils.ReleaseComObject(existWorkbook);
								existWorkbook = null;
							}
							if (_actionProcess.Options.CopyHeader) {
								if (ASourceTable.HeaderRange != null) {
									ASourceTable.HeaderRange.Copy(destinationNextCell);
									destinationNextCell = adxRangeUtils.RangeOffset(destinationNextCell, ASourceTable.HeaderRange.Rows.Count, 0);
									if (_actionProcess.CancelProcessing()) {
										return;
									}
								}
							}

							// Pastes go one below another, as values (with number formats from
							// Excel 2002 on).
							Excel.Range pasteDestinationCell = destinationNextCell;
							Excel.Range TmpVar = null;
							Excel.Range singleRange = null;
							for (int i = markerColumnBlocks.LowerBound; i <= markerColumnBlocks.UpperBound; ++i) {
								if (_actionProcess.Options.FindDuplicatesMode) {
									TmpVar = adxRangeUtils.SpecialCells(markerColumnBlocks[i], DuplicateRowsMarker.SpecialCellsType,
																		(Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue);
								}
								else
									TmpVar = adxRangeUtils.SpecialCells(markerColumnBlocks[i], UniqueRowsMarker.SpecialCellsType,
																		(Excel.XlSpecialCellsValue)UniqueRowsMarker.SpecialCellsValue);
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
									else
										pasteDestinationCell.PasteSpecial(Excel.XlPasteType.xlPasteValues, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
									if (_actionProcess.CancelProcessing()) {
										return;
									}
									// The marker column is one column wide, so the marked cell
									// count equals the rows just pasted.
									pasteDestinationCell = pasteDestinationCell.get_Offset(TmpVar.Cells.Count, 0);
								}
								adxUtils.ReleaseComObject(TmpVar);
								TmpVar = null;
								if (_actionProcess.CancelProcessing()) {
									return;
								}
							}
							// Recorded copy target: ResultRowsCount rows by the table's column
							// count, starting below any header.
							_actionProcess.ActionResult.CopyDestRange = destinationNextCell.get_Resize(_actionProcess.ActionResult.ResultRowsCount, ASourceTable.DataRange.Columns.Count) as Excel.Range;
						}
						finally {
							destinationNextCell = null;
							adxExcelUtils.Application.CutCopyMode = false;
						}
					}
					// Only duplicates mode removes rows: the table plus temporary columns up to
					// the marker column is sorted by marker, which puts numbers before TRUE, and
					// the TRUE rows, now at the bottom, are cleared.
					if (_actionProcess.Options.ProcessAction == ProcessAction.daDelete || _actionProcess.Options.ProcessAction == ProcessAction.daMove) {
						if (_actionProcess.Options.FindDuplicatesMode) {
							if (_actionProcess.ActionResult.ResultRowsCount > 0) {
								oldCalculation = adxExcelUtils.Application.Calculation;
								adxExcelUtils.Application.Calculation = Excel.XlCalculation.xlCalculationManual;
								try {
									//tempRange is lookup column with result column
									Excel.Range tempRange = ASourceTable.DataRange.get_Resize(Type.Missing, ASourceTable.DataRange.Columns.Count + offsetColumn);
                                    // The list object is widened before its range is read, so the
                                    // sorted range includes the marker column.
                                    if (adxRangeUtils.HasListObject(ASourceTable.DataRange))
                                    {
                                        Excel.Range tempR1 = null;
                                        listObject = adxRangeUtils.GetListObject(ASourceTable.DataRange);
										adxListObjectUtils.Resize(listObject, adxListObjectUtils.GetListRowsCount(listObject), adxListObjectUtils.GetListColumnsCount(listObject) + offsetColumn);
                                        tempR1 = adxListObjectUtils.Get_Range(listObject);
                                        tempR1.Sort(markerColumnBlocks.Range.Cells[1, 1], Excel.XlSortOrder.xlAscending,
                                            Type.Missing, Type.Missing, Excel.XlSortOrder.xlAscending,
                                            Type.Missing, Excel.XlSortOrder.xlAscending,
											adxListObjectUtils.HasHeaderRow(listObject) ? Excel.XlYesNoGuess.xlYes : Excel.XlYesNoGuess.xlNo,
                                            1, true,
                                            Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin);
										if (_actionProcess.CancelProcessing())
										{
											return;
										}
                                        adxWorksheetUtils.SortFieldsClear(tempR1.Worksheet);
                                    }
                                    else
                                    {
                                        // A one-cell or single-row range is not sorted.
                                        if (!adxRangeUtils.IsSingleCellRange(tempRange) && tempRange.Rows.Count > 1)
                                        {
                                            tempRange.Sort(markerColumnBlocks.Range.Cells[1, 1], Excel.XlSortOrder.xlAscending,
                                                Type.Missing, Type.Missing, Excel.XlSortOrder.xlAscending,
                                                Type.Missing, Excel.XlSortOrder.xlAscending,
                                                Excel.XlYesNoGuess.xlNo, 1, true,
                                                Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin);
                                        }
										if (_actionProcess.CancelProcessing())
										{
											return;
										}
                                        adxWorksheetUtils.SortFieldsClear(tempRange.Worksheet);
                                    }
                                    // Clear removes contents and formats of the marked rows within
                                    // the table's columns only.
                                    adxExcelUtils.Application.Intersect(adxRangeUtils.SpecialCells(markerColumnBlocks.Range, DuplicateRowsMarker.SpecialCellsType,
                                        (Excel.XlSpecialCellsValue)DuplicateRowsMarker.SpecialCellsValue).EntireRow, ASourceTable.DataRange).Clear();
									if (_actionProcess.CancelProcessing())
									{
										return;
									}
									// The list shrinks by the removed rows and back to its
									// original columns.
									if (adxRangeUtils.HasListObject(ASourceTable.DataRange))
                                    {
										adxListObjectUtils.Resize(listObject, adxListObjectUtils.GetListRowsCount(listObject) - _actionProcess.ActionResult.ResultRowsCount,
											adxListObjectUtils.GetListColumnsCount(listObject) - offsetColumn);
										if (_actionProcess.CancelProcessing())
										{
											return;
										}
									}
                                }
                                finally {
									adxExcelUtils.Application.Calculation = oldCalculation;
								}
							}
							// DataRange1 is what remains: the list range, the first Original minus
							// Result rows, or the first cell when every row was removed; for
							// example 8 rows with 3 removed leaves the first 5.
							if (adxRangeUtils.HasListObject(ASourceTable.DataRange)) {
								Object listObject1 = adxRangeUtils.GetListObject(ASourceTable.DataRange);
								_actionProcess.ActionResult.DataRange1 = adxListObjectUtils.Get_Range(listObject1);
							}
							else if (_actionProcess.ActionResult.OriginalRowsCount > _actionProcess.ActionResult.ResultRowsCount) {
								_actionProcess.ActionResult.DataRange1 = ASourceTable.DataRange.get_Resize((_actionProcess.ActionResult.OriginalRowsCount > _actionProcess.ActionResult.ResultRowsCount) ? _actionProcess.ActionResult.OriginalRowsCount - _actionProcess.ActionResult.ResultRowsCount : 1, Type.Missing);
							}
							else {
								_actionProcess.ActionResult.DataRange1 = ASourceTable.DataRange.Cells[1, 1] as Excel.Range;
							}
							if (_actionProcess.CancelProcessing()) {
								return;
							}
						}
					}
				}
			}
			/// <summary>
			/// Builds the position, key and working columns, derives the positions to mark for the
			/// chosen mode, writes TRUE or 1 beside every table row, applies the action, and
			/// deletes the temporary columns in its finally.
			/// </summary>
			private void Search() {
				Excel.Range tempRange = null;
				Excel.Range allColumn = null;
				Excel.Range keyColumn = null;
				Excel.Range dupRangeCustomLook1 = null;
				Excel.Range dupRangeCustomLook2 = null;
				int dupRangeStartRow = 0;
				var markerFormula = new string[3];
				string combinedFormulas;
				string singleFormula;
				Excel.Range nextColumn = null;
				Excel.Range tempRange1 = null;
				Excel.Range InsertResWorksheet = null;
				Excel.Range keyColumnS = null;

				try {
					// Block count of the table, used only to size the progress bar.
					adxExcelRowBlocks srcRangeBlocks = new adxExcelRowBlocks(_actionProcess.SourceSSR.DataRange, MAX_BLOCK_ROWS_COUNT);
					//Progress Bar
					this._actionProcess.ProgressIndicator.Minimum = 0;
					this._actionProcess.ProgressIndicator.Step = 1;
					// Two steps per block (key fill and marker pass) plus the fixed steps after
					// setup, the position fill, the key sort, the working-column sort and the
					// cleanup, with spare room; Run sets Position to Maximum at the end.
					this._actionProcess.ProgressIndicator.Maximum = (srcRangeBlocks.Count * 2) + 7 + 1;
					// All table rows are unhidden before columns are inserted.
					_actionProcess.SourceSSR.DataRange.EntireRow.Hidden = false;
					// Width for the temporary columns, so they take almost no space on screen
					// while the run lasts.
					float fakeColumnWidth = 0.1f;
					try {
						adxWorksheetUtils.Activate(_actionProcess.SourceSSR.DataRange.Worksheet);
						// The first column right of the table is where the status and temporary
						// columns are inserted.
						nextColumn = (_actionProcess.SourceSSR.DataRange.Columns[_actionProcess.SourceSSR.DataRange.Columns.Count + 1, Type.Missing] as Excel.Range).EntireColumn;
						// With AddStatusColumn the status column is inserted first, cut to the
						// table's rows and cleared; a list object is resized so the new column
						// joins it.
						if (_actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn) {
							this.ISrcStatusColumn = adxWorksheetUtils.InsertEntireColumns(nextColumn, 1) as Excel.Range;
							this.ISrcStatusColumn = adxExcelUtils.Application.Intersect(_actionProcess.SourceSSR.DataRange.EntireRow, this.ISrcStatusColumn.EntireColumn);
							if (this.ISrcStatusColumn != null) {
								this.ISrcStatusColumn.Clear();
								this.ISrcStatusColumn.NumberFormat = string.Empty;
							}
							Object listObject = null;
							Excel.Range tmpRange = null;
							try {
								listObject = adxRangeUtils.GetListObject(_actionProcess.SourceSSR.DataRange);
								if (listObject != null) {
									tmpRange = adxListObjectUtils.Get_DataBodyRange(listObject);
									adxListObjectUtils.Resize(listObject, tmpRange.Rows.Count, tmpRange.Columns.Count +
										(_actionProcess.Options.ProcessAction == ProcessAction.daAddStatusColumn ? 1 : 0));
								}
							}
							finally {
								adxUtils.ReleaseComObject(tmpRange);
								adxUtils.ReleaseComObject(listObject);
							}
						}
						// Three columns are inserted at the same place and cut to the table's
						// rows; tempRange, keyColumn and allColumn are their first, second and
						// third columns.
						InsertResWorksheet = adxWorksheetUtils.InsertEntireColumns(nextColumn, SOURCE_TEMP_COLUMNS_COUNT) as Excel.Range;
						InsertResWorksheet = adxExcelUtils.Application.Intersect(_actionProcess.SourceSSR.DataRange.EntireRow, InsertResWorksheet.EntireColumn);
						keyColumnS = InsertResWorksheet;
						tempRange = keyColumnS.Columns[SOURCE_TEMP_COLUMNS_ROWNUM_COLUMN_INDEX, Type.Missing] as Excel.Range;
						keyColumn = keyColumnS.Columns[SOURCE_TEMP_COLUMNS_KEY_COLUMN_INDEX, Type.Missing] as Excel.Range;
						allColumn = keyColumnS.Columns[SOURCE_TEMP_COLUMNS_FORMULA_RANGE_INDEX, Type.Missing] as Excel.Range;
					}
					catch {
						// Any failure during setup is reported as stray data at the end of the
						// sheet.
						throw new EAdxExcelAddinWarning(string.Format("Duplicate Remover has found some extra data at the end of Sheet \"{0}\" that impede the correct work of the add-in.\n\nPlease press Ctrl + End to locate such data and delete the cell(s).", ((Excel._Worksheet)_actionProcess.SourceSSR.DataRange.Worksheet).Name));
					}
					finally {
						// Runs whether or not setup succeeded: the temporary columns are narrowed,
						// and their content and formats are cleared.
						nextColumn = null;
						if (InsertResWorksheet != null) {
							InsertResWorksheet.ColumnWidth = fakeColumnWidth;
							(InsertResWorksheet.Cells[1, InsertResWorksheet.Columns.Count] as Excel.Range).Value = string.Empty;
							InsertResWorksheet.Clear();
							InsertResWorksheet.NumberFormat = string.Empty;
						}
					}
					// First progress step, after setup.
					_actionProcess.DoStep();
					if (_actionProcess.CancelProcessing()) {
						return;
					}
					// Key formula relative to keyColumn, built from the table's key columns.
					combinedFormulas = _actionProcess.CreateConcatenationFormulaR1C1(_actionProcess.SourceSSR.DataRange, keyColumn, _actionProcess.SourceSSR.RangeColumns.KeyColumns);
					// DisplayAlerts stays off while the key blocks are filled and frozen through
					// the clipboard; the finally restores it.
					bool oldDA = adxExcelUtils.Application.DisplayAlerts;
					adxExcelUtils.Application.DisplayAlerts = false;
					adxExcelRowBlocks srcRangeBlocks1 = new adxExcelRowBlocks(keyColumn, MAX_BLOCK_ROWS_COUNT);
					Excel.Range TempWorkArea2 = null;
					try {
					for (int i = srcRangeBlocks1.LowerBound; i <= srcRangeBlocks1.UpperBound; i++) {
						TempWorkArea2 = srcRangeBlocks1[i];
						adxRangeUtils.set_FormulaR1C1(TempWorkArea2, combinedFormulas);
						if (_actionProcess.CancelProcessing()) {
							return;
						}
						adxRangeUtils.RangeValueToConst(TempWorkArea2, adxRangeUtils.ConstConversionType.cctClipboard);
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
					(tempRange.Cells[1, 1] as Excel.Range).Value = 1;
					// Row 1 gets 1 and AutoFill continues the series, so a 4-row table gets 1, 2,
					// 3, 4; these are positions within the table, not sheet row numbers. A
					// one-cell range needs no fill.
					if (tempRange.Rows.Count > 1 || tempRange.Columns.Count > 1) {
						(tempRange.Cells[1, 1] as Excel.Range).AutoFill(tempRange, Excel.XlAutoFillType.xlFillSeries);
					}
					_actionProcess.DoStep();
					if (_actionProcess.CancelProcessing()) {
						return;
					}
					// All three temporary columns are sorted by key, then by position, so equal
					// keys become neighbours in their original order; keys B, A, B, A at positions
					// 1 to 4 become A(2), A(4), B(1), B(3). The table's own columns do not move.
					if (!adxRangeUtils.IsSingleCellRange(keyColumnS) && keyColumnS.Rows.Count > 1) {
						keyColumnS.Sort(keyColumn.Cells[1, 1], Excel.XlSortOrder.xlAscending,
							tempRange.Cells[1, 1], Type.Missing, Excel.XlSortOrder.xlAscending,
							Type.Missing, Excel.XlSortOrder.xlAscending,
							Excel.XlYesNoGuess.xlNo, 1, true,
							Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin);
					}
					_actionProcess.DoStep();
					if (_actionProcess.CancelProcessing()) {
						return;
					}
					// Empty keys, counted at the top of the sorted column, are kept out of the
					// neighbour comparisons below.
					_actionProcess.ActionResult.EmptyValueRowsCount = GetIgnoreEmptyValuesCount(keyColumn);
					tempRange1 = null;
					// These two modes compare each row only with the row above it, so only the
					// second and later occurrences of a key are collected.
					if ((_actionProcess.Options.FindDataTypeSSR == FindDataTypeSSR.fdsDuplicates) || (_actionProcess.Options.FindDataTypeSSR == FindDataTypeSSR.fdsUniquesAnd1stOne)) {
						// Rows with empty keys: in duplicates mode their working cells are
						// cleared, so they are never marked TRUE; in the other modes their
						// positions are copied in, so they are marked TRUE and left out of the
						// unique result.
						if (_actionProcess.ActionResult.EmptyValueRowsCount > 0) {
							tempRange1 = allColumn.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount, Type.Missing);
							if (_actionProcess.Options.FindDuplicatesMode) {
								tempRange1.Cells.Clear();
							}
							else {
								tempRange1.Cells.Value = tempRange.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount, Type.Missing).Cells.Value;
							}
						}
						// The first non-empty row is the first occurrence of its key and has no
						// row above it to compare, so comparison starts one row lower; with 2
						// empty rows it starts at row 4, compared with row 3.
						dupRangeStartRow = _actionProcess.ActionResult.EmptyValueRowsCount + 1 + 1;
						// Covers working rows from the start row to the last row; null when no
						// such rows exist.
						if (_actionProcess.ActionResult.EmptyValueRowsCount < allColumn.Rows.Count - 1) {
							tempRange1 = allColumn.get_Resize(allColumn.Rows.Count - _actionProcess.ActionResult.EmptyValueRowsCount - 1, Type.Missing).get_Offset(_actionProcess.ActionResult.EmptyValueRowsCount + 1, 0);
						}
						else {
							tempRange1 = null;
						}
						dupRangeCustomLook1 = allColumn.Cells[dupRangeStartRow, 1] as Excel.Range;
						// Gives the row's position when its key exactly equals the key above,
						// otherwise empty text; IFERROR is used from Excel 2007 on. With sorted
						// A(2), A(4), B(1), B(3), the working column gets "", 4, "", 3, so
						// positions 4 and 3 are collected.
						singleFormula = (adxExcelUtils.Application.appVersion >= ExcelVersion.EXCEL_2007) ? "=IFERROR(IF(EXACT({0},{1}),{2},\"\"),\"\")" : "=IF(ISERROR(EXACT({0},{1})),\"\",IF(EXACT({0},{1}),{2},\"\"))";
						singleFormula = string.Format(singleFormula,
							adxRangeUtils.AddressR1C1(keyColumn.Cells[dupRangeStartRow, 1] as Excel.Range, false, false, false, dupRangeCustomLook1),
							adxRangeUtils.AddressR1C1(keyColumn.Cells[(dupRangeStartRow - 1), 1] as Excel.Range, false, false, false, dupRangeCustomLook1),
							adxRangeUtils.AddressR1C1(tempRange.Cells[dupRangeStartRow, 1] as Excel.Range, false, false, false, dupRangeCustomLook1));
						if (tempRange1 != null) {
						adxExcelRowBlocks srcRangeBlocks3 = new adxExcelRowBlocks(tempRange1, MAX_BLOCK_ROWS_COUNT);
						Excel.Range TempWorkArea5 = null;
						for (int i = srcRangeBlocks3.LowerBound; i <= srcRangeBlocks3.UpperBound; i++) {
							TempWorkArea5 = srcRangeBlocks3[i];
							// Each block gets the formula and is frozen to constants; empty-text
							// results become constants too.
							adxRangeUtils.set_FormulaR1C1(TempWorkArea5, singleFormula);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							adxRangeUtils.RangeValueToConst(TempWorkArea5, adxRangeUtils.ConstConversionType.cctClipboard);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							adxUtils.ReleaseComObject(TempWorkArea5);
							TempWorkArea5 = null;
							_actionProcess.DoStep();
							if (_actionProcess.CancelProcessing()) {
								return;
							}
						}
						}
					}
					else 
					{
					// Other modes collect every member of a repeated key, first occurrence
					// included, and handle empty-key rows the same way.
					if (_actionProcess.ActionResult.EmptyValueRowsCount > 0) {
						tempRange1 = allColumn.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount, Type.Missing);
							if (_actionProcess.Options.FindDuplicatesMode)
								tempRange1.Cells.Clear();
							 else {
								tempRange1.Cells.Value = tempRange.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount, Type.Missing).Cells.Value;
							}
							if (_actionProcess.CancelProcessing()) {
								return;
							}
						}
						// The first non-empty row is compared only with the row below and the last
						// row only with the row above; each result is frozen by assigning Value to
						// itself, and an error result is cleared.
						if ((allColumn.Rows.Count - _actionProcess.ActionResult.EmptyValueRowsCount) >= 2) {
						dupRangeStartRow = _actionProcess.ActionResult.EmptyValueRowsCount + 1;
							dupRangeCustomLook2 = allColumn.Cells[dupRangeStartRow, 1] as Excel.Range;
							string singleFormula1 = string.Format("=IF(EXACT({0},{1}),{2},\"\")",
							adxRangeUtils.AddressR1C1(keyColumn.Cells[dupRangeStartRow, 1] as Excel.Range, false, false, false, dupRangeCustomLook2),
							adxRangeUtils.AddressR1C1(keyColumn.Cells[dupRangeStartRow + 1, 1] as Excel.Range, false, false, false, dupRangeCustomLook2),
							adxRangeUtils.AddressR1C1(tempRange.Cells[dupRangeStartRow, 1] as Excel.Range, false, false, false, dupRangeCustomLook2));
							adxRangeUtils.set_FormulaR1C1(dupRangeCustomLook2, singleFormula1);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							// Assigning Value to itself replaces the formula with its result.
							dupRangeCustomLook2.Value = dupRangeCustomLook2.Value;
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							if (adxRangeUtils.GetSpecialCellsValueType(dupRangeCustomLook2) == Excel.XlSpecialCellsValue.xlErrors) {
								dupRangeCustomLook2.ClearContents();
							}
							if (_actionProcess.CancelProcessing()) {
								return;
							}

							dupRangeStartRow = allColumn.Rows.Count;
							dupRangeCustomLook2 = allColumn.Cells[dupRangeStartRow, 1] as Excel.Range;
							string singleFormula2 = string.Format("=IF(EXACT({0},{1}),{2},\"\")",
							adxRangeUtils.AddressR1C1(keyColumn.Cells[dupRangeStartRow, 1] as Excel.Range, false, false, false, dupRangeCustomLook2),
							adxRangeUtils.AddressR1C1(keyColumn.Cells[(dupRangeStartRow - 1), 1] as Excel.Range, false, false, false, dupRangeCustomLook2),
							adxRangeUtils.AddressR1C1(tempRange.Cells[dupRangeStartRow, 1] as Excel.Range, false, false, false, dupRangeCustomLook2));
							adxRangeUtils.set_FormulaR1C1(dupRangeCustomLook2, singleFormula2);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							dupRangeCustomLook2.Value = dupRangeCustomLook2.Value;
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							if (adxRangeUtils.GetSpecialCellsValueType(dupRangeCustomLook2) == Excel.XlSpecialCellsValue.xlErrors) {
								dupRangeCustomLook2.ClearContents();
							}
							if (_actionProcess.CancelProcessing()) {
								return;
							}
						}
						// Middle rows, when more than two non-empty rows exist, are marked when
						// their key equals the row above or the row below. With sorted A(2), A(4),
						// B(1), C(3) this collects 2 and 4.
						if ((allColumn.Rows.Count - _actionProcess.ActionResult.EmptyValueRowsCount) > 2) {
							if (_actionProcess.ActionResult.EmptyValueRowsCount < allColumn.Rows.Count) {
								tempRange1 = allColumn.get_Resize(allColumn.Rows.Count - _actionProcess.ActionResult.EmptyValueRowsCount - 1, Type.Missing).get_Offset(_actionProcess.ActionResult.EmptyValueRowsCount + 1, 0);
							}
							else {
								tempRange1 = null;
							}
							dupRangeStartRow = _actionProcess.ActionResult.EmptyValueRowsCount + 2;
							dupRangeCustomLook1 = allColumn.Cells[dupRangeStartRow, 1] as Excel.Range;
							markerFormula[0] = string.Format("=IF(EXACT({0},{1}),{3},IF(EXACT({0},{2}),{3},\"\"))", new object[] { adxRangeUtils.AddressR1C1(keyColumn.Cells[dupRangeStartRow, 1] as Excel.Range, false, false, false, dupRangeCustomLook1), adxRangeUtils.AddressR1C1(keyColumn.Cells[(dupRangeStartRow - 1), 1] as Excel.Range, false, false, false, dupRangeCustomLook1), adxRangeUtils.AddressR1C1(keyColumn.Cells[dupRangeStartRow + 1, 1] as Excel.Range, false, false, false, dupRangeCustomLook1), adxRangeUtils.AddressR1C1(tempRange.Cells[dupRangeStartRow, 1] as Excel.Range, false, false, false, dupRangeCustomLook1) });
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							adxExcelRowBlocks srcRangeBlocks2 = new adxExcelRowBlocks(tempRange1, MAX_BLOCK_ROWS_COUNT);
							Excel.Range TempWorkArea3 = null;
							Excel.Range TempWorkArea4 = null;
							for (int i = srcRangeBlocks2.LowerBound; i <= srcRangeBlocks2.UpperBound; i++) {
								TempWorkArea3 = srcRangeBlocks2[i];
								adxRangeUtils.set_FormulaR1C1(TempWorkArea3, markerFormula[0]);
								if (_actionProcess.CancelProcessing()) {
									return;
								}
								// Error results are cleared before freezing, so no error constant
								// remains in the working column.
								TempWorkArea4 = adxRangeUtils.SpecialCells(TempWorkArea3, Excel.XlCellType.xlCellTypeFormulas, Excel.XlSpecialCellsValue.xlErrors);
								if (_actionProcess.CancelProcessing()) {
									return;
								}
								if (TempWorkArea4 != null) {
									TempWorkArea4.Cells.ClearContents();
								}
								if (_actionProcess.CancelProcessing()) {
									return;
								}
								adxRangeUtils.RangeValueToConst(TempWorkArea3, adxRangeUtils.ConstConversionType.cctClipboard);
								if (_actionProcess.CancelProcessing()) {
									return;
								}
								adxUtils.ReleaseComObject(TempWorkArea4);
								TempWorkArea4 = null;
								adxUtils.ReleaseComObject(TempWorkArea3);
								TempWorkArea3 = null;
								_actionProcess.DoStep();
								if (_actionProcess.CancelProcessing()) {
									return;
								}
							}
						}
					}
					// Sorting the working column alone puts the collected positions in ascending
					// order with blanks at the bottom, as the approximate VLOOKUP below needs.
					if (!adxRangeUtils.IsSingleCellRange(allColumn) && allColumn.Rows.Count > 1) {
						allColumn.Sort(allColumn.Cells[1, 1], Excel.XlSortOrder.xlAscending,
							Type.Missing, Type.Missing, Excel.XlSortOrder.xlAscending,
							Type.Missing, Excel.XlSortOrder.xlAscending,
							Excel.XlYesNoGuess.xlNo, 1, true,
							Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin);
					}
					_actionProcess.DoStep();
					if (_actionProcess.CancelProcessing()) {
						return;
					}
					// An empty first cell after the sort means no position was collected, so every
					// row gets the 1 marker.
					if (string.IsNullOrEmpty(Convert.ToString((allColumn.Cells[1, 1] as Excel.Range).Value))) {
						tempRange.Cells.Value = UniqueRowsMarker.Value;
						if (_actionProcess.CancelProcessing()) {
							return;
						}
					}
					else {
						// ROW() minus (first data row − 1) is the row's position in the table;
						// when that position is in the collected list the row gets TRUE, otherwise
						// 1. Example: table starting at sheet row 5 with collected positions 3 and
						// 4 gives sheet row 7 (position 3) TRUE and row 6 (position 2, below every
						// listed value, so #N/A) 1. This overwrites the sorted position column, so
						// the markers line up with the table's unsorted rows.
						markerFormula[2] = string.Format("=IF(ISERROR(IF(VLOOKUP(ROW()-{0},{1},1,TRUE)=(ROW()-{2}),TRUE,ERROR.TYPE(7))),1,TRUE)",
														(tempRange.Cells[1, 1] as Excel.Range).Row - 1,
														adxRangeUtils.AddressR1C1(adxRangeUtils.GetUsedDataRange(allColumn), true, true, false, Type.Missing),
														(tempRange.Cells[1, 1] as Excel.Range).Row - 1)
														;
						// Marker formula blocks are 16384 rows, frozen through the clipboard one
						// block at a time.
						adxExcelRowBlocks markerColumnBlocks = new adxExcelRowBlocks(tempRange, 16384);
						TempWorkArea2 = null;
						for (int i = markerColumnBlocks.LowerBound; i <= markerColumnBlocks.UpperBound; i++) {
							TempWorkArea2 = markerColumnBlocks[i];
							adxRangeUtils.set_FormulaR1C1(TempWorkArea2, markerFormula[2]);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							adxRangeUtils.RangeValueToConst(TempWorkArea2, adxRangeUtils.ConstConversionType.cctClipboard);
							if (_actionProcess.CancelProcessing()) {
								return;
							}
							adxUtils.ReleaseComObject(TempWorkArea2);
							TempWorkArea2 = null;
							if (_actionProcess.CancelProcessing()) {
								return;
							}
						}
					}

					// The first temporary column now holds the markers and is passed as the result
					// column.
					ProcessResultRangeByBlocks(_actionProcess.SourceSSR, tempRange);
					if (_actionProcess.CancelProcessing()) {
						return;
					}
					(_actionProcess.SourceSSR.BaseRange.Cells[1, 1] as Excel.Range).Copy(Type.Missing);
					// Copying one source cell and then turning off copy mode leaves Excel out of
					// copy mode after the clipboard-based freezes.
					adxExcelUtils.Application.CutCopyMode = false;
				}
				finally {
					// The three temporary columns are deleted as whole sheet columns even after a
					// cancel or an error.
					if (InsertResWorksheet != null) {
						InsertResWorksheet.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
						adxUtils.ReleaseComObject(InsertResWorksheet);
						InsertResWorksheet = null;
					}
					// The status column is removed when nothing was marked and kept otherwise.
					if (ISrcStatusColumn != null) {
					if (_actionProcess.ActionResult.ResultRowsCount == 0) {
							ISrcStatusColumn.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
						}
					}
					adxUtils.ReleaseComObject(ISrcStatusColumn);
					ISrcStatusColumn = null;
					adxUtils.ReleaseComObject(tempRange);
					tempRange = null;
					adxUtils.ReleaseComObject(allColumn);
					allColumn = null;
					adxUtils.ReleaseComObject(keyColumnS);
					keyColumnS = null;
					adxUtils.ReleaseComObject(keyColumn);
					keyColumn = null;
					// Selection and the final progress step come after cleanup, so the selection
					// refers to the sheet without temporary columns.
					_actionProcess.ActionResult.SelectRanges();
					Application.DoEvents();
					_actionProcess.DoStep();
				}
			}
			/// <summary>
			/// Checks the options and table, saves the workbook's saved state, runs Search, then
			/// resets the used range and restores the saved state when the result wrote nothing
			/// lasting.
			/// </summary>
			public void Run() {

				// Outside duplicates mode Move and Delete are refused, since the removal step only
				// deletes TRUE-marked rows.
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
				// Merged cells and outlines are refused before any column is inserted.
				if (adxRangeUtils.ContainsMergedCells(_actionProcess.SourceSSR.DataRange)) {
					throw new EAdxExcelAddinWarning("You cannot use the Duplicate Remover when the table contains merged cells.\nPlease unmerge cells and try again.");
				}
				if (adxRangeUtils.IsRowsOutlined(_actionProcess.SourceSSR.DataRange)) {
					throw new EAdxExcelAddinWarning("You cannot use the Duplicate Remover when the table has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.");
				}
				// Zero before Search, so if Search throws early the finally treats the run as
				// having no result.
				_actionProcess.ActionResult.ResultRowsCount = 0;
				_actionProcess.SourceSSR.SaveWorkbookSavedState();

				try {
					Search();
					_actionProcess.ProgressIndicator.Position = _actionProcess.ProgressIndicator.Maximum;
					Application.DoEvents(); // This is required to update progress bar ater ICommandAction.Execute() returns.
				}
				finally {
					Excel.Workbook firstWorkbook = null;
					Excel.Worksheet firstWorksheet = null;
					Excel.Workbook copyDestWorkbook = null;
					Excel.Worksheet copyDestWorksheet = null;
					try {
						firstWorksheet = _actionProcess.SourceSSR.DataRange.Worksheet;
						firstWorkbook = (((Excel._Worksheet)firstWorksheet).Parent as Excel.Workbook);
						if (_actionProcess.CopyDestRange != null) {
							copyDestWorksheet = _actionProcess.CopyDestRange.Worksheet;
							copyDestWorkbook = (((Excel._Worksheet)copyDestWorksheet).Parent as Excel.Workbook);
						}
						adxWorksheetUtils.ResetUsedRange(firstWorksheet);
						// Restored when nothing lasting was written to the table's workbook: no
						// result, Select, Copy to a new workbook, or Copy to a sheet in another
						// workbook.
						if ((_actionProcess.ActionResult.ResultRowsCount == 0) ||
						   (_actionProcess.Options.ProcessAction == ProcessAction.daSelect) ||
						   (_actionProcess.Options.ProcessAction == ProcessAction.daCopy && _actionProcess.Options.CopyOption == CopyOption.coNewWorkbook) ||
						   (_actionProcess.Options.ProcessAction == ProcessAction.daCopy && _actionProcess.Options.CopyOption == CopyOption.coExistingWorksheet &&
						   !adxWorkbookUtils.SameWorkbook(firstWorkbook, copyDestWorkbook))) {
							_actionProcess.SourceSSR.RestoreWorkbookSavedState();
						}
					}
					finally {
						adxUtils.ReleaseComObject(firstWorkbook);
						adxUtils.ReleaseComObject(firstWorksheet);
						adxUtils.ReleaseComObject(copyDestWorkbook);
						adxUtils.ReleaseComObject(copyDestWorksheet);
					}
				}
			}

			/// <summary>
			/// Search bounds for GetIgnoreEmptyValuesCount: Low is a row known to hold an empty
			/// key, High the current upper probe.
			/// </summary>
			private struct IndexRange {
				public int Low;
				public int High;
			}
		}
		#endregion //SingleRangeSearch
	}
}
