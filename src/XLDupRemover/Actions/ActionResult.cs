/*
 * Holds one run's outcome (the range to select afterwards, the lookup table, the copy target and
 * row counts); the workers clear and fill it, and ActionProcess reads it for the final message.
 */
using System;
using ValriVia.Common.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace XLDupRemover.Actions
{
	//Class to hold statistics after duplicate remover run
	public class ActionResult
	{
		public Excel.Range DataRange1 { get; set; }
		public Excel.Range DataRange2 { get; set; }
		public Excel.Range CopyDestRange { get; set; }
		public void Clear()
		{
			DataRange1 = null;
			DataRange2 = null;
			CopyDestRange = null;
			ResultRowsCount = 0;
			OriginalRowsCount = 0;
			EmptyValueRowsCount = 0;
		}
		#region Public & Internal Members
		public int ResultRowsCount { get; set; }
		/// <summary>
		/// Selects DataRange1 only; if that throws, its top-left cell is selected instead, and
		/// DataRange2 and CopyDestRange are never selected here.
		/// </summary>
		public void SelectRanges()
		{
			if (DataRange1 != null)
			{
				try
				{
					DataRange1.Select();
				}
				catch (Exception)
				{
					(DataRange1.Cells[1, 1] as Excel.Range).Select();
				}
			}
		}
		#endregion //Public & Internal Members
		public int OriginalRowsCount { get; set; }
		public int EmptyValueRowsCount { get; set; }
	}
}
