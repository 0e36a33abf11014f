/*
 * Bundles a value with the SpecialCells cell type and value that go with it, in readonly fields
 * set once in the constructor. The public constructor takes a typed XlSpecialCellsValue and boxes
 * it through the private one into the object field.
 */
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using ValriVia.XL;
using System.Security.AccessControl;
using ValriVia.Common;
using ValriVia.Controllers;
using System.Runtime.InteropServices;

namespace ValriVia.XLDupRemover.Actions
{
    [ComVisible(false)]
    internal sealed class ValueMarker
    {
        public readonly object Value;
        public readonly XlCellType SpecialCellsType;
        public readonly object SpecialCellsValue;

        /// <summary>
        /// Private, so outside code must pass a typed XlSpecialCellsValue even though the field
        /// stores an object.
        /// </summary>
        ValueMarker(XlCellType SpecialCellsType, object SpecialCellsValue, object Value)
        {
            this.Value = Value;
            this.SpecialCellsType = SpecialCellsType;
            this.SpecialCellsValue = SpecialCellsValue;
        }

        public ValueMarker(XlCellType SpecialCellsType, XlSpecialCellsValue SpecialCellsValue, object Value)
            : this(SpecialCellsType, (object)SpecialCellsValue, Value)
        {
        }
    }
}
