/*
 * The add-in's colour picker, as the older wizard places it: the DevExpress colour pick edit.
 */
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;

namespace ValriVia.CustomEditors
{
    [ComVisible(false)]
    public class ADXColorPickEdit : ColorPickEdit
    {
    }
}
