/*
 * Declares a delegate type with no return value whose handlers receive an object and a bool flag
 * named AOnlyRefreshText.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using ObroVik.XL;
using XLDupRemover.Properties;
using XLDupRemover.Actions;
using XLDupRemover.Classes;
using ValriVia.Common.XL;


namespace XLDupRemover.Actions
{
    public delegate void AfterFillColumnNamesDelegate(Object Obj, bool AOnlyRefreshText);
}
